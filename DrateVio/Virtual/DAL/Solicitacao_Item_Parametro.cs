/*
 * Loads the parameters stored for one request item from arquivo.solicitacao_item_parametro, sorted
 * by sequencia. An instance built from a connection string opens and closes its own connection on
 * each call. One built from a caller's connection leaves that connection open for the caller's
 * transaction. Failures inside the try block are rethrown as one plain Exception that joins the
 * original message and inner exception text.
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
    #region Solicitacao_Item_Parametro
    public class Solicitacao_Item_Parametro
    {
        #region Variáveis - Construtores

        private PgSqlConnection connection;
        /// <summary>
        /// When true, the connection belongs to the caller and is never opened or closed here.
        /// </summary>
        private bool inTransaction;

        public Solicitacao_Item_Parametro()
        {
        }

        public Solicitacao_Item_Parametro(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        public Solicitacao_Item_Parametro(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// If a borrowed connection is found closed, the flag is cleared and an exception is
        /// raised. After that, later calls open and close the connection themselves.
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
        /// Returns null rather than an empty list when the item has no parameters.
        /// </summary>
        public
            List<DrateVio.Virtual.Types.Solicitacao_Item_Parametro>
            Select
            (
                long pIdSolicitacaoItem
            )
        {
            List<DrateVio.Virtual.Types.Solicitacao_Item_Parametro> list = null;
            StringBuilder vSql = new StringBuilder();

            vSql.Append("SELECT ");
            vSql.Append("   arquivo.solicitacao_item_parametro.id, ");
            vSql.Append("   arquivo.solicitacao_item_parametro.idsolicitacaoitem, ");
            vSql.Append("   arquivo.solicitacao_item_parametro.nomeparametro, ");
            vSql.Append("   arquivo.solicitacao_item_parametro.valorparametro, ");
            vSql.Append("   arquivo.solicitacao_item_parametro.sequencia ");
            vSql.Append("FROM   arquivo.solicitacao_item_parametro ");
            // The id is inserted as its decimal digits; for example, 15 gives "idsolicitacaoitem =
            // 15".
            vSql.AppendFormat("WHERE  arquivo.solicitacao_item_parametro.idsolicitacaoitem = {0} ", pIdSolicitacaoItem.ToString());
            vSql.Append("ORDER BY arquivo.solicitacao_item_parametro.sequencia ASC ");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(vSql.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader dataReader = cmd.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                DrateVio.Virtual.Types.Solicitacao_Item_Parametro solicitacao_item_parametro = new DrateVio.Virtual.Types.Solicitacao_Item_Parametro();
                                solicitacao_item_parametro.Id = Convert.ToInt64(dataReader["id"]);
                                // IdSolicitacaoItem is converted to Int32, so a stored id above
                                // Int32.MaxValue throws OverflowException even though the filter
                                // argument is a long.
                                solicitacao_item_parametro.IdSolicitacaoItem = Convert.ToInt32(dataReader["idsolicitacaoitem"]);
                                // A NULL name or value becomes "" through Convert.ToString.
                                solicitacao_item_parametro.NomeParametro = Convert.ToString(dataReader["nomeparametro"]);
                                solicitacao_item_parametro.ValorParametro = Convert.ToString(dataReader["valorparametro"]);
                                solicitacao_item_parametro.Sequencia = Convert.ToInt32(dataReader["sequencia"]);
                                if (list == null)
                                {
                                    list = new List<DrateVio.Virtual.Types.Solicitacao_Item_Parametro>();
                                }
                                list.Add(solicitacao_item_parametro);
                            }
                        }
                    }
                    finally
                    {
                        // Runs even when opening or reading throws, so an owned connection is
                        // closed on failure too.
                        CloseConnection();
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                // Rethrows with the original message and inner exception text separated by a tab.
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }
        #endregion        
    }
    #endregion
}
