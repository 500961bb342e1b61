/*
 * Reads the enviarplacaveiculonaobservacaoxml setting for one group, company and document type
 * from empresa_parametro, and stores it with the group and company on Types.Empresa_Parametro
 * instead of returning it. An object built from a connection string opens and closes its own
 * connection around the query. One built from an existing connection runs on it as it is and never
 * opens or closes it.
 */
using System;
using System.Text;

using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.DAL
{
    public class Empresa_Parametro
    {
        private PgSqlConnection connection = null;
        private bool inTransaction = false;

        public Empresa_Parametro(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        public Empresa_Parametro(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// A borrowed connection found closed clears inTransaction before the throw, so later calls
        /// on this object open and close that connection themselves.
        /// </summary>
        private void CreateConnection()
        {
            if (inTransaction && (connection.State == System.Data.ConnectionState.Closed))
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction) { connection.Open(); }
        }

        private void CloseConnection()
        {
            if (!inTransaction) { connection.Close(); }
        }

        /// <summary>
        /// Select na tabela empresa_parametro
        /// </summary>
        public void Select(int pGrupo, int pEmpresa, int pTipoDocumento)
        {
            StringBuilder sSql = new StringBuilder();

            // A NULL column becomes 2, so it reads as false below; only a stored 1 gives true.
            sSql.Append("SELECT COALESCE(enviarplacaveiculonaobservacaoxml, 2) AS enviarplacaveiculonaobservacaoxml ");
            sSql.Append("FROM empresa_parametro ");
            // The integer keys are written straight into the SQL text rather than bound as
            // parameters.
            sSql.AppendFormat("WHERE grupo = {0} ", pGrupo);
            sSql.AppendFormat("AND empresa = {0} ", pEmpresa);
            sSql.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);

            try
            {
                using (PgSqlCommand objSelectCommand = new PgSqlCommand(sSql.ToString(), connection) { CommandTimeout = 0 })
                {
                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader objSelectReader = objSelectCommand.ExecuteReader())
                        {
                            // No matching row is an error; if several rows match, only the first
                            // is read.
                            if (!objSelectReader.HasRows) throw new Exception("Não existe registro no parâmetro da empresa");

                            objSelectReader.Read();

                            Types.Empresa_Parametro.Grupo = pGrupo;
                            Types.Empresa_Parametro.Empresa = pEmpresa;
                            Types.Empresa_Parametro.EnviarPlacaVeiculoNaObservacaoXML = Convert.ToInt32(objSelectReader["enviarplacaveiculonaobservacaoxml"]) == 1 ? true : false;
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
                // Every failure is rethrown as a plain Exception whose text is the message, a tab
                // and the inner exception, if any; the original exception's type and stack trace
                // are not kept.
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }
    }
}
