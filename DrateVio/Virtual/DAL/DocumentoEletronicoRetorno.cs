/*
 * Reads and writes rows of the documentoeletronicoretorno table, which maps a document type and a
 * numeric status code to a description and a return category. Each public method builds its SQL,
 * then brackets execution with CreateConnection and CloseConnection. Those two open and close the
 * connection only when the instance owns it, so an instance built around a caller's connection
 * leaves that connection open for the caller's transaction. Every failure reaches the caller as a
 * plain Exception whose message joins the original message and the inner exception with a tab.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Types;
using System.Data;

namespace DrateVio.Virtual.DAL
{
    public class DocumentoEletronicoRetorno
    {
        private PgSqlConnection connection;
        /// <summary>
        /// True when the connection came from the caller; CreateConnection and CloseConnection then
        /// leave its open state alone.
        /// </summary>
        bool inTransaction = false;

        private void CreateConnection()
        {
            // A caller-supplied connection must already be open. If it is closed, the flag is
            // cleared before throwing, so later calls on this instance open and close the
            // connection themselves.
            if ((inTransaction) && (connection.State == ConnectionState.Closed))
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction)
                connection.Open();
        }
        private void CloseConnection()
        {
            if (!inTransaction)
                connection.Close();
        }

        public DocumentoEletronicoRetorno(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }
        /// <summary>
        /// Expects an open connection; this instance never opens or closes it while inTransaction
        /// holds.
        /// </summary>
        public DocumentoEletronicoRetorno(PgSqlConnection transactionConnection)
        {
            connection = transactionConnection;
            inTransaction = true;
        }

        public void Insert(int tipoDocumento, int status, string descricao)
        {
            StringBuilder stbLocal = new StringBuilder();

            stbLocal.Append("INSERT INTO documentoeletronicoretorno ");
            // Columns are filled by position: document type, status as code, today's date as
            // dtinc, NULL dtalt, description (NULL when null, else the ToSqlValue output), and the
            // category from TipoRetorno.
            stbLocal.AppendFormat("SELECT {0}, {1}, '{2}'::DATE, NULL, {3}::VARCHAR, {4} ", tipoDocumento, status, System.DateTime.Today.ToString("yyyy-MM-dd"), descricao == null ? "NULL" : descricao.ToSqlValue(), TipoRetorno(status));
            // Makes a repeated insert of the same document type and status a no-op instead of
            // adding a second row.
            stbLocal.AppendFormat("WHERE NOT EXISTS (SELECT codigo FROM documentoeletronicoretorno WHERE tipodocumento = {0} AND codigo = {1})", tipoDocumento, status);

            try
            {
                // A CommandTimeout of 0 lets the statement run with no client-side time limit.
                using (PgSqlCommand command = new PgSqlCommand(stbLocal.ToString(), connection) { CommandTimeout = 0 })
                {
                    try
                    {
                        CreateConnection();
                        command.ExecuteNonQuery();
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // The original exception type and stack trace are dropped; only the message and
                // the inner exception's string form survive, separated by a tab.
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Maps a status to a category by range: below 200 gives 1, 200–299 gives 2, 300–399 gives
        /// 3, and 400 or above also gives 2. For example, 150→1, 250→2, 350→3 and 404→2.
        /// </summary>
        private int TipoRetorno(int status)
        {
            try
            {
                if (status < 200)
                {
                    return 1;
                }
                else if (status >= 200 && status <= 299)
                {
                    return 2;
                }
                else if (status >= 300 && status <= 399)
                {
                    return 3;
                }
                else
                {
                    return 2;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Returns every row for the document type. An empty result throws, and because the catch
        /// rewraps it, the caller sees "Codigo nao cadastrado" followed by a tab.
        /// </summary>
        public List<DrateVio.Virtual.Types.DocumentoEletronicoRetorno> Fill(int pTipoDocumento)
        {
            List<DrateVio.Virtual.Types.DocumentoEletronicoRetorno> lstLocal = new List<DrateVio.Virtual.Types.DocumentoEletronicoRetorno>();

            StringBuilder stbLocal = new StringBuilder();

            stbLocal.Append("SELECT tipodocumento, codigo, dtinc, dtalt, descricao, tipo ");
            stbLocal.Append("FROM documentoeletronicoretorno ");
            stbLocal.AppendFormat("WHERE tipodocumento = {0} ", pTipoDocumento);

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(stbLocal.ToString(), connection) { CommandTimeout = 0 })
                {
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader dr = command.ExecuteReader())
                        {
                            if (!dr.HasRows)
                                throw new Exception("Codigo nao cadastrado");

                            while (dr.Read())
                            {
                                // TipoDocumento comes from the argument rather than the column; a
                                // NULL dtalt becomes DateTime.MinValue.
                                lstLocal.Add(new DrateVio.Virtual.Types.DocumentoEletronicoRetorno()
                                {
                                    TipoDocumento = pTipoDocumento,
                                    Codigo = Convert.ToInt32(dr["codigo"]),
                                    DtInc = Convert.ToDateTime(dr["dtinc"]),
                                    DtAlt = dr["dtalt"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(dr["dtalt"]),
                                    Descricao = Convert.ToString(dr["descricao"]),
                                    Tipo = Convert.ToInt32(dr["tipo"])
                                });
                            }
                        }

                        // Returned inside the try so the finally still closes a connection this
                        // instance owns.
                        return lstLocal;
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
        /// Codes come back as text through the VARCHAR cast; unlike Fill, no matching rows yields
        /// an empty list rather than an exception.
        /// </summary>
        public List<string> FillCodigos(int pTipoDocumento)
        {
            List<string> lstLocal = new List<string>();

            StringBuilder stbLocal = new StringBuilder();

            stbLocal.Append("SELECT codigo::VARCHAR ");
            stbLocal.Append("FROM documentoeletronicoretorno ");
            stbLocal.AppendFormat("WHERE tipodocumento = {0} ", pTipoDocumento);

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(stbLocal.ToString(), connection) { CommandTimeout = 0 })
                {
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader dr = command.ExecuteReader())
                        {
                            while (dr.Read())
                                lstLocal.Add(Convert.ToString(dr["codigo"]));
                        }

                        return lstLocal;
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

        public DrateVio.Virtual.Types.DocumentoEletronicoRetorno SelectTipo(int pTipoDocumento, int pCodigoStatusResposta)
        {
            DrateVio.Virtual.Types.DocumentoEletronicoRetorno objTDERLocal = new DrateVio.Virtual.Types.DocumentoEletronicoRetorno();

            StringBuilder stbLocal = new StringBuilder();

            stbLocal.Append("SELECT descricao ");
            stbLocal.Append(", tipo ");
            stbLocal.Append("FROM documentoeletronicoretorno ");
            stbLocal.Append("WHERE tipodocumento = @TipoDocumento ");
            stbLocal.Append("AND codigo = @CodigoStatusResposta ");

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(stbLocal.ToString(), connection))
                {
                    // Values are bound as Int parameters here rather than formatted into the SQL
                    // text.
                    command.Parameters.Add("@TipoDocumento", PgSqlType.Int).Value = pTipoDocumento;
                    command.Parameters.Add("@CodigoStatusResposta", PgSqlType.Int).Value = pCodigoStatusResposta;
                    command.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader dr = command.ExecuteReader())
                        {
                            // Only the first matching row is read. HasRows is checked after Read,
                            // so no match throws before any column is accessed.
                            dr.Read();

                            if (!dr.HasRows)
                                throw new Exception("Codigo nao cadastrado");

                            // Codigo and TipoDocumento echo the arguments; DtInc and DtAlt stay at
                            // their defaults.
                            objTDERLocal.Codigo = pCodigoStatusResposta;
                            objTDERLocal.Descricao = Convert.ToString(dr["descricao"]);
                            objTDERLocal.Tipo = Convert.ToInt32(dr["tipo"]);
                            objTDERLocal.TipoDocumento = pTipoDocumento;
                            return objTDERLocal;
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
    }
}
