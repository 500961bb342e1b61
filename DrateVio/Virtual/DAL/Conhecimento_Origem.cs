/*
 * Looks up one row of conhecimento or conhecimentoaereoproprio by its key columns and copies it
 * into a DrateVio.Virtual.Types.Conhecimento_Origem object. Select gets the SQL text from
 * GetSelect, opens the connection through CreateConnection, reads the first row and closes the
 * connection through CloseConnection in a finally block. The connection is either owned, built
 * from a connection string and opened and closed on each call, or borrowed from a caller's
 * transaction, in which case it must already be open and is left open here.
 */
using System;
using DrateVio.Virtual.Types;
using Devart.Data.PostgreSql;
using System.Data;
using System.Data.Common;
using System.Text;
using DrateVio.Virtual.DAL.ComandoSql;

namespace DrateVio.Virtual.DAL
{
    public class Conhecimento_Origem
    {
        #region "Construtores"
        /// <summary>
        /// Leaves connection null, so Select needs an instance made by one of the other two
        /// constructors.
        /// </summary>
        public Conhecimento_Origem()
        {
        }

        /// <summary>
        /// Owned connection: each Select opens it and closes it again.
        /// </summary>
        public Conhecimento_Origem(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// Borrowed connection: inTransaction makes CreateConnection and CloseConnection leave its
        /// state alone.
        /// </summary>
        public Conhecimento_Origem(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        #endregion

        #region "Variaveis Privadas"

        private PgSqlConnection connection;
        /// <summary>
        /// True only while the connection belongs to a caller's transaction; it decides whether
        /// this class opens and closes the connection.
        /// </summary>
        private bool inTransaction = false;

        #endregion

        #region "Funções Privadas"
        private void CreateConnection()
        {
            // A borrowed connection found closed resets the flag before throwing, so from then on
            // this instance opens and closes that connection itself.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction)
                connection.Open();
        }

        /// <summary>
        /// Runs from Select's finally block, so an owned connection is closed even when no row is
        /// found or a conversion throws.
        /// </summary>
        private void CloseConnection()
        {
            if (!inTransaction)
                connection.Close();
        }

        /// <summary>
        /// Chooses the table by pTipoDocumento and writes the integer keys straight into the WHERE
        /// text. For example, pGrupo 1 and pNumero 500 give "WHERE conhecimento.grupo = 1 ... AND
        /// conhecimento.numero = 500". Select passes its CTRCOrigem arguments as pFilial, pUnidade
        /// and the rest, so they match the row's own filial, unidade and other key columns, not its
        /// ctrcorigem columns. Any other document type throws "Documento não implementado".
        /// </summary>
        private string GetSelect(int pGrupo, int pEmpresa, int pFilial, int pUnidade,
                                int pDiferenciadorNumero, int pSerie, int pNumero, int pTipoDocumento)
        {
            switch (pTipoDocumento)
            {
                case (int) EnumTipoDocumento.Conhecimento:
                    StringBuilder vComando = new StringBuilder();

                    vComando.Append("SELECT ");
                    vComando.Append("grupo, ");
                    vComando.Append("empresa, ");
                    vComando.Append("filial, ");
                    vComando.Append("filialctrcorigem, ");
                    vComando.Append("unidade, ");
                    vComando.Append("unidadectrcorigem, ");
                    vComando.Append("diferenciadornumero, ");
                    vComando.Append("diferenciadornumeroctrcorigem, ");
                    vComando.Append("serie, ");
                    vComando.Append("seriectrcorigem, ");
                    vComando.Append("numero, ");
                    vComando.Append("numeroctrcorigem, ");
                    vComando.Append("tipodocumento, ");
                    // The alias gives both branches the column name chaveacessoorigem that Select
                    // reads.
                    vComando.Append("chaveacessocte AS chaveacessoorigem, ");
                    // Returns the date as yyyy-mm-dd text, and Select stores it as a string in
                    // DtEmissaoOrigem.
                    vComando.Append("to_char(conhecimento.dtemissao,'yyyy-mm-dd')::varchar AS dtemissao ");
                    
                    vComando.Append("FROM conhecimento ");

                    vComando.AppendFormat("WHERE conhecimento.grupo = {0} ", pGrupo);
                    vComando.AppendFormat("AND conhecimento.empresa  = {0} ", pEmpresa);
                    vComando.AppendFormat("AND conhecimento.filial = {0} ", pFilial);
                    vComando.AppendFormat("AND conhecimento.unidade = {0} ", pUnidade);
                    vComando.AppendFormat("AND conhecimento.diferenciadornumero = {0} ", pDiferenciadorNumero);
                    vComando.AppendFormat("AND conhecimento.serie = {0} ", pSerie);
                    vComando.AppendFormat("AND conhecimento.numero = {0} ", pNumero);

                    return vComando.ToString();

                // Selects the same columns in another order, which is harmless because Select
                // reads each column by name.
                case (int) EnumTipoDocumento.ConhecimentoAereoProprio :
                    StringBuilder vComandoCA = new StringBuilder();
        
                    vComandoCA.Append("SELECT ");
                    vComandoCA.Append("grupo, ");
                    vComandoCA.Append("empresa, ");
                    vComandoCA.Append("filial, ");
                    vComandoCA.Append("unidade, ");
                    vComandoCA.Append("diferenciadornumero, ");
                    vComandoCA.Append("serie, ");
                    vComandoCA.Append("numero, ");
                    vComandoCA.Append("tipodocumento, ");
                    vComandoCA.Append("filialctrcorigem, ");
                    vComandoCA.Append("unidadectrcorigem, ");
                    vComandoCA.Append("diferenciadornumeroctrcorigem, ");
                    vComandoCA.Append("seriectrcorigem, ");
                    vComandoCA.Append("numeroctrcorigem, ");
                    vComandoCA.Append("chaveacessocte AS chaveacessoorigem, ");
                    vComandoCA.Append("to_char(conhecimentoaereoproprio.dtemissao,'yyyy-mm-dd')::varchar AS dtemissao ");

                    vComandoCA.Append("FROM conhecimentoaereoproprio ");

                    vComandoCA.AppendFormat("WHERE conhecimentoaereoproprio.grupo = {0} ", pGrupo);
                    vComandoCA.AppendFormat("AND conhecimentoaereoproprio.empresa  = {0} ", pEmpresa);
                    vComandoCA.AppendFormat("AND conhecimentoaereoproprio.filial = {0} ", pFilial);
                    vComandoCA.AppendFormat("AND conhecimentoaereoproprio.unidade = {0} ", pUnidade);
                    vComandoCA.AppendFormat("AND conhecimentoaereoproprio.diferenciadornumero = {0} ", pDiferenciadorNumero);
                    vComandoCA.AppendFormat("AND conhecimentoaereoproprio.serie = {0} ", pSerie);
                    vComandoCA.AppendFormat("AND conhecimentoaereoproprio.numero = {0} ", pNumero);

                    return vComandoCA.ToString();
            }

            throw new Exception("Documento não implementado");
        }
        #endregion

        #region "Métodos Publicos"

        public DrateVio.Virtual.Types.Conhecimento_Origem Select(int pGrupo, int pEmpresa, int pFilialCTRCOrigem, int pUnidadeCTRCORigem, int pDiferenciadorNumeroCTRCOrigem,
                                             int pSerieCTRCOrigem, int pNumeroCTRCOrigem, int pTipoDocumento)
        {
            var vConta = new DrateVio.Virtual.Types.Conhecimento_Origem();

            // GetSelect runs while the command is being built, so an unsupported document type
            // throws before any connection is opened. A CommandTimeout of 0 lets the query wait
            // without a time limit.
            try
            {
                //command 
                using (var vComando = new PgSqlCommand
                               {
                                   CommandTimeout = 0,
                                   CommandText = GetSelect(pGrupo, pEmpresa, pFilialCTRCOrigem, pUnidadeCTRCORigem, pDiferenciadorNumeroCTRCOrigem,
                                       pSerieCTRCOrigem, pNumeroCTRCOrigem, pTipoDocumento),
                                   Connection = connection
                               })
                {
                    //Reader
                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader vReader = vComando.ExecuteReader())
                        {
                            // An empty result is an error rather than an empty object, and the
                            // finally block still closes the connection.
                            if (!vReader.HasRows)
                                throw new Exception("Não foi encontrado o conhecimento original");

                            // Only the first row is read; any further rows that match the key are
                            // ignored.
                            vReader.Read();

                            // These three values are copied from the arguments, not from the row.
                            vConta.Grupo = pGrupo;
                            vConta.Empresa = pEmpresa;
                            vConta.TipoDocumento = pTipoDocumento;


                            // These columns have no DBNull check, so a NULL in any of them makes
                            // Convert.ToInt32 throw InvalidCastException. A NULL chaveacessoorigem
                            // becomes an empty string through Convert.ToString.
                            vConta.Filial = Convert.ToInt32(vReader["filial"]);
                            vConta.Unidade = Convert.ToInt32(vReader["unidade"]);
                            vConta.DiferenciadorNumero = Convert.ToInt32(vReader["diferenciadornumero"]);
                            vConta.Serie = Convert.ToInt32(vReader["serie"]);
                            vConta.Numero = Convert.ToInt32(vReader["numero"]);
                            vConta.ChaveAcessoOrigem = Convert.ToString(vReader["chaveacessoorigem"]);

                            // The origin columns and the date may be NULL; in that case the
                            // property keeps the default it had when the object was created.
                            if (!Convert.IsDBNull(vReader["filialctrcorigem"]))
                                vConta.FilialCTRCOrigem = Convert.ToInt32(vReader["filialctrcorigem"]);

                            if (!Convert.IsDBNull(vReader["unidadectrcorigem"]))
                                vConta.UnidadeCTRCOrigem = Convert.ToInt32(vReader["unidadectrcorigem"]);

                            if (!Convert.IsDBNull(vReader["diferenciadornumeroctrcorigem"]))
                                vConta.DiferenciadorNumeroCTRCOrigem = Convert.ToInt32(vReader["diferenciadornumeroctrcorigem"]);

                            if (!Convert.IsDBNull(vReader["seriectrcorigem"]))
                                vConta.SerieCTRCOrigem = Convert.ToInt32(vReader["seriectrcorigem"]);

                            if (!Convert.IsDBNull(vReader["numeroctrcorigem"]))
                                vConta.NumeroCTRCOrigem = Convert.ToInt32(vReader["numeroctrcorigem"]);

                            if (!Convert.IsDBNull(vReader["dtemissao"]))
                                vConta.DtEmissaoOrigem = Convert.ToString(vReader["dtemissao"]);
                        }
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure from building, opening or reading reaches the caller, after the
                // inner finally has already closed an owned connection.
                throw e;
            }

            // The object is returned only after a row was found and read.
            return vConta;
        }

        #endregion
    }
}
