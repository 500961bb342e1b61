/*
 * Loads one usuario row into a Types.Usuario, looked up either by numeric code or by login. Each
 * lookup runs a single SELECT between CreateConnection and CloseConnection. These open and close
 * the connection only when it was created here from a connection string. Both overloads throw when
 * no row matches, and they rethrow every error as a new Exception whose message joins the original
 * message and inner exception with a tab.
 */
using System;
using System.Text;
using System.Data;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    public class Usuario
    {
        private PgSqlConnection connection;
        private bool inTransaction = false;

        /// <summary>
        /// The shared connection must be open before each call, and it is never closed here.
        /// </summary>
        public Usuario(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            this.inTransaction = true;
        }

        public Usuario(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// If a shared connection is closed, this resets inTransaction and throws, so later calls
        /// treat that connection as owned.
        /// </summary>
        private void CreateConnection()
        {
            if ((this.inTransaction) && (this.connection.State == ConnectionState.Closed))
            {
                this.inTransaction = false;
                throw new Exception("Falha na conexão");
            }
            else if (!this.inTransaction)
                this.connection.Open();
        }

        void CloseConnection()
        {
            if (!(this.inTransaction))
                this.connection.Close();
        }

        /// <summary>
        /// Only this overload fills CnpjCpfCodigoExterno. It takes Codigo from the argument rather
        /// than from the row.
        /// </summary>
        public Types.Usuario Select(int pUsuario)
        {
            Types.Usuario USR = new Types.Usuario();
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT codigo, ");
            sb.Append("loginusuario, ");
            sb.Append("senha, ");
            sb.Append("ativoinativo, ");
            sb.Append("nomecompleto, ");
            sb.Append("email, ");
            // COALESCE maps NULL to '', so this column never yields a database NULL.
            sb.Append("COALESCE(cnpjcpfcodigoausuarioexterno,'') AS cnpj ");
            sb.Append("FROM usuario ");
            sb.Append("WHERE codigo = @Usuario ");
            try
            {
                using (PgSqlCommand comando = new PgSqlCommand(sb.ToString(), connection))
                {
                    comando.Parameters.Add("@Usuario", PgSqlType.Integer).Value = pUsuario;
                    comando.CommandTimeout = 0;
                    try
                    {
                        this.CreateConnection();
                        using (PgSqlDataReader Sdr = comando.ExecuteReader())
                        {
                            // This message speaks of a login although the lookup is by code, and
                            // after rewrapping it ends in a tab.
                            if (!Sdr.HasRows)
                                throw new Exception("Não foi encontrado nenhum usuário com este login");

                            Sdr.Read();
                            USR.Codigo = pUsuario;
                            USR.LoginUsuario = Convert.ToString(Sdr["loginusuario"]);
                            USR.Senha = Convert.ToString(Sdr["senha"]);
                            // Ativo is true only for the value 1; any other number gives false,
                            // and a NULL makes Convert.ToInt32 throw.
                            USR.Ativo = Convert.ToInt32(Sdr["ativoinativo"]) == 1 ? true : false;
                            USR.NomeCompleto = Convert.ToString(Sdr["nomecompleto"]);
                            USR.Email = Convert.ToString(Sdr["email"]);
                            USR.CnpjCpfCodigoExterno = Convert.ToString(Sdr["cnpj"]);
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
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
            return USR;
        }

        /// <summary>
        /// This overload leaves CnpjCpfCodigoExterno at its default and takes Codigo from the row.
        /// </summary>
        public Types.Usuario Select(string pLoginUsuario)
        {
            Types.Usuario USR = new Types.Usuario();
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT codigo, ");
            sb.Append("loginusuario, ");
            sb.Append("senha, ");
            sb.Append("ativoinativo, ");
            sb.Append("nomecompleto, ");
            sb.Append("email ");
            sb.Append("FROM usuario ");
            // The login is compared literally, so % and _ in it have no special meaning.
            sb.Append("WHERE lower(loginusuario) = lower(@Usuario) ");//o lower faz ser case insensitive em nivel de banco
            try
            {
                using (PgSqlCommand comando = new PgSqlCommand(sb.ToString(), connection))
                {
                    comando.Parameters.Add("@Usuario", PgSqlType.VarChar).Value = pLoginUsuario;
                    comando.CommandTimeout = 0;
                    try
                    {
                        this.CreateConnection();
                        using (PgSqlDataReader Sdr = comando.ExecuteReader())
                        {
                            if (!Sdr.HasRows)
                                throw new Exception("Não foi encontrado nenhum usuário com este login");

                            // Only the first row is read; if case-insensitive matching
                            // finds several users, which one comes back depends on row order,
                            // since there is no ORDER BY.
                            Sdr.Read();
                            USR.Codigo = Convert.ToInt32(Sdr["codigo"]);
                            USR.LoginUsuario = Convert.ToString(Sdr["loginusuario"]);
                            USR.Senha = Convert.ToString(Sdr["senha"]);
                            USR.Ativo = Convert.ToInt32(Sdr["ativoinativo"]) == 1 ? true : false;
                            USR.NomeCompleto = Convert.ToString(Sdr["nomecompleto"]);
                            USR.Email = Convert.ToString(Sdr["email"]);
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
                // Not-found cases and database errors both arrive as a plain Exception, so callers
                // can tell them apart only by the message text.
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
            return USR;
        }
    }
}
