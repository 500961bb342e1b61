/*
 * Reads e-mail contact data for one batch from a PostgreSQL function, keyed by group, company,
 * state, document type and batch number, and maps each row into an EmailList. The connection is
 * opened and closed around each query unless inTransaction is set, in which case its state is left
 * alone. Any failure reaches the caller as a plain Exception whose message joins the original
 * message and inner exception with a tab.
 */
using System;
using System.Text;
using CoreLab.PostgreSql;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    public class Email
    {

        /// <summary>
        /// Only the string constructor creates this, so Select needs an instance built that way.
        /// </summary>
        private PgSqlConnection connection;
        /// <summary>
        /// When true, CreateConnection and CloseConnection do nothing and the connection's state is
        /// left to whoever set it.
        /// </summary>
        private Boolean inTransaction = false;


        /// <summary>
        /// Criar um objeto Conexao
        /// </summary>
        public Email() { }

        /// <summary>
        /// Abrir Conexao
        /// </summary>
        /// <param name="connStr">String de Conexao</param>
        public Email(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// Abrir Connexao se nao estiver dentro de uma Transaction
        /// </summary>
        private void CreateConnection()
        {
            if (!inTransaction)
                connection.Open();
        }

        /// <summary>
        /// Fechar Conexao se nao estiver dentro de uma Transaction
        /// </summary>
        private void CloseConnection()
        {
            if (!inTransaction)
                connection.Close();
        }

        /// <summary>
        /// Select - Retornar os dados
        /// </summary>
        /// <returns></returns>
        public EmailList Select(Int32 pGrupo, Int32 pEmpresa, String pUF, Int32 pTipodocumento, Int64 pNumeroLote)
        {

            EmailList retorno = new EmailList();

            StringBuilder strSql = new StringBuilder();

            strSql.Append("SELECT * FROM fnc_CTe_envia_email(@Grupo, @Empresa, @UF, @TipoDocumento, @NumeroLote) ");
            // The AS list gives the function's rows their column names and types. PostgreSQL folds
            // these unquoted names to lowercase, which is why the reader below looks up keys such
            // as emailconsignatario.
            strSql.Append("AS ( grupo int, ");
            strSql.Append("empresa int, ");
            strSql.Append("filial int, ");
            strSql.Append("unidade int, ");
            strSql.Append("diferenciadornumero int, ");
            strSql.Append("serie int, ");
            strSql.Append("numero int, ");
            strSql.Append("codigousuario int, ");
            strSql.Append("dacteimpressa int, ");
            strSql.Append("chaveacesso varchar, ");
            strSql.Append("nomeRemetente varchar, ");
            strSql.Append("emailRemetente varchar, ");
            strSql.Append("nomeDestinatario varchar, ");
            strSql.Append("emailDestinatario varchar, ");
            strSql.Append("nomeConsignatario varchar, ");
            strSql.Append("emailConsignatario varchar, ");
            strSql.Append("nomePagadorFrete varchar, ");
            strSql.Append("emailPagadorFrete varchar )");

            try
            {
                using (PgSqlCommand sqlCommand = new PgSqlCommand(strSql.ToString(), connection))
                {
                    sqlCommand.Parameters.AddWithValue("@Grupo", pGrupo);
                    sqlCommand.Parameters.AddWithValue("@Empresa", pEmpresa);
                    sqlCommand.Parameters.AddWithValue("@UF", pUF);
                    sqlCommand.Parameters.AddWithValue("@TipoDocumento", pTipodocumento);
                    sqlCommand.Parameters.AddWithValue("@NumeroLote", pNumeroLote);
                    // A timeout of zero lets the query run with no time limit.
                    sqlCommand.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader dr = sqlCommand.ExecuteReader())
                        {
                            // An empty result counts as an error. After the outer catch wraps it,
                            // the caller sees this message, a tab, and nothing after, because
                            // there is no inner exception.
                            if (!dr.HasRows)
                            {
                                throw new Exception("Não existe{m} Conhecimento{s} para enviar");
                            }

                            while (dr.Read())
                            {
                                // Fully qualified because this DAL class is also named Email.
                                DrateVio.Virtual.Types.Email email = new DrateVio.Virtual.Types.Email();

                                // Only the name and e-mail pairs for consignee, recipient and
                                // freight payer are copied; the other columns are not read. A NULL
                                // column becomes an empty string.
                                email.ConsignatarioEmail = Convert.ToString(dr["emailconsignatario"]);
                                email.ConsignatarioNome = Convert.ToString(dr["nomeconsignatario"]);
                                email.DestinatarioEmail = Convert.ToString(dr["emaildestinatario"]);
                                email.DestinatarioNome = Convert.ToString(dr["nomedestinatario"]);
                                email.PagadorFreteEmail = Convert.ToString(dr["emailpagadorfrete"]);
                                email.PagadorFreteNome = Convert.ToString(dr["nomepagadorfrete"]);

                                retorno.Add(email);
                            }
                        }
                    }
                    finally
                    {
                        // Runs on the no-rows exception too, so the connection is closed before
                        // the error is rewrapped.
                        CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {

                // Only text survives: the original exception's type and stack are not attached to
                // the new one.
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
            return retorno;
        }

    }
}
