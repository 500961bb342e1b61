/*
 * Reads request items and the documents they expand to from the PostgreSQL "arquivo" schema, and
 * submits new requests through a database function. Each public method builds its SQL text,
 * brackets execution with CreateConnection and CloseConnection, and maps each reader row to a type
 * from DrateVio.Virtual.Types. The connection is either owned or borrowed. An owned connection
 * comes from the string constructor and is opened and closed on every call. A borrowed connection
 * is the caller's transaction connection and is left open. The query methods need one of those two
 * constructors, because the parameterless one leaves the connection unset. Every failure inside a
 * query's try block is rethrown as a plain Exception that carries the original message and inner
 * exception text.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using System.Collections.Generic;

using Devart.Data.PostgreSql;

using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    #region Solicitacao_Item
    public class Solicitacao_Item
    {
        #region Variáveis - Construtores

        /// <summary>
        /// The connection every query runs on. It belongs to this instance when built from a
        /// connection string, and is shared with the caller when passed in.
        /// </summary>
        private PgSqlConnection connection;
        /// <summary>
        /// True when the connection came from the caller. In that case this class neither opens nor
        /// closes it, so the caller keeps control of its lifetime and of any transaction on it.
        /// </summary>
        private bool inTransaction;

        public Solicitacao_Item()
        {
        }

        /// <summary>
        /// Creates a private connection that is not opened yet. Each query opens it in
        /// CreateConnection and closes it again in CloseConnection.
        /// </summary>
        public Solicitacao_Item(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// Takes a connection the caller has already opened, usually with a transaction on it, so
        /// several DAL calls can share it. The caller still owns the connection.
        /// </summary>
        public Solicitacao_Item(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// Runs before each ExecuteReader. A borrowed connection must already be open. If it has
        /// been closed, the flag is cleared and an exception is raised, and from then on this
        /// instance opens and closes that connection itself on later calls.
        /// </summary>
        private void CreateConnection()
        {
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            // An owned connection is opened on every call, which is why each query must close it
            // again in its finally block.
            if (inTransaction == false) {
                connection.Open();
            }
        }

        /// <summary>
        /// Paired with CreateConnection in each finally block. Only owned connections are closed,
        /// so a caller's transaction connection stays open across calls.
        /// </summary>
        private void CloseConnection()
        {
            if (inTransaction == false) {
                connection.Close();
            }
        }
        #endregion


        #region Métodos Padrões - Public
        /// <summary>
        /// Returns the items of request pId ordered by sequencia. When nothing matches it returns
        /// null, not an empty list, so callers must check for null.
        /// </summary>
        public
            List<DrateVio.Virtual.Types.Solicitacao_Item>
            Select
            (
                long pId
            )
        {
            List<DrateVio.Virtual.Types.Solicitacao_Item> list = null;
            StringBuilder vSql = new StringBuilder();

            vSql.Append("SELECT ");
            vSql.Append("   arquivo.solicitacao_item.id, ");
            vSql.Append("   arquivo.solicitacao_item.idsolicitacao, ");
            vSql.Append("   arquivo.solicitacao_item.sequencia, ");
            vSql.Append("   arquivo.solicitacao_item.tipodocumento, ");
            vSql.Append("   arquivo.solicitacao_item.grupo, ");
            vSql.Append("   arquivo.solicitacao_item.empresa, ");
            vSql.Append("   arquivo.solicitacao_item.filial, ");
            vSql.Append("   arquivo.solicitacao_item.unidade, ");
            vSql.Append("   arquivo.solicitacao_item.diferenciadornumero, ");
            vSql.Append("   arquivo.solicitacao_item.serie, ");
            vSql.Append("   arquivo.solicitacao_item.numeroinicial, ");
            vSql.Append("   arquivo.solicitacao_item.numerofinal, ");
            vSql.Append("   arquivo.solicitacao_item.cnpjcpfcodigoemissor, ");
            vSql.Append("   arquivo.solicitacao_item.dtemissao, ");
            vSql.Append("   arquivo.solicitacao_item.acao, ");
            vSql.Append("   arquivo.solicitacao_item.codigousuario, ");
            vSql.Append("   arquivo.solicitacao_item.nomerelatorio, ");
            vSql.Append("   arquivo.solicitacao_item.idrelatorio_upload, ");
            vSql.Append("   arquivo.solicitacao_item.importarparametro ");
            vSql.Append("FROM   arquivo.solicitacao_item " );
            // pId is written into the SQL text as its decimal digits; for example, 42 gives
            // "idsolicitacao = 42".
            vSql.Append("WHERE  arquivo.solicitacao_item.idsolicitacao = " + pId.ToString() + " ");
            vSql.Append("ORDER BY arquivo.solicitacao_item.sequencia ASC ");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(vSql.ToString(), connection))
                {
                    // A timeout of zero means the command waits as long as the server takes.
                    cmd.CommandTimeout = 0;
                    try
                    {
                        // The open sits inside the inner try, so the finally still runs
                        // CloseConnection if opening or reading fails.
                        CreateConnection();
                        using (PgSqlDataReader dataReader = cmd.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                // One new item per row. Columns mapped without a DBNull check (id,
                                // sequencia, grupo and the like) make Convert throw if the row
                                // holds NULL, and the outer catch then rewraps that error.
                                DrateVio.Virtual.Types.Solicitacao_Item solicitacao_item = new DrateVio.Virtual.Types.Solicitacao_Item();
                                solicitacao_item.Id = Convert.ToInt64(dataReader["id"]);
                                solicitacao_item.IdSolicitacao = Convert.ToInt64(dataReader["idsolicitacao"]);
                                solicitacao_item.Sequencia = Convert.ToInt32(dataReader["sequencia"]);
                                solicitacao_item.TipoDocumento = Convert.ToInt32(dataReader["tipodocumento"]);
                                solicitacao_item.Grupo = Convert.ToInt32(dataReader["grupo"]);
                                solicitacao_item.Empresa = Convert.ToInt32(dataReader["empresa"]);
                                solicitacao_item.Filial = Convert.ToInt32(dataReader["filial"]);
                                solicitacao_item.Unidade = Convert.ToInt32(dataReader["unidade"]);
                                // Nullable columns are checked first. When a column is NULL, the
                                // property keeps the default that the Types class gives it.
                                if (!Convert.IsDBNull(dataReader["diferenciadornumero"]))
                                {
                                    solicitacao_item.DiferenciadorNumero = Convert.ToInt32(dataReader["diferenciadornumero"]);
                                }
                                if (!Convert.IsDBNull(dataReader["serie"]))
                                {
                                    solicitacao_item.Serie = Convert.ToInt32(dataReader["serie"]);
                                }
                                // Both numbers go through Int32 conversion before being widened to
                                // Int64. The stored value must therefore fit in 32 bits, or
                                // Convert throws OverflowException.
                                solicitacao_item.NumeroInicial = (Int64)Convert.ToInt32(dataReader["numeroinicial"]);
                                solicitacao_item.NumeroFinal = (Int64)Convert.ToInt32(dataReader["numerofinal"]);
                                // Convert.ToString turns DBNull into an empty string, so a NULL
                                // issuer code, acao or nomerelatorio reads as "" rather than null.
                                solicitacao_item.CnpjCpfCodigoEmissor = Convert.ToString(dataReader["cnpjcpfcodigoemissor"]);
                                if (!Convert.IsDBNull(dataReader["dtemissao"]))
                                {
                                    solicitacao_item.DtEmissao = Convert.ToDateTime(dataReader["dtemissao"]);
                                }
                                solicitacao_item.Acao = Convert.ToString(dataReader["acao"]);
                                solicitacao_item.CodigoUsuario = Convert.ToInt32(dataReader["codigousuario"]);
                                solicitacao_item.NomeRelatorio = Convert.ToString(dataReader["nomerelatorio"]);
                                // The upload id also passes through Int32. A NULL upload id is
                                // stored as 0, so callers test for 0 rather than null.
                                if (!Convert.IsDBNull(dataReader["idrelatorio_upload"]))
                                {
                                    solicitacao_item.IdRelatorio_Upload = (Int64)Convert.ToInt32(dataReader["idrelatorio_upload"]);
                                }
                                else
                                {
                                    solicitacao_item.IdRelatorio_Upload = 0;
                                }
                                solicitacao_item.ImportarParametro = Convert.ToInt32(dataReader["importarparametro"]);
                                // The list is created on the first row, which is why a query with
                                // no rows returns null.
                                if (list == null)
                                {
                                    list = new List<DrateVio.Virtual.Types.Solicitacao_Item>();
                                }
                                list.Add(solicitacao_item);
                            }
                        }
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
                // Reached only after the finally block has closed an owned connection and the
                // using block has disposed the command.
                return list;
            }
            catch (Exception ex)
            {
                // Replaces any failure, including "Falha na conexão" from CreateConnection, with a
                // plain Exception. Its message is the original message, a tab, then the inner
                // exception's text, which is empty when there is none. The original exception type
                // and stack are not attached.
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Expands one request item into the document rows returned by the database function
        /// arquivo.fnc_solicitacao_item, called with doc.Id. Only doc.Id is read from doc. Returns
        /// null when the function yields no rows.
        /// </summary>
        public
            List<DrateVio.Virtual.Types.ColdCTe>
            SelectDoc
            (
                DrateVio.Virtual.Types.Solicitacao_Item doc
            )
        {
            List<DrateVio.Virtual.Types.ColdCTe> list = null;
            StringBuilder vSql = new StringBuilder();

            vSql.Append("SELECT ");
            vSql.Append("   tipodocumento, ");
            vSql.Append("   grupo, ");
            vSql.Append("   empresa, ");
            vSql.Append("   filial, ");
            vSql.Append("   unidade, ");
            vSql.Append("   diferenciadornumero, ");
            vSql.Append("   serie, ");
            vSql.Append("   numerosequenciainicial, ");
            vSql.Append("   numerosequenciafinal, ");
            vSql.Append("   cnpjcpfcodigoemissor, ");
            vSql.Append("   dtemissao, ");
            vSql.Append("   dthremissao, ");
            vSql.Append("   codigousuario, ");
            vSql.Append("   emissaoeletronica, ");
            vSql.Append("   chaveacesso, ");
            vSql.Append("   nomerelatorio, ");
            vSql.Append("   idrelatorio_upload, ");
            vSql.Append("   tipoimpressao, ");
            vSql.Append("   livre01, ");
            vSql.Append("   livre02, ");
            vSql.Append("   livre03, ");
            vSql.Append("   livre04, ");
            vSql.Append("   livre05, ");
            vSql.Append("   livre06, ");
            vSql.Append("   livre07, ");
            vSql.Append("   livre08, ");
            vSql.Append("   livre09, ");
            vSql.Append("   livre10 ");
            // The function is used as a set-returning source in FROM, so each row it returns
            // becomes one ColdCTe.
            vSql.Append("FROM  arquivo.fnc_solicitacao_item");
            // doc.Id becomes the only argument; for example, Id 7 gives "fnc_solicitacao_item(7);
            // ". A null doc throws here, before the try, so that error is not rewrapped.
            vSql.AppendFormat("({0}); ", doc.Id.ToString());

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(vSql.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader dataReader = cmd.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                DrateVio.Virtual.Types.ColdCTe docfnc = new DrateVio.Virtual.Types.ColdCTe();
                                // tipodocumento through unidade, the two sequence numbers,
                                // codigousuario and emissaoeletronica have no DBNull check, so a
                                // NULL in any of them throws from Convert.
                                docfnc.TipoDocumento = Convert.ToInt32(dataReader["tipodocumento"]);
                                docfnc.Grupo = Convert.ToInt32(dataReader["grupo"]);
                                docfnc.Empresa = Convert.ToInt32(dataReader["empresa"]);
                                docfnc.Filial = Convert.ToInt32(dataReader["filial"]);
                                docfnc.Unidade = Convert.ToInt32(dataReader["unidade"]);
                                if (!Convert.IsDBNull(dataReader["diferenciadornumero"]))
                                {
                                    docfnc.DiferenciadorNumero = Convert.ToInt32(dataReader["diferenciadornumero"]);
                                }
                                if (!Convert.IsDBNull(dataReader["serie"]))
                                {
                                    docfnc.Serie = Convert.ToInt32(dataReader["serie"]);
                                }
                                // The start and end sequence numbers fill Numero and
                                // NumeroSequenciaFinal, and both must fit in Int32.
                                docfnc.Numero = Convert.ToInt32(dataReader["numerosequenciainicial"]);
                                docfnc.NumeroSequenciaFinal = Convert.ToInt32(dataReader["numerosequenciafinal"]);
                                if (!Convert.IsDBNull(dataReader["cnpjcpfcodigoemissor"]))
                                {
                                    // The issuer column fills the CnpjCpfCodigoRemetente property
                                    // of ColdCTe.
                                    docfnc.CnpjCpfCodigoRemetente = Convert.ToString(dataReader["cnpjcpfcodigoemissor"]);
                                }
                                if (!Convert.IsDBNull(dataReader["dtemissao"]))
                                {
                                    docfnc.DtEmissao = Convert.ToDateTime(dataReader["dtemissao"]);
                                }
                                if (!Convert.IsDBNull(dataReader["dthremissao"]))
                                {
                                    // dtemissao and dthremissao are read separately into DtEmissao
                                    // and DtHrEmissao, and each keeps its default when NULL.
                                    docfnc.DtHrEmissao = Convert.ToDateTime(dataReader["dthremissao"]);
                                }
                                docfnc.CodigoUsuario = Convert.ToInt32(dataReader["codigousuario"]);
                                docfnc.EmissaoEletronica = Convert.ToInt32(dataReader["emissaoeletronica"]);
                                if (!Convert.IsDBNull(dataReader["nomerelatorio"]))
                                {
                                    docfnc.NomeRelatorio = Convert.ToString(dataReader["nomerelatorio"]);
                                }
                                if (!Convert.IsDBNull(dataReader["idrelatorio_upload"]))
                                {
                                    // Unlike Select, this converts the upload id straight to
                                    // Int64. NULL again becomes 0.
                                    docfnc.IdRelatorio_Upload = Convert.ToInt64(dataReader["idrelatorio_upload"]);
                                }
                                else
                                {
                                    docfnc.IdRelatorio_Upload = 0;
                                }
                                if (!Convert.IsDBNull(dataReader["tipoimpressao"]))
                                {
                                    docfnc.TipoImpressao = Convert.ToInt32(dataReader["tipoimpressao"]);
                                }
                                if (!Convert.IsDBNull(dataReader["chaveacesso"]))
                                {
                                    // The access key column fills ChaveAcessoCte.
                                    docfnc.ChaveAcessoCte = Convert.ToString(dataReader["chaveacesso"]);
                                }
                                // The ten free-text columns are copied only when not NULL, and
                                // otherwise keep the defaults from the Types class.
                                if (!Convert.IsDBNull(dataReader["livre01"]))
                                {
                                    docfnc.Livre01 = Convert.ToString(dataReader["livre01"]);
                                }
                                if (!Convert.IsDBNull(dataReader["livre02"]))
                                {
                                    docfnc.Livre02 = Convert.ToString(dataReader["livre02"]);
                                }
                                if (!Convert.IsDBNull(dataReader["livre03"]))
                                {
                                    docfnc.Livre03 = Convert.ToString(dataReader["livre03"]);
                                }
                                if (!Convert.IsDBNull(dataReader["livre04"]))
                                {
                                    docfnc.Livre04 = Convert.ToString(dataReader["livre04"]);
                                }
                                if (!Convert.IsDBNull(dataReader["livre05"]))
                                {
                                    docfnc.Livre05 = Convert.ToString(dataReader["livre05"]);
                                }
                                if (!Convert.IsDBNull(dataReader["livre06"]))
                                {
                                    docfnc.Livre06 = Convert.ToString(dataReader["livre06"]);
                                }
                                if (!Convert.IsDBNull(dataReader["livre07"]))
                                {
                                    docfnc.Livre07 = Convert.ToString(dataReader["livre07"]);
                                }
                                if (!Convert.IsDBNull(dataReader["livre08"]))
                                {
                                    docfnc.Livre08 = Convert.ToString(dataReader["livre08"]);
                                }
                                if (!Convert.IsDBNull(dataReader["livre09"]))
                                {
                                    docfnc.Livre09 = Convert.ToString(dataReader["livre09"]);
                                }
                                if (!Convert.IsDBNull(dataReader["livre10"]))
                                {
                                    docfnc.Livre10 = Convert.ToString(dataReader["livre10"]);
                                }
                                if (list == null)
                                {
                                    list = new List<DrateVio.Virtual.Types.ColdCTe>();
                                }
                                list.Add(docfnc);
                            }
                        }
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Submits a request through arquivo.fnc_solicitacao_incluir and returns its status row:
        /// the error flag, message, exception context, new request id and two links. Returns null
        /// when the function yields no row.
        /// </summary>
        public
            Virtual.Types.fnc_solicitacao_incluir
            FncSolicitacaoIncluir(string pRequisicao)
        {
            Virtual.Types.fnc_solicitacao_incluir retorno = null;

            StringBuilder vSql = new StringBuilder();

            vSql.Append("SELECT ");
            vSql.Append("   erro, ");
            vSql.Append("   mensagem, ");
            vSql.Append("   exceptioncontext, ");
            vSql.Append("   idsolicitacao, ");
            vSql.Append("   linkparametro, ");
            vSql.Append("   linkcompleto ");
            vSql.Append("FROM  arquivo.fnc_solicitacao_incluir");
            // Unlike the other queries in this class, the argument goes in as a bound parameter,
            // :pRequisicao, and is not spliced into the SQL text.
            vSql.Append("(:pRequisicao); ");
            // A null pRequisicao throws here, before the try, so that error is not rewrapped.
            string requisicao = pRequisicao.ToString();

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(vSql.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    // Binds the text to the :pRequisicao placeholder, so the value is sent
                    // separately from the SQL text.
                    cmd.Parameters.AddWithValue("pRequisicao", requisicao);
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader dataReader = cmd.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                retorno = new Virtual.Types.fnc_solicitacao_incluir();

                                // erro has no DBNull check, so the function must always return it;
                                // a NULL here makes Convert.ToBoolean throw.
                                retorno.Erro = Convert.ToBoolean(dataReader["erro"]);

                                if (!Convert.IsDBNull(dataReader["mensagem"]))
                                {
                                    retorno.Mensagem = Convert.ToString(dataReader["mensagem"]);
                                }
                                if (!Convert.IsDBNull(dataReader["exceptioncontext"]))
                                {
                                    retorno.ExceptionContext = Convert.ToString(dataReader["exceptioncontext"]);
                                }
                                if (!Convert.IsDBNull(dataReader["idsolicitacao"]))
                                {
                                    retorno.IdSolicitacao = Convert.ToInt64(dataReader["idsolicitacao"]);
                                }
                                if (!Convert.IsDBNull(dataReader["linkparametro"]))
                                {
                                    retorno.LinkParametro = Convert.ToString(dataReader["linkparametro"]);
                                }
                                if (!Convert.IsDBNull(dataReader["linkcompleto"]))
                                {
                                    retorno.LinkCompleto = Convert.ToString(dataReader["linkcompleto"]);
                                }
                                // Only the first row is read, and any further rows are ignored.
                                break;
                            }
                        }
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
                // A null result means the function returned no row at all. That is different from
                // a row with Erro set.
                return retorno;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }
        #endregion        
    }
    #endregion
}
