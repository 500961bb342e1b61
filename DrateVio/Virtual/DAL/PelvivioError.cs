/*
 * Writes entries to logsistema and reads them back. Each entry is tagged with this program's code
 * from the sistema table and, given a user number, with the user's code and name. Every write
 * calls BuscaCodigoSistema first, which inserts the sistema row on first use, so one log call runs
 * several statements. With a connection string each statement opens and closes the connection
 * itself; with a borrowed connection they all run on it as it is. GravarMensagem sends its insert
 * failures to the Windows event log instead of the caller; the other methods let errors propagate.
 */
using System;
using System.Text;
using Devart.Data.PostgreSql;
using System.Diagnostics;

namespace DrateVio.Virtual.DAL
{
    public class PelvivioError
    {
        private PgSqlConnection connection = null;
        private bool inTransaction = false;

        public PelvivioError(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        public PelvivioError(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// A borrowed connection found closed clears inTransaction before the throw, so later calls
        /// on this object open and close that connection themselves.
        /// </summary>
        private void CreateConnection()
        {
            //Alguma coisa errada
            if (inTransaction && (connection.State == System.Data.ConnectionState.Closed))
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction) { connection.Open(); }
        }

        private void CloseConnection()
        {
            if (!inTransaction) { connection.Close(); }
        }

        /// <summary>
        /// The system code and user name are looked up while the parameters are filled, before the
        /// try, so a failure there reaches the caller rather than the event log. An explicit null
        /// pDadosOpcionais also throws here, from string.Join.
        /// </summary>
        public void GravarMensagem(Exception pExcecao, int pUsuario, string pNomeRotina, params string[] pDadosOpcionais)
        {
            StringBuilder sSql = new StringBuilder();
            sSql.Append("INSERT INTO logsistema (sequencia, sistema, datahora, computador, usuariosistema, rotina, mensagem, contexto, resolvido) ");
            sSql.Append("VALUES (FncSequence('logsistema', null, null, null, null, null, null), @Sistema, @DataHora, @Computador, @UsuarioSistema, @Rotina, @Mensagem, @Contexto, @Resolvido) ");
            sSql.Append("RETURNING sequencia; ");

            using (PgSqlCommand cmd = new PgSqlCommand(sSql.ToString(), connection))
            {
                // AddWithValue takes the PgSqlType as the parameter's initial value, which the
                // assignment then replaces.
                cmd.Parameters.AddWithValue("@Sistema", PgSqlType.BigInt).Value = BuscaCodigoSistema();
                cmd.Parameters.AddWithValue("@DataHora", PgSqlType.Date).Value = DateTime.Now;
                cmd.Parameters.AddWithValue("@Computador", PgSqlType.VarChar).Value = Environment.MachineName;
                cmd.Parameters.AddWithValue("@UsuarioSistema", PgSqlType.VarChar).Value = BuscaUsuario(pUsuario);
                cmd.Parameters.AddWithValue("@Rotina", PgSqlType.VarChar).Value = pNomeRotina;
                // The message column gets a fixed prefix before the exception text.
                cmd.Parameters.AddWithValue("@Mensagem", PgSqlType.VarChar).Value = "Erro ao envio do email: " + pExcecao.Message;
                // For message 'X' and optional data 'a' and 'b', the context is 'Erro: X', a blank
                // line, then 'a' and 'b' on separate lines.
                cmd.Parameters.AddWithValue("@Contexto", PgSqlType.VarChar).Value = string.Format("Erro: {1}{0}{0}" +
                                                                                                  "{2}",
                                                                                                  Environment.NewLine, pExcecao.Message, string.Join(Environment.NewLine, pDadosOpcionais));
                cmd.Parameters.AddWithValue("@Resolvido", PgSqlType.Integer).Value = 2;
                cmd.CommandTimeout = 0;

                try
                {
                    CreateConnection();
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // Insert failures end here. The first time, the event source is registered
                    // under the given log; the error text is then written there instead of being
                    // rethrown.
                    string eventSourceName = "DocumentoEletronico";
                    string logName = "Virtual";

                    if (!EventLog.SourceExists(eventSourceName))
                        EventLog.CreateEventSource(eventSourceName, logName);

                    EventLog.WriteEntry(eventSourceName, string.Format("Erro ao iniciar serviço:\r\n{0}\t{1}", ex.Message, ex.InnerException), EventLogEntryType.Error);
                }
                finally
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// Records one use of a service in logsistema, with the user's "codigo - nomecompleto".
        /// </summary>
        public void LogUtilizacaoServicos(int pUsuario, string pRotina, string pMensagem, string pContexto)
        {
            // The user lookup runs before the insert; on an owned connection, each opens and
            // closes the connection separately.
            GravarLogSistema(DateTime.Now, Environment.MachineName, BuscaUsuario(pUsuario), pRotina, pMensagem, pContexto);
        }

        /// <summary>
        /// Inserts one logsistema entry, stored with resolvido = 2 like GravarMensagem's.
        /// </summary>
        public void GravarLogSistema(DateTime pDataHora, string pComputador, object pUsuarioSistema, string pRotina, string pMensagem, string pContexto)
        {
            StringBuilder sSql = new StringBuilder();
            sSql.Append("INSERT INTO logsistema (sequencia, sistema, datahora, computador, usuariosistema, rotina, mensagem, contexto, resolvido) ");
            sSql.Append("VALUES (FncSequence('logsistema', null, null, null, null, null, null), @Sistema, @DataHora, @Computador, @UsuarioSistema, @Rotina, @Mensagem, @Contexto, @Resolvido) ");

            using (PgSqlCommand cmd = new PgSqlCommand(sSql.ToString(), connection))
            {
                cmd.Parameters.Add("@Sistema", PgSqlType.BigInt).Value = BuscaCodigoSistema();
                // Sent as a timestamp, so the time of day given by the caller is stored.
                cmd.Parameters.Add("@DataHora", PgSqlType.TimeStamp).Value = pDataHora;
                cmd.Parameters.Add("@Computador", PgSqlType.VarChar).Value = pComputador;
                // A user code with no usuario row makes the lookup return null, which is stored as
                // a database NULL.
                cmd.Parameters.Add("@UsuarioSistema", PgSqlType.VarChar).Value = pUsuarioSistema ?? DBNull.Value;
                cmd.Parameters.Add("@Rotina", PgSqlType.VarChar).Value = pRotina;
                cmd.Parameters.Add("@Mensagem", PgSqlType.VarChar).Value = pMensagem;
                cmd.Parameters.Add("@Contexto", PgSqlType.VarChar).Value = pContexto;
                cmd.Parameters.Add("@Resolvido", PgSqlType.Integer).Value = 2;
                cmd.CommandTimeout = 0;

                // There is no catch here, so a failed insert reaches the caller.
                try
                {
                    CreateConnection();
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// Returns today's messages logged under the context, one per line, oldest first.
        /// </summary>
        public string ConsultaLogSistema(string pContexto)
        {
            StringBuilder sSql = new StringBuilder();
            sSql.Append("SELECT mensagem FROM logsistema ");
            // current_date is the database's date, so only entries from its midnight onward are
            // returned. No entries gives an empty string, and each message ends with a line break.
            sSql.Append("WHERE contexto = @Contexto AND datahora >= current_date ");
            sSql.Append("ORDER BY sequencia");

            StringBuilder mensagens = new StringBuilder();
            using (PgSqlCommand cmd = new PgSqlCommand(sSql.ToString(), connection) { CommandTimeout = 0 })
            {
                cmd.Parameters.Add("@Contexto", PgSqlType.VarChar).Value = pContexto;
                try
                {
                    CreateConnection();
                    using (PgSqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                            mensagens.AppendLine(Convert.ToString(reader["mensagem"]));
                    }
                }
                finally
                {
                    CloseConnection();
                }
            }
            return mensagens.ToString();
        }

        private Object BuscaUsuario(int pUsuario)
        {
            StringBuilder sSql = new StringBuilder();
            // For code 7 and name 'Admin', PostgreSQL's || yields '7 - Admin'; a NULL name makes
            // the whole value NULL.
            sSql.Append("SELECT codigo || ' - ' || nomecompleto FROM usuario ");
            sSql.AppendFormat("WHERE codigo = COALESCE({0}, 1) ", pUsuario);

            using (PgSqlCommand cmd = new PgSqlCommand(sSql.ToString(), connection) { CommandTimeout = 0 })
            {
                try
                {
                    CreateConnection();
                    // ExecuteScalar returns null when no user row matches.
                    return cmd.ExecuteScalar();
                }
                finally
                {
                    CloseConnection();
                }
            }
        }

        public long BuscaCodigoSistema()
        {
            StringBuilder sSql = new StringBuilder();
            // COALESCE turns "no row with this name" into 0, which is the signal below for
            // creating the row.
            sSql.Append("SELECT COALESCE(max(sequencia),0) FROM sistema ");
            sSql.Append("WHERE nome = @NomeSistema ");

            using (PgSqlCommand cmd = new PgSqlCommand(sSql.ToString(), connection))
            {
                // CriarSistema inserts this same name, so the next lookup finds the row it
                // creates.
                cmd.Parameters.AddWithValue("@NomeSistema", PgSqlType.VarChar).Value = "DrateVio.DocumentoEletronico";
                cmd.CommandTimeout = 0;

                try
                {
                    CreateConnection();
                    long cod = (long)cmd.ExecuteScalar();

                    // An owned connection is closed before CriarSistema, which opens it again
                    // itself.
                    if (cod == 0) { CloseConnection(); return CriarSistema(); }

                    return cod;
                }
                finally
                {
                    CloseConnection();
                }
            }
        }

        private long CriarSistema()
        {
            StringBuilder sSql = new StringBuilder();

            sSql.Append("INSERT INTO sistema (sequencia, nome) ");
            // sequencia comes from the database function FncSequence, and RETURNING hands it back
            // as the scalar result read below.
            sSql.Append("VALUES (FncSequence('sistema', null, null, null, null, null, null), @NomeSistema) ");
            sSql.Append("RETURNING sequencia; ");

            using (PgSqlCommand cmd = new PgSqlCommand(sSql.ToString(), connection))
            {
                cmd.Parameters.AddWithValue("@NomeSistema", PgSqlType.VarChar).Value = "DrateVio.DocumentoEletronico";
                cmd.CommandTimeout = 0;

                try
                {
                    CreateConnection();
                    return (long)cmd.ExecuteScalar();
                }
                finally
                {
                    CloseConnection();
                }
            }
        }
    }
}
