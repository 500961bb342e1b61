/*
 * Works on rows of arquivo.solicitacao. It loads one by id into Types.Solicitacao, deletes one,
 * records an error message only when none is stored yet, and runs the database function
 * arquivo.fnc_solicitacao_acao for an id. Insert writes a byte array into arquivo.relatorio_upload
 * rather than arquivo.solicitacao. An instance built from a connection string opens and closes its
 * own connection per call. One given a connection leaves it open for the caller. Every method
 * except Insert rethrows failures as a plain Exception with the message and inner exception joined
 * by a tab.
 */
using System;
using System.Text;
using System.Data;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    public class Solicitacao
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
        /// Leaves connection null, so methods called on such an instance fail when CreateConnection
        /// calls Open.
        /// </summary>
        public Solicitacao()
        {

        }
        /// <summary>
        /// Owned mode: each method opens this connection and closes it before returning.
        /// </summary>
        public Solicitacao(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }
        /// <summary>
        /// Construtor em que é passada a conexão de uma transação para controlar e gerenciar o banco de dados.
        /// </summary>
        /// <param name="TransactionConnection">Conexão da transação.</param>
        public Solicitacao(PgSqlConnection TransactionConnection)
        {
            // Borrowed mode: the connection must already be open, and this class never closes it.
            connection = TransactionConnection;
            inTransaction = true;
        }
        /// <summary>
        /// Método que verifica a conexão com o banco de dados e se a conexão está aberta ou não.
        /// </summary>
        private void CreateConnection()
        {
            // A closed borrowed connection causes "Falha na conexão"; after that the instance
            // treats the connection as its own on later calls.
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
                // Close is skipped for a borrowed connection so the caller's transaction is not
                // ended.
                connection.Close();
            }
        }
        /// <summary>
        /// Stores arq as a new arquivo.relatorio_upload row with idrelatorio 1, an empty
        /// description, dtinc taken from the database clock by NOW() and ativo 1; there is no
        /// try/catch here, so errors reach the caller with their original type.
        /// </summary>
        public void Insert(byte[] arq)
        {
            using (PgSqlCommand cmd = new PgSqlCommand("INSERT INTO arquivo.relatorio_upload (idrelatorio, descricao, conteudoarquivo, dtinc, ativo) VALUES(1, '', :conteudo_arquivo, NOW(), 1);".ToString(), connection))
            {
                cmd.CommandTimeout = 0;
                // Declaring the type as ByteA sends the array as binary content into
                // conteudoarquivo.
                cmd.Parameters.Add(":conteudo_arquivo", PgSqlType.ByteA).Value = arq;
                try
                {
                    // The finally closes an owned connection even when the insert throws.
                    CreateConnection();

                    cmd.ExecuteNonQuery();
                }
                finally { CloseConnection(); }
            }
        }

        /// <summary>
        /// Returns the request with that id, or null if no row matches.
        /// </summary>
        public Types.Solicitacao Select(long pId)
        {
            Types.Solicitacao localSolicitacao = null;
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT ");
            sql.Append("   arquivo.solicitacao.id, ");
            sql.Append("   arquivo.solicitacao.tipo, ");
            sql.Append("   arquivo.solicitacao.mensagemerro, ");
            sql.Append("   arquivo.solicitacao.emaildestinatario, ");
            sql.Append("   arquivo.solicitacao.assuntoemail, ");
            sql.Append("   arquivo.solicitacao.mensagememail, ");
            sql.Append("   arquivo.solicitacao.acaolink, ");
            sql.Append("   arquivo.solicitacao.ediexportacao, ");
            sql.Append("   arquivo.solicitacao.nomearquivo, ");
            sql.Append("   arquivo.solicitacao.extensaoarquivo, ");
            sql.Append("   arquivo.solicitacao.dtinc ");
            sql.Append("FROM   arquivo.solicitacao ");
            // The id is concatenated into the text, e.g. 42 gives "WHERE  arquivo.solicitacao.id =
            // 42".
            sql.Append("WHERE  arquivo.solicitacao.id = " + pId.ToString());
           
            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();
                        // An owned connection is closed when the reader is disposed; a borrowed
                        // one stays open.
                        using (PgSqlDataReader reader = cmd.ExecuteReader(inTransaction ? CommandBehavior.Default : CommandBehavior.CloseConnection))
                        {
                            // Each row read replaces the result, so the last matching row wins.
                            while (reader.Read())
                            {
                                localSolicitacao = new Types.Solicitacao();

                                localSolicitacao.Id = Convert.ToInt64(reader["id"]);
                                localSolicitacao.Tipo = Convert.ToInt32(reader["tipo"]);
                                localSolicitacao.MensagemErro = Convert.ToString(reader["mensagemerro"]);
                                localSolicitacao.EmailDestinatario = Convert.ToString(reader["emaildestinatario"]);
                                localSolicitacao.AssuntoEmail = Convert.ToString(reader["assuntoemail"]);
                                localSolicitacao.MensagemEmail = Convert.ToString(reader["mensagememail"]);
                                // tipo, acaolink and ediexportacao go through Convert.ToInt32 and
                                // throw on NULL, while the text columns become empty strings when
                                // NULL.
                                localSolicitacao.AcaoLink = Convert.ToInt32(reader["acaolink"]);
                                localSolicitacao.EdiExportacao = Convert.ToInt32(reader["ediexportacao"]);
                                localSolicitacao.NomeArquivo = Convert.ToString(reader["nomearquivo"]);
                                localSolicitacao.ExtensaoArquivo = Convert.ToString(reader["extensaoarquivo"]);
                                localSolicitacao.DtInc = Convert.ToDateTime(reader["dtinc"]);
                            }
                        }
                    }
                    finally { CloseConnection(); }
                }
            }
            catch (Exception ex) { throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException)); }

            return localSolicitacao;
        }

        /// <summary>
        /// Deletes the request with that id; if no row matches, nothing happens and no error is
        /// raised.
        /// </summary>
        public void Delete(long pId)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("DELETE FROM arquivo.solicitacao ");
            sql.Append("WHERE id = " + pId);

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();

                        cmd.ExecuteNonQuery();
                    }
                    finally { CloseConnection(); }
                }
            }
            catch (Exception ex) { throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException)); }
        }

        /// <summary>
        /// Sets the error message only when the stored one is NULL or empty, so the first message
        /// recorded is kept.
        /// </summary>
        public void AtualizarMensagemErro(long pId, string cMensagem)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("UPDATE arquivo.solicitacao SET ");
            // For example, a stored NULL or '' becomes cMensagem, while a stored 'Timeout' stays
            // 'Timeout' whatever is passed.
            sql.Append(" mensagemerro = (CASE WHEN COALESCE(mensagemerro,'') = '' THEN :mensagem ELSE mensagemerro END)");

            // The id is concatenated into the WHERE clause, so only the row with that id is
            // updated.
            sql.Append("WHERE id = " + pId);

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    // A null cMensagem is sent as an empty string; the message then stays empty
                    // and a later call can still set it.
                    cmd.Parameters.AddWithValue(":mensagem", cMensagem ?? "");
                    try
                    {
                        CreateConnection();

                        cmd.ExecuteNonQuery();
                    }
                    finally { CloseConnection(); }
                }
            }
            catch (Exception ex) { throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException)); }
        }

        /// <summary>
        /// Runs arquivo.fnc_solicitacao_acao for the id for its effects in the database;
        /// ExecuteNonQuery discards any rows the SELECT * returns.
        /// </summary>
        public void Solicitacao_Acao(long pId)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("SELECT * ");
            sql.Append("FROM arquivo.fnc_solicitacao_acao");
            // For example, 9 produces "SELECT * FROM arquivo.fnc_solicitacao_acao(9); ".
            sql.AppendFormat("({0}); ", pId);

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();

                        // Under a borrowed connection, the function's changes become permanent
                        // only when the caller's transaction commits.
                        cmd.ExecuteNonQuery();
                    }
                    finally { CloseConnection(); }
                }
            }
            catch (Exception ex) { throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException)); }
        }
    }
}
