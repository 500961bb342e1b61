/*
 * Checks and records city parameter rows in a PostgreSQL database through one connection held per
 * instance. Each public method builds its SQL and then brackets execution with CreateConnection
 * and CloseConnection. Those helpers open and close the connection only when the instance created
 * it from a connection string. When the caller passes in its own connection, the helpers leave it
 * untouched, so several objects can work inside one transaction. The two Exists overloads count
 * rows in cidade_parametro, and CadastraMunicipio hands the registration of a municipality to a
 * database function.
 */
using System;
using System.Data;
using System.Text;
using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.DAL
{
    public class Cidade_Parametro
    {
        #region Constructors

        /// <summary>
        /// Either built here from a connection string or supplied by the caller. The parameterless
        /// constructor leaves it null, so an instance built that way has no connection to run any
        /// query with.
        /// </summary>
        PgSqlConnection connection;
        /// <summary>
        /// True when the connection belongs to the caller. It decides whether the helpers open and
        /// close the connection or leave it as they found it.
        /// </summary>
        private bool inTransaction = false;

        /// <summary>
        /// Construtor vazio. Utilizado em caso de querys off_line
        /// </summary>
        public Cidade_Parametro()
            : base()
        {
        }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public Cidade_Parametro(string connStr)
            : base()
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// Construtor da classe para trabalhar no mesmo transaction
        /// </summary>
        /// <param name="TransactionConnection"></param>
        public Cidade_Parametro(PgSqlConnection TransactionConnection)
            : base()
        {
            this.connection = TransactionConnection;
            inTransaction = true;
        }

        #endregion

        #region Metodos Privados

        private void CreateConnection()
        {
            // A borrowed connection must already be open, because this class never opens it in
            // that mode. On this failure the flag is cleared before throwing, so later calls on
            // the same instance treat the connection as their own and open and close it
            // themselves.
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
            // Leaves a borrowed connection open so the caller's transaction can continue after
            // this query.
            if (!inTransaction)
                connection.Close();


        }


        #endregion

        /// <summary>
        /// Método para verificar se um determinado parametro existe para uma determinada cidade
        /// </summary>
        /// <param name="pWhere">Where contendo todos os campos do objeto que não posso ser repetidos</param>
        /// <returns>Se retorna true existe uma determinado objeto do banco caso contrario false</returns>
        public bool Exists(string pWhere)
        {
            bool ok = false;

            StringBuilder sql = new StringBuilder();

            sql.AppendLine("SELECT COUNT(1) ");
            sql.AppendLine("FROM cidade_parametro ");
            // pWhere is appended unchanged after WHERE, so it must be a complete SQL condition,
            // such as "pais='BR' AND uf='SP'". An empty string leaves a bare WHERE, and the
            // statement then fails on the server.
            sql.AppendLine("WHERE ").Append(pWhere);

            using (PgSqlCommand command = new PgSqlCommand(sql.ToString(), connection))
            {
                // A timeout of 0 removes the time limit, so the call waits for the server however
                // long the count takes.
                command.CommandTimeout=0;

                try
                {
                    CreateConnection();
                    // COUNT(1) is read as a 64-bit integer, and any count above zero gives true.
                    // For example, 3 matching rows give true and 0 rows give false.
                    ok = Convert.ToBoolean(Convert.ToInt64(command.ExecuteScalar()) > 0 ? true : false);
                }
                finally
                {
                    // Runs even when the query throws, so a connection this instance owns is not
                    // left open.
                    CloseConnection();
                }


            }

            return ok;
        }

        public bool Exists(string pPais, string pUF, string pNomeCidade)
        {
            bool ok = false;

            StringBuilder sql = new StringBuilder();
            
            sql.AppendLine("SELECT COUNT(1) ");
            sql.AppendLine("FROM cidade_parametro ");
            sql.AppendLine("WHERE pais=@Pais ");
            sql.AppendLine("AND uf=@UF ");
            sql.AppendLine("AND nome=@Nome ");

            using (PgSqlCommand command = new PgSqlCommand(sql.ToString(), connection))
            {
                // Null arguments become empty strings. A null name therefore matches rows whose
                // column holds '' and never rows where the column is NULL.
                command.Parameters.Add("@Pais", PgSqlType.VarChar).Value = pPais ?? string.Empty;
                command.Parameters.Add("@UF", PgSqlType.VarChar).Value = pUF ?? string.Empty;
                command.Parameters.Add("@Nome", PgSqlType.VarChar).Value = pNomeCidade ?? string.Empty;

                command.CommandTimeout=0;

                try
                {
                    CreateConnection();
                    ok = Convert.ToBoolean(Convert.ToInt64(command.ExecuteScalar()) > 0 ? true : false);
                }
                finally
                {
                    CloseConnection();
                }
            }

            return ok;
        }


        /// <summary>
        /// Método que cadadastra o continente e a cidade respectivamente com seu código ibge e codigo de municipio
        /// </summary>
        /// <param name="pPais">Pais</param>
        /// <param name="pUF">Estado</param>
        /// <param name="pNomeCidade">Cidade</param>
        /// <param name="pCodigoMunicipio">Codigo Municipio</param>
        /// <param name="pCodigoIBGE">Código IBGE</param>
        public void CadastraMunicipio(string pPais,string pUF,string pNomeCidade,long pCodigoMunicipio,long pCodigoIBGE)
        {
            StringBuilder sql = new StringBuilder();

            // The actual registration happens inside the database function, and its return value
            // is never read here.
            sql.Append("SELECT fnc_cadastra_codigomunicipio(@pais, @uf, @municipio, @codigoMuni, @codigoIBGE)");

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(sql.ToString(), connection))
                {

                    command.Parameters.Add("@pais", PgSqlType.Text).Value = pPais;
                    command.Parameters.Add("@uf", PgSqlType.Text).Value = pUF;
                    command.Parameters.Add("@municipio", PgSqlType.Text).Value = pNomeCidade;
                    command.Parameters.Add("@codigoMuni", PgSqlType.BigInt).Value = pCodigoMunicipio;
                    command.Parameters.Add("@codigoIBGE", PgSqlType.BigInt).Value = pCodigoIBGE;

                    command.CommandTimeout=0;

                    try
                    {
                        CreateConnection();
                        // ExecuteNonQuery runs the SELECT only for its effect on the database,
                        // discarding whatever the function returns.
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
                // Any failure is rethrown as a plain Exception whose message joins the original
                // message and the inner exception with a tab. Callers therefore cannot catch the
                // original exception type.
                throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

        }

    }

}
