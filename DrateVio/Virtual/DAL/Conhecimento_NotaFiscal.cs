/*
 * Loads the invoices linked to a freight document from PostgreSQL, choosing the road or the air
 * table by document type. Select is the only public entry point. It dispatches to SelectRodo or
 * SelectAereo, which build the same column list against their own table, fill one
 * Types.Conhecimento_NotaFiscal per row and return the list. Both bracket execution with
 * CreateConnection and CloseConnection, which open and close the connection only when the instance
 * created it. A document with no linked invoice makes either query throw instead of returning an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DrateVio.Virtual.Types;
using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.DAL
{
    public class Conhecimento_NotaFiscal
    {
        /// <summary>
        /// Shared by every query of the instance. It stays null after the parameterless
        /// constructor, so an instance built that way cannot run Select.
        /// </summary>
        PgSqlConnection connection;
        /// <summary>
        /// True when the connection came from the caller. CloseConnection then leaves it open for
        /// the caller's transaction.
        /// </summary>
        private bool inTransaction = false;

        public Conhecimento_NotaFiscal()
        {
           
        }

        /// <summary>
        /// Construtor que inicializa o banco de dados que vai ser consultado
        /// </summary>
        /// <param name="TransactionConnection">Banco de dados</param>
        public Conhecimento_NotaFiscal(PgSqlConnection TransactionConnection)
        {
            this.connection = TransactionConnection;
            inTransaction = true;
        }
        public Conhecimento_NotaFiscal(string connStr)
        {
            // The instance owns this connection: it opens it before each query and closes it
            // afterwards.
            connection = new PgSqlConnection(connStr);
        }

        private void CreateConnection()
        {
            // A borrowed connection is expected to be open already. If it is closed, the flag is
            // cleared and an exception is thrown, so from then on this instance opens and closes
            // that connection itself.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }


            if (!inTransaction)
                connection.Open();

        }


        private void CloseConnection()
        {
            // Only a connection this instance owns is closed; a borrowed one stays open.
            if (!inTransaction)
                connection.Close();
        }

         /// <summary>
        /// Método para Select Conhecimento_NotaFiscal
        /// </summary>
        /// <param name="pEmpresa">Código da Empresa</param>
        /// <param name="pFilial">Código da filial</param>
        /// <param name="pUnidade">Código da unidade</param>
        /// <param name="pSerie">Código da serie</param>
        /// <param name="pNumero">Número conhecimento</param>
        /// <returns>Retorna uma lista de notas fiscais vinculadas ao conhecimento</returns>
        public  List<Types.Conhecimento_NotaFiscal> Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade,
                                                    int pDiferenciadorNumero, int pSerie, int pNumero, int pTipoDocumento)
        {
            // pTipoDocumento is compared with the integer values of the TipoDocumento enumeration.
            // Road documents go to SelectRodo and air documents go to SelectAereo. Any other value
            // throws before any database work is done.
            switch (pTipoDocumento)
            {
                case (int)TipoDocumento.ConhecimentoRodoviario: return SelectRodo(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero);
                case (int)TipoDocumento.ConhecimentoAereo: return SelectAereo(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero);
                default: throw new Exception("Documento não permite exportação");
            }

        }

        private List<Types.Conhecimento_NotaFiscal> SelectAereo(int pGrupo, int pEmpresa, int pFilial, int pUnidade,
                                                    int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            List<Types.Conhecimento_NotaFiscal> conhecimento_NotaFiscalLista = new List<Types.Conhecimento_NotaFiscal>();
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT ");
            // Most columns are wrapped in COALESCE so that a NULL reaches the reader as a default.
            // The order number becomes '', the series becomes '0', numeric amounts become 0, and a
            // missing issue date becomes the current date.
            sql.Append(" COALESCE(TRIM(conhecimentoaereoproprio_notafiscal.numeropedido),'')::VARCHAR AS numeropedidonotafiscal, ");
            sql.Append(" COALESCE(conhecimentoaereoproprio_notafiscal.serienotafiscal, '0')::VARCHAR AS serienotafiscal, ");
            sql.Append(" COALESCE(conhecimentoaereoproprio_notafiscal.numeronotafiscal,0) AS numeronotafiscal, ");
            // The date is turned into text in yyyy-mm-dd form, so DtEmissaoNotaFical receives a
            // string rather than a DateTime.
            sql.Append(" TO_CHAR(COALESCE(conhecimentoaereoproprio_notafiscal.dtemissao,CURRENT_DATE) ,'yyyy-mm-dd')::varchar AS dtemissaonotafiscal,  ");
            sql.Append(" COALESCE(conhecimentoaereoproprio_notafiscal.valorbasecalculoicms,0) AS valorbasecalculoicmsnotafiscal,  ");
            sql.Append(" COALESCE(conhecimentoaereoproprio_notafiscal.valoricms,0) AS valoricmsnotafiscal,  ");
            sql.Append(" COALESCE(conhecimentoaereoproprio_notafiscal.valorbasecalculoicmssubstituicaotributaria,0) AS valorbasecalculoicmssubstituicaotributarianotafiscal, ");
            sql.Append(" COALESCE(conhecimentoaereoproprio_notafiscal.valoricmssubstituicaotributaria,0) AS valoricmssubstituicaotributarianotafiscal,  ");
            sql.Append(" COALESCE(conhecimentoaereoproprio_notafiscal.valorproduto,0) AS valorprodutonotafiscal,  ");
            sql.Append(" COALESCE(conhecimentoaereoproprio_notafiscal.valormercadoria,0) AS valormercadorianotafiscal, ");
            // A NULL code here becomes 5102 rather than 0, unlike the other numeric columns.
            sql.Append(" COALESCE(conhecimentoaereoproprio_notafiscal.naturezaoperacao,5102) AS naturezaoperacaonotafiscal, ");
            sql.Append(" COALESCE(conhecimentoaereoproprio_notafiscal.peso,0) AS pesonotafiscal,  ");
            sql.Append(" COALESCE(conhecimentoaereoproprio_notafiscal.chaveacessonfe,'') AS chaveacessonfe, ");
            // 'Item' is put in front of the model value, so model 1 gives 'Item1'. A NULL model
            // makes the whole expression NULL, which Convert.ToString turns into an empty string.
            sql.Append(" 'Item' || conhecimentoaereoproprio_notafiscal.modelo AS modelonotafiscal, ");
            // numerodocumento and descricaooutros have no default. A NULL in either reaches the
            // object as an empty string through Convert.ToString.
            sql.Append(" conhecimentoaereoproprio_notafiscal.numerodocumento, ");
            sql.Append(" conhecimentoaereoproprio_notafiscal.descricaooutros ");
            sql.Append("FROM conhecimentoaereoproprio_notafiscal ");
            // The seven key values are written into the SQL text as integer literals rather than
            // bound as parameters. All seven must match for a row to be returned.
            sql.AppendFormat("WHERE conhecimentoaereoproprio_notafiscal.grupo = {0} ", pGrupo);
            sql.AppendFormat("AND conhecimentoaereoproprio_notafiscal.empresa = {0} ", pEmpresa);
            sql.AppendFormat("AND conhecimentoaereoproprio_notafiscal.filial = {0} ", pFilial);
            sql.AppendFormat("AND conhecimentoaereoproprio_notafiscal.unidade = {0} ", pUnidade);
            sql.AppendFormat("AND conhecimentoaereoproprio_notafiscal.diferenciadornumero = {0} ", pDiferenciadorNumero);
            sql.AppendFormat("AND conhecimentoaereoproprio_notafiscal.serie = {0} ", pSerie);
            sql.AppendFormat("AND conhecimentoaereoproprio_notafiscal.numero = {0} ", pNumero);

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(sql.ToString(), connection))
                {

                    // A timeout of 0 removes the time limit on the query.
                    command.CommandTimeout=0;

                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader reader = command.ExecuteReader())
                        {
                            // HasRows is checked before the loop so that an empty result is
                            // reported as an error. Here it is a plain Exception, which the
                            // general catch below wraps with a newline-joined message. SelectRodo
                            // raises the same text as an InvalidCastException instead, so callers
                            // see a different exception type depending on the document kind.
                            if (!reader.HasRows)
                                throw new Exception("Conhecimento sem nota fiscal.");

                            while (reader.Read())
                            {
                                Types.Conhecimento_NotaFiscal conhecimento_NotaFiscal = new Types.Conhecimento_NotaFiscal();
                                conhecimento_NotaFiscal.NumeroPedidoNotaFiscal = Convert.ToString(reader["numeropedidonotafiscal"]);
                                conhecimento_NotaFiscal.SerieNotaFiscal = Convert.ToString(reader["serienotafiscal"]);
                                // The numeric invoice number is kept as text, so 1234 becomes
                                // "1234".
                                conhecimento_NotaFiscal.NumeroNotaFiscal = Convert.ToString(reader["numeronotafiscal"]);
                                conhecimento_NotaFiscal.DtEmissaoNotaFical = Convert.ToString(reader["dtemissaonotafiscal"]);
                                conhecimento_NotaFiscal.ValorBaseCalculoICMSNotaFiscal = Convert.ToDecimal(reader["valorbasecalculoicmsnotafiscal"]);
                                conhecimento_NotaFiscal.ValorICMSNotaFiscal = Convert.ToDecimal(reader["valoricmsnotafiscal"]);
                                conhecimento_NotaFiscal.ValorBaseCalculoICMSSubstituicaoTributariaNotaFiscal = Convert.ToDecimal(reader["valorbasecalculoicmssubstituicaotributarianotafiscal"]);
                                conhecimento_NotaFiscal.ValorICMSSubstituicaoTributariaNotaFiscal = Convert.ToDecimal(reader["valoricmssubstituicaotributarianotafiscal"]);
                                conhecimento_NotaFiscal.ValorProdutoNotaFiscal = Convert.ToDecimal(reader["valorprodutonotafiscal"]);
                                conhecimento_NotaFiscal.ValorMercadoriaNotaFiscal = Convert.ToDecimal(reader["valormercadorianotafiscal"]);
                                // The value is never NULL because of the COALESCE above, so the
                                // conversion does not meet DBNull.
                                conhecimento_NotaFiscal.NaturezaOperacaoNotaFiscal = Convert.ToInt32(reader["naturezaoperacaonotafiscal"]);
                                conhecimento_NotaFiscal.PesoNotaFiscal = Convert.ToDecimal(reader["pesonotafiscal"]);
                                conhecimento_NotaFiscal.ChaveAcessoNFe = Convert.ToString(reader["chaveacessonfe"]);
                                conhecimento_NotaFiscal.ModeloNotaFiscal = Convert.ToString(reader["modelonotafiscal"]);
                                conhecimento_NotaFiscal.NumeroDocumento = Convert.ToString(reader["numerodocumento"]);
                                conhecimento_NotaFiscal.DescricaoOutros = Convert.ToString(reader["descricaooutros"]);
                 
                                conhecimento_NotaFiscalLista.Add(conhecimento_NotaFiscal);
                            }
                        }
                    }
                    finally
                    {
                            // Runs whether reading succeeded or threw. It closes an owned
                            // connection before the exception reaches the catch blocks.
                            CloseConnection();
                    }
                }
            }
            catch (InvalidCastException ex) 
            {
                // Conversion failures are rethrown with the same type and message but without the
                // original stack trace. Callers can still catch InvalidCastException.
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                // Other failures become a plain Exception. Its message lists the original message,
                // the inner exception and the inner stack trace on separate lines, and the last
                // two are empty when there is no inner exception.
                throw new Exception(string.Format("{0}\n{1}\n{2}", ex.Message, ex.InnerException, ex.InnerException != null ? ex.InnerException.StackTrace : null));
            }

            // Reached only after at least one row was read, so the returned list is never empty.
            return conhecimento_NotaFiscalLista;
        }

        /// <summary>
        /// Builds the same query shape as SelectAereo but against conhecimento_notafiscal, and it
        /// also reads numeroromaneio.
        /// </summary>
        private List<Types.Conhecimento_NotaFiscal> SelectRodo(int pGrupo, int pEmpresa, int pFilial, int pUnidade,
                                                    int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            List<Types.Conhecimento_NotaFiscal> conhecimento_NotaFiscalLista = new List<Types.Conhecimento_NotaFiscal>();
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT ");
            sql.Append(" COALESCE(TRIM(conhecimento_notafiscal.numeropedido),'')::VARCHAR AS numeropedidonotafiscal, ");
            sql.Append(" COALESCE(conhecimento_notafiscal.serienotafiscal, '0')::VARCHAR AS serienotafiscal, ");
            sql.Append(" COALESCE(conhecimento_notafiscal.numeronotafiscal,0) AS numeronotafiscal, ");
            sql.Append(" to_char(COALESCE(conhecimento_notafiscal.dtemissao,CURRENT_DATE) ,'yyyy-mm-dd')::varchar AS dtemissaonotafiscal,  ");
            sql.Append(" COALESCE(conhecimento_notafiscal.valorbasecalculoicms,0) AS valorbasecalculoicmsnotafiscal,  ");
            sql.Append(" COALESCE(conhecimento_notafiscal.valoricms,0) AS valoricmsnotafiscal,  ");
            sql.Append(" COALESCE(conhecimento_notafiscal.valorbasecalculoicmssubstituicaotributaria,0) AS valorbasecalculoicmssubstituicaotributarianotafiscal, ");
            sql.Append(" COALESCE(conhecimento_notafiscal.valoricmssubstituicaotributaria,0) AS valoricmssubstituicaotributarianotafiscal,  ");
            sql.Append(" COALESCE(conhecimento_notafiscal.valorproduto,0) AS valorprodutonotafiscal,  ");
            sql.Append(" COALESCE(conhecimento_notafiscal.valormercadoria,0) AS valormercadorianotafiscal, ");
            sql.Append(" COALESCE(conhecimento_notafiscal.naturezaoperacao,5102) AS naturezaoperacaonotafiscal, ");
            sql.Append(" COALESCE(conhecimento_notafiscal.peso,0) AS pesonotafiscal,  ");
            sql.Append(" COALESCE(conhecimento_notafiscal.chaveacessonfe,'') AS chaveacessonfe, ");
            sql.Append(" 'Item' || conhecimento_notafiscal.modelo AS modelonotafiscal, ");
            sql.Append(" conhecimento_notafiscal.numerodocumento, ");
            // numeroromaneio appears only in this road query, so air documents leave
            // NumeroRomaneio unset.
            sql.Append(" conhecimento_notafiscal.numeroromaneio, ");
            sql.Append(" conhecimento_notafiscal.descricaooutros ");            
            sql.Append("FROM conhecimento_notafiscal ");
            // As in SelectAereo, the key values go into the text as literals, and all seven must
            // match.
            sql.AppendFormat("WHERE conhecimento_notafiscal.grupo = {0} ", pGrupo);
            sql.AppendFormat("AND conhecimento_notafiscal.empresa = {0} ", pEmpresa);
            sql.AppendFormat("AND conhecimento_notafiscal.filial = {0} ", pFilial);
            sql.AppendFormat("AND conhecimento_notafiscal.unidade = {0} ", pUnidade);
            sql.AppendFormat("AND conhecimento_notafiscal.diferenciadornumero = {0} ", pDiferenciadorNumero);
            sql.AppendFormat("AND conhecimento_notafiscal.serie = {0} ", pSerie);
            sql.AppendFormat("AND conhecimento_notafiscal.numero = {0}", pNumero);

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(sql.ToString(), connection))
                {

                    command.CommandTimeout=0;

                    try
                    {
                        CreateConnection();
                        // The reader is disposed before the finally block closes the connection.
                        using (PgSqlDataReader reader = command.ExecuteReader())
                        {
                            if (!reader.HasRows)
                                throw new InvalidCastException("Conhecimento sem nota fiscal.");

                            while (reader.Read())
                            {
                                Types.Conhecimento_NotaFiscal conhecimento_NotaFiscal = new Types.Conhecimento_NotaFiscal();
                                conhecimento_NotaFiscal.NumeroPedidoNotaFiscal = Convert.ToString(reader["numeropedidonotafiscal"]);
                                conhecimento_NotaFiscal.SerieNotaFiscal = Convert.ToString(reader["serienotafiscal"]);
                                // The numeric invoice number is converted to its text form.
                                conhecimento_NotaFiscal.NumeroNotaFiscal = Convert.ToString(reader["numeronotafiscal"]);
                                conhecimento_NotaFiscal.DtEmissaoNotaFical = Convert.ToString(reader["dtemissaonotafiscal"]);
                                conhecimento_NotaFiscal.ValorBaseCalculoICMSNotaFiscal = Convert.ToDecimal(reader["valorbasecalculoicmsnotafiscal"]);
                                conhecimento_NotaFiscal.ValorICMSNotaFiscal = Convert.ToDecimal(reader["valoricmsnotafiscal"]);
                                conhecimento_NotaFiscal.ValorBaseCalculoICMSSubstituicaoTributariaNotaFiscal = Convert.ToDecimal(reader["valorbasecalculoicmssubstituicaotributarianotafiscal"]);
                                conhecimento_NotaFiscal.ValorICMSSubstituicaoTributariaNotaFiscal = Convert.ToDecimal(reader["valoricmssubstituicaotributarianotafiscal"]);
                                conhecimento_NotaFiscal.ValorProdutoNotaFiscal = Convert.ToDecimal(reader["valorprodutonotafiscal"]);
                                conhecimento_NotaFiscal.ValorMercadoriaNotaFiscal = Convert.ToDecimal(reader["valormercadorianotafiscal"]);
                                conhecimento_NotaFiscal.NaturezaOperacaoNotaFiscal = Convert.ToInt32(reader["naturezaoperacaonotafiscal"]);
                                conhecimento_NotaFiscal.PesoNotaFiscal = Convert.ToDecimal(reader["pesonotafiscal"]);
                                conhecimento_NotaFiscal.ChaveAcessoNFe = Convert.ToString(reader["chaveacessonfe"]);
                                conhecimento_NotaFiscal.ModeloNotaFiscal = Convert.ToString(reader["modelonotafiscal"]);
                                conhecimento_NotaFiscal.NumeroDocumento = Convert.ToString(reader["numerodocumento"]);
                                // A NULL romaneio number becomes an empty string.
                                conhecimento_NotaFiscal.NumeroRomaneio = Convert.ToString(reader["numeroromaneio"]);
                                conhecimento_NotaFiscal.DescricaoOutros = Convert.ToString(reader["descricaooutros"]);

                                conhecimento_NotaFiscalLista.Add(conhecimento_NotaFiscal);
                            }
                        }
                    }
                    finally
                    {
                        // Closes an owned connection even when reading throws.
                        CloseConnection();
                    }
                }
            }
            catch (InvalidCastException ex) 
            {
                // Keeps the exception type and message, including the no-invoice case raised
                // above.
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                // Any other error is flattened into one message made of the message, the inner
                // exception and the inner stack trace.
                throw new Exception(string.Format("{0}\n{1}\n{2}", ex.Message, ex.InnerException, ex.InnerException != null ? ex.InnerException.StackTrace : null));
            }

            // Holds one entry for each matching row, in the order the server returned them.
            return conhecimento_NotaFiscalLista;
        }

    }

}
