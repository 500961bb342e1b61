/*
 * Reads rows of arquivo.relatorio_upload, each holding a stored file as bytes with a description,
 * an inclusion date and an ativo flag, into Types.Relatorio_Upload objects. One query fetches a
 * row by its own id; the other fetches the row of a given idrelatorio whose ativo equals 1. An
 * instance built from a connection string opens and closes its own connection on every call. An
 * instance given a connection treats it as the caller's and leaves it open. Failures inside each
 * query are rethrown as a plain Exception carrying the original message and inner exception.
 */
using System;
using System.Text;
using System.Data;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    public class Relatorio_Upload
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
        /// Leaves connection null, so a query on an instance built this way fails when
        /// CreateConnection calls Open.
        /// </summary>
        public Relatorio_Upload()
        {

        }
        /// <summary>
        /// Owned mode: inTransaction stays false and each query opens and then closes this
        /// connection.
        /// </summary>
        public Relatorio_Upload(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }
        /// <summary>
        /// Construtor em que é passada a conexão de uma transação para controlar e gerenciar o banco de dados.
        /// </summary>
        /// <param name="TransactionConnection">Conexão da transação.</param>
        public Relatorio_Upload(PgSqlConnection TransactionConnection)
        {
            // Borrowed mode: the caller must have the connection open before any query and remains
            // responsible for closing it.
            connection = TransactionConnection;
            inTransaction = true;
        }
        /// <summary>
        /// Método que verifica a conexão com o banco de dados e se a conexão está aberta ou não.
        /// </summary>
        private void CreateConnection()
        {
            // A closed borrowed connection raises "Falha na conexão"; resetting inTransaction
            // first means later calls on this instance will open the connection themselves.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction)
            {
                connection.Open();
            }
        }
        /// <summary>
        /// Método qua fecha a conexão com o Banco de Dados.
        /// </summary>
        private void CloseConnection()
        {
            if (!inTransaction)
            {
                // A borrowed connection is never closed here, so the caller's transaction
                // survives.
                connection.Close();
            }
        }
        public Types.Relatorio_Upload Select(long pId)
        {
            Types.Relatorio_Upload localRelatorio_Upload = null;
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT ");
            sql.Append("   arquivo.relatorio_upload.id, ");
            sql.Append("   arquivo.relatorio_upload.idrelatorio, ");
            sql.Append("   arquivo.relatorio_upload.descricao, ");
            sql.Append("   arquivo.relatorio_upload.conteudoarquivo, ");
            sql.Append("   arquivo.relatorio_upload.dtinc, ");
            sql.Append("   arquivo.relatorio_upload.ativo ");
            sql.Append("FROM arquivo.relatorio_upload ");
            // The id is formatted into the SQL text; 15 gives "WHERE arquivo.relatorio_upload.id =
            // 15".
            sql.AppendFormat("WHERE arquivo.relatorio_upload.id = {0} ", pId.ToString());

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    // Zero removes the command time limit, which can matter when the row carries a
                    // large file.
                    cmd.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();
                        // Owned connections are closed when the reader is disposed; borrowed ones
                        // stay open through Default behaviour.
                        using (PgSqlDataReader reader = cmd.ExecuteReader(inTransaction ? CommandBehavior.Default : CommandBehavior.CloseConnection))
                        {
                            // Each row overwrites the result, so no match returns null.
                            while (reader.Read())
                            {
                                localRelatorio_Upload = new Types.Relatorio_Upload();

                                localRelatorio_Upload.Id = Convert.ToInt64(reader["id"]);
                                localRelatorio_Upload.IdRelatorio = Convert.ToInt64(reader["idrelatorio"]);
                                localRelatorio_Upload.Descricao = Convert.ToString(reader["descricao"]);
                                // The cast needs the bytea column delivered as a byte[]; a NULL
                                // arrives as DBNull, the cast throws InvalidCastException, and the
                                // catch below rewraps it.
                                localRelatorio_Upload.ConteudoArquivo = (byte[])reader["conteudoarquivo"];
                                localRelatorio_Upload.DtInc = Convert.ToDateTime(reader["dtinc"]);
                                // ativo is read as an int; SelectRevisaoAtiva treats the value 1
                                // as the active revision.
                                localRelatorio_Upload.Ativo = Convert.ToInt32(reader["ativo"]);
                            }
                        }
                    }
                    finally { CloseConnection(); }
                }
            }
            catch (Exception ex) { throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException)); }

            return localRelatorio_Upload;
        }

        /// <summary>
        /// Returns the upload of report pIdRelatorio whose ativo is 1, or null if there is none;
        /// with no ORDER BY, if more than one row is active the one returned depends on the order
        /// the database yields them.
        /// </summary>
        public Types.Relatorio_Upload SelectRevisaoAtiva(long pIdRelatorio)
        {
            Types.Relatorio_Upload localRelatorio_Upload = null;
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT ");
            sql.Append("   arquivo.relatorio_upload.id, ");
            sql.Append("   arquivo.relatorio_upload.idrelatorio, ");
            sql.Append("   arquivo.relatorio_upload.descricao, ");
            sql.Append("   arquivo.relatorio_upload.conteudoarquivo, ");
            sql.Append("   arquivo.relatorio_upload.dtinc, ");
            sql.Append("   arquivo.relatorio_upload.ativo ");
            sql.Append("FROM arquivo.relatorio_upload ");
            // The report id is written into the text, e.g. 3 gives "WHERE
            // arquivo.relatorio_upload.idrelatorio = 3 AND arquivo.relatorio_upload.ativo = 1".
            sql.AppendFormat("WHERE arquivo.relatorio_upload.idrelatorio = {0} ", pIdRelatorio.ToString());
            sql.Append("AND arquivo.relatorio_upload.ativo = 1 ");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader reader = cmd.ExecuteReader(inTransaction ? CommandBehavior.Default : CommandBehavior.CloseConnection))
                        {
                            while (reader.Read())
                            {
                                localRelatorio_Upload = new Types.Relatorio_Upload();

                                localRelatorio_Upload.Id = Convert.ToInt64(reader["id"]);
                                localRelatorio_Upload.IdRelatorio = Convert.ToInt64(reader["idrelatorio"]);
                                localRelatorio_Upload.Descricao = Convert.ToString(reader["descricao"]);
                                // Same NULL rules as in Select: a NULL file content or ativo
                                // throws, a NULL descricao becomes an empty string.
                                localRelatorio_Upload.ConteudoArquivo = (byte[])reader["conteudoarquivo"];
                                localRelatorio_Upload.DtInc = Convert.ToDateTime(reader["dtinc"]);
                                localRelatorio_Upload.Ativo = Convert.ToInt32(reader["ativo"]);
                            }
                        }
                    }
                    finally { CloseConnection(); }
                }
            }
            catch (Exception ex) { throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException)); }

            return localRelatorio_Upload;
        }
    }
}
