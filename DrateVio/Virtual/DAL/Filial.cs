/*
 * Reads branch rows from the filial table for one group and company, either all of them as a list
 * or one chosen by code. Both queries bind their keys as parameters and follow the same connection
 * rule. An object made from a connection string opens and closes its own connection on each call.
 * One made from an existing connection runs on it without touching it, and throws if it finds it
 * closed.
 */
namespace DrateVio.Virtual.DAL
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Devart.Data.PostgreSql;

    /// <summary>
    /// Comportamento DAL
    /// </summary>
    public class Filial
    {
        private PgSqlConnection connection = null;
        /// <summary>
        /// A borrowed connection found closed clears inTransaction before the throw, so from then
        /// on this object opens and closes that connection itself.
        /// </summary>
        private void CreateConnection()
        {
            if (inTransaction && (connection.State == System.Data.ConnectionState.Closed))
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction) connection.Open();
        }

        private void CloseConnection()
        {
            if (!inTransaction) connection.Close();
        }
        /// <summary>
        /// True only when the connection came from the caller; it decides whether CreateConnection
        /// and CloseConnection touch the connection at all.
        /// </summary>
        private bool inTransaction = false;

        /// <summary>
        /// Utilização de uma conexão de transação 
        /// </summary>
        public Filial(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// Nova conexão 
        /// </summary>
        public Filial(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// Realiza a consulta na tabela filial
        /// </summary>
        public List<Types.Filial> Select(int pGrupo , int pEmpresa)
        {
            //Retorno
            List<Types.Filial> Retorno = new List<Types.Filial>();

            //Consulta
            StringBuilder sSQL = new StringBuilder();

            sSQL.Append("SELECT grupo, empresa, codigo, apelido, cidade FROM filial ");
            sSQL.Append("WHERE grupo = @Grupo ");
            sSQL.Append("AND empresa = @Empresa ");

            try
            {
                using (PgSqlCommand objSelectCommand = new PgSqlCommand(sSQL.ToString(), connection))
                {
                    objSelectCommand.Parameters.Add("@Grupo", PgSqlType.Integer).Value = pGrupo;
                    objSelectCommand.Parameters.Add("@Empresa", PgSqlType.Integer).Value = pEmpresa;
                    // Zero removes the command time limit, so a slow query waits instead of
                    // failing.
                    objSelectCommand.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader objSelectReader = objSelectCommand.ExecuteReader())
                        {
                            // No matching rows yields an empty list rather than an error, unlike
                            // the single-branch overload.
                            while (objSelectReader.Read())
                            {
                                Types.Filial F = new Types.Filial();

                                // Group and company come from the arguments; the WHERE clause
                                // makes them equal to the row's own values.
                                F.Grupo = pGrupo;
                                F.Empresa = pEmpresa;
                                // Convert.ToString turns a database NULL into an empty string,
                                // while Convert.ToInt32 throws on one.
                                F.Codigo = Convert.ToInt32(objSelectReader["codigo"]);
                                F.Apelido = Convert.ToString(objSelectReader["apelido"]);
                                F.Cidade = Convert.ToString(objSelectReader["cidade"]);
                                Retorno.Add(F);
                            }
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
                // Any failure, including a closed borrowed connection, reaches the caller as a new
                // plain Exception carrying the message and the inner exception text.
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

            // Reached only when the query ran, so the list holds one entry per matching row.
            return Retorno;
        }

        /// <summary>
        /// Realiza a consulta na tabela filial
        /// </summary>
        public Types.Filial Select(int pGrupo, int pEmpresa , int pFilial)
        {
            //Retorno
            Types.Filial Retorno = new Types.Filial();

            //Consulta
            StringBuilder sSQL = new StringBuilder();

            sSQL.Append("SELECT grupo, empresa, codigo, apelido, cidade FROM filial ");
            sSQL.Append("WHERE grupo = @Grupo ");
            sSQL.Append("AND empresa = @Empresa ");
            sSQL.Append("AND codigo = @Filial ");

            try
            {
                using (PgSqlCommand objSelectCommand = new PgSqlCommand(sSQL.ToString(), connection))
                {
                    objSelectCommand.Parameters.Add("@Grupo", PgSqlType.Integer).Value = pGrupo;
                    objSelectCommand.Parameters.Add("@Empresa", PgSqlType.Integer).Value = pEmpresa;
                    objSelectCommand.Parameters.Add("@Filial", PgSqlType.Integer).Value = pFilial;
                    objSelectCommand.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader objSelectReader = objSelectCommand.ExecuteReader())
                        {
                            // A missing branch code raises this error, which the catch below
                            // rewraps with a tab and the inner exception.
                            if (!objSelectReader.HasRows) throw new Exception("Não foi encontrado registro na filial");

                            // Only the first matching row is read.
                            objSelectReader.Read();

                            Retorno.Grupo = pGrupo;
                            Retorno.Empresa = pEmpresa;
                            Retorno.Codigo = pFilial;
                            Retorno.Codigo = Convert.ToInt32(objSelectReader["codigo"]);
                            Retorno.Apelido = Convert.ToString(objSelectReader["apelido"]);
                            Retorno.Cidade = Convert.ToString(objSelectReader["cidade"]);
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

            return Retorno;
        }
    }
}
