/*
 * Loads rows of the arquivo.relatorio table into Types.Relatorio objects, looking them up either
 * by id or by an upper-cased report name together with an author number. Each instance works in
 * one of two modes set by its constructor. In one it owns a connection built from a connection
 * string and opens and closes it around every call. In the other it borrows a caller's open
 * connection and never opens or closes it. Every query pairs CreateConnection before execution
 * with CloseConnection in a finally block and rethrows failures as a plain Exception.
 */
using System;
using System.Text;
using System.Data;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    public class Relatorio
    {
        /// <summary>
        /// Váriavel connection. Esta váriavel é privada e recebe o parâmetro de conexão ao repositório.
        /// </summary>
        private PgSqlConnection connection;
        /// <summary>
        /// Varíavel que diz se a operação está dentro de uma transação.
        /// </summary>
        private bool inTransaction;
        /// <summary>
        /// Leaves connection null, so the query methods need an instance built by one of the other
        /// constructors, since CreateConnection would call Open on null.
        /// </summary>
        public Relatorio()
        {

        }
        /// <summary>
        /// inTransaction stays false here, so each call opens this connection and closes it again
        /// before returning.
        /// </summary>
        public Relatorio(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }
        /// <summary>
        /// Construtor em que é passada a conexão de uma transação para controlar e gerenciar o banco de dados.
        /// </summary>
        /// <param name="TransactionConnection">Conexão da transação.</param>
        public Relatorio(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }
        /// <summary>
        /// Método que verifica a conexão com o banco de dados e se a conexão está aberta ou não.
        /// </summary>
        private void CreateConnection()
        {
            // A borrowed connection found closed is not reopened here; clearing inTransaction also
            // makes later calls on this instance open and close the connection themselves.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction)
            {
                // Only an owned connection is opened; a borrowed one passed the closed-state check
                // above and is used as it is.
                connection.Open();
            }
        }
        /// <summary>
        /// Método qua fecha a conexão com o Banco de Dados.
        /// </summary>
        private void CloseConnection()
        {
            // Skipping Close for a borrowed connection keeps the caller's connection, and any
            // transaction on it, open between calls.
            if (!inTransaction)
            {
                connection.Close();
            }
        }
        public Types.Relatorio Select(long pId)
        {
            Types.Relatorio localRelatorio = null;
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT ");
            sql.Append("   arquivo.relatorio.id, ");
            sql.Append("   arquivo.relatorio.autor, ");
            sql.Append("   arquivo.relatorio.tipodocumento, ");
            sql.Append("   arquivo.relatorio.nomerelatorio, ");
            sql.Append("   arquivo.relatorio.descricao, ");
            sql.Append("   arquivo.relatorio.dtinc, ");
            sql.Append("   arquivo.relatorio.dtalt ");
            sql.Append("FROM arquivo.relatorio ");
            // The id is written into the SQL text as its decimal digits; for example, 42 gives
            // "WHERE arquivo.relatorio.id = 42".
            sql.AppendFormat("WHERE arquivo.relatorio.id = {0} ", pId.ToString());

            // Any failure below is rethrown as a plain Exception whose message joins the original
            // message and inner exception with a tab, e.g. "timeout\t" when there is no inner
            // exception; the original exception type does not reach the caller.
            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    // A timeout of zero lets the query run with no time limit.
                    cmd.CommandTimeout = 0;
                    // The finally runs CloseConnection even when CreateConnection or ExecuteReader
                    // throws before any reader exists, so an owned connection is not left open.
                    try
                    {
                        CreateConnection();
                        // For an owned connection, CloseConnection behaviour makes disposing the
                        // reader close it; for a borrowed one, Default keeps it open for the
                        // caller's next command.
                        using (PgSqlDataReader reader = cmd.ExecuteReader(inTransaction ? CommandBehavior.Default : CommandBehavior.CloseConnection))
                        {
                            // Each row read replaces localRelatorio, so the last matching row read
                            // is returned, and null when none matches.
                            while (reader.Read())
                            {
                                localRelatorio = new Types.Relatorio();

                                localRelatorio.Id = Convert.ToInt64(reader["id"]);
                                // Convert.ToInt32 and Convert.ToDateTime throw on a database NULL,
                                // while Convert.ToString turns it into an empty string, so only
                                // the text columns accept NULL.
                                localRelatorio.Autor = Convert.ToInt32(reader["autor"]);
                                localRelatorio.TipoDocumento = Convert.ToInt32(reader["tipodocumento"]);
                                localRelatorio.NomeRelatorio = Convert.ToString(reader["nomerelatorio"]);
                                localRelatorio.Descricao = Convert.ToString(reader["descricao"]);
                                localRelatorio.DtInc = Convert.ToDateTime(reader["dtinc"]);

                                // dtalt is the only column tested for NULL; when it is NULL, DtAlt
                                // keeps the value the new object gave it.
                                if (!Convert.IsDBNull(reader["dtalt"]))
                                {
                                    localRelatorio.DtAlt = Convert.ToDateTime(reader["dtalt"]);
                                }
                            }
                        }
                    }
                    finally { CloseConnection(); }
                }
            }
            catch (Exception ex) { throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException)); }

            return localRelatorio;
        }

        /// <summary>
        /// Finds a report by name and author; the name is compared without regard to case.
        /// </summary>
        public Types.Relatorio Select(string pNomeRelatorio, int pAutor)
        {
            Types.Relatorio localRelatorio = null;
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT ");
            sql.Append("   arquivo.relatorio.id, ");
            sql.Append("   arquivo.relatorio.autor, ");
            sql.Append("   arquivo.relatorio.tipodocumento, ");
            sql.Append("   arquivo.relatorio.nomerelatorio, ");
            sql.Append("   arquivo.relatorio.descricao, ");
            sql.Append("   arquivo.relatorio.dtinc, ");
            sql.Append("   arquivo.relatorio.dtalt ");
            sql.Append("FROM arquivo.relatorio ");
            sql.Append("WHERE UPPER(arquivo.relatorio.nomerelatorio) = :nomerelatorio ");
            // The author number goes into the SQL text, while the name is sent as the bound
            // parameter :nomerelatorio.
            sql.AppendFormat("AND arquivo.relatorio.autor = {0} ", pAutor);

            // Upper-casing here and UPPER on the column in SQL make "Vendas" and a stored "vendas"
            // both compare as "VENDAS"; this line is outside the try, so a null name throws a
            // NullReferenceException that reaches the caller unwrapped.
            string nomeRelatorio = pNomeRelatorio.ToString().ToUpper();

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    // This value fills the :nomerelatorio placeholder in the WHERE clause.
                    cmd.Parameters.AddWithValue(":nomerelatorio", nomeRelatorio);
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader reader = cmd.ExecuteReader(inTransaction ? CommandBehavior.Default : CommandBehavior.CloseConnection))
                        {
                            // As in Select by id, the last matching row read wins and no match
                            // leaves null.
                            while (reader.Read())
                            {
                                localRelatorio = new Types.Relatorio();

                                localRelatorio.Id = Convert.ToInt64(reader["id"]);
                                localRelatorio.Autor = Convert.ToInt32(reader["autor"]);
                                localRelatorio.TipoDocumento = Convert.ToInt32(reader["tipodocumento"]);
                                localRelatorio.NomeRelatorio = Convert.ToString(reader["nomerelatorio"]);
                                localRelatorio.Descricao = Convert.ToString(reader["descricao"]);
                                localRelatorio.DtInc = Convert.ToDateTime(reader["dtinc"]);

                                if (!Convert.IsDBNull(reader["dtalt"]))
                                {
                                    localRelatorio.DtAlt = Convert.ToDateTime(reader["dtalt"]);
                                }
                            }
                        }
                    }
                    finally { CloseConnection(); }
                }
            }
            catch (Exception ex) { throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException)); }

            return localRelatorio;
        }
    }
}
