/*
 * Stores, cancels, deletes and looks up electronic-document XML in the PostgreSQL table
 * xmlDocumentoEletronico, keyed by group, company, branch and access key. It uses the same
 * connection rule as the configuration class: an owned connection is opened and closed around
 * every call, while a connection passed in for a transaction is left to the caller. Insert calls
 * GeraSequencia while it builds its SQL, so the sequence number is fetched on its own
 * open-and-close cycle before the insert runs. Exists(int, int, int, string) builds a WHERE text
 * and hands it to Exists(string). Exists and PegarXml let exceptions through unchanged, while the
 * other methods rewrap them into a plain Exception.
 */
#region Usings

using System;
using System.Text;
using Devart.Data.PostgreSql;
using System.Data;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.DAL.BancoDados;

#endregion

namespace DrateVio.Virtual.DAL
{
    public class XmlDocumentoEletronico
    {
        #region Atributos / Propriedades
        private PgSqlConnection connection;
        /// <summary>
        /// True means the connection came from the caller and must not be opened or closed here.
        /// </summary>
        private bool inTransaction = false;
        #endregion

        private void CreateConnection()
        {
            // The flag is cleared before throwing, so any later call on this instance treats the
            // connection as its own.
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
            if (!inTransaction)
                connection.Close();
        }

