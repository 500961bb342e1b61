/*
 * Reads and updates a company's configuration in the PostgreSQL table empresa_configuracao, keyed
 * by group and company. Each public method builds its SQL in a StringBuilder, opens the connection
 * through CreateConnection, runs the command, and closes it again in a finally block through
 * CloseConnection. An instance built from a connection string therefore has its connection open
 * only for the length of one call. When the instance is built on a caller's connection, the
 * inTransaction flag stops it from opening or closing that connection. Select returns nothing: it
 * writes the row into static properties of DrateVio.Virtual.Types.Empresa_Configuracao, and
 * SelectByCertificadoDigital first picks a group and company and then calls Select. Failures are
 * rethrown as a plain Exception that joins the original message and the inner exception with a
 * tab.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Text;
using Devart.Data.PostgreSql;
using System.Data;

#endregion

namespace DrateVio.Virtual.DAL
{
    public class Empresa_Configuracao
    {
        #region Atributos / Propriedades
        /// <summary>
        /// With the string constructor this connection belongs to the instance; with the other
        /// constructor it belongs to the caller and is only borrowed.
        /// </summary>
        private PgSqlConnection connection;
        /// <summary>
        /// True means the connection belongs to the caller, so it is neither opened nor closed
        /// here. CreateConnection resets it to false when the borrowed connection is found closed.
        /// </summary>
        private bool inTransaction = false;
        #endregion

        //passar a string de conexao como paramtro do construtor
        public Empresa_Configuracao(string connStr)
        {
            // The connection is only created here. Each method opens it later through
            // CreateConnection.
            connection = new PgSqlConnection(connStr);
        }

        public Empresa_Configuracao(PgSqlConnection TransactionConnection)
        {
            // The connection is expected to be open already. Because inTransaction is set, it
            // stays open between calls for the caller to use in its own transaction.
            connection = TransactionConnection;
            inTransaction = true;
        }

        private void CreateConnection()
        {
            // A borrowed connection that is already closed cannot be used. The flag is cleared
            // before throwing, so any later call on this instance opens and closes the connection
            // itself.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }


            // An owned connection is opened on every call. This works because every method closes
            // it again in its finally block.
            if (!inTransaction)
                connection.Open();
        }

        private void CloseConnection()
        {
            // A borrowed connection is left open for the caller to commit or close.
            if (!inTransaction)
                connection.Close();
        }

        /// <summary>
        /// Writes the certificate serial and its expiry date for one group and company. Returns
        /// true when the UPDATE changed at least one row, and false when no row matched.
        /// </summary>
        public bool UpdateCertificadoDigital(int pGrupo, int pEmpresa, string pSerial, DateTime pValidade)
        {
            StringBuilder update = new StringBuilder();
            

            update.AppendFormat("UPDATE empresa_configuracao SET ");
            update.AppendFormat("numeroserialcertificadodigital = @Serial, ");
            update.AppendFormat("validadecertificadodigitala1 = @Validade ");
            // Group and company are ints formatted straight into the SQL text, while the serial
            // and the date are sent as parameters.
            update.AppendFormat("WHERE grupo = {0} AND empresa = {1} ", pGrupo, pEmpresa);

            try
            {
                // In ADO.NET a CommandTimeout of 0 means the command may run with no time limit.
                // Every command in this class uses it.
                using (PgSqlCommand cmd = new PgSqlCommand(update.ToString(), connection) { CommandTimeout = 0 })
                {
                    cmd.Parameters.Add("@Serial", PgSqlType.VarChar).Value = pSerial;
                    cmd.Parameters.Add("@Validade", PgSqlType.Date).Value = pValidade;

                    // The connection is opened inside the try, so the finally block runs even when
                    // opening or executing fails.
                    CreateConnection();
                    int n = cmd.ExecuteNonQuery();

                    return n > 0;
                }
            }
            catch (Exception e)
            {
                // Callers get a plain Exception whose text is the original message, a tab, then
                // the inner exception's text. That last part is empty when there is no inner
                // exception.
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
            finally
            {
                // Runs after the return in the try as well as after a failure.
                CloseConnection();
            }
            
        }

        /// <summary>
        /// Loads one configuration row, plus the company's cnpj and name, into the static
        /// Types.Empresa_Configuracao. Throws when no row matches.
        /// </summary>
        public void Select(int pGrupo, int pEmpresa)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("SELECT empresa_configuracao.grupo, ");
            sql.Append(" empresa_configuracao.empresa, ");
            sql.Append(" empresa_configuracao.urlwebservicedocumentoeletronico, ");
            sql.Append(" empresa_configuracao.urlwebservicedocumentoeletronicohomologacao, ");
            sql.Append(" empresa_configuracao.chaveacessowebservicedocumentoeletronico, ");
            sql.Append(" empresa_configuracao.nomeodbcdocumentoeletronico, ");
            sql.Append(" empresa_configuracao.nomebancodocumentoeletronico, ");
            sql.Append(" empresa_configuracao.usuariodocumentoeletronico, ");
            sql.Append(" empresa_configuracao.senhadocumentoeletronico, ");
            sql.Append(" empresa_configuracao.numeroserialcertificadodigital, ");
            sql.Append(" empresa_configuracao.nomevalorfreteformulaa, ");
            sql.Append(" empresa_configuracao.nomevalorfreteformulab, ");
            sql.Append(" empresa_configuracao.nomevalorfreteformulac, ");
            sql.Append(" empresa_configuracao.nomevalorfreteformulad, ");
            sql.Append(" empresa_configuracao.inutilizardocumentoeletronicoaposrejeicao, ");
            sql.Append(" empresa_configuracao.consultarstatusservicodocumentoeletronico, ");
            sql.Append(" empresa_configuracao.enderecoServidorProxy, ");
            sql.Append(" empresa_configuracao.portaServidorProxy, ");
            sql.Append(" empresa_configuracao.usuarioServidorProxy, ");
            sql.Append(" empresa_configuracao.senhaServidorProxy, ");
            sql.Append(" empresa.cnpj, ");
            sql.Append(" empresa.nome ");
            sql.Append("FROM empresa_configuracao ");
            // This is an inner join on group and company code. A configuration row without a
            // matching empresa row therefore yields no rows, and Select throws the "no record"
            // error.
            sql.Append("JOIN empresa ON empresa.grupo = empresa_configuracao.grupo ");
            sql.Append("    AND empresa.codigo = empresa_configuracao.empresa ");
            // Both keys are ints and are formatted directly into the text.
            sql.AppendFormat("WHERE empresa_configuracao.grupo = {0} ", pGrupo);
            sql.AppendFormat("AND empresa_configuracao.empresa = {0} ", pEmpresa);

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection) { CommandTimeout = 0 })
                {
                    try
                    {

                        CreateConnection();
                        using (PgSqlDataReader drd = cmd.ExecuteReader())
                        {
                            // When rows exist, only the first is read and any others are ignored.
                            // With no rows the exception below is raised and then wrapped by the
                            // outer catch.
                            if (drd.HasRows)
                                drd.Read();
                            else if (!drd.HasRows)
                                throw new Exception("Não existe registro na configuração da empresa");
                            
                                // Group and company come from the arguments, not the row. All
                                // values go into static members, so each Select overwrites what an
                                // earlier call stored, for every reader of that type.
                                DrateVio.Virtual.Types.Empresa_Configuracao.Grupo = pGrupo;
                                DrateVio.Virtual.Types.Empresa_Configuracao.Empresa = pEmpresa;
                                // Convert.ToString turns a database null into an empty string, so
                                // null text columns arrive as "" rather than null.
                                DrateVio.Virtual.Types.Empresa_Configuracao.Nome = Convert.ToString(drd["nome"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.Cnpj = Convert.ToString(drd["cnpj"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.UrlWebServiceDocumentoEletronicoProducao = Convert.ToString(drd["urlwebservicedocumentoeletronico"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.UrlWebServiceDocumentoEletronicoHomologacao = Convert.ToString(drd["urlwebservicedocumentoeletronicohomologacao"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.ChaveAcessoWebServiceDocumentoEletronico = Convert.ToString(drd["chaveacessowebservicedocumentoeletronico"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.NomeODBCDocumentoEletronico = Convert.ToString(drd["nomeodbcdocumentoeletronico"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.NomeBancoDocumentoEletronico = Convert.ToString(drd["nomebancodocumentoeletronico"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.UsuarioDocumentoEletronico = Convert.ToString(drd["usuariodocumentoeletronico"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.SenhaDocumentoEletronico = Convert.ToString(drd["senhadocumentoeletronico"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.NumeroSerialCertificadoDigital = Convert.ToString(drd["numeroserialcertificadodigital"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.NomeValorFreteFormulaA = Convert.ToString(drd["nomevalorfreteformulaa"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.NomeValorFreteFormulaB = Convert.ToString(drd["nomevalorfreteformulab"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.NomeValorFreteFormulaC = Convert.ToString(drd["nomevalorfreteformulac"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.NomeValorFreteFormulaD = Convert.ToString(drd["nomevalorfreteformulad"]);
                                // Only the integer value 1 maps to true, and any other number maps
                                // to false. A database null is read as 0, which
                                // gives false.
                                DrateVio.Virtual.Types.Empresa_Configuracao.InutilizarDocumentoEletronicoAposRejeicao = Convert.ToBoolean((drd["inutilizardocumentoeletronicoaposrejeicao"] is DBNull ? 0 : Convert.ToInt32(drd["inutilizardocumentoeletronicoaposrejeicao"])) == 1 ? true : false);
                                // Same rule as the flag above: only 1 gives true, and null or any
                                // other number gives false.
                                DrateVio.Virtual.Types.Empresa_Configuracao.ConsultarStatusServicoDocumentoEletronico = Convert.ToBoolean((drd["consultarstatusservicodocumentoeletronico"] is DBNull ? 0 : Convert.ToInt32(drd["consultarstatusservicodocumentoeletronico"])) == 1 ? true : false);
                                DrateVio.Virtual.Types.Empresa_Configuracao.EnderecoServidorProxy = Convert.ToString(drd["enderecoServidorProxy"]);
                                // A null port becomes 0.
                                DrateVio.Virtual.Types.Empresa_Configuracao.PortaServidorProxy = drd["portaServidorProxy"] is DBNull ? 0 : Convert.ToInt32(drd["portaServidorProxy"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.UsuarioServidorProxy = Convert.ToString(drd["usuarioServidorProxy"]);
                                DrateVio.Virtual.Types.Empresa_Configuracao.SenhaServidorProxy = Convert.ToString(drd["senhaServidorProxy"]);

                        }
                    }
                    finally
                    {
                        // The connection is closed before the outer catch wraps any error.
                        CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                // The "no record" message also passes through here, so callers see it followed by
                // a tab.
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
        }

        /// <summary>
        /// Fills the static Empresa_Configuracao with the first company (by group and company)
        /// that has a certificate serial, through Select.
        /// </summary>
        public void SelectByCertificadoDigital()
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("SELECT grupo, empresa ");
            sql.Append("FROM empresa_configuracao ");
            // Only a SQL NULL is excluded. A row whose serial is an empty string is still chosen.
            sql.Append("WHERE numeroserialcertificadodigital IS NOT NULL ");
            // The first row in group order, then company order. For example, rows (2,1) and (1,5)
            // give group 1, company 5.
            sql.Append("ORDER BY grupo, empresa LIMIT 1");

            // Both values are assigned inside the try. They count as definitely assigned below
            // because the catch always throws.
            int grupo, empresa;
            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection) { CommandTimeout = 0 })
                {
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader drd = cmd.ExecuteReader())
                        {
                            // Read returns false when the query found nothing, which raises the
                            // same "no record" error that Select uses.
                            if (!drd.Read())
                                throw new Exception("Não existe registro na configuração da empresa");
                            grupo = Convert.ToInt32(drd["grupo"]);
                            empresa = Convert.ToInt32(drd["empresa"]);
                        }
                    }
                    finally
                    {
                        // The reader and connection are closed here, before Select opens the
                        // connection again for its own query.
                        CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
            // This call is outside the try, so errors from Select are wrapped only once, by Select
            // itself.
            Select(grupo, empresa);
        }

        /// <summary>
        /// Returns every non-null certificate serial in the table. Duplicates are kept, the order
        /// is whatever the database returns, and the list is empty when no row qualifies.
        /// </summary>
        public List<string> Fill() 
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("SELECT numeroserialcertificadodigital ");
            sql.Append("FROM empresa_configuracao ");
            sql.Append("WHERE numeroserialcertificadodigital IS NOT NULL");

            List<string> lstSerial = new List<string>();

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection) { CommandTimeout = 0 })
                {

                    try
                    {

                        CreateConnection();
                        using (PgSqlDataReader drd = cmd.ExecuteReader())
                        {
                            while (drd.Read())
                                lstSerial.Add( Convert.ToString(drd["numeroserialcertificadodigital"]));
                            // Returning from inside the using and try still disposes the reader
                            // and closes the connection before the caller gets the list.
                            return lstSerial;
                        }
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
    }
}
