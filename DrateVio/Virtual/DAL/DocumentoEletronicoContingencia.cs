/*
 * Reads, from the documentoeletronicocontingencia table, the contingency period that covers a
 * given emission moment for a group, company, branch and document type. The instance either owns a
 * connection built from a connection string, which it opens and closes around each query, or
 * borrows a caller's connection and leaves it open because inTransaction is set. Select builds a
 * parameterised query, opens through CreateConnection, maps the first returned row, and calls
 * CloseConnection in a finally block on every path.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.DAL.BancoDados;
using Devart.Data.PostgreSql;


namespace DrateVio.Virtual.DAL
{
    /// <summary>
    /// classe que manipula a tabela DocumentoEletronicoContingencia 	
    /// </summary>
    public class DocumentoEletronicoContingencia
    {
        private PgSqlConnection connection;

        /// <summary>
        /// Construtor para instanciar a class
        /// </summary>
        /// <param name="connStr">parametro de conexão com o bd</param>
        public DocumentoEletronicoContingencia(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// Borrows a connection from the caller, who must open it before Select runs and close it
        /// afterwards, since this class will neither open nor close it.
        /// </summary>
        public DocumentoEletronicoContingencia(PgSqlConnection transactionConnection)
        {
            connection = transactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// A borrowed connection is only checked here. If it is found closed, inTransaction is
        /// cleared and an exception is thrown, so from then on this instance opens and closes the
        /// connection itself.
        /// </summary>
        private void CreateConnection()
        {
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }
            else if (!inTransaction)
                connection.Open();

        }

        private void CloseConnection()
        {
            if (!inTransaction)
                connection.Close();
        }


        private bool inTransaction = false;

        #region [Select]
        /// <Summary>
        /// Select
        /// </Summary>
        public DrateVio.Virtual.Types.DocumentoEletronicoContingencia Select
        (
            int pGrupo,
            int pEmpresa,
            int pFilial,
            int pTipoDocumento,
            DateTime pDataEmissao
            )
        {
            DrateVio.Virtual.Types.DocumentoEletronicoContingencia _obj =
                new DrateVio.Virtual.Types.DocumentoEletronicoContingencia();

            #region Monta Comando SQL

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("SELECT grupo, ");
            sb.Append(" empresa, ");
            sb.Append(" filial, ");
            sb.Append(" tipodocumento, ");
            sb.Append(" dtinicial, ");
            sb.Append(" dtfinal, ");
            sb.Append(" descricaomotivo, ");
            sb.Append(" informacoesadicionais ");
            sb.Append(" FROM documentoeletronicocontingencia ");
            sb.Append(" WHERE grupo = @Grupo ");
            sb.Append(" AND empresa = @Empresa ");
            sb.Append(" AND filial = @Filial ");
            sb.Append(" AND tipodocumento = @TipoDocumento ");
            // BETWEEN includes both ends, and a period whose dtfinal is null runs up to the
            // current server time. For example, a period starting at 08:00 with no end matches an
            // emission at 09:00 when the query runs at 10:00, but not one stamped 11:00.
            sb.Append(" AND @DataEmissao BETWEEN dtinicial AND COALESCE(dtfinal,CURRENT_TIMESTAMP) ");

            #endregion

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sb.ToString(), connection))
                {
                    cmd.Parameters.AddWithValue("@Grupo", pGrupo);
                    cmd.Parameters.AddWithValue("@Empresa", pEmpresa);
                    cmd.Parameters.AddWithValue("@Filial", pFilial);
                    cmd.Parameters.AddWithValue("@TipoDocumento", pTipoDocumento);
                    cmd.Parameters.AddWithValue("@DataEmissao", pDataEmissao);

                    // Zero removes the command time limit, so the query may wait indefinitely.
                    cmd.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            // Only the first row is read. The key fields below come from the
                            // arguments rather than from the row.
                            reader.Read();


                            _obj.Grupo = pGrupo;
                            _obj.Empresa = pEmpresa;
                            _obj.Filial = pFilial;
                            _obj.TipoDocumento = pTipoDocumento;
                            _obj.DtInicial = Convert.ToDateTime(reader["dtinicial"]);
                            if (!Convert.IsDBNull(reader["dtfinal"]))
                                _obj.DtFinal = Convert.ToDateTime(reader["dtfinal"]);
                            // Each line break character becomes one space, so a \r\n pair turns
                            // into two spaces. A null column yields an empty string, because
                            // Convert.ToString returns one for a database null.
                            _obj.DescricaoMotivo =
                                Convert.ToString(reader["descricaomotivo"]).Replace("\n", " ").Replace("\r", " ");

                            _obj.InformacoesAdicionais =
                                Convert.ToString(reader["informacoesadicionais"]).Replace("\n", " ").Replace("\r", " ");
                        }
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception whose message joins the original message and
                // the text of its inner exception with a tab.
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

            return _obj;
        }
        #endregion

    }
}
