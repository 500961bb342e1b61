/*
 * Looks up rows of the serie table for a group and company: all of them, one by code, or one by
 * the serie text. Each query also builds serienome in SQL from descricao, a dash and serie, so
 * descricao Venda with serie 1 gives "Venda - 1". Every lookup either opens and closes a
 * connection built from a connection string, or uses a caller's connection without changing its
 * state. Failures are rethrown as a plain Exception holding the message and the inner exception
 * text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DrateVio.Virtual.Types;
using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.DAL
{
    public class Serie
    {
        PgSqlConnection connection;

        /// <summary>
        /// True when the connection is borrowed; it keeps CreateConnection and CloseConnection from
        /// opening or closing it.
        /// </summary>
        private bool inTransaction = false;

        void CreateConnection()
        {
            // A borrowed connection must arrive open. Clearing the flag before throwing makes
            // later calls on this instance open and close the connection themselves.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction)
                connection.Open();
        }

        void CloseConnection()
        {
            if (!inTransaction)
                connection.Close();
        }

        public Serie(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        public Serie(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;

            inTransaction = true;
        }

        /// <summary>
        /// Returns the series of pGrupo and pEmpresa, each labelled with them. No series gives an
        /// empty list.
        /// </summary>
        public List<DrateVio.Virtual.Types.Serie> Select(int pGrupo, int pEmpresa)
        {
            List<Types.Serie> SerieCollection = new List<Types.Serie>();


            StringBuilder sqlCommand = new StringBuilder();

            sqlCommand.Append("SELECT ");
            sqlCommand.Append("grupo, ");
            sqlCommand.Append("empresa, ");
            sqlCommand.Append("codigo, ");
            sqlCommand.Append("descricao, ");
            sqlCommand.Append("serie, ");
            sqlCommand.Append("(descricao || ' - ' || serie) AS serienome ");
            sqlCommand.Append("FROM serie ");
            // This overload binds group and company as Integer parameters, while the other two
            // lookups format them into the SQL text.
            sqlCommand.Append("WHERE grupo = @Grupo AND empresa = @Empresa ");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sqlCommand.ToString(), connection))
                {
                    cmd.Parameters.Add("@Grupo", PgSqlType.Integer).Value = pGrupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Integer).Value = pEmpresa;
                    // Zero removes the command time limit.
                    cmd.CommandTimeout = 0;


                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                Types.Serie nSerie = new Types.Serie();

                                // Group and company are copied from the arguments; the WHERE
                                // clause makes them equal to the row's columns.
                                nSerie.Grupo = pGrupo;
                                nSerie.Empresa = pEmpresa;
                                // Convert.ToInt32 throws on a NULL codigo, and the outer catch
                                // turns that into a plain Exception. Convert.ToString turns a NULL
                                // text column into an empty string, and a NULL descricao or serie
                                // makes serienome empty, since || with NULL gives NULL.
                                nSerie.Codigo = Convert.ToInt32(reader["codigo"]);
                                nSerie.Descricao = Convert.ToString(reader["descricao"]);
                                nSerie.Nome = Convert.ToString(reader["serie"]);
                                nSerie.SerieNome = Convert.ToString(reader["serienome"]);

                                SerieCollection.Add(nSerie);
                            }
                        } // using reader
                    }
                    finally
                    {
                        CloseConnection();
                    }
                } // using cmd
            }
            // --
            catch (Exception ex)
            {
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

            return SerieCollection;
        }

        public Types.Serie Select(int pGrupo, int pEmpresa, int pSerie)
        {
            Types.Serie nSerie = new Types.Serie();

            StringBuilder sqlCommand = new StringBuilder();

            sqlCommand.Append("SELECT ");
            sqlCommand.Append("grupo, ");
            sqlCommand.Append("empresa, ");
            sqlCommand.Append("codigo, ");
            sqlCommand.Append("descricao, ");
            sqlCommand.Append("serie, ");
            sqlCommand.Append("(descricao || ' - ' || serie) AS serienome ");
            sqlCommand.Append("FROM serie ");

            // All three keys are formatted into the SQL; with 1, 2 and 3 the filter reads WHERE
            // grupo = 1 AND empresa = 2 AND codigo = 3.
            sqlCommand.AppendFormat("WHERE grupo = {0} AND empresa = {1} AND codigo = {2}", pGrupo, pEmpresa, pSerie);

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sqlCommand.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            // If no row matches, an empty Serie is returned.
                            if (!reader.Read())
                                return nSerie;

                            // The early return above still passes through the finally, so an owned
                            // connection is closed on the not-found path as well.
                            nSerie.Grupo = pGrupo;
                            nSerie.Empresa = pEmpresa;
                            // Codigo is taken from the argument rather than the row, since the
                            // filter fixed it.
                            nSerie.Codigo = pSerie;
                            nSerie.Descricao = Convert.ToString(reader["descricao"]);
                            nSerie.Nome = Convert.ToString(reader["serie"]);
                            nSerie.SerieNome = Convert.ToString(reader["serienome"]);
                        } // using reader
                    }
                    finally
                    {
                        CloseConnection();
                    }
                } // using cmd
            }
            // --
            catch (Exception ex)
            {
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

            return nSerie;
        }

        /// <summary>
        /// Finds a series by the text in its serie column. Group and company go into the SQL text,
        /// and the text is bound as a VarChar parameter.
        /// </summary>
        public Types.Serie SelectBySigla(int pGrupo, int pEmpresa, string pSiglaSerie)
        {
            Types.Serie nSerie = new Types.Serie();

            StringBuilder sqlCommand = new StringBuilder();

            sqlCommand.Append("SELECT ");
            sqlCommand.Append("grupo, ");
            sqlCommand.Append("empresa, ");
            sqlCommand.Append("codigo, ");
            sqlCommand.Append("descricao, ");
            sqlCommand.Append("serie, ");
            sqlCommand.Append("(descricao || ' - ' || serie) AS serienome ");
            sqlCommand.Append("FROM serie ");

            sqlCommand.AppendFormat("WHERE grupo = {0} AND empresa = {1} AND serie = @SiglaSerie", pGrupo, pEmpresa);

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sqlCommand.ToString(), connection))
                {
                    // A null text is sent as an empty string, so it matches only series whose
                    // serie column is empty.
                    cmd.Parameters.Add("@SiglaSerie", PgSqlType.VarChar).Value = pSiglaSerie ?? string.Empty;
                    cmd.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            // As in Select, a missing row gives an empty Serie. If several rows
                            // match, only the first is used.
                            if (!reader.Read())
                                return nSerie;

                            nSerie.Grupo = pGrupo;
                            nSerie.Empresa = pEmpresa;
                            // Here the code is read from the row, because only the text was given.
                            nSerie.Codigo = Convert.ToInt32(reader["codigo"]);
                            nSerie.Descricao = Convert.ToString(reader["descricao"]);
                            nSerie.Nome = Convert.ToString(reader["serie"]);
                            nSerie.SerieNome = Convert.ToString(reader["serienome"]);
                        } // using reader
                    }
                    finally
                    {
                        CloseConnection();
                    }
                } // using cmd
            }
            // --
            catch (Exception ex)
            {
                // Only the message and the inner exception text are kept; the original exception
                // type and stack are not.
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

            return nSerie;
        }


    }
}
