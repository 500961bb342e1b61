/*
 * Reads the parameter templates configured for a document type and a tipo from
 * arquivo.solicitacao_parametro_tipodocumento, sorted by sequencia. An instance built from a
 * connection string opens and closes its own connection per call. One built from a caller's
 * connection leaves it open. The query matches rows only when both filters agree. It returns null
 * when no row matches. Failures inside the try block are rethrown as a plain Exception carrying
 * the original message and inner exception text.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using System.Collections.Generic;

using Devart.Data.PostgreSql;

using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    #region Solicitacao_Parametro_TipoDocumento
    public class Solicitacao_Parametro_TipoDocumento
    {
        #region Variáveis - Construtores

        private PgSqlConnection connection;
        /// <summary>
        /// When true, the connection was supplied by the caller, and CreateConnection and
        /// CloseConnection leave it as it is.
        /// </summary>
        private bool inTransaction;

        public Solicitacao_Parametro_TipoDocumento()
        {
        }

        public Solicitacao_Parametro_TipoDocumento(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        public Solicitacao_Parametro_TipoDocumento(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// A borrowed connection must already be open. If it is closed, the flag is cleared and an
        /// exception is raised, so later calls treat the connection as owned.
        /// </summary>
        private void CreateConnection()
        {
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (inTransaction == false)
            {
                connection.Open();
            }
        }

        private void CloseConnection()
        {
            if (inTransaction == false)
            {
                connection.Close();
            }
        }
        #endregion


        #region Métodos Padrões - Public
        /// <summary>
        /// Both arguments must match for a row to be returned; for example, (3, 1) selects only
        /// rows with tipodocumento 3 and tipo 1.
        /// </summary>
        public
            List<DrateVio.Virtual.Types.Solicitacao_Parametro_TipoDocumento>
            Select
            (
                int pTipoDocumento,
                int pTipo
            )
        {
            // Stays null until the first row arrives.
            List<DrateVio.Virtual.Types.Solicitacao_Parametro_TipoDocumento> list = null;
            StringBuilder vSql = new StringBuilder();

            vSql.Append("SELECT ");
            vSql.Append("   arquivo.solicitacao_parametro_tipodocumento.id, ");
            vSql.Append("   arquivo.solicitacao_parametro_tipodocumento.tipodocumento, ");
            vSql.Append("   arquivo.solicitacao_parametro_tipodocumento.tipo, ");
            vSql.Append("   arquivo.solicitacao_parametro_tipodocumento.sequencia, ");
            vSql.Append("   arquivo.solicitacao_parametro_tipodocumento.nomeparametro, ");
            vSql.Append("   arquivo.solicitacao_parametro_tipodocumento.valorparametro ");
            vSql.Append("FROM   arquivo.solicitacao_parametro_tipodocumento ");
            // Both integers are written into the SQL text as decimal digits.
            vSql.AppendFormat("WHERE  arquivo.solicitacao_parametro_tipodocumento.tipodocumento = {0} ", pTipoDocumento.ToString());
            vSql.AppendFormat("AND arquivo.solicitacao_parametro_tipodocumento.tipo = {0} ", pTipo.ToString());
            vSql.Append("ORDER BY arquivo.solicitacao_parametro_tipodocumento.sequencia ASC ");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(vSql.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();
                        // For an owned connection, CommandBehavior.CloseConnection closes the
                        // connection when the reader is disposed, and the finally then calls
                        // CloseConnection as well. For a borrowed connection, Default keeps the
                        // caller's connection open.
                        using (PgSqlDataReader dataReader = cmd.ExecuteReader(inTransaction ? CommandBehavior.Default : CommandBehavior.CloseConnection))
                        {
                            while (dataReader.Read())
                            {
                                DrateVio.Virtual.Types.Solicitacao_Parametro_TipoDocumento solicitacao_parametro_tipodocumento = new DrateVio.Virtual.Types.Solicitacao_Parametro_TipoDocumento();
                                // Every column is converted without a DBNull check, so a NULL id,
                                // tipodocumento, tipo or sequencia throws. NULL text columns
                                // become "".
                                solicitacao_parametro_tipodocumento.Id = Convert.ToInt64(dataReader["id"]);
                                solicitacao_parametro_tipodocumento.TipoDocumento = Convert.ToInt32(dataReader["tipodocumento"]);
                                solicitacao_parametro_tipodocumento.Tipo = Convert.ToInt32(dataReader["tipo"]);
                                solicitacao_parametro_tipodocumento.Sequencia = Convert.ToInt32(dataReader["sequencia"]);
                                solicitacao_parametro_tipodocumento.NomeParametro = Convert.ToString(dataReader["nomeparametro"]);
                                solicitacao_parametro_tipodocumento.ValorParametro = Convert.ToString(dataReader["valorparametro"]);
                                if (list == null)
                                {
                                    list = new List<DrateVio.Virtual.Types.Solicitacao_Parametro_TipoDocumento>();
                                }
                                list.Add(solicitacao_parametro_tipodocumento);
                            }
                        }
                    }
                    finally
                    {
                        // Closes an owned connection even when opening or reading fails.
                        CloseConnection();
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                // Rethrows with the original message, a tab, and the inner exception text.
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }
        #endregion        
    }
    #endregion
}
