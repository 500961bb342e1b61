/*
 * Reads dangerous-goods and group records from a PostgreSQL database through Devart's provider.
 * Each public query builds its SQL, opens the connection through CreateConnection, reads with a
 * data reader and closes the connection through CloseConnection in a finally block, so a
 * connection owned here is open only for the span of one call. A connection handed in by a caller
 * is treated as part of a transaction: it is never opened or closed here, and only its state is
 * checked. Failures are rethrown as a plain Exception whose message joins the original message and
 * the inner exception text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Devart.Data.PostgreSql;
using System.Data;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    public class ProdutoPerigoso
    {
        #region Transaction
        /// <summary>
        /// The connection is either created from a string and owned by this instance, or supplied
        /// by a caller that runs a transaction on it.
        /// </summary>
        PgSqlConnection connection;
        private void CreateConnection()
        {
            // A borrowed connection that is already closed cannot be reopened here. The flag is
            // cleared before throwing, so later calls on this instance open and close the
            // connection themselves.
            if (this.inTransaction && this.connection.State == ConnectionState.Closed)
            {
                this.inTransaction = false;
                throw new Exception("Falha na conexão");
            }
            else if (!this.inTransaction)
                connection.Open();
        }

        private void CloseConnection()
        {
            // Leaves a borrowed connection open so the caller's transaction can continue.
            if (!this.inTransaction)
                connection.Close();
        }

        bool inTransaction = false;
        #endregion

        #region Constructors
        public ProdutoPerigoso(String connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// The caller owns this connection and must have opened it already, because it is used as
        /// is and stays open after each query.
        /// </summary>
        public ProdutoPerigoso(PgSqlConnection TransactionConnection)
        {
            this.connection = TransactionConnection;
            this.inTransaction = true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Retorna um objeto completo com base nas informações do mercadoria
        /// </summary>
        /// <param name="informarNaturezaMercadoria">Identifica qual coluna deve ser utilizada para buscar a mercadoria perigosa (2 = natureza da mercadoria)</param>
        /// <param name="naturezaMercadoria">Descrição da mercadoria que será buscada</param>
        /// <param name="tipoCarga">Código do tipo de carga que será buscado</param>
        public Types.ProdutoPerigoso Select(int grupo, int empresa, int informarNaturezaMercadoria, string naturezaMercadoria, int tipoCarga)
        {
            try
            {
                // A value of 2 looks the row up by its description, and any other value, such as
                // 1, uses the numeric code. So tipoCarga is ignored when 2 is passed, and
                // naturezaMercadoria is ignored otherwise.
                String sql = (informarNaturezaMercadoria == 2) ? this.NaturezaMercadoria(grupo, empresa, naturezaMercadoria) : this.TipoCarga(grupo, empresa, tipoCarga);

                // A timeout of 0 lets the command run with no time limit.
                using (PgSqlCommand cmd = new PgSqlCommand(sql, this.connection) { CommandTimeout = 0 })
                {
                    try
                    {
                        this.CreateConnection();
                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            // Only the first row returned is read. Only codigoonu and descricao
                            // are mapped, and the other selected columns go unused.
                            reader.Read();
                            return new Types.ProdutoPerigoso()
                            {
                                NumeroONU = Convert.ToString(reader["codigoonu"]),
                                NomeApropriadoEmbarque = Convert.ToString(reader["descricao"])
                            };
                        }
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // The new exception carries the original message and the inner exception's text,
                // but not the original exception object or its stack trace.
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Builds the query for one cargo type by group, company and code, but does not run it. The
        /// integers are written straight into the SQL text.
        /// </summary>
        public String TipoCarga(int grupo, int empresa, int tipoCarga)
        {
            StringBuilder cmmdText = new StringBuilder();
            cmmdText.Append("SELECT codigo, ");
            cmmdText.Append("descricao, ");
            cmmdText.Append("gruporisco, ");
            cmmdText.Append("codigoonu, ");
            cmmdText.Append("quimico ");
            cmmdText.Append("FROM tipocarga ");
            cmmdText.AppendFormat("WHERE grupo = {0} ", grupo);
            cmmdText.AppendFormat("AND empresa = {0} ", empresa);
            cmmdText.AppendFormat("AND codigo = {0} ", tipoCarga);
            return cmmdText.ToString();
        }

        public String NaturezaMercadoria(int grupo, int empresa, String naturezaMercadoria)
        {
            StringBuilder cmmdText = new StringBuilder();
            cmmdText.Append("SELECT descricao, ");
            cmmdText.Append("gruporisco, ");
            cmmdText.Append("codigoonu, ");
            cmmdText.Append("quimico ");
            cmmdText.Append("FROM tipocarga ");
            cmmdText.AppendFormat("WHERE grupo = {0} ", grupo);
            cmmdText.AppendFormat("AND empresa = {0} ", empresa);
            // Single quotes are doubled so the text stays inside the SQL literal. Both sides are
            // trimmed and upper-cased, so " gasolina " matches a stored "GASOLINA".
            cmmdText.AppendFormat("AND UPPER(TRIM(descricao)) = UPPER(TRIM('{0}')) ", naturezaMercadoria == null ? null : naturezaMercadoria.Replace("'", "''"));
            return cmmdText.ToString();
        }

        /// <summary>
        /// Loads every group, with no filter on group or company.
        /// </summary>
        public List<Types.Grupo> Select()
        {
            List<Types.Grupo> lstGrupos = new List<Types.Grupo>();
            StringBuilder cmmdText = new StringBuilder();
            cmmdText.Append("SELECT codigo, ");
            cmmdText.Append("nome ");
            cmmdText.Append("FROM grupo ");
            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(cmmdText.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    try
                    {
                        this.CreateConnection();
                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            // An empty table is reported as an error rather than returned as an
                            // empty list.
                            if (!reader.HasRows)
                                throw new Exception("Não foi encontrado registro no grupo");
                            while (reader.Read())
                            {
                                Types.Grupo grupo = new Types.Grupo();
                                grupo.Codigo = Convert.ToInt32(reader["codigo"]);
                                grupo.Nome = Convert.ToString(reader["nome"]);
                                lstGrupos.Add(grupo);
                            }
                        }
                    }
                    finally
                    {
                        // Runs after reading finishes or after the no-rows exception, and before
                        // the outer catch rewraps that exception.
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
            return lstGrupos;
        }
        /// <summary>
        /// Retorna o grupo de acordo com o código inserido
        /// </summary>
        /// <param name="pGrupo">Código do grupo que será localizado</param>
        public Types.Grupo Select(int pGrupo)
        {
            Types.Grupo grupo = new Types.Grupo();
            StringBuilder cmmdText = new StringBuilder();
            cmmdText.Append("SELECT codigo, ");
            cmmdText.Append("nome ");
            cmmdText.Append("FROM grupo ");
            // Unlike the tipocarga queries, the group code is bound as a typed parameter instead
            // of being written into the text.
            cmmdText.Append("WHERE codigo = @Grupo");
            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(cmmdText.ToString(), connection))
                {
                    cmd.Parameters.Add("@Grupo", PgSqlType.Int).Value = pGrupo;
                    cmd.CommandTimeout = 0;
                    try
                    {
                        this.CreateConnection();
                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            if (!reader.HasRows)
                                throw new Exception("Não foi encontrado registro no grupo");
                            // If several rows share the code, only the first row is returned.
                            reader.Read();
                            grupo.Codigo = Convert.ToInt32(reader["codigo"]);
                            grupo.Nome = Convert.ToString(reader["nome"]);
                        }
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
            return grupo;
        }
        #endregion
    }
}