        //passar a string de conexao como paramtro do construtor
        public XmlDocumentoEletronico(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        public XmlDocumentoEletronico(PgSqlConnection transactionConnection)
        {
            connection = transactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// Asks the database function fnc_sequence for the next number for this table and this
        /// group, company and branch. The last three arguments are always NULL, and the scalar
        /// result is converted to long.
        /// </summary>
        public long GeraSequencia(int pGrupo, int pEmpresa, int pFilial)
        {
            long novoId = 0;

            using (PgSqlCommand cmd = new PgSqlCommand())
            {
                cmd.CommandText = "SELECT fnc_sequence('xmldocumentoeletronico', @grupo, @empresa, @filial, " +
                                  "NULL, NULL, NULL)";
                cmd.Parameters.Add("@grupo", PgSqlType.Int).Value = pGrupo;
                cmd.Parameters.Add("@empresa", PgSqlType.Int).Value = pEmpresa;
                cmd.Parameters.Add("@filial", PgSqlType.Int).Value = pFilial;
                cmd.Connection = connection;
                cmd.CommandTimeout = 0;

                try
                {
                    CreateConnection();
                    novoId = Convert.ToInt64(cmd.ExecuteScalar());
                }
                catch (Exception e)
                {
                    throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
                }
                finally
                {
                    // With an owned connection this closes it, so Insert's later CreateConnection
                    // opens it afresh. With a borrowed connection both statements run on the same
                    // open connection.
                    CloseConnection();
                }
            }

            return novoId;
        }

        /// <summary>
        /// The column list and the VALUES list are built side by side. Each optional column is
        /// appended under the same condition in both lists, so they stay aligned.
        /// </summary>
        public void Insert(Virtual.Types.XmlDocumentoEletronico xmlDocE)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("INSERT INTO xmlDocumentoEletronico");
            sql.Append("(grupo, empresa, filial, sequencia, tipoDocumento, dtInc, cnpjCpfCodigoEmissor, versaoLayout, chaveAcesso, conteudoXml, dtcancelamento, ");
            // The cancellation protocol number is added only when it has a value, and the reason
            // only when it is non-empty. An omitted column takes the table's default.
            if (xmlDocE.NumeroProtocoloCancelamento != null) sql.Append("numeroprotocolocancelamento,");
            if (!string.IsNullOrEmpty(xmlDocE.MotivoCancelamento)) sql.Append("motivocancelamento,");
            sql.Append("tipoinclusao)");
            sql.Append("VALUES"); 
            sql.AppendFormat("({0}, ", xmlDocE.Grupo);
            sql.AppendFormat("{0}, ", xmlDocE.Empresa);
            sql.AppendFormat("{0}, ", xmlDocE.Filial);
            // The sequence is fetched here, outside the try below. A failure in GeraSequencia
            // surfaces with its own wrapping, and the insert is never attempted.
            sql.AppendFormat("{0}, ", GeraSequencia(xmlDocE.Grupo, xmlDocE.Empresa, xmlDocE.Filial));
            sql.AppendFormat("{0}, ", xmlDocE.TipoDocumento);
            sql.Append("@dtInc, ");
            sql.Append("@cnpjCpfCodigoEmissor, ");
            sql.Append("@versaoLayout, ");
            sql.Append("@chaveAcesso, ");
            sql.Append("@conteudoXml, ");
            sql.Append("@dtcancelamento, ");
            // The protocol number is formatted into the text rather than sent as a parameter.
            if (xmlDocE.NumeroProtocoloCancelamento != null) sql.AppendFormat("{0}, ", xmlDocE.NumeroProtocoloCancelamento);
            if (!string.IsNullOrEmpty(xmlDocE.MotivoCancelamento)) sql.Append("@motivoCancelamento, ");
            // TipoInclusao is always the last value and closes the VALUES list, matching the
            // column list, which always ends with tipoinclusao.
            sql.AppendFormat("{0}) ", xmlDocE.TipoInclusao);

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.Parameters.Add("@dtInc", PgSqlType.TimeStampTZ).Value = xmlDocE.Dtinc;
                    cmd.Parameters.Add("@cnpjCpfCodigoEmissor", PgSqlType.VarChar).Value = Convert.ToString(xmlDocE.CnpjCpfCodigoEmissor);
                    cmd.Parameters.Add("@versaoLayout", PgSqlType.VarChar).Value = Convert.ToString(xmlDocE.VersaoLayout);
                    cmd.Parameters.Add("@chaveAcesso", PgSqlType.VarChar).Value = Convert.ToString(xmlDocE.ChaveAcesso);
                    cmd.Parameters.Add("@conteudoXml", PgSqlType.VarChar).Value = xmlDocE.ConteudoXml;
                    // The cancellation date is always sent, even when the protocol number and the
                    // reason are left out.
                    cmd.Parameters.Add("@dtcancelamento", PgSqlType.TimeStamp).Value = xmlDocE.DtCancelamento;
                    // The parameter is added under the same test as its placeholder. A placeholder
                    // without a matching parameter, or the reverse, would break the command.
                    if (!string.IsNullOrEmpty(xmlDocE.MotivoCancelamento)) cmd.Parameters.Add("@motivoCancelamento", PgSqlType.VarChar).Value = xmlDocE.MotivoCancelamento;
                    cmd.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();
                        cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
        }

        #region Metodo Excluir

        /// <summary>
        /// Deletes every row matching the four keys. Finding no rows is not treated as an error,
        /// because the affected count is not checked.
        /// </summary>
        public void Excluir(int pGrupo, int pEmpresa, int pFilial, string pChaveAcesso)
        {
            StringBuilder SqlDel = new StringBuilder();

            //Monta os campos
            SqlDel.Append("DELETE FROM xmlDocumentoEletronico");
            // Numeric keys go into the text, and the access key is sent as a parameter.
            SqlDel.AppendFormat(" WHERE grupo = {0} AND empresa = {1} AND filial = {2} AND chaveacesso = @chaveAcesso"
                               , pGrupo, pEmpresa, pFilial);

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(SqlDel.ToString(), connection))
                {
                    cmd.Parameters.Add("@chaveAcesso", PgSqlType.VarChar).Value = pChaveAcesso;
                    cmd.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();
                        cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
        }
        #endregion

        /// <summary>
        /// Records a cancellation on every row matching the four keys and stamps dtalt with the
        /// local DateTime.Now. Zero matching rows is not reported.
        /// </summary>
        public void CancelaXml(int pGrupo, int pEmpresa, int pFilial, string pChaveAceso, DateTime? pDtCancelamento, long? pNumeroProtocoloCancelamento, string pMotivoCancelamento)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("UPDATE xmlDocumentoEletronico ");
            sql.Append("SET dtalt                       = @dtAlt, ");
            sql.Append("    dtCancelamento              = @dtCancelamento, ");
            sql.Append("    numeroProtocoloCancelamento = @numeroProtocoloCancelamento, ");
            sql.Append("    motivoCancelamento          = @motivoCancelamento ");
            sql.Append("WHERE  grupo               = @grupo ");
            sql.Append("    AND empresa            = @empresa ");
            sql.Append("    AND filial             = @filial ");
            sql.Append("    AND chaveAcesso        = @chaveAcesso;");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.Parameters.Add("@grupo", PgSqlType.Int).Value = pGrupo;
                    cmd.Parameters.Add("@empresa", PgSqlType.Int).Value = pEmpresa;
                    cmd.Parameters.Add("@filial", PgSqlType.Int).Value = pFilial;
                    cmd.Parameters.Add("@chaveAcesso", PgSqlType.VarChar).Value = pChaveAceso;
                    cmd.Parameters.Add("@dtAlt", PgSqlType.TimeStampTZ).Value = DateTime.Now;
                    cmd.Parameters.Add("@dtCancelamento", PgSqlType.TimeStampTZ).Value = pDtCancelamento;
                    cmd.Parameters.Add("@numeroProtocoloCancelamento", PgSqlType.BigInt).Value = pNumeroProtocoloCancelamento;
                    // The reason parameter is declared with size 250.
                    cmd.Parameters.Add("@motivoCancelamento", PgSqlType.VarChar, 250).Value = pMotivoCancelamento;
                    cmd.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();
                        cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
        }

