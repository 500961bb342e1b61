/*
 * Reads unit records from the PostgreSQL "unidade" table, for either the shared static
 * Types.Unidade state or UnidadeUI objects. Each query method builds its SQL, calls
 * CreateConnection, reads through a data reader and calls CloseConnection in a finally block.
 * Those two helpers open and close the connection only when the instance created it, so a
 * connection passed in by a caller stays open between calls. Select and SelectUI turn any error
 * into a new Exception, while SelectUIAll lets errors pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DrateVio.Virtual.Types;
using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.DAL
{
    public class Unidade
    {
        /// <summary>
        /// Either created and owned by this instance, or supplied by a caller for shared use.
        /// </summary>
        private PgSqlConnection connection;
        /// <summary>
        /// True while the connection belongs to a caller. It makes CreateConnection and
        /// CloseConnection leave opening and closing to that caller.
        /// </summary>
        private bool inTransaction = false;

        /// <summary>
        /// Builds a connection this instance owns. It is opened and closed around each query.
        /// </summary>
        public Unidade(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// Uses a caller's connection, which is expected to be open already. This instance never
        /// opens or closes it.
        /// </summary>
        public Unidade(PgSqlConnection transactionConnection)
        {
            connection = transactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// For an owned connection this opens it. For a borrowed one it only checks that the
        /// connection is still open.
        /// </summary>
        private void CreateConnection()
        {
            // A closed borrowed connection clears the flag before throwing. Later calls on this
            // instance then treat the connection as owned and open it themselves.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }
            if (!inTransaction) connection.Open();
        }

        /// <summary>
        /// Closes only an owned connection, so a caller's connection stays open for its next
        /// command.
        /// </summary>
        private void CloseConnection()
        {
            if (!inTransaction) connection.Close();
        }

        /// <summary>
        /// Loads one unit's mail settings into the static Types.Unidade properties. Every later
        /// reader of those properties sees the values from the last successful call.
        /// </summary>
        public void Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pTipoDocumento)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT unidade.descricao       , ");
            sb.Append("       COALESCE(unidade.email,'') AS email , ");
            sb.Append("       unidade.nomecontaemail  , ");
            sb.Append("       unidade.senhacontaemail , ");
            sb.Append("       unidade.servidorsmtp    , ");
            sb.Append("       unidade.servidorsmtpporta, ");
            sb.Append("       unidade.servidorpop3, ");
            sb.Append("       unidade.servidorpop3porta, ");
            sb.Append("       unidade.autenticacaosmtp, ");
            sb.Append("       unidade.autenticacaossl, ");
            sb.Append("       COALESCE(unidade_parametro.emailcopiadocumentoeletronico,'') AS emailcopiadocumentoeletronico ");
            sb.Append("FROM   unidade ");
            // The inner join keeps only units that have a unidade_parametro row for the given
            // document type. A unit without one returns no rows, and the method reports it as not
            // found.
            sb.Append("JOIN unidade_parametro ");
            sb.Append("    ON     unidade_parametro.grupo      = unidade.grupo ");
            sb.Append("    AND unidade_parametro.empresa       = unidade.empresa ");
            sb.Append("    AND unidade_parametro.filial        = unidade.filial ");
            sb.Append("    AND unidade_parametro.unidade       = unidade.codigo ");
            sb.Append("    AND unidade_parametro.tipodocumento = @TipoDocumento ");
            sb.Append("WHERE unidade.grupo = @Grupo ");
            sb.Append("AND unidade.empresa = @Empresa ");
            sb.Append("AND unidade.filial  = @Filial ");
            sb.Append("AND unidade.codigo  = @Unidade");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sb.ToString(), connection))
                {
                    cmd.Parameters.Add("@Grupo", PgSqlType.Int).Value = pGrupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Int).Value = pEmpresa;
                    cmd.Parameters.Add("@Filial", PgSqlType.Int).Value = pFilial;
                    cmd.Parameters.Add("@Unidade", PgSqlType.Int).Value = pUnidade;
                    cmd.Parameters.Add("@TipoDocumento", PgSqlType.Int).Value = pTipoDocumento;
                    // A timeout of 0 lets the command wait with no time limit.
                    cmd.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader dr = cmd.ExecuteReader())
                        {
                            // The empty-result check comes before Read. The outer catch wraps this
                            // exception, so the caller gets "Não foi encontrado registro na
                            // unidade" followed by a tab.
                            if (!dr.HasRows) throw new Exception("Não foi encontrado registro na unidade");
                            dr.Read();

                            // The key fields are set from the arguments, not from the row. The
                            // mail fields below follow, so the static state is written only after
                            // a row has been found.
                            Types.Unidade.Grupo = pGrupo;
                            Types.Unidade.Empresa = pEmpresa;
                            Types.Unidade.Filial = pFilial;
                            Types.Unidade.Codigo = pUnidade;

                            Types.Unidade.Descricao = Convert.ToString(dr["descricao"]);
                            Types.Unidade.EmailEmpresa = Convert.ToString(dr["email"]);
                            Types.Unidade.EmailCopiaDocumentoEletronico = Convert.ToString(dr["emailcopiadocumentoeletronico"]);
                            Types.Unidade.EmailName = Convert.ToString(dr["nomecontaemail"]);
                            Types.Unidade.EmailPassword = Convert.ToString(dr["senhacontaemail"]);
                            Types.Unidade.HostSMTP = Convert.ToString(dr["servidorsmtp"]);
                            // A NULL port column becomes 0. For example, a NULL servidorsmtpporta
                            // gives HostSMTPPort = 0.
                            Types.Unidade.HostSMTPPort = dr["servidorsmtpporta"] is DBNull ? 0 : Convert.ToInt32(dr["servidorsmtpporta"]);
                            Types.Unidade.HostPOP3 = Convert.ToString(dr["servidorpop3"]);
                            Types.Unidade.HostPOP3Port = dr["servidorpop3porta"] is DBNull ? 0 : Convert.ToInt32(dr["servidorpop3porta"]);
                            // EnableSSL is true only when autenticacaossl equals 1. A value of 0
                            // or 2 gives false.
                            Types.Unidade.EnableSSL = (Convert.ToInt32(dr["autenticacaossl"]) == 1 ? 1 : 0) == 1;
                        }
                    }
                    finally
                    {
                        // This runs whether the read worked or threw, so an owned connection never
                        // stays open after a call.
                        CloseConnection();
                    }

                }
            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception. Its message is the original message, a tab, and
                // the inner exception's text, which is empty when there is none.
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Returns one UnidadeUI for a group, company and branch. The unit code and description
        /// come from the first row read.
        /// </summary>
        public UnidadeUI SelectUI(int pGrupo, int pEmpresa, int pFilial)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append("codigo, ");
            sb.Append("descricao ");
            sb.Append("FROM   unidade ");
            sb.Append("WHERE grupo = @Grupo ");
            sb.Append("AND empresa = @Empresa ");
            sb.Append("AND filial  = @Filial ");

            UnidadeUI unidade = new UnidadeUI();

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sb.ToString(), connection))
                {
                    cmd.Parameters.Add("@Grupo", PgSqlType.Int).Value = pGrupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Int).Value = pEmpresa;
                    cmd.Parameters.Add("@Filial", PgSqlType.Int).Value = pFilial;
                    cmd.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader dr = cmd.ExecuteReader())
                        {
                            if (!dr.HasRows) throw new Exception("Não foi encontrado registro na unidade");
                            // Only the first row is read. The query has no ORDER BY, so when a
                            // branch has several units, the one returned is whichever the server
                            // sends first.
                            dr.Read();
                            unidade.Grupo = pGrupo;
                            unidade.Empresa = pEmpresa;
                            unidade.Filial = pFilial;
                            unidade.Codigo = Convert.ToInt32(dr["codigo"]);
                            unidade.Descricao = Convert.ToString(dr["descricao"]);
                            return unidade;
                        }
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Lists every unit in the table. Opening the connection and reading work as in the other
        /// methods, but failures are not wrapped.
        /// </summary>
        public List<UnidadeUI> SelectUIAll()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append("   grupo, ");
            sb.Append("   empresa, ");
            sb.Append("   filial, ");
            sb.Append("   codigo, ");
            sb.Append("   descricao ");
            sb.Append("FROM unidade ");
            // Sorts by grupo, empresa, filial, then codigo, so units of the same branch come out
            // together in code order.
            sb.Append("ORDER BY 1,2,3,4");

            List<UnidadeUI> lista = new List<UnidadeUI>();
            using (PgSqlCommand cmd = new PgSqlCommand(sb.ToString(), connection))
            {
                cmd.CommandTimeout = 0;
                try
                {
                    CreateConnection();
                    using (PgSqlDataReader dr = cmd.ExecuteReader())
                    {
                        // An empty table gives an empty list and no exception, unlike the
                        // single-row methods.
                        while (dr.Read())
                        {
                            UnidadeUI unidade = new UnidadeUI() 
                                                {
                                                    Grupo = Convert.ToInt32(dr["grupo"]),
                                                    Empresa = Convert.ToInt32(dr["empresa"]),
                                                    Filial = Convert.ToInt32(dr["filial"]),
                                                    Codigo = Convert.ToInt32(dr["codigo"]),
                                                    Descricao = Convert.ToString(dr["descricao"])
                                                 };
                            lista.Add(unidade);
                        }
                    }
                }
                finally
                {
                    CloseConnection();
                }
                
                // The list is returned only after the finally block has closed an owned
                // connection.
                return lista;
            }
        }
    }
}
