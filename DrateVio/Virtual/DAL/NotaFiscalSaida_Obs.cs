/*
 * Fetches the notafiscalsaida_obs rows of one document, identified by group, company, branch,
 * unit, issuer, number differentiator, series and number, and merges them into a single string.
 * Unlike the other DAL classes, it lets database errors reach the caller unwrapped, and it returns
 * null when nothing is found.
 */
using System;
using System.Text;
using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.DAL
{
    public class NotaFiscalSaida_Obs
    {
        private PgSqlConnection connection = null;
        private bool inTransaction = false;

        public NotaFiscalSaida_Obs(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        public NotaFiscalSaida_Obs(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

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

        public string GetObservacao(int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor,
                                     int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            StringBuilder sSQL = new StringBuilder();

            sSQL.Append("SELECT ");
            // Each descricao is trimmed, carriage returns become spaces and line feeds are
            // dropped. The texts are then joined with ' | ' in whatever order the rows arrive,
            // since there is no ORDER BY. Rows 'A' and 'B' give 'A | B'; no rows gives NULL.
            sSQL.Append("   ARRAY_TO_STRING(ARRAY_AGG(TRANSLATE(TRIM(descricao), '\r\n', ' ')), ' | ') AS observacao");
            sSQL.Append(" FROM notafiscalsaida_obs obs");
            sSQL.AppendFormat(" WHERE obs.Grupo = {0}", pGrupo);
            sSQL.AppendFormat(" AND obs.Empresa = {0}", pEmpresa);
            sSQL.AppendFormat(" AND obs.Filial = {0}", pFilial);
            sSQL.AppendFormat(" AND obs.Unidade = {0}", pUnidade);
            // Only the issuer value is bound as a parameter; the integers are written into the SQL
            // text.
            sSQL.Append(" AND obs.CnpjCpfCodigoEmissor = @CnpjCpfCodigoEmissor");
            sSQL.AppendFormat(" AND obs.Diferenciadornumero = {0}", pDiferenciadorNumero);
            sSQL.AppendFormat(" AND obs.Serie = {0}", pSerie);
            sSQL.AppendFormat(" AND obs.Numero = {0}", pNumero);
            sSQL.AppendLine(" AND obs.tipo = 1");

            using (PgSqlCommand objSelectCommand = new PgSqlCommand(sSQL.ToString(), connection) { CommandTimeout = 0 })
            {
                // A null issuer is sent as an empty string, so it matches rows holding an empty
                // value.
                objSelectCommand.Parameters.Add("@CnpjCpfCodigoEmissor", PgSqlType.VarChar).Value = pCnpjCpfCodigoEmissor ?? string.Empty;

                try
                {
                    CreateConnection();

                    using (PgSqlDataReader objSelectReader = objSelectCommand.ExecuteReader())
                    {
                        if (objSelectReader.Read())
                        {
                            // The NULL that an empty match produces comes back as null, not as an
                            // empty string.
                            if (Convert.IsDBNull(objSelectReader["observacao"])) { return null; }
                            else { return Convert.ToString(objSelectReader["observacao"]); }
                        }
                        else { return null; }
                    }
                }
                catch (Exception) { throw; }
                finally { CloseConnection(); }
            }
        }
    }
}
