/*
 * Reads the states of one country from the estado table into a list of Types.Estado.
 * CreateConnection and CloseConnection open and close the connection only when the instance built
 * it from a connection string. A connection passed in for a transaction must already be open, and
 * it stays open afterwards. Query failures reach the caller as a plain Exception with a combined
 * message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.DAL
{
    public class Estado
    {
        /// <summary>
        /// Either created from a connection string or borrowed from a caller's transaction.
        /// </summary>
        PgSqlConnection connection;
        /// <summary>
        /// True for a borrowed connection, which the helpers then never open or close.
        /// </summary>
        private bool inTransaction = false;

        private void CreateConnection()
        {
            // A borrowed connection that is closed fails immediately. The flag is cleared first,
            // so later calls on this instance open the connection themselves.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }


            if (!inTransaction)
                connection.Open();

        }


        private void CloseConnection()
        {
            // Leaves a borrowed connection open for the caller.
            if (!inTransaction)
                connection.Close();


        }
        public Estado(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        public Estado(PgSqlConnection TransactionConnection)
        {
            this.connection = TransactionConnection;
            inTransaction = true;
        }


        /// <summary>
        /// Metodo que retorna os estados de um determinado pais
        /// </summary>
        /// <param name="pPais">Codigo Do Pais</param>
        public List<DrateVio.Virtual.Types.Estado> Select(string pPais)
        {
            List<DrateVio.Virtual.Types.Estado> estadoLista = new List<DrateVio.Virtual.Types.Estado>();

            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT ");
            sql.Append("pais, sigla, nome, ativoinativo, dtinc, dtalt, verificarsituacaoinscricaoestadualcadastro, codigoibge ");
            sql.Append("FROM estado ");
            // The country is bound as a parameter. A country with no states gives an empty list,
            // not an error.
            sql.Append("WHERE pais=@Pais ");

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(sql.ToString(), connection))
                {
                    command.Parameters.Add("@Pais", PgSqlType.VarChar).Value = pPais;

                    command.CommandTimeout=0;

                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                Types.Estado estado = new Types.Estado();
                                // Pais is taken from the argument rather than from the row; the
                                // WHERE clause makes them match.
                                estado.Pais = pPais;
                                estado.Sigla = Convert.ToString(reader["sigla"]);
                                estado.Nome = Convert.ToString(reader["nome"]);
                                estado.AtivoInativo = Convert.ToInt32(reader["ativoinativo"]);
                                // dtinc is read without a NULL check, so a NULL there makes
                                // Convert.ToDateTime throw. The catch below then wraps that
                                // exception.
                                estado.DtInc = Convert.ToDateTime(reader["dtinc"]);
                                // The three optional columns are assigned only when they are not
                                // NULL. For each missing one, the object keeps its default value.
                                if (!Convert.IsDBNull(reader["dtalt"]))
                                    estado.DtAlt = Convert.ToDateTime(reader["dtalt"]);
                                if (!Convert.IsDBNull(reader["verificarsituacaoinscricaoestadualcadastro"]))
                                    estado.VerificarSituacaoInscricaoEstadualCadastro = Convert.ToInt32(reader["verificarsituacaoinscricaoestadualcadastro"]);
                                if (!Convert.IsDBNull(reader["codigoibge"]))
                                    estado.CodigoIBGE = Convert.ToInt32(reader["codigoibge"]);


                                estadoLista.Add(estado);
                            }
                        }
                    }
                    finally
                    {
                        // Runs after success or failure, so an owned connection is always closed
                        // before the method exits.
                        CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // The rethrown exception carries only the message and the inner exception, joined
                // by a tab, not the original type.
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

            return estadoLista;
        }


    }

}
