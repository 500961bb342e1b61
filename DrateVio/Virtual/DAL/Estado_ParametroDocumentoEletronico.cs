/*
 * Inserts and reads rows of estado_parametrodocumentoeletronico through a Devart PostgreSQL
 * connection, keyed by country, state abbreviation, document type and service. Each public method
 * builds its SQL text and binds values, then runs it between CreateConnection and CloseConnection,
 * which open and close the connection only when this object created it. A connection passed in by
 * the caller must already be open, and it stays open, so calls can take part in the caller's
 * transaction. Any failure is rethrown as a plain Exception whose message joins the original
 * message and inner exception with a tab.
 */
using System;
using System.Text;
using System.Data;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    public class Estado_ParametroDocumentoEletronico
    {
        /// <summary>
        /// This connection is either created here from a connection string and owned by this
        /// object, or supplied by the caller and shared; inTransaction records which.
        /// </summary>
        private PgSqlConnection connection;
        private bool inTransaction = false;

        public Estado_ParametroDocumentoEletronico(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// This object never opens or closes the supplied connection, so the caller must open it
        /// before any call.
        /// </summary>
        public Estado_ParametroDocumentoEletronico(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            this.inTransaction = true;
        }

        /// <summary>
        /// For a shared connection this only checks that it is open. If it is closed, the flag is
        /// cleared and an exception is thrown, so from then on this object opens and closes that
        /// connection itself.
        /// </summary>
        void CreateConnection()
        {
            if ((this.inTransaction) && (this.connection.State == ConnectionState.Closed))
            {
                this.inTransaction = false;
                throw new Exception("Falha na conexão");
            }
            else if (!this.inTransaction)
                this.connection.Open();
        }

        /// <summary>
        /// This runs in every finally block, so an owned connection is closed even when the command
        /// fails.
        /// </summary>
        void CloseConnection()
        {
            if (!this.inTransaction)
                this.connection.Close();
        }

        public void Insert(Types.Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico)
        {
            StringBuilder sb = new StringBuilder();
            // Only six columns are written; tempoesperawebservice and versaolayout, which Select
            // reads, get whatever the table assigns to omitted columns.
            sb.Append("INSERT INTO estado_parametrodocumentoeletronico (pais, sigla, tipodocumento, servicodocumentoeletronico, ");
            sb.Append("urlwebservicedocumentoeletronicoproducao, urlwebservicedocumentoeletronicohomologacao) ");
            sb.Append("VALUES (@Pais, @Sigla, @TipoDocumento, @ServicoDocumentoEletronico, ");
            sb.Append("@UrlWebServiceDocumentoEletronicoProducao, @UrlWebservicedocumentoeletronicohomologacao) ");
            try
            {
                using (PgSqlCommand comando = new PgSqlCommand(sb.ToString(), connection))
                {
                    comando.Parameters.AddWithValue("@Pais", estadoParametroDocumentoEletronico.Pais);
                    comando.Parameters.AddWithValue("@Sigla", estadoParametroDocumentoEletronico.Sigla);
                    comando.Parameters.AddWithValue("@TipoDocumento", estadoParametroDocumentoEletronico.TipoDocumento);
                    comando.Parameters.AddWithValue("@ServicoDocumentoEletronico", estadoParametroDocumentoEletronico.ServicoDocumentoEletronico);
                    comando.Parameters.AddWithValue("@UrlWebServiceDocumentoEletronicoProducao", estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao);
                    comando.Parameters.AddWithValue("@UrlWebservicedocumentoeletronicohomologacao", estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao);
                    // Zero means the command waits with no time limit.
                    comando.CommandTimeout = 0;
                    try
                    {
                        this.CreateConnection();
                        comando.ExecuteNonQuery();
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                // Only the text of the original exception is kept. When there is no inner
                // exception the message ends in a bare tab, so "x" becomes "x\t".
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
        }

        /// <summary>
        /// Besides the parameter row, this reads the state's codigoibge and the service's schemaxsd
        /// from the joined tables.
        /// </summary>
        public Types.Estado_ParametroDocumentoEletronico Select(string pPais, string pSigla, int pTipoDocumento, int pServico)
        {
            Types.Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico = new Types.Estado_ParametroDocumentoEletronico();
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT estado.codigoibge, ");
            sb.Append(" estado_parametrodocumentoeletronico.pais, ");
            sb.Append(" estado_parametrodocumentoeletronico.sigla, ");
            sb.Append(" estado_parametrodocumentoeletronico.tipodocumento,");
            sb.Append(" estado_parametrodocumentoeletronico.servicodocumentoeletronico, ");
            sb.Append(" estado_parametrodocumentoeletronico.urlwebservicedocumentoeletronicoproducao, ");
            sb.Append(" estado_parametrodocumentoeletronico.urlwebservicedocumentoeletronicohomologacao, ");
            sb.Append(" estado_parametrodocumentoeletronico.tempoesperawebservice, ");
            sb.Append(" estado_parametrodocumentoeletronico.versaolayout, ");
            sb.Append(" servicodocumentoeletronico.schemaxsd ");
            sb.Append("FROM estado_parametrodocumentoeletronico ");
            // The join to estado matches on both pais and sigla, though the sigla condition is
            // written under the second JOIN. A parameter row with no matching estado or
            // servicodocumentoeletronico row is not found.
            sb.Append("JOIN estado ON estado.pais = estado_parametrodocumentoeletronico.pais  ");
            sb.Append("JOIN servicodocumentoeletronico ON estado_parametrodocumentoeletronico.servicodocumentoeletronico = servicodocumentoeletronico.codigo ");
            sb.Append("    AND estado.sigla = estado_parametrodocumentoeletronico.sigla ");
            sb.Append("WHERE estado_parametrodocumentoeletronico.pais = @Pais ");
            sb.Append("AND estado_parametrodocumentoeletronico.sigla = @Sigla ");
            // The integers are formatted into the SQL text; pTipoDocumento = 1 and pServico = 2
            // give "tipodocumento = 1" and "servicodocumentoeletronico = 2".
            sb.AppendFormat("AND estado_parametrodocumentoeletronico.tipodocumento = {0} ", pTipoDocumento);
            sb.AppendFormat("AND estado_parametrodocumentoeletronico.servicodocumentoeletronico = {0} ", pServico);
            try
            {
                using (PgSqlCommand comando = new PgSqlCommand(sb.ToString(), connection))
                {
                    // A null country or state is sent as an empty string, yet the returned object
                    // still carries the null that was passed in.
                    comando.Parameters.Add("@Pais", PgSqlType.VarChar).Value = pPais ?? string.Empty;
                    comando.Parameters.Add("@Sigla", PgSqlType.VarChar).Value = pSigla ?? string.Empty;
                    comando.CommandTimeout = 0;
                    try
                    {
                        this.CreateConnection();
                        using (PgSqlDataReader Sdr = comando.ExecuteReader())
                        {
                            // The outer handler catches this and rethrows it with a trailing tab.
                            if (!Sdr.HasRows)
                                throw new Exception("Não foi encontrado registro no parametro do documento eletronico por estado.");
                            Sdr.Read();
                            // The key fields are copied from the arguments, not read from the row.
                            estadoParametroDocumentoEletronico.Pais = pPais;
                            estadoParametroDocumentoEletronico.Sigla = pSigla;
                            estadoParametroDocumentoEletronico.TipoDocumento = pTipoDocumento;
                            estadoParametroDocumentoEletronico.ServicoDocumentoEletronico = pServico;
                            // Convert.ToString turns a database NULL into an empty string, whereas
                            // Convert.ToInt32 below throws on NULL.
                            estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao = Convert.ToString(Sdr["urlwebservicedocumentoeletronicoproducao"]);
                            estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao = Convert.ToString(Sdr["urlwebservicedocumentoeletronicohomologacao"]);
                            estadoParametroDocumentoEletronico.TempoEsperaWebservice = Convert.ToInt32(Sdr["tempoesperawebservice"]);
                            estadoParametroDocumentoEletronico.CodigoIBGEEstado = Convert.ToInt32(Sdr["codigoibge"]);
                            estadoParametroDocumentoEletronico.VersaoLayout = Convert.ToString(Sdr["versaolayout"]);
                            estadoParametroDocumentoEletronico.SchemaXSD = Convert.ToString(Sdr["schemaxsd"]);
                        }
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
            return estadoParametroDocumentoEletronico;
        }
    }
}
