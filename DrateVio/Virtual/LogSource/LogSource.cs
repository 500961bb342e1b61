/*
 * Records failures of document-processing routines as rows in a PostgreSQL logsistema table.
 * Log.GravarMensagem picks a connection, looks up the user's display text through BuscaUsuario on
 * that same connection, maps the document type to a system code with BuscaCodigoSistema, and
 * inserts one row, swallowing any failure of the insert itself. The connection is kept per thread.
 * When a thread has none yet, the "default" connection string from configuration is Base64-decoded
 * by Krypto and used.
 */
using System;
using System.Linq;
using System.Text;
using System.Configuration;
using Devart.Data.PostgreSql;
using System.Data.SqlClient;

namespace DrateVio.Virtual.LogSource
{
    /// <summary>
    /// Converts text to and from Base64 over its ASCII bytes, so characters outside ASCII become
    /// '?' on the way in and do not survive a round trip.
    /// </summary>
    public static class Krypto
    {
        public static string TextEncrypt(string texto)
        {
            byte[] encbuff = System.Text.Encoding.ASCII.GetBytes(texto);
            string Encode = Convert.ToBase64String(encbuff);
            return Encode;
        }
        public static string TextDecrypt(string texto)
        {
            byte[] decbuff = Convert.FromBase64String(texto);
            string Decode = System.Text.Encoding.ASCII.GetString(decbuff);
            return Decode;
        }
    }

    public static class Log
    {
        /// <summary>
        /// Each thread gets its own copy, which is null until the first call on that thread;
        /// nothing here clears it, so later calls reuse it.
        /// </summary>
        [ThreadStatic]
        private static PgSqlConnection connection;
        public static void GravarMensagem(int pTipoDocumento, Exception pExcecao, int pUsuario, string pNomeRotina, string connectionString, params string[] pDadosOpcionais)
        {
            // Replaces this thread's connection for its later calls, so the last connection string
            // given on the thread wins for the two-argument-shorter overload too.
            connection = new PgSqlConnection(connectionString);
            GravarMensagem(pTipoDocumento, pExcecao, pUsuario, pNomeRotina, pDadosOpcionais);
        }