        /// <summary>
        /// pWhere is inserted verbatim after WHERE. It must be a complete SQL condition with any
        /// literals already quoted and escaped, as the overload below builds it.
        /// </summary>
        public bool Exists(string pWhere)
        {
            bool exists = false;
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("SELECT COUNT(1) ");
            sql.AppendLine("FROM xmlDocumentoEletronico ");
            sql.AppendLine("WHERE ").Append(pWhere);

            using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
            {
                cmd.CommandTimeout = 0;

                try
                {
                    CreateConnection();
                    // The count is converted to Int64, which holds any value COUNT can return.
                    exists = Convert.ToBoolean((Convert.ToInt64(cmd.ExecuteScalar()) > 0 ? true : false));
                }
                finally
                {
                    // Exceptions are not wrapped in this method, so callers see the provider's
                    // original exception.
                    CloseConnection();
                }
            }

            return exists;
        }

        /// <summary>
        /// Builds the WHERE text for Exists(string), putting each condition on its own line. Single
        /// quotes in the key are doubled so it stays one SQL string literal, for example O'1
        /// becomes 'O''1'. A null key throws when ToString is called.
        /// </summary>
        public bool Exists(int pGrupo, int pEmpresa, int pFilial, string pChaveAcesso)
        {
            StringBuilder where = new StringBuilder();
            where.AppendLine(string.Format("grupo={0}", pGrupo.ToString()));
            where.AppendLine(string.Format("AND empresa={0}", pEmpresa.ToString()));
            where.AppendLine(string.Format("AND filial={0}", pFilial.ToString()));
            where.AppendLine(string.Format("AND chaveAcesso='{0}'", pChaveAcesso.ToString().Replace("'", "''")));

            return Exists(where.ToString());
        }

        /// <summary>
        /// Returns the stored XML for the four keys, reading at most one row because of LIMIT 1.
        /// Exceptions pass through unwrapped.
        /// </summary>
        public string PegarXml(int pGrupo, int pEmpresa, int pFilial, string pChaveAcesso)
        {
            string conteudoXml = null;
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT conteudoxml ");
            sql.AppendLine("FROM xmlDocumentoEletronico ");
            // AppendLine ends WHERE with a newline, and the conditions start with a space. LIMIT 1
            // then follows on the same line as the conditions.
            sql.AppendLine("WHERE")
                .AppendFormat(" grupo = {0} AND empresa = {1} AND filial = {2} AND chaveacesso = @chaveAcesso ",
                              pGrupo, pEmpresa, pFilial);
            sql.AppendLine("LIMIT 1");

            using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
            {
                cmd.Parameters.Add("@chaveAcesso", PgSqlType.VarChar).Value = pChaveAcesso;
                cmd.CommandTimeout = 0;

                try
                {
                    CreateConnection();
                    conteudoXml = Cast.ToString(cmd.ExecuteScalar());
                }
                finally
                {
                    CloseConnection();
                }
            }

            return conteudoXml;
        }
    }
}
