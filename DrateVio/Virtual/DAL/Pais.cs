/*
 * Loads the whole pais table into a list of country objects, following the same connection pattern
 * as the other DAL classes. The pattern is an owned connection that is opened and closed per call,
 * or a borrowed transaction connection that is left open.
 */
namespace DrateVio.Virtual.DAL
{
    using Devart.Data.PostgreSql;
    using System;
    using System.Collections.Generic;
    using DrateVio.Virtual.Types;
    using DrateVio.Virtual.DAL.BancoDados;
    using System.Data;
    using System.Data.Common;
    using System.Text;
    public class Pais
    {
        private PgSqlConnection connection;

        /// <summary>
        /// A borrowed connection must already be open; if it is found closed, the flag is cleared
        /// and an exception is thrown, after which this instance manages the connection itself.
        /// </summary>
        private void CreateConnection()
        {
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction) connection.Open();
        }

        /// <summary>
        /// Only an owned connection is closed, so a caller's transaction survives the call.
        /// </summary>
        private void CloseConnection()
        {
            if (!inTransaction) connection.Close();
        }

        private bool inTransaction = false;
        public Pais(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// The caller keeps ownership of this connection and any transaction on it.
        /// </summary>
        public Pais(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// Returns every row with no filter and no ORDER BY, so the list order is whatever the
        /// database returns; an empty table yields an empty list, not null.
        /// </summary>
        public List<DrateVio.Virtual.Types.Pais> Select()
        {
            List<DrateVio.Virtual.Types.Pais> lstRetorno = new List<DrateVio.Virtual.Types.Pais>();
            StringBuilder strbLstPaises = new StringBuilder();
            strbLstPaises.Append("SELECT ");
            strbLstPaises.Append("codigo, nome, ativoinativo, dtinc, dtalt, codigoisoalfa2, codigonormaexecucaocief ");
            strbLstPaises.Append("FROM pais ");
            try
            {
                using (PgSqlCommand cmdLstPais = new PgSqlCommand(strbLstPaises.ToString(), this.connection))
                {
                    cmdLstPais.CommandTimeout = 0;
                    try
                    {
                        this.CreateConnection();
                        using (PgSqlDataReader drLstPais = cmdLstPais.ExecuteReader())
                        {
                            while (drLstPais.Read())
                            {
                                DrateVio.Virtual.Types.Pais ePais = new DrateVio.Virtual.Types.Pais();
                                ePais.Codigo = Convert.ToString(drLstPais["codigo"]);
                                ePais.Nome = Convert.ToString(drLstPais["nome"]);
                                ePais.AtivoInativo = Convert.ToInt32(drLstPais["ativoinativo"]);
                                // Convert.ToDateTime throws on a NULL dtinc or dtalt, and that
                                // exception surfaces through the wrapping catch below.
                                ePais.DtInc = Convert.ToDateTime(drLstPais["dtinc"]);
                                ePais.DtAlt = Convert.ToDateTime(drLstPais["dtalt"]);
                                ePais.CodigoISOAlfa2 = Convert.ToString(drLstPais["codigoisoalfa2"]);
                                ePais.CodigoNormaExecucaoCIEF = Convert.ToString(drLstPais["codigonormaexecucaocief"]);
                                lstRetorno.Add(ePais);
                            }
                        }
                    }
                    finally
                    {
                        this.CloseConnection();
                    }

                }
            }
            catch (Exception e)
            {
                // The rethrown Exception carries only the text of the original message and inner
                // exception, joined by a tab.
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }

            return lstRetorno;
        }

    }
}
