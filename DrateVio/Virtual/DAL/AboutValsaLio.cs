/*
 * Reads the version row of the aboutvalsalio table and copies its four columns into static members
 * of Types.AboutValsaLio. The class can build its own connection from a connection string, which
 * it then opens and closes on each call. It can also use a caller's connection, which it neither
 * opens nor closes. Select is the only public entry and wraps any failure in a plain Exception.
 */
using System;
using System.Text;
using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.DAL
{

    /// <summary>
    /// Loads the installed system version into static members of Types.AboutValsaLio instead of
    /// returning it. Every reader of those members sees the last loaded values.
    /// </summary>
    public class AboutValsaLio
    {

        PgSqlConnection connection;

        /// <summary>
        /// True when the connection came from the caller; CreateConnection and CloseConnection then
        /// leave its open state alone.
        /// </summary>
        private bool inTransaction = false;

        #region Construtores

        public AboutValsaLio(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        public AboutValsaLio(PgSqlConnection transactionConnection)
        {
            connection = transactionConnection;

            inTransaction = true;
        }

        #endregion

        void CreateConnection()
        {
            // A caller's connection must already be open. The flag is cleared before throwing, so
            // later calls on this instance open and close the connection themselves.
            if (inTransaction && connection.State == System.Data.ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction)
                connection.Open();
        }

        void CloseConnection()
        {
            if (!inTransaction)
                connection.Close();
        }

        public void Select()
        {
            StringBuilder sqlCommand = new StringBuilder();

            // --
            sqlCommand.Append("SELECT versaosistema, ");
            sqlCommand.Append("releasesistema, ");
            sqlCommand.Append("subreleasesistema, ");
            sqlCommand.Append("dtatualizacao ");
            sqlCommand.Append("FROM aboutvalsalio ");

            try
            {
                // --
                using (PgSqlCommand cmd = new PgSqlCommand(sqlCommand.ToString(), connection))
                {
                    // Zero lifts the command time limit, so the query waits as long as the server
                    // takes.
                    cmd.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            // Only the first row is used; any further rows are ignored.
                            reader.Read();

                            DrateVio.Virtual.Types.AboutValsaLio.Versao = Convert.ToString(reader["versaosistema"]);
                            DrateVio.Virtual.Types.AboutValsaLio.Release = Convert.ToString(reader["releasesistema"]);
                            DrateVio.Virtual.Types.AboutValsaLio.SubRelease = Convert.ToString(reader["subreleasesistema"]);
                            // Convert.ToString turns a NULL column into an empty string, while
                            // Convert.ToDateTime throws on a NULL dtatualizacao.
                            DrateVio.Virtual.Types.AboutValsaLio.Atualizacao = Convert.ToDateTime(reader["dtatualizacao"]);

                        } // using reader
                    }
                    finally
                    {
                        CloseConnection();
                    }
                } // using cmd
            }
            // --
            catch (Exception ex)
            {
                // Only the message and the inner exception text survive; the original exception
                // type and stack trace are not kept.
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }
    }
}
