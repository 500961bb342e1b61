/*
 * Reads, inserts and deletes rows of arquivo.relatorio_upload_parametro. Each row describes one
 * parameter of a report upload identified by idrelatorioupload: a name, a type number, prompt
 * text, a default value and options. Select and Delete act on all rows of one upload id, while
 * Insert adds a single row including a sequencia value that Select does not read back. Numbers are
 * written into the SQL text and text fields are sent as bound parameters. The connection is either
 * owned and opened and closed per call, or borrowed and left open, and failures are rethrown as a
 * plain Exception.
 */
using System;
using System.Text;
using System.Data;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    public class Relatorio_Upload_Parametro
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
        /// Leaves connection null; Open in CreateConnection then fails, so use one of the other
        /// constructors.
        /// </summary>
        public Relatorio_Upload_Parametro()
        {

        }
        /// <summary>
        /// Owned connection: every call below opens it and closes it again.
        /// </summary>
        public Relatorio_Upload_Parametro(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }
        /// <summary>
        /// Construtor em que é passada a conexão de uma transação para controlar e gerenciar o banco de dados.
        /// </summary>
        /// <param name="TransactionConnection">Conexão da transação.</param>
        public Relatorio_Upload_Parametro(PgSqlConnection TransactionConnection)
        {
            // The caller keeps ownership and must open this connection before calling any method.
            connection = TransactionConnection;
            inTransaction = true;
        }
        /// <summary>
        /// Método que verifica a conexão com o banco de dados e se a conexão está aberta ou não.
        /// </summary>
        private void CreateConnection()
        {
            // Clearing inTransaction before throwing switches this instance to opening and closing
            // the connection on later calls.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction)
            {
                // Owned connections are opened on every call and closed again by CloseConnection.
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
                connection.Close();
            }
        }
        /// <summary>
        /// The upload id can match several parameter rows, but only one object comes back: the last
        /// row read, or null when the upload has no parameters.
        /// </summary>
        public Types.Relatorio_Upload_Parametro Select(long idRevisaoRelatorio)
        {
            Types.Relatorio_Upload_Parametro localRelatorio_Upload_Parametro = null;
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT ");
            sql.Append("   arquivo.relatorio_upload_parametro.id, ");
            sql.Append("   arquivo.relatorio_upload_parametro.idrelatorioupload, ");
            sql.Append("   arquivo.relatorio_upload_parametro.nomeparametro, ");
            sql.Append("   arquivo.relatorio_upload_parametro.tipoparametro, ");
            sql.Append("   arquivo.relatorio_upload_parametro.prompttext, ");
            sql.Append("   arquivo.relatorio_upload_parametro.valordefault, ");
            sql.Append("   arquivo.relatorio_upload_parametro.opcoes ");
            sql.Append("FROM arquivo.relatorio_upload_parametro ");
            // For example, 7 gives "WHERE arquivo.relatorio_upload_parametro.idrelatorioupload =
            // 7".
            sql.AppendFormat("WHERE arquivo.relatorio_upload_parametro.idrelatorioupload = {0} ", idRevisaoRelatorio.ToString());

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();
                        // Default keeps a borrowed connection open; CloseConnection closes an
                        // owned one when the reader is disposed.
                        using (PgSqlDataReader reader = cmd.ExecuteReader(inTransaction ? CommandBehavior.Default : CommandBehavior.CloseConnection))
                        {
                            while (reader.Read())
                            {
                                localRelatorio_Upload_Parametro = new Types.Relatorio_Upload_Parametro();

                                localRelatorio_Upload_Parametro.Id = Convert.ToInt64(reader["id"]);
                                localRelatorio_Upload_Parametro.idRelatorioUpload = Convert.ToInt64(reader["idrelatorioupload"]);
                                localRelatorio_Upload_Parametro.NomeParametro = Convert.ToString(reader["nomeparametro"]);
                                // tipoparametro is converted with Convert.ToInt32 and throws on
                                // NULL, while the text columns around it turn NULL into an empty
                                // string.
                                localRelatorio_Upload_Parametro.TipoParametro = Convert.ToInt32(reader["tipoparametro"]);
                                localRelatorio_Upload_Parametro.PromptText = Convert.ToString(reader["prompttext"]);
                                localRelatorio_Upload_Parametro.ValorDefault = Convert.ToString(reader["valordefault"]);
                                localRelatorio_Upload_Parametro.Opcoes = Convert.ToString(reader["opcoes"]);
                            }
                        }
                    }
                    finally { CloseConnection(); }
                }
            }
            catch (Exception ex) { throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException)); }

            return localRelatorio_Upload_Parametro;
        }

        /// <summary>
        /// Inserts one parameter row; the affected row count from the command is not returned.
        /// </summary>
        public void Insert (Types.Relatorio_Upload_Parametro pRelatorio_UploadParametro)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("INSERT INTO arquivo.relatorio_upload_parametro ");
            sql.Append("(idrelatorioupload, sequencia, nomeparametro, tipoparametro, prompttext, valordefault, opcoes) ");
            sql.Append("VALUES( ");
            // With idRelatorioUpload 7, Sequencia 2 and TipoParametro 1, these two lines produce
            // "VALUES( 7, 2, :nomeparametro, 1, :prompttext, :valordefault, :opcoes); ".
            sql.AppendFormat("{0}, {1}, :nomeparametro, ", pRelatorio_UploadParametro.idRelatorioUpload, pRelatorio_UploadParametro.Sequencia);
            sql.AppendFormat("{0}, :prompttext, :valordefault, :opcoes); ", pRelatorio_UploadParametro.TipoParametro);

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    // The ?? "" stores a null text value as an empty string rather than NULL.
                    cmd.Parameters.AddWithValue(":nomeparametro", Convert.ToString(pRelatorio_UploadParametro.NomeParametro) ?? "");
                    cmd.Parameters.AddWithValue(":prompttext", Convert.ToString(pRelatorio_UploadParametro.PromptText) ?? "");
                    cmd.Parameters.AddWithValue(":valordefault", Convert.ToString(pRelatorio_UploadParametro.ValorDefault) ?? "");
                    cmd.Parameters.AddWithValue(":opcoes", Convert.ToString(pRelatorio_UploadParametro.Opcoes) ?? "");
                    try
                    {
                        // The connection is opened only after every parameter is bound, and the
                        // finally closes an owned one even if the insert fails.
                        CreateConnection();

                        cmd.ExecuteNonQuery();
                    }
                    finally { CloseConnection(); }
                }
            }
            catch (Exception ex) { throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException)); }
        }

        /// <summary>
        /// Removes every parameter row of that upload; the row count is not checked, so an upload
        /// with no parameters deletes nothing and does not throw.
        /// </summary>
        public void Delete (long idRevisaoRelatorio)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("DELETE FROM arquivo.relatorio_upload_parametro ");
            // For example, 7 gives "WHERE idrelatorioupload = 7".
            sql.AppendFormat("WHERE idrelatorioupload = {0} ", idRevisaoRelatorio.ToString());

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();

                        // Under a borrowed connection the delete only takes effect when the
                        // caller's transaction commits.
                        cmd.ExecuteNonQuery();
                    }
                    finally { CloseConnection(); }
                }
            }
            catch (Exception ex) { throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException)); }
        }

    }
}