        public static void GravarMensagem(int pTipoDocumento, Exception pExcecao, int pUsuario, string pNomeRotina, params string[] pDadosOpcionais)
        {
            var sqlScript = new StringBuilder();
            sqlScript.Append("INSERT INTO logsistema (sequencia, sistema, datahora, computador, usuariosistema, rotina, mensagem, contexto, resolvido) ");
            sqlScript.Append("VALUES (Fnc_Sequence('logsistema', null, null, null, null, null, null), @Sistema, @DataHora, @Computador, @UsuarioSistema, @Rotina, @Mensagem, @Contexto, @Resolvido) ");
            sqlScript.Append("RETURNING sequencia; ");

            // Built on every call, but only used when this thread has no connection yet; the
            // assignment on the next line then makes it the thread's connection.
            var con = new PgSqlConnection(Krypto.TextDecrypt(ConfigurationManager.ConnectionStrings["default"].ConnectionString));                   
            using (var comando = new PgSqlCommand(sqlScript.ToString(), connection = connection ?? con))
            {
                // Both lookups run before the try block, so an exception from the user query
                // reaches the caller, while an insert failure is swallowed below. BuscaUsuario
                // opens and closes the same connection, so it is closed again before the insert
                // opens it.
                var codigoSistema = BuscaCodigoSistema(pTipoDocumento);
                var usuario = BuscaUsuario(pUsuario, connection);
                var mensagem = "Erro ao envio do email: " + pExcecao.Message;
                // With message "Timeout" and extras "A" and "B", this gives "Erro: Timeout", a
                // blank line, then A and B on separate lines.
                var contexto = string.Format("Erro: {1}{0}{0}" + "{2}", Environment.NewLine, pExcecao.Message, String.Join(Environment.NewLine, pDadosOpcionais));

                comando.Parameters.AddWithValue("@Sistema", PgSqlType.Int).Value = codigoSistema;
                comando.Parameters.AddWithValue("@DataHora", PgSqlType.Date).Value = DateTime.Now;
                comando.Parameters.AddWithValue("@Computador", PgSqlType.VarChar).Value = Environment.MachineName;
                comando.Parameters.AddWithValue("@UsuarioSistema", PgSqlType.VarChar).Value = usuario;
                comando.Parameters.AddWithValue("@Rotina", PgSqlType.VarChar).Value = pNomeRotina;
                comando.Parameters.AddWithValue("@Mensagem", PgSqlType.VarChar).Value = mensagem;
                comando.Parameters.AddWithValue("@Contexto", PgSqlType.VarChar).Value = contexto;
                comando.Parameters.AddWithValue("@Resolvido", PgSqlType.Int).Value = 2;
                // Zero removes the command time limit, so a blocked insert waits rather than
                // failing.
                comando.CommandTimeout = 0;
                try
                {
                    connection.Open();
                    comando.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    //nothing
                }
                finally
                {
                    connection.Close();
                }
            }
        }
        /// <summary>
        /// Returns "codigo - nomecompleto" for the user, or null when no row matches, because
        /// ExecuteScalar yields null and the string cast passes it through. The caller's connection
        /// is opened and closed here, so it must be closed on entry.
        /// </summary>
        static string BuscaUsuario(int pUsuario, PgSqlConnection connection)
        {
            var sqlScript = new StringBuilder();
            sqlScript.Append("SELECT codigo || ' - ' || nomecompleto FROM usuario ");
            sqlScript.Append("WHERE codigo = COALESCE(@Usuario,1) ");
            var comando = new PgSqlCommand(sqlScript.ToString(), connection);
            comando.Parameters.AddWithValue("@Usuario", pUsuario);
            comando.CommandTimeout = 0;
            using(comando)
            try
            {
                connection.Open();
                return (string)comando.ExecuteScalar();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Maps document types to system codes: 6 gives 4, 12 gives 5, 7 gives 6, and any other
        /// value gives 0, which is then stored as the log row's sistema.
        /// </summary>
        public static long BuscaCodigoSistema(int pTipoDocumento)
        {
            switch (pTipoDocumento)
            {
                case 6: //CT-e
                    return 4;

                case 12: //NF-e
                    return 5;

                case 7: //Fatura
                    return 6;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Inserts a sistema row named after the document type and returns its new sequencia. Types
        /// other than 6, 12 and 7 get an empty name and an empty observation. A database error is
        /// rethrown after the connection is closed in finally.
        /// </summary>
        private static long CriarSistema(PgSqlConnection connection, int pTipoDocumento)
        {
            var sqlScript = new StringBuilder();
            sqlScript.Append("INSERT INTO sistema (sequencia, nome, observacao, nomeprovider) ");
            sqlScript.Append("VALUES (Fnc_Sequence('sistema', null, null, null, null, null, null), @NomeSistema, @Observacao, @Provider) ");
            sqlScript.Append("RETURNING sequencia::BIGINT; ");

            using (var comando = new PgSqlCommand(sqlScript.ToString(), connection))
            {
                var nomeSistema = String.Empty;
                var observacao = String.Empty;

                switch (pTipoDocumento)
                {
                    case 6: //CT-e
                        nomeSistema = "CT-e";
                        observacao = "Conhecimento de Transporte eletrônico";
                        break;

                    case 12: //NF-e
                        nomeSistema = "NF-e";
                        observacao = "Nota Fiscal eletrônica";
                        break;

                    case 7: //Fatura
                        nomeSistema = "Fat-e";
                        observacao = "Fatura eletrônica";
                        break;
                }
                comando.Parameters.AddWithValue("@NomeSistema", PgSqlType.VarChar).Value = nomeSistema;
                comando.Parameters.AddWithValue("@Observacao", PgSqlType.VarChar).Value = observacao;
                comando.Parameters.AddWithValue("@Provider", PgSqlType.VarChar).Value = "Devart.Data.PostgreSql";
                comando.CommandTimeout = 0;
                try
                {
                    connection.Open();
                    return (long)comando.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    connection.Close();
                }
            }
        }
    }
}
