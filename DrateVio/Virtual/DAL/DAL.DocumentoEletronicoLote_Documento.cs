/*
 * Reads and writes rows of documentoeletronicolote_documento over a Devart PostgreSQL connection.
 * For its lookups it joins the batch header, return-code, series, invoice, transport and
 * voided-range tables. Every public method builds its SQL in a StringBuilder, binds most string
 * values as parameters and writes numeric values into the text, then opens the connection,
 * executes, and closes it in a finally block. Whether opening and closing really happen depends on
 * the connection and inTransaction fields set by the constructor. Errors leave most methods as a
 * new Exception whose message joins the original message and inner exception with a tab. The
 * update methods derive situacao in SQL from the status code, and the readers turn NULL columns
 * into defaults in different ways per method.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;
using System.Linq;
using System.Text;
using DrateVio.Virtual.DAL.BancoDados;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    /// <summary>
    /// Data access for documentoeletronicolote_documento rows. Key: grupo, empresa, uf,
    /// tipodocumento, numerolote, sequencia.
    /// </summary>
    public class DocumentoEletronicoLote_Documento
    {
        /// <summary>
        /// The one connection used by every method of this instance. It comes either from a
        /// connection string given to the constructor or from a caller running a transaction on it,
        /// and it is never replaced after construction.
        /// </summary>
        private PgSqlConnection connection;
        /// <summary>
        /// True only for an instance built from a transaction connection, and cleared by
        /// CreateConnection when that connection is found closed. Together with connection, it
        /// decides whether CreateConnection and CloseConnection touch the connection at all.
        /// </summary>
        private bool inTransaction = false;
        /// <summary>
        /// Opens the connection only when this instance owns it. A shared transaction connection
        /// that is found closed clears the transaction flag and fails, because reopening it would
        /// silently run outside the transaction.
        /// </summary>
        private void CreateConnection()
        {
            // Only the Closed state is tested. A transaction connection in any other state is used
            // as it is, and the command itself fails if it cannot run.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                // The flag is cleared before throwing, so later calls on this same instance act as
                // if it owned the connection: they open the closed connection themselves and close
                // it again after each call.
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            // An owned connection is opened again on every call. Each public method pairs this
            // with CloseConnection in a finally block, so the connection is normally closed
            // between calls.
            if (!inTransaction)
                connection.Open();
        }

        /// <summary>
        /// A shared transaction connection is left open here. Its owner closes it.
        /// </summary>
        private void CloseConnection()
        {
            // Every public method calls this from a finally block, so an owned connection is
            // closed whether the command succeeded or threw.
            if (!inTransaction)
                connection.Close();
        }
        /// <summary>
        /// Builds an instance that owns its connection: the connection is created closed here and
        /// is open only while a method call runs.
        /// </summary>
        public DocumentoEletronicoLote_Documento(string connStr)
        {
            // The connection is not opened here, so a bad connection string fails only on the
            // first method call, inside CreateConnection.
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// In transaction mode every method reuses the caller's open connection and never opens or
        /// closes it.
        /// </summary>
        public DocumentoEletronicoLote_Documento(PgSqlConnection transactionConnection)
        {
            // The caller's connection is stored as given. It must already be open when a method
            // runs, or CreateConnection throws.
            connection = transactionConnection;
            // Set once here. Only CreateConnection can reset it.
            inTransaction = true;
        }

        /// <summary>
        /// Reads the rows that match the full key taken from the given document. The key fields are
        /// copied from the argument rather than read back. This method has no DBNull handling, so a
        /// NULL date, code or protocol makes the conversion throw.
        /// </summary>
        public List<DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento> Select(DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento documento)
        {
            // When no row matches, the method returns this list empty. It never returns null.
            List<DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento> documentos = new List<DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento>();
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT ");
            sql.Append("grupo, empresa, uf, tipodocumento, numerolote, sequencia, ");
            sql.Append("dtinc, dtalt, dtprocessamento, filialdocumento, unidadedocumento, cnpjcpfcodigoemissordocumento, ");
            sql.Append("diferenciadornumerodocumento, seriedocumento, dtemissaodocumento, numerosequenciadocumento, ");
            sql.Append("situacao, codigostatusresposta, chaveacesso, numeroprotocolo ");
            sql.Append("FROM documentoeletronicolote_documento WHERE ");
            // Numeric key values are written into the SQL text with AppendFormat, while the UF
            // string is bound as a parameter. For example, Grupo 1 and Empresa 2 give "grupo = 1
            // AND empresa = 2".
            sql.AppendFormat("grupo = {0} ", documento.Grupo);
            sql.AppendFormat("AND empresa = {0} ", documento.Empresa);
            // @UF is the only placeholder in this statement, so it is the only parameter added to
            // the command below.
            sql.Append("AND uf = @UF ");
            sql.AppendFormat("AND tipodocumento = {0} ", documento.TipoDocumento);
            sql.AppendFormat("AND numerolote = {0} ", documento.NumeroLote);
            sql.AppendFormat("AND sequencia = {0} ", documento.Sequencia);
            try
            {
                // The using block disposes the command after the inner finally has closed the
                // connection.
                using (PgSqlCommand command = new PgSqlCommand(sql.ToString(), connection))
                {
                    // Under the ADO.NET convention a CommandTimeout of 0 means no time limit, so a
                    // slow query waits instead of failing. Every method except Select(int, long)
                    // sets it.
                    command.CommandTimeout = 0;
                    // The parameter is typed VarChar, and its name must match the @UF placeholder
                    // in the text.
                    command.Parameters.Add("@UF", PgSqlType.VarChar).Value = documento.UF;
                    try
                    {
                        // The connection is opened only after the command and its parameter are
                        // ready, and inside the try, so the finally closes it whatever fails from
                        // here on.
                        CreateConnection();
                        // The reader's using block disposes it before the finally closes the
                        // connection.
                        using (PgSqlDataReader dr = command.ExecuteReader())
                        {
                            // Each row becomes one new object. With no rows the loop body never
                            // runs and the list stays empty.
                            while (dr.Read())
                            {
                                // Only the non-key columns are read from the row. The selected key
                                // columns are not read; the argument's values are used instead.
                                documentos.Add(new DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento()
                                {
                                    Grupo = documento.Grupo,
                                    Empresa = documento.Empresa,
                                    UF = documento.UF,
                                    TipoDocumento = documento.TipoDocumento,
                                    NumeroLote = documento.NumeroLote,
                                    Sequencia = documento.Sequencia,
                                    DtInc = Convert.ToDateTime(dr["dtinc"]),
                                    DtAlt = Convert.ToDateTime(dr["dtalt"]),
                                    DtProcessamento = Convert.ToDateTime(dr["dtprocessamento"]),
                                    FilialDocumento = Convert.ToInt32(dr["filialdocumento"]),
                                    UnidadeDocumento = Convert.ToInt32(dr["unidadedocumento"]),
                                    CNPJCPFCodigoEmissorDocumento = Convert.ToString(dr["cnpjcpfcodigoemissordocumento"]),
                                    DiferenciadorNumeroDocumento = Convert.ToInt32(dr["diferenciadornumerodocumento"]),
                                    SerieDocumento = Convert.ToInt32(dr["seriedocumento"]),
                                    DtEmissaoDocumento = Convert.ToDateTime(dr["dtemissaodocumento"]),
                                    NumeroSequenciaDocumento = Convert.ToInt32(dr["numerosequenciadocumento"]),
                                    Situacao = Convert.ToInt32(dr["situacao"]),
                                    CodigoStatusResposta = Convert.ToInt32(dr["codigostatusresposta"]),
                                    ChaveAcesso = Convert.ToString(dr["chaveacesso"]),
                                    NumeroProtocolo = Convert.ToInt64(dr["numeroprotocolo"])
                                });
                            }
                        }
                    }
                    finally
                    {
                        // This runs before the outer catch wraps the error, so the connection is
                        // already closed when the exception leaves the method.
                        CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are rethrown as a plain Exception carrying the message and inner
                // exception as text. The original type and stack trace are lost.
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

            // Reached only when no exception occurred, since every error path leaves through the
            // catch above.
            return documentos;
        }
        /// <summary>
        /// Loads one document by access key, together with its batch data, status descriptions and
        /// series text. It throws when no row matches, and when several match only the first is
        /// used. A missing protocol or code becomes 0, and a missing dtprocessamento becomes the
        /// current time.
        /// </summary>
        public DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento Select(string pChaveAcesso)
        {
            // The statement joins the batch header, the document row, two lookups into
            // documentoeletronicoretorno and the series table, all filtered by one access key.
            StringBuilder cmdText = new StringBuilder();

            // The first five selected columns come from the batch header. The rest come from the
            // document row, the two return lookups and serie.
            cmdText.Append("SELECT documentoeletronicolote.numeroreciboentrega, ");
            cmdText.Append("documentoeletronicolote.versaolayout, ");
            cmdText.Append("documentoeletronicolote.usuario, ");
            cmdText.Append("documentoeletronicolote.ambienteemissao, ");
            // Both documentoeletronicolote and documentoeletronicolote_documento have a
            // codigostatusresposta column, so the batch's value is aliased to keep the two apart
            // when the reader looks columns up by name.
            cmdText.Append("documentoeletronicolote.codigostatusresposta AS codigostatusrespostalote, ");
            cmdText.Append("documentoeletronicolote_documento.grupo , ");
            cmdText.Append("documentoeletronicolote_documento.empresa, ");
            cmdText.Append("documentoeletronicolote_documento.filialdocumento, ");
            cmdText.Append("documentoeletronicolote_documento.unidadedocumento, ");
            cmdText.Append("documentoeletronicolote_documento.cnpjcpfcodigoemissordocumento, ");
            cmdText.Append("documentoeletronicolote_documento.uf, ");
            cmdText.Append("documentoeletronicolote_documento.tipodocumento, ");
            cmdText.Append("documentoeletronicolote_documento.numerolote, ");
            cmdText.Append("documentoeletronicolote_documento.sequencia, ");
            cmdText.Append("documentoeletronicolote_documento.chaveacesso, ");
            cmdText.Append("documentoeletronicolote_documento.numeroprotocolo, ");
            cmdText.Append("documentoeletronicolote_documento.diferenciadornumerodocumento, ");
            cmdText.Append("documentoeletronicolote_documento.seriedocumento, ");
            cmdText.Append("documentoeletronicolote_documento.numerosequenciadocumento, ");
            cmdText.Append("documentoeletronicolote_documento.codigostatusresposta, ");
            cmdText.Append("documentoeletronicolote_documento.situacao, ");
            cmdText.Append("documentoeletronicolote_documento.dtemissaodocumento, ");
            cmdText.Append("documentoeletronicolote_documento.dtprocessamento, ");
            cmdText.Append("documentoeletronicolote_documento.dtinc, ");
            cmdText.Append("documentoeletronicolote_documento.dtalt, ");
            // The same return table is joined twice: once for the document's own code
            // (descricaostatusresposta), and once, as retornolote, for the batch's code
            // (descricaostatusrespostalote).
            cmdText.Append("documentoeletronicoretorno.descricao AS descricaostatusresposta, ");
            cmdText.Append("retornolote.descricao AS descricaostatusrespostalote, ");
            // serie.serie is the text read into Serie. The numeric series code stays in
            // seriedocumento.
            cmdText.Append("serie.serie ");
            cmdText.Append("FROM documentoeletronicolote ");
            // The inner JOIN to serie means a document whose series has no serie row is reported
            // as not found.
            cmdText.Append("JOIN documentoeletronicolote_documento USING (grupo, empresa, uf, tipodocumento, numerolote) ");
            // The return tables are LEFT JOINed, so an unknown status code still returns the row
            // with an empty description.
            cmdText.Append("LEFT JOIN documentoeletronicoretorno ON documentoeletronicoretorno.tipodocumento = documentoeletronicolote_documento.tipodocumento ");
            // The lookup for the document's code matches on both tipodocumento and codigo, so the
            // same numeric code can carry a different description for each document type.
            cmdText.Append("    AND documentoeletronicoretorno.codigo = documentoeletronicolote_documento.codigostatusresposta ");
            cmdText.Append("LEFT JOIN documentoeletronicoretorno retornolote ON retornolote.tipodocumento = documentoeletronicolote_documento.tipodocumento ");
            // The batch lookup pairs the document's tipodocumento with the batch's
            // codigostatusresposta.
            cmdText.Append("    AND retornolote.codigo = documentoeletronicolote.codigostatusresposta ");
            // serie is matched on group, company and series code, and only its serie column is
            // read.
            cmdText.Append("JOIN serie ON serie.grupo = documentoeletronicolote_documento.grupo ");
            cmdText.Append("    AND serie.empresa = documentoeletronicolote_documento.empresa ");
            cmdText.Append("    AND serie.codigo = documentoeletronicolote_documento.seriedocumento ");
            // The access key is the only filter. No group, company or UF narrows the search.
            cmdText.Append("WHERE documentoeletronicolote_documento.chaveacesso = @ChaveAcesso ");

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection))
                {
                    // Set before execution, as in the other methods, so the query has no time
                    // limit.
                    command.CommandTimeout = 0;
                    // The access key is bound as a varchar parameter, not written into the SQL
                    // text.
                    command.Parameters.Add("@ChaveAcesso", PgSqlType.VarChar).Value = pChaveAcesso;
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader dataReader = command.ExecuteReader())
                        {
                            // This exception is thrown inside the try, so the outer catch wraps
                            // it. Its InnerException is null and formats as empty, so the final
                            // message is "Não foi encontrado nenhum registro" followed by a tab.
                            if (!dataReader.HasRows) throw new Exception("Não foi encontrado nenhum registro");

                            // The result of Read is not checked because HasRows has already shown
                            // there is a first row. Any further rows are never read.
                            dataReader.Read();
                            // Text columns go through Convert.ToString, which gives an empty
                            // string for DBNull, so a description missing from the LEFT JOINs
                            // arrives as "". Numeric and date columns without an IsDBNull guard,
                            // such as situacao, usuario or codigostatusrespostalote, make Convert
                            // throw on NULL, and the catch wraps that error.
                            DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento documentoEletronicoLote_Documento = new DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento()
                            {
                                Grupo = Convert.ToInt32(dataReader["grupo"]),
                                Empresa = Convert.ToInt32(dataReader["empresa"]),
                                FilialDocumento = Convert.ToInt32(dataReader["filialdocumento"]),
                                UnidadeDocumento = Convert.ToInt32(dataReader["unidadedocumento"]),
                                CNPJCPFCodigoEmissorDocumento = Convert.ToString(dataReader["cnpjcpfcodigoemissordocumento"]),
                                UF = Convert.ToString(dataReader["uf"]),
                                TipoDocumento = Convert.ToInt32(dataReader["tipodocumento"]),
                                NumeroLote = Convert.ToInt64(dataReader["numerolote"]),
                                Sequencia = Convert.ToInt32(dataReader["sequencia"]),
                                DiferenciadorNumeroDocumento = Convert.ToInt32(dataReader["diferenciadornumerodocumento"]),
                                SerieDocumento = Convert.ToInt32(dataReader["seriedocumento"]),
                                NumeroSequenciaDocumento = Convert.ToInt32(dataReader["numerosequenciadocumento"]),
                                NumeroReciboEntrega = Convert.ToInt64(dataReader["numeroreciboentrega"]),
                                ChaveAcesso = Convert.ToString(dataReader["chaveacesso"]),
                                NumeroProtocolo = !Convert.IsDBNull(dataReader["numeroprotocolo"]) ? Convert.ToInt64(dataReader["numeroprotocolo"]) : 0,
                                AmbienteEmissao = Convert.ToInt32(dataReader["ambienteemissao"]),
                                VersaoLayout = Convert.ToString(dataReader["versaolayout"]),
                                Usuario = Convert.ToInt32(dataReader["usuario"]),
                                CodigoStatusResposta = !Convert.IsDBNull(dataReader["codigostatusresposta"]) ? Convert.ToInt32(dataReader["codigostatusresposta"]) : 0,
                                DescricaoStatusResposta = Convert.ToString(dataReader["descricaostatusresposta"]),
                                Situacao = Convert.ToInt32(dataReader["situacao"]),
                                DtEmissaoDocumento = Convert.ToDateTime(dataReader["dtemissaodocumento"]),
                                Serie = Convert.ToString(dataReader["serie"]),
                                CodigoStatusRespostaLote = Convert.ToInt32(dataReader["codigostatusrespostalote"]),
                                DescricaoStatusRespostaLote = Convert.ToString(dataReader["descricaostatusrespostalote"]),
                                DtProcessamento = !Convert.IsDBNull(dataReader["dtprocessamento"]) ? Convert.ToDateTime(dataReader["dtprocessamento"]) : DateTime.Now,
                                DtInc = Convert.ToDateTime(dataReader["dtinc"])
                            };
                            // When dtalt is NULL, DtAlt keeps whatever value a new object starts
                            // with. No substitute is chosen, unlike dtprocessamento, which falls
                            // back to DateTime.Now.
                            if (!Convert.IsDBNull(dataReader["dtalt"])) 
                                documentoEletronicoLote_Documento.DtAlt = Convert.ToDateTime(dataReader["dtalt"]);

                            // Returning from inside the using blocks still disposes the reader and
                            // runs the finally that closes the connection.
                            return documentoEletronicoLote_Documento;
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
                // Every error, the not-found exception above included, leaves as a plain Exception
                // with "message<TAB>inner exception". For example, a conversion error with no
                // inner exception becomes its own message plus a trailing tab.
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Same query as the access-key Select, but a miss returns an empty object instead of
        /// throwing. HasValue = true marks a hit. NULL situacao is read as 0 here.
        /// </summary>
        public DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento PossuiDocumentoNoBanco(string pChaveAcesso)
        {
            // Builds the same text as Select(string pChaveAcesso). A change to the joins or
            // columns there has to be repeated here for the two to stay alike.
            StringBuilder cmdText = new StringBuilder();

            cmdText.Append("SELECT documentoeletronicolote.numeroreciboentrega, ");
            cmdText.Append("documentoeletronicolote.versaolayout, ");
            cmdText.Append("documentoeletronicolote.usuario, ");
            cmdText.Append("documentoeletronicolote.ambienteemissao, ");
            cmdText.Append("documentoeletronicolote.codigostatusresposta AS codigostatusrespostalote, ");
            cmdText.Append("documentoeletronicolote_documento.grupo , ");
            cmdText.Append("documentoeletronicolote_documento.empresa, ");
            cmdText.Append("documentoeletronicolote_documento.filialdocumento, ");
            cmdText.Append("documentoeletronicolote_documento.unidadedocumento, ");
            cmdText.Append("documentoeletronicolote_documento.cnpjcpfcodigoemissordocumento, ");
            cmdText.Append("documentoeletronicolote_documento.uf, ");
            cmdText.Append("documentoeletronicolote_documento.tipodocumento, ");
            cmdText.Append("documentoeletronicolote_documento.numerolote, ");
            cmdText.Append("documentoeletronicolote_documento.sequencia, ");
            cmdText.Append("documentoeletronicolote_documento.chaveacesso, ");
            cmdText.Append("documentoeletronicolote_documento.numeroprotocolo, ");
            cmdText.Append("documentoeletronicolote_documento.diferenciadornumerodocumento, ");
            cmdText.Append("documentoeletronicolote_documento.seriedocumento, ");
            cmdText.Append("documentoeletronicolote_documento.numerosequenciadocumento, ");
            cmdText.Append("documentoeletronicolote_documento.codigostatusresposta, ");
            cmdText.Append("documentoeletronicolote_documento.situacao, ");
            cmdText.Append("documentoeletronicolote_documento.dtemissaodocumento, ");
            cmdText.Append("documentoeletronicolote_documento.dtprocessamento, ");
            cmdText.Append("documentoeletronicolote_documento.dtinc, ");
            cmdText.Append("documentoeletronicolote_documento.dtalt, ");
            cmdText.Append("documentoeletronicoretorno.descricao AS descricaostatusresposta, ");
            cmdText.Append("retornolote.descricao AS descricaostatusrespostalote, ");
            cmdText.Append("serie.serie ");
            cmdText.Append("FROM documentoeletronicolote ");
            // Because of the inner joins to the batch header and to serie, a document without
            // those rows counts as absent here and comes back as an empty object.
            cmdText.Append("JOIN documentoeletronicolote_documento USING (grupo, empresa, uf, tipodocumento, numerolote) ");
            cmdText.Append("LEFT JOIN documentoeletronicoretorno ON documentoeletronicoretorno.tipodocumento = documentoeletronicolote_documento.tipodocumento ");
            cmdText.Append("    AND documentoeletronicoretorno.codigo = documentoeletronicolote_documento.codigostatusresposta ");
            cmdText.Append("LEFT JOIN documentoeletronicoretorno retornolote ON retornolote.tipodocumento = documentoeletronicolote_documento.tipodocumento ");
            cmdText.Append("    AND retornolote.codigo = documentoeletronicolote.codigostatusresposta ");
            cmdText.Append("JOIN serie ON serie.grupo = documentoeletronicolote_documento.grupo ");
            cmdText.Append("    AND serie.empresa = documentoeletronicolote_documento.empresa ");
            cmdText.Append("    AND serie.codigo = documentoeletronicolote_documento.seriedocumento ");
            cmdText.Append("WHERE documentoeletronicolote_documento.chaveacesso = @ChaveAcesso ");

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection))
                {
                    command.CommandTimeout = 0;
                    command.Parameters.Add("@ChaveAcesso", PgSqlType.VarChar).Value = pChaveAcesso;
                    try
                    {
                        // Opened inside the try, so the finally closes it even when the reader or
                        // a conversion fails.
                        CreateConnection();
                        using (PgSqlDataReader dataReader = command.ExecuteReader())
                        {
                            // Read is used directly instead of HasRows, so a miss goes to the else
                            // branch rather than throwing. With several matches only the first row
                            // is mapped.
                            if (dataReader.Read())
                            {
                                // The mapping matches Select(string) except for one column: a NULL
                                // situacao becomes 0 here instead of failing the conversion.
                                DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento documentoEletronicoLote_Documento = new DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento()
                                {
                                    HasValue = true,
                                    Grupo = Convert.ToInt32(dataReader["grupo"]),
                                    Empresa = Convert.ToInt32(dataReader["empresa"]),
                                    FilialDocumento = Convert.ToInt32(dataReader["filialdocumento"]),
                                    UnidadeDocumento = Convert.ToInt32(dataReader["unidadedocumento"]),
                                    CNPJCPFCodigoEmissorDocumento = Convert.ToString(dataReader["cnpjcpfcodigoemissordocumento"]),
                                    UF = Convert.ToString(dataReader["uf"]),
                                    TipoDocumento = Convert.ToInt32(dataReader["tipodocumento"]),
                                    NumeroLote = Convert.ToInt64(dataReader["numerolote"]),
                                    Sequencia = Convert.ToInt32(dataReader["sequencia"]),
                                    DiferenciadorNumeroDocumento = Convert.ToInt32(dataReader["diferenciadornumerodocumento"]),
                                    SerieDocumento = Convert.ToInt32(dataReader["seriedocumento"]),
                                    NumeroSequenciaDocumento = Convert.ToInt32(dataReader["numerosequenciadocumento"]),
                                    NumeroReciboEntrega = Convert.ToInt64(dataReader["numeroreciboentrega"]),
                                    ChaveAcesso = Convert.ToString(dataReader["chaveacesso"]),
                                    NumeroProtocolo = !Convert.IsDBNull(dataReader["numeroprotocolo"]) ? Convert.ToInt64(dataReader["numeroprotocolo"]) : 0,
                                    AmbienteEmissao = Convert.ToInt32(dataReader["ambienteemissao"]),
                                    VersaoLayout = Convert.ToString(dataReader["versaolayout"]),
                                    Usuario = Convert.ToInt32(dataReader["usuario"]),
                                    CodigoStatusResposta = !Convert.IsDBNull(dataReader["codigostatusresposta"]) ? Convert.ToInt32(dataReader["codigostatusresposta"]) : 0,
                                    DescricaoStatusResposta = Convert.ToString(dataReader["descricaostatusresposta"]),
                                    Situacao = !Convert.IsDBNull(dataReader["situacao"]) ? Convert.ToInt32(dataReader["situacao"]) : 0,
                                    DtEmissaoDocumento = Convert.ToDateTime(dataReader["dtemissaodocumento"]),
                                    Serie = Convert.ToString(dataReader["serie"]),
                                    CodigoStatusRespostaLote = Convert.ToInt32(dataReader["codigostatusrespostalote"]),
                                    DescricaoStatusRespostaLote = Convert.ToString(dataReader["descricaostatusrespostalote"]),
                                    DtProcessamento = !Convert.IsDBNull(dataReader["dtprocessamento"]) ? Convert.ToDateTime(dataReader["dtprocessamento"]) : DateTime.Now,
                                    DtInc = Convert.ToDateTime(dataReader["dtinc"])
                                };
                                // A NULL dtalt leaves DtAlt at the new object's starting value.
                                if (!Convert.IsDBNull(dataReader["dtalt"]))
                                    documentoEletronicoLote_Documento.DtAlt = Convert.ToDateTime(dataReader["dtalt"]);
                                return documentoEletronicoLote_Documento;
                            }
                            else
                                return new DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento();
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
                // A miss is not an error here. Only database or conversion failures reach this
                // catch.
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Lists documents from the batch with this delivery receipt that have no answer yet, are
        /// not in situacao 3, whose source invoice (12) or transport document (6) is cancelled, and
        /// whose number is not in a voided range. For other types the cancellation join and filter
        /// are skipped.
        /// </summary>
        public List<DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento> Select(int pTipoDocumento, long pNumeroReciboEntrega)
        {
            // The SQL is built in pieces because the joins and filters depend on pTipoDocumento.
            // Only 6 and 12 add a join to a source document.
            StringBuilder cmdText = new StringBuilder();

            // Twelve columns are selected: part of the key, the numbering fields, situacao and the
            // access key. Dates, codes, protocol and sequencia are not loaded, so those properties
            // keep their initial values in the result.
            cmdText.Append("SELECT ");
            cmdText.Append("documentoeletronicolote_documento.grupo, ");
            cmdText.Append("documentoeletronicolote_documento.empresa, ");
            cmdText.Append("documentoeletronicolote_documento.uf, ");
            cmdText.Append("documentoeletronicolote_documento.numerolote, ");
            cmdText.Append("documentoeletronicolote_documento.filialdocumento, ");
            cmdText.Append("documentoeletronicolote_documento.unidadedocumento, ");
            cmdText.Append("documentoeletronicolote_documento.cnpjcpfcodigoemissordocumento, ");
            cmdText.Append("documentoeletronicolote_documento.diferenciadornumerodocumento, ");
            cmdText.Append("documentoeletronicolote_documento.seriedocumento, ");
            cmdText.Append("documentoeletronicolote_documento.numerosequenciadocumento, ");
            cmdText.Append("documentoeletronicolote_documento.situacao, ");
            cmdText.Append("documentoeletronicolote_documento.chaveacesso ");
            cmdText.Append("FROM documentoeletronicolote ");
            // USING merges the five shared key columns into one copy each. The select list still
            // names them through the document table.
            cmdText.Append("JOIN documentoeletronicolote_documento USING (grupo, empresa, uf, tipodocumento, numerolote) ");

            // Type 6 joins conhecimento on the document's branch, unit, differentiator, series,
            // number and type. No issuer id is compared.
            if (pTipoDocumento == 6)
            {
                cmdText.Append("JOIN conhecimento ON conhecimento.grupo = documentoeletronicolote_documento.grupo ");
                cmdText.Append("AND conhecimento.empresa = documentoeletronicolote_documento.empresa ");
                cmdText.Append("AND conhecimento.filial = documentoeletronicolote_documento.filialdocumento ");
                cmdText.Append("AND conhecimento.unidade = documentoeletronicolote_documento.unidadedocumento ");
                cmdText.Append("AND conhecimento.diferenciadornumero = documentoeletronicolote_documento.diferenciadornumerodocumento ");
                cmdText.Append("AND conhecimento.serie = documentoeletronicolote_documento.seriedocumento ");
                cmdText.Append("AND conhecimento.numero = documentoeletronicolote_documento.numerosequenciadocumento ");
                cmdText.Append("AND conhecimento.tipodocumento = documentoeletronicolote_documento.tipodocumento ");
            }
            // Type 12 joins notafiscalsaida on branch, unit, issuer id, differentiator, series and
            // number. Unlike the type 6 join, it compares no tipodocumento.
            if (pTipoDocumento == 12)
            {
                cmdText.Append("JOIN notafiscalsaida ON notafiscalsaida.grupo = documentoeletronicolote_documento.grupo ");
                cmdText.Append("AND notafiscalsaida.empresa = documentoeletronicolote_documento.empresa ");
                cmdText.Append("AND notafiscalsaida.filial = documentoeletronicolote_documento.filialdocumento ");
                cmdText.Append("AND notafiscalsaida.unidade = documentoeletronicolote_documento.unidadedocumento ");
                cmdText.Append("AND notafiscalsaida.cnpjcpfcodigoemissor = documentoeletronicolote_documento.cnpjcpfcodigoemissordocumento ");
                cmdText.Append("AND notafiscalsaida.diferenciadornumero = documentoeletronicolote_documento.diferenciadornumerodocumento ");
                cmdText.Append("AND notafiscalsaida.serie = documentoeletronicolote_documento.seriedocumento ");
                cmdText.Append("AND notafiscalsaida.numero = documentoeletronicolote_documento.numerosequenciadocumento ");
            }
            // Both filters test the batch header table. The type and receipt number are written
            // into the SQL text, not bound. For example, type 12 and receipt 123 give
            // "tipodocumento = 12" and "numeroreciboentrega = 123".
            cmdText.AppendFormat("WHERE documentoeletronicolote.tipodocumento = {0} ", pTipoDocumento);
            cmdText.AppendFormat("AND documentoeletronicolote.numeroreciboentrega = {0} ", pNumeroReciboEntrega);
            // Together with the IS NULL filter on the response code, this restricts the list to
            // documents still awaiting a result.
            cmdText.Append("AND documentoeletronicolote_documento.situacao != 3 ");
            // A document that already has any response code is left out, whatever that code is.
            cmdText.Append("AND documentoeletronicolote_documento.codigostatusresposta IS NULL ");
            // This filter needs the join added above for the same type. The two pairs of if blocks
            // must test the same values, or the WHERE clause names a table missing from the FROM
            // clause.
            if (pTipoDocumento == 6)
                cmdText.Append("AND conhecimento.dtcancelamento IS NOT NULL ");
            if (pTipoDocumento == 12)
                cmdText.Append("AND notafiscalsaida.dtcancelamento IS NOT NULL ");
            // The NOT EXISTS subquery is correlated on the outer document's key and numbering
            // fields, so it is evaluated for each candidate row.
            cmdText.Append("AND NOT EXISTS ( ");
            // Only whether a row exists matters. The selected grupo value is never read.
            cmdText.Append("SELECT grupo  ");
            cmdText.Append("FROM documentoeletronicoinutilizacao  ");
            // Unqualified names here resolve to documentoeletronicoinutilizacao, the subquery's
            // own table, and are compared with the outer document row.
            cmdText.Append("WHERE grupo = documentoeletronicolote_documento.grupo ");
            cmdText.Append("AND empresa = documentoeletronicolote_documento.empresa ");
            cmdText.Append("AND uf = documentoeletronicolote_documento.uf ");
            cmdText.Append("AND tipodocumento = documentoeletronicolote_documento.tipodocumento ");
            cmdText.Append("AND filialdocumento = documentoeletronicolote_documento.filialdocumento ");
            cmdText.Append("AND unidadedocumento = documentoeletronicolote_documento.unidadedocumento ");
            cmdText.Append("AND cnpjcpfcodigoemissordocumento = documentoeletronicolote_documento.cnpjcpfcodigoemissordocumento ");
            cmdText.Append("AND diferenciadornumerodocumento = documentoeletronicolote_documento.diferenciadornumerodocumento ");
            // Before its number range is tested, a voided range has to match the document on
            // group, company, UF, type, branch, unit, issuer id, differentiator and series. For
            // example, a range 100 to 110 removes documents 100, 105 and 110 but keeps 111.
            cmdText.Append("AND seriedocumento = documentoeletronicolote_documento.seriedocumento ");
            // Excludes documents whose number falls inside any voided range
            // (numeroinicial..numerofinal, inclusive) for the same issuer and series.
            cmdText.Append("AND documentoeletronicolote_documento.numerosequenciadocumento BETWEEN numeroinicial AND numerofinal) ");

            try
            {
                // No parameters are added, because every value in this statement is part of the
                // text.
                using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection))
                {
                    // Unlike the other methods, the connection here is opened without a command
                    // timeout override, and it is closed by the outer finally.
                    CreateConnection();
                    using (PgSqlDataReader dataReader = command.ExecuteReader())
                    {
                        
                        List<DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento> documentoEletronicoLote_Documento =
                            new List<DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento>();

                        while (dataReader.Read())
                        {
                            // TipoDocumento comes from the argument, since the column is not
                            // selected. NumeroLote goes through Convert.ToInt32 here, where other
                            // methods use Convert.ToInt64, so a batch number above 2,147,483,647
                            // throws OverflowException. situacao needs no DBNull guard: rows with
                            // a NULL situacao fail the != 3 test, because a comparison with NULL
                            // is never true.
                            documentoEletronicoLote_Documento.Add(new DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento()
                            {
                                Grupo = Convert.ToInt32(dataReader["grupo"]),
                                Empresa = Convert.ToInt32(dataReader["empresa"]),
                                UF = Convert.ToString(dataReader["uf"]),
                                TipoDocumento = pTipoDocumento,
                                NumeroLote = Convert.ToInt32(dataReader["numerolote"]),
                                FilialDocumento = Convert.ToInt32(dataReader["filialdocumento"]),
                                UnidadeDocumento = Convert.ToInt32(dataReader["unidadedocumento"]),
                                CNPJCPFCodigoEmissorDocumento = Convert.ToString(dataReader["cnpjcpfcodigoemissordocumento"]),
                                DiferenciadorNumeroDocumento = Convert.ToInt32(dataReader["diferenciadornumerodocumento"]),
                                SerieDocumento = Convert.ToInt32(dataReader["seriedocumento"]),
                                NumeroSequenciaDocumento = Convert.ToInt32(dataReader["numerosequenciadocumento"]),
                                Situacao = Convert.ToInt32(dataReader["situacao"]),
                                ChaveAcesso = Convert.ToString(dataReader["chaveacesso"])
                            });
                        }
                        // The list is returned from inside the using blocks. The reader is
                        // disposed and then the outer finally closes the connection.
                        return documentoEletronicoLote_Documento;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods, errors leave as the original exception object instead
                // of a new Exception built from its message.
                throw ex;
            }
            finally
            {
                // This finally belongs to the outer try, so it also runs when building the command
                // or opening the connection fails.
                CloseConnection();
            }
        }

        /// <summary>
        /// Lists every document in one batch with status descriptions. The inner JOIN to
        /// documentoeletronicoretorno drops documents with no response code or an unknown one.
        /// </summary>
        public List<DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento> Select(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote)
        {
            // When no document of the batch passes the join, the method returns this list empty
            // rather than null.
            List<DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento> documentos =
                new List<DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento>();
        
            StringBuilder cmdText = new StringBuilder();
            
            // The select list reads the document columns, the description for the document's code,
            // and the batch's user, code, description, receipt and environment.
            cmdText.Append("SELECT documentoeletronicolote_documento.grupo, ");
            cmdText.Append("documentoeletronicolote_documento.empresa,  ");
            cmdText.Append("documentoeletronicolote_documento.uf,  ");
            cmdText.Append("documentoeletronicolote_documento.tipodocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.numerolote,  ");
            cmdText.Append("documentoeletronicolote_documento.sequencia, ");
            cmdText.Append("documentoeletronicolote_documento.dtinc,  ");
            cmdText.Append("documentoeletronicolote_documento.dtalt,  ");
            cmdText.Append("documentoeletronicolote_documento.dtprocessamento,  ");
            cmdText.Append("documentoeletronicolote_documento.filialdocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.unidadedocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.cnpjcpfcodigoemissordocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.diferenciadornumerodocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.seriedocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.dtemissaodocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.numerosequenciadocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.situacao,  ");
            cmdText.Append("documentoeletronicolote_documento.codigostatusresposta,  ");
            cmdText.Append("documentoeletronicoretorno.descricao AS descricaostatusresposta, ");
            cmdText.Append("documentoeletronicolote_documento.chaveacesso,  ");
            cmdText.Append("documentoeletronicolote_documento.numeroprotocolo, ");
            // These five columns come from the batch header, so every document of the batch gets
            // the same values.
            cmdText.Append("documentoeletronicolote.usuario, ");
            cmdText.Append("documentoeletronicolote.codigostatusresposta AS codigostatusrespostalote, ");
            // The batch description is read from the batch header's own descricaostatusresposta
            // column, whereas Select(string) takes it from the return table by code.
            cmdText.Append("documentoeletronicolote.descricaostatusresposta AS descricaostatusrespostalote, ");
            cmdText.Append("documentoeletronicolote.numeroreciboentrega, ");
            cmdText.Append("documentoeletronicolote.ambienteemissao ");
            cmdText.Append("FROM documentoeletronicolote  ");
            // The explicit ON list matches the same five columns that the USING form matches in
            // the other queries.
            cmdText.Append("JOIN documentoeletronicolote_documento ");
            cmdText.Append("	  ON documentoeletronicolote.grupo = documentoeletronicolote_documento.grupo ");
            cmdText.Append("	  AND documentoeletronicolote.empresa = documentoeletronicolote_documento.empresa ");
            cmdText.Append("	  AND documentoeletronicolote.uf = documentoeletronicolote_documento.uf ");
            cmdText.Append("	  AND documentoeletronicolote.tipodocumento = documentoeletronicolote_documento.tipodocumento ");
            cmdText.Append("	  AND documentoeletronicolote.numerolote = documentoeletronicolote_documento.numerolote ");
            cmdText.Append("JOIN documentoeletronicoretorno ");
            cmdText.Append("   ON documentoeletronicoretorno.tipodocumento = documentoeletronicolote_documento.tipodocumento ");
            cmdText.Append("   AND documentoeletronicoretorno.codigo = documentoeletronicolote_documento.codigostatusresposta ");
            // Group, company, type and batch number are written into the text. UF is bound as @UF,
            // the only parameter.
            cmdText.AppendFormat("WHERE documentoeletronicolote.grupo = {0} ", pGrupo);
            cmdText.AppendFormat("AND documentoeletronicolote.empresa = {0} ", pEmpresa);
            cmdText.Append("AND documentoeletronicolote.uf = @UF ");
            cmdText.AppendFormat("AND documentoeletronicolote.tipodocumento = {0} ", pTipoDocumento);
            cmdText.AppendFormat("AND documentoeletronicolote.numerolote = {0} ", pNumeroLote);

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection))
                {
                    command.CommandTimeout = 0;
                    command.Parameters.Add("@UF", PgSqlType.VarChar).Value = pUF;
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader dataReader = command.ExecuteReader())
                        {
                            // Rows are added in the order the reader returns them. The query has
                            // no ORDER BY, so it does not fix the order of documents within the
                            // batch.
                            while (dataReader.Read())
                            {
                                // One new object per row. Group, company, UF, type and batch
                                // number are copied from the arguments, which the WHERE clause
                                // guarantees the row carries.
                                DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento documentoEletronicoLote_Documento = new DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento();
                                documentoEletronicoLote_Documento.Grupo = pGrupo;
                                documentoEletronicoLote_Documento.Empresa = pEmpresa;
                                documentoEletronicoLote_Documento.UF = pUF;
                                documentoEletronicoLote_Documento.TipoDocumento = pTipoDocumento;
                                documentoEletronicoLote_Documento.NumeroLote = pNumeroLote;
                                // sequencia is the only key column read from the row, because the
                                // arguments fix the other five.
                                documentoEletronicoLote_Documento.Sequencia = Convert.ToInt32(dataReader["sequencia"]);
                                // This has to run before the 204 test below, which reads
                                // CodigoStatusResposta as set here.
                                if (!Convert.IsDBNull(dataReader["codigostatusresposta"]))
                                    documentoEletronicoLote_Documento.CodigoStatusResposta = Convert.ToInt32(dataReader["codigostatusresposta"]);
                                // The batch code has no DBNull guard, so a batch without a
                                // response code fails the whole call through the catch.
                                documentoEletronicoLote_Documento.CodigoStatusRespostaLote = Convert.ToInt32(dataReader["codigostatusrespostalote"]);
                                documentoEletronicoLote_Documento.DtInc = Convert.ToDateTime(dataReader["dtinc"]);
                                if (!Convert.IsDBNull(dataReader["dtalt"]))
                                    documentoEletronicoLote_Documento.DtAlt = Convert.ToDateTime(dataReader["dtalt"]);
                                // A NULL dtprocessamento leaves DtProcessamento unset here, unlike
                                // Select(string), which substitutes DateTime.Now.
                                if (!Convert.IsDBNull(dataReader["dtprocessamento"]))
                                    documentoEletronicoLote_Documento.DtProcessamento = Convert.ToDateTime(dataReader["dtprocessamento"]);
                                documentoEletronicoLote_Documento.FilialDocumento = Convert.ToInt32(dataReader["filialdocumento"]);
                                documentoEletronicoLote_Documento.UnidadeDocumento = Convert.ToInt32(dataReader["unidadedocumento"]);
                                documentoEletronicoLote_Documento.CNPJCPFCodigoEmissorDocumento = Convert.ToString(dataReader["cnpjcpfcodigoemissordocumento"]);
                                documentoEletronicoLote_Documento.DiferenciadorNumeroDocumento = Convert.ToInt32(dataReader["diferenciadornumerodocumento"]);
                                documentoEletronicoLote_Documento.SerieDocumento = Convert.ToInt32(dataReader["seriedocumento"]);
                                // dtemissaodocumento has no DBNull guard, so a NULL emission date
                                // fails the call.
                                documentoEletronicoLote_Documento.DtEmissaoDocumento = Convert.ToDateTime(dataReader["dtemissaodocumento"]);
                                documentoEletronicoLote_Documento.NumeroSequenciaDocumento = Convert.ToInt32(dataReader["numerosequenciadocumento"]);
                                documentoEletronicoLote_Documento.DescricaoStatusRespostaLote = Convert.ToString(dataReader["descricaostatusrespostalote"]);
                                // Assigned before the 204 branch, so the fixed text there can
                                // replace the joined description.
                                documentoEletronicoLote_Documento.DescricaoStatusResposta = Convert.ToString(dataReader["descricaostatusresposta"]);
                                // A NULL situacao with code 204 is reported as authorised:
                                // situacao 3, code 100, with a fixed description chosen by type 12
                                // or otherwise. A NULL situacao with any other code throws in the
                                // else branch.
                                if (Convert.IsDBNull(dataReader["situacao"]) && documentoEletronicoLote_Documento.CodigoStatusResposta == 204)
                                {
                                    // These three assignments change only the returned object.
                                    // Nothing is written back to the database.
                                    documentoEletronicoLote_Documento.Situacao = 3;
                                    documentoEletronicoLote_Documento.CodigoStatusResposta = 100;
                                    documentoEletronicoLote_Documento.DescricaoStatusResposta = (pTipoDocumento == 12) ? "Autorizado o uso da NF-e" : "Autorizado o uso do CT-e";
                                }
                                else
                                {
                                    // Also reached when situacao is NULL and the code is not 204.
                                    // Convert.ToInt32 then throws, and the catch wraps the error.
                                    documentoEletronicoLote_Documento.Situacao = Convert.ToInt32(dataReader["situacao"]);
                                }
                                documentoEletronicoLote_Documento.ChaveAcesso = Convert.ToString(dataReader["chaveacesso"]);
                                // This has to be set before the protocol assignment below, whose
                                // fallback reads it. For example, numeroprotocolo 0 with receipt
                                // 987 gives NumeroProtocolo 987, while numeroprotocolo 555 keeps
                                // 555.
                                documentoEletronicoLote_Documento.NumeroReciboEntrega = Convert.ToInt64(dataReader["numeroreciboentrega"]);
                                documentoEletronicoLote_Documento.Usuario = Convert.ToInt32(dataReader["usuario"]);
                                documentoEletronicoLote_Documento.AmbienteEmissao = Convert.ToInt32(dataReader["ambienteemissao"]);
                                // A zero protocol falls back to the batch delivery receipt. A NULL
                                // protocol falls back too.
                                documentoEletronicoLote_Documento.NumeroProtocolo = !Convert.IsDBNull(dataReader["numeroprotocolo"]) && Convert.ToInt64(dataReader["numeroprotocolo"]) != 0 ?
                                    Convert.ToInt64(dataReader["numeroprotocolo"]) : documentoEletronicoLote_Documento.NumeroReciboEntrega;
                                documentos.Add(documentoEletronicoLote_Documento);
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
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

            return documentos;
        }

        /// <summary>
        /// Finds a document by its origin fields. The issuer id filter is applied only when it is
        /// non-empty. When several rows match, the fields of the last row win. With no match, an
        /// empty object is returned.
        /// </summary>
        public DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento Select(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            // Created before the query and returned even when no row matches, so in that case the
            // caller gets an object holding only its initial values.
            DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento documentoEletronicoLote_Documento =
                new DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento();

            StringBuilder cmdText = new StringBuilder();

            cmdText.Append("SELECT documentoeletronicolote_documento.grupo, ");
            cmdText.Append("documentoeletronicolote_documento.empresa,  ");
            cmdText.Append("documentoeletronicolote_documento.uf,  ");
            cmdText.Append("documentoeletronicolote_documento.tipodocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.numerolote,  ");
            cmdText.Append("documentoeletronicolote_documento.sequencia, ");
            cmdText.Append("documentoeletronicolote_documento.dtinc,  ");
            cmdText.Append("documentoeletronicolote_documento.dtalt,  ");
            cmdText.Append("documentoeletronicolote_documento.dtprocessamento,  ");
            cmdText.Append("documentoeletronicolote_documento.filialdocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.unidadedocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.cnpjcpfcodigoemissordocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.diferenciadornumerodocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.seriedocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.dtemissaodocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.numerosequenciadocumento,  ");
            cmdText.Append("documentoeletronicolote_documento.situacao,  ");
            cmdText.Append("documentoeletronicolote_documento.codigostatusresposta,  ");
            cmdText.Append("documentoeletronicoretorno.descricao AS descricaostatusresposta, ");
            cmdText.Append("documentoeletronicolote_documento.chaveacesso,  ");
            cmdText.Append("documentoeletronicolote_documento.numeroprotocolo, ");
            cmdText.Append("documentoeletronicolote.usuario, ");
            cmdText.Append("documentoeletronicolote.codigostatusresposta AS codigostatusrespostalote, ");
            cmdText.Append("documentoeletronicolote.descricaostatusresposta AS descricaostatusrespostalote, ");
            cmdText.Append("documentoeletronicolote.numeroreciboentrega, ");
            cmdText.Append("documentoeletronicolote.ambienteemissao ");
            cmdText.Append("FROM documentoeletronicolote  ");
            cmdText.Append("JOIN documentoeletronicolote_documento ");
            cmdText.Append("	  ON documentoeletronicolote.grupo = documentoeletronicolote_documento.grupo ");
            cmdText.Append("	  AND documentoeletronicolote.empresa = documentoeletronicolote_documento.empresa ");
            cmdText.Append("	  AND documentoeletronicolote.uf = documentoeletronicolote_documento.uf ");
            cmdText.Append("	  AND documentoeletronicolote.tipodocumento = documentoeletronicolote_documento.tipodocumento ");
            cmdText.Append("	  AND documentoeletronicolote.numerolote = documentoeletronicolote_documento.numerolote ");
            // Unlike the batch listing above, this is a LEFT JOIN, so a document with no response
            // code or an unknown one is still found, with an empty description.
            cmdText.Append("LEFT JOIN documentoeletronicoretorno ");
            cmdText.Append("   ON documentoeletronicoretorno.tipodocumento = documentoeletronicolote_documento.tipodocumento ");
            cmdText.Append("   AND documentoeletronicoretorno.codigo = documentoeletronicolote_documento.codigostatusresposta ");
            // Every numeric filter is written into the SQL text. Only the issuer id, when given,
            // is bound.
            cmdText.AppendFormat("WHERE documentoeletronicolote_documento.grupo = {0} ", pGrupo);
            cmdText.AppendFormat("AND documentoeletronicolote_documento.empresa = {0} ", pEmpresa);
            cmdText.AppendFormat("AND documentoeletronicolote_documento.filialdocumento = {0} ", pFilial);
            cmdText.AppendFormat("AND documentoeletronicolote_documento.unidadedocumento = {0} ", pUnidade);
            cmdText.AppendFormat("AND documentoeletronicolote_documento.tipodocumento = {0} ", pTipoDocumento);
            // A null or empty issuer id drops this condition, so documents from any issuer that
            // match the other fields are found.
            if (!string.IsNullOrEmpty(pCnpjCpfCodigoEmissorDocumento))
                cmdText.Append("AND documentoeletronicolote_documento.cnpjcpfcodigoemissordocumento = @CnpjCpfCodigoEmissorDocumento ");
            cmdText.AppendFormat("AND documentoeletronicolote_documento.diferenciadornumerodocumento = {0} ", pDiferenciadorNumero);
            cmdText.AppendFormat("AND documentoeletronicolote_documento.seriedocumento = {0} ", pSerie);
            cmdText.AppendFormat("AND documentoeletronicolote_documento.numerosequenciadocumento = {0} ", pNumero);

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection))
                {
                    command.CommandTimeout = 0;
                    // The parameter is added under the same test that put the
                    // @CnpjCpfCodigoEmissorDocumento placeholder into the text. The two tests must
                    // stay identical so the placeholder and the parameter always appear together.
                    if (!string.IsNullOrEmpty(pCnpjCpfCodigoEmissorDocumento))
                        command.Parameters.Add("@CnpjCpfCodigoEmissorDocumento", PgSqlType.VarChar).Value = pCnpjCpfCodigoEmissorDocumento;
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader dataReader = command.ExecuteReader())
                        {
                            // Each row overwrites the same object. A field set only under an
                            // IsDBNull guard keeps an earlier row's value when a later row has
                            // NULL there: if row 1 has dtalt and row 2 does not, DtAlt still holds
                            // row 1's value.
                            while (dataReader.Read())
                            {
                                documentoEletronicoLote_Documento.Grupo = pGrupo;
                                documentoEletronicoLote_Documento.Empresa = pEmpresa;
                                // UF and batch number come from the row because they are not
                                // filter arguments here. Group, company and type are copied from
                                // the arguments.
                                documentoEletronicoLote_Documento.UF = Convert.ToString(dataReader["uf"]);
                                documentoEletronicoLote_Documento.TipoDocumento = pTipoDocumento;
                                documentoEletronicoLote_Documento.NumeroLote = Convert.ToInt64(dataReader["numerolote"]);
                                documentoEletronicoLote_Documento.Sequencia = Convert.ToInt32(dataReader["sequencia"]);
                                if (!Convert.IsDBNull(dataReader["codigostatusresposta"]))
                                    documentoEletronicoLote_Documento.CodigoStatusResposta = Convert.ToInt32(dataReader["codigostatusresposta"]);
                                documentoEletronicoLote_Documento.CodigoStatusRespostaLote = Convert.ToInt32(dataReader["codigostatusrespostalote"]);
                                documentoEletronicoLote_Documento.DtInc = Convert.ToDateTime(dataReader["dtinc"]);
                                if (!Convert.IsDBNull(dataReader["dtalt"]))
                                    documentoEletronicoLote_Documento.DtAlt = Convert.ToDateTime(dataReader["dtalt"]);
                                if (!Convert.IsDBNull(dataReader["dtprocessamento"]))
                                    documentoEletronicoLote_Documento.DtProcessamento = Convert.ToDateTime(dataReader["dtprocessamento"]);
                                documentoEletronicoLote_Documento.FilialDocumento = Convert.ToInt32(dataReader["filialdocumento"]);
                                documentoEletronicoLote_Documento.UnidadeDocumento = Convert.ToInt32(dataReader["unidadedocumento"]);
                                documentoEletronicoLote_Documento.CNPJCPFCodigoEmissorDocumento = Convert.ToString(dataReader["cnpjcpfcodigoemissordocumento"]);
                                documentoEletronicoLote_Documento.DiferenciadorNumeroDocumento = Convert.ToInt32(dataReader["diferenciadornumerodocumento"]);
                                documentoEletronicoLote_Documento.SerieDocumento = Convert.ToInt32(dataReader["seriedocumento"]);
                                documentoEletronicoLote_Documento.DtEmissaoDocumento = Convert.ToDateTime(dataReader["dtemissaodocumento"]);
                                documentoEletronicoLote_Documento.NumeroSequenciaDocumento = Convert.ToInt32(dataReader["numerosequenciadocumento"]);
                                documentoEletronicoLote_Documento.DescricaoStatusRespostaLote = Convert.ToString(dataReader["descricaostatusrespostalote"]);
                                documentoEletronicoLote_Documento.DescricaoStatusResposta = Convert.ToString(dataReader["descricaostatusresposta"]);
                                // With the LEFT JOIN, codigostatusresposta may be NULL.
                                // CodigoStatusResposta then still holds its earlier value when
                                // this 204 test reads it: the object's initial value on the first
                                // row, or an earlier row's code after that.
                                if (Convert.IsDBNull(dataReader["situacao"]) && documentoEletronicoLote_Documento.CodigoStatusResposta == 204)
                                {
                                    documentoEletronicoLote_Documento.Situacao = 3;
                                    documentoEletronicoLote_Documento.CodigoStatusResposta = 100;
                                    documentoEletronicoLote_Documento.DescricaoStatusResposta = (pTipoDocumento == 12) ? "Autorizado o uso da NF-e" : "Autorizado o uso do CT-e";
                                }
                                else
                                {
                                    // A NULL situacao whose code is not 204 makes this conversion
                                    // throw, and the whole lookup fails through the catch.
                                    documentoEletronicoLote_Documento.Situacao = Convert.ToInt32(dataReader["situacao"]);
                                }
                                documentoEletronicoLote_Documento.ChaveAcesso = Convert.ToString(dataReader["chaveacesso"]);
                                documentoEletronicoLote_Documento.NumeroReciboEntrega = Convert.ToInt64(dataReader["numeroreciboentrega"]);
                                documentoEletronicoLote_Documento.Usuario = Convert.ToInt32(dataReader["usuario"]);
                                documentoEletronicoLote_Documento.AmbienteEmissao = Convert.ToInt32(dataReader["ambienteemissao"]);
                                // Same fallback as in the batch listing: a NULL or zero protocol
                                // is replaced by the receipt number set just above.
                                documentoEletronicoLote_Documento.NumeroProtocolo = !Convert.IsDBNull(dataReader["numeroprotocolo"]) && Convert.ToInt64(dataReader["numeroprotocolo"]) != 0 ?
                                    Convert.ToInt64(dataReader["numeroprotocolo"]) : documentoEletronicoLote_Documento.NumeroReciboEntrega;
                            }
                        }

                        // Returned after the reader has been disposed. The finally then closes the
                        // connection.
                        return documentoEletronicoLote_Documento;
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Returns the batch placement, key, protocol and environment for an origin document. It
        /// throws when there is no row. The issuer id argument is not part of the filter.
        /// </summary>
        public DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento SelectDocumentoOrigem(int pGrupo, int pEmpresa, int pFilialDocumento, int pUnidadeDocumento, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumeroDocumento, int pSerieDocumento, int pNumeroSequenciaDocumento, int pTipoDocumento)
        {
            // Filled field by field below. The caller gets it only when a row exists, since a miss
            // throws.
            DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento documentoEletronicoLote_Documento = new DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento();

            StringBuilder cmdText = new StringBuilder();

            // Only the batch placement, access key, protocol and environment are read. The other
            // properties keep their initial values.
            cmdText.Append("SELECT documentoeletronicolote_documento.grupo          , ");
            cmdText.Append("       documentoeletronicolote_documento.empresa        , ");
            cmdText.Append("       documentoeletronicolote_documento.uf             , ");
            cmdText.Append("       documentoeletronicolote_documento.tipodocumento  , ");
            cmdText.Append("       documentoeletronicolote_documento.numerolote     , ");
            cmdText.Append("       documentoeletronicolote_documento.sequencia      , ");
            cmdText.Append("       documentoeletronicolote_documento.chaveacesso    , ");
            cmdText.Append("       documentoeletronicolote_documento.numeroprotocolo, ");

            cmdText.Append("       documentoeletronicolote.ambienteemissao ");

            // Starts from the document table and joins the batch header on the five shared key
            // columns. Only ambienteemissao is taken from the header.
            cmdText.Append("FROM   documentoeletronicolote_documento ");

            cmdText.Append("       JOIN documentoeletronicolote ");
            cmdText.Append("       ON     documentoeletronicolote.grupo                           = documentoeletronicolote_documento.grupo ");
            cmdText.Append("          AND documentoeletronicolote.empresa                         = documentoeletronicolote_documento.empresa ");
            cmdText.Append("          AND documentoeletronicolote.uf                              = documentoeletronicolote_documento.uf ");
            cmdText.Append("          AND documentoeletronicolote.tipodocumento                   = documentoeletronicolote_documento.tipodocumento ");
            cmdText.Append("          AND documentoeletronicolote.numerolote                      = documentoeletronicolote_documento.numerolote ");
            
            // Every filter is numeric and written into the text, so the command has no parameters.
            // UF is not filtered, and with no ORDER BY the query does not fix which of several
            // matching rows is read first.
            cmdText.AppendFormat("WHERE documentoeletronicolote_documento.grupo                      = {0} ", pGrupo);
            cmdText.AppendFormat("AND documentoeletronicolote_documento.empresa                      = {0} ", pEmpresa);
            cmdText.AppendFormat("AND documentoeletronicolote_documento.tipodocumento                = {0} ", pTipoDocumento);
            cmdText.AppendFormat("AND documentoeletronicolote_documento.filialdocumento              = {0} ", pFilialDocumento);
            cmdText.AppendFormat("AND documentoeletronicolote_documento.unidadedocumento             = {0} ", pUnidadeDocumento);
            cmdText.AppendFormat("AND documentoeletronicolote_documento.diferenciadornumerodocumento = {0} ", pDiferenciadorNumeroDocumento);
            cmdText.AppendFormat("AND documentoeletronicolote_documento.seriedocumento               = {0} ", pSerieDocumento);
            cmdText.AppendFormat("AND documentoeletronicolote_documento.numerosequenciadocumento     = {0} ", pNumeroSequenciaDocumento);

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection))
                {
                    command.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader dataReader = command.ExecuteReader())
                        {
                            // As in Select(string), the catch wraps this exception, so it leaves
                            // as the message followed by a tab.
                            if (!dataReader.HasRows)
                            {
                                throw new Exception("Não foi encontrado nenhum registro");
                            }

                            // Only the first row is read. Any further matches are ignored.
                            dataReader.Read();
                            // Group, company and the numbering fields are copied from the
                            // arguments. UF, type, batch, sequencia, access key, protocol and
                            // environment come from the row.
                            documentoEletronicoLote_Documento.Grupo = pGrupo;
                            documentoEletronicoLote_Documento.Empresa = pEmpresa;
                            documentoEletronicoLote_Documento.UF = Convert.ToString(dataReader["uf"]);
                            documentoEletronicoLote_Documento.TipoDocumento = Convert.ToInt32(dataReader["tipodocumento"]);
                            documentoEletronicoLote_Documento.NumeroLote = Convert.ToInt64(dataReader["numerolote"]);
                            documentoEletronicoLote_Documento.Sequencia = Convert.ToInt32(dataReader["sequencia"]);
                            documentoEletronicoLote_Documento.FilialDocumento = pFilialDocumento;
                            documentoEletronicoLote_Documento.UnidadeDocumento = pUnidadeDocumento;
                            documentoEletronicoLote_Documento.DiferenciadorNumeroDocumento = pDiferenciadorNumeroDocumento;
                            documentoEletronicoLote_Documento.SerieDocumento = pSerieDocumento;
                            documentoEletronicoLote_Documento.NumeroSequenciaDocumento = pNumeroSequenciaDocumento;
                            documentoEletronicoLote_Documento.ChaveAcesso = Convert.ToString(dataReader["chaveacesso"]);
                            // NULL-tolerant conversion through Cast, unlike the Convert calls used
                            // elsewhere.
                            documentoEletronicoLote_Documento.NumeroProtocolo = Cast.ToInt64(dataReader["numeroprotocolo"]);
                            documentoEletronicoLote_Documento.AmbienteEmissao = Cast.ToInt32(dataReader["ambienteemissao"]);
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
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }

            // The return sits after the try, so it is reached only when no exception escaped.
            return documentoEletronicoLote_Documento;
        }
        /// <summary>
        /// Adds one document to a batch. The caller supplies the batch key and the source-document
        /// fields, while the statement itself sets sequencia, dtinc and situacao.
        /// </summary>
        public void Insert(DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento documentoEletronicoLote_Documento)
        {
            StringBuilder cmdText = new StringBuilder();

            cmdText.Append("INSERT INTO documentoeletronicolote_documento ");
            // dtalt, dtprocessamento, codigostatusresposta and numeroprotocolo are not in the
            // column list, so a new row gets whatever the table defines for them. The argument's
            // Sequencia and other unlisted properties are ignored.
            cmdText.Append("(grupo, empresa, uf, tipodocumento, numerolote, sequencia, dtinc, filialdocumento, unidadedocumento, cnpjcpfcodigoemissordocumento, ");
            cmdText.Append("diferenciadornumerodocumento, seriedocumento, dtemissaodocumento, numerosequenciadocumento, situacao, chaveacesso) ");
            cmdText.Append("VALUES ");
            // The first five placeholders carry the batch key, and the sixth value is the subquery
            // that computes sequencia. For example, a batch holding sequencia 1, 2 and 4 gets 5:
            // gaps are never refilled.
            cmdText.Append("(@Grupo, @Empresa, @UF, @TipoDocumento, @NumeroLote,  ");
            // The next sequencia is MAX+1 within (grupo, empresa, uf, tipodocumento, numerolote),
            // and the first document in a batch gets 1. The subquery needs its own copies of the
            // key parameters, the *Max ones. Two concurrent inserts into the same batch can
            // compute the same value.
            cmdText.Append("(SELECT COALESCE(MAX(sequencia),0)+1 FROM documentoeletronicolote_documento WHERE grupo=@GrupoMax AND empresa=@EmpresaMax AND uf=@UFMax AND tipodocumento=@TipoDocumentoMax AND numerolote=@NumeroLoteMax), ");
            // dtinc is taken from the database clock truncated to whole seconds, not from the
            // caller.
            cmdText.Append("localtimestamp(0), @Filial, @Unidade, @CNPJ_CPF, @DiferenciadorNumeroDocumento, ");
            // The emission date is bound with PgSqlType.Date, a date-only type.
            cmdText.Append("@SerieDocumento, @DtEmissaoDocumento, @NumeroSequenciaDocumento, @Situacao, @ChaveAcesso )");

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection))
                {
                    // Every value in this statement is a bound parameter. None is written into the
                    // text.
                    command.Parameters.Add("@Grupo", PgSqlType.Int).Value                         = documentoEletronicoLote_Documento.Grupo;
                    command.Parameters.Add("@Empresa", PgSqlType.Int).Value                       = documentoEletronicoLote_Documento.Empresa;
                    command.Parameters.Add("@UF", PgSqlType.VarChar).Value                        = documentoEletronicoLote_Documento.UF;
                    command.Parameters.Add("@TipoDocumento", PgSqlType.Int).Value                 = documentoEletronicoLote_Documento.TipoDocumento;
                    // NumeroLote is bound as BigInt here and again below as @NumeroLoteMax.
                    command.Parameters.Add("@NumeroLote", PgSqlType.BigInt).Value                 = documentoEletronicoLote_Documento.NumeroLote;

                    // The parameter names differ from the column names here (@Filial for
                    // filialdocumento, @CNPJ_CPF for cnpjcpfcodigoemissordocumento). They only
                    // have to match the placeholders in the text.
                    command.Parameters.Add("@Filial", PgSqlType.Int).Value                        = documentoEletronicoLote_Documento.FilialDocumento;
                    command.Parameters.Add("@Unidade", PgSqlType.Int).Value                       = documentoEletronicoLote_Documento.UnidadeDocumento;
                    command.Parameters.Add("@CNPJ_CPF", PgSqlType.VarChar).Value                  = documentoEletronicoLote_Documento.CNPJCPFCodigoEmissorDocumento;
                    command.Parameters.Add("@DiferenciadorNumeroDocumento", PgSqlType.Int).Value  = documentoEletronicoLote_Documento.DiferenciadorNumeroDocumento;
                    command.Parameters.Add("@SerieDocumento", PgSqlType.Int).Value                = documentoEletronicoLote_Documento.SerieDocumento;
                    command.Parameters.Add("@DtEmissaoDocumento", PgSqlType.Date).Value           = documentoEletronicoLote_Documento.DtEmissaoDocumento;
                    command.Parameters.Add("@NumeroSequenciaDocumento", PgSqlType.Int).Value      = documentoEletronicoLote_Documento.NumeroSequenciaDocumento;
                    // Every new document is stored with situacao 5, whatever the Situacao property
                    // holds.
                    command.Parameters.Add("@Situacao", PgSqlType.Int).Value                      = 5;
                    command.Parameters.Add("@ChaveAcesso", PgSqlType.VarChar).Value               = documentoEletronicoLote_Documento.ChaveAcesso;


                    //WHERE 
                    command.Parameters.Add("@GrupoMax", PgSqlType.Int).Value                         = documentoEletronicoLote_Documento.Grupo;
                    // These five parameters repeat the key values above, because each name used in
                    // the SQL needs its own parameter. A change to how a key value is bound has to
                    // be made in both groups.
                    command.Parameters.Add("@EmpresaMax", PgSqlType.Int).Value                       = documentoEletronicoLote_Documento.Empresa;
                    command.Parameters.Add("@UFMax", PgSqlType.VarChar).Value                        = documentoEletronicoLote_Documento.UF;
                    command.Parameters.Add("@TipoDocumentoMax", PgSqlType.Int).Value                 = documentoEletronicoLote_Documento.TipoDocumento;
                    command.Parameters.Add("@NumeroLoteMax", PgSqlType.BigInt).Value                 = documentoEletronicoLote_Documento.NumeroLote;

                    command.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();
                        // The affected-row count is not checked. Any database error, such as a
                        // constraint violation, throws and is wrapped by the catch.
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
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Removes one document by the full six-part key, sequencia included.
        /// </summary>
        public void Delete(DrateVio.Virtual.Types.DocumentoEletronicoLote_Documento documentoEletronicoLote_Documento)
        {
            StringBuilder cmdText = new StringBuilder();

            cmdText.Append("DELETE FROM documentoeletronicolote_documento ");
            // All six key values are bound parameters.
            cmdText.Append("WHERE grupo=@Grupo AND empresa=@Empresa AND uf=@UF AND tipodocumento=@TipoDocumento AND numerolote=@NumeroLote ");
            // The remaining sequencia values are not renumbered. For example, deleting 3 from a
            // batch holding 1, 2 and 3 makes the next Insert compute MAX 2 + 1 = 3 again.
            cmdText.Append("AND sequencia=@Sequencia");

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection))
                {
                    command.Parameters.Add("@Grupo", PgSqlType.Int).Value            = documentoEletronicoLote_Documento.Grupo;
                    command.Parameters.Add("@Empresa", PgSqlType.Int).Value          = documentoEletronicoLote_Documento.Empresa;
                    command.Parameters.Add("@UF", PgSqlType.VarChar).Value           = documentoEletronicoLote_Documento.UF;
                    command.Parameters.Add("@TipoDocumento", PgSqlType.Int).Value    = documentoEletronicoLote_Documento.TipoDocumento;
                    command.Parameters.Add("@NumeroLote", PgSqlType.BigInt).Value    = documentoEletronicoLote_Documento.NumeroLote;
                    command.Parameters.Add("@Sequencia", PgSqlType.Int).Value        = documentoEletronicoLote_Documento.Sequencia;

                    command.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();
                        // The affected-row count is ignored, so deleting a key that does not exist
                        // completes without error.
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
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Sets only the protocol number for the row with this full key.
        /// </summary>
        public void Update(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, int pSequencia, long pNumeroProtocolo)
        {
            StringBuilder cmdText = new StringBuilder();

            cmdText.Append("UPDATE documentoeletronicolote_documento ");
            // The protocol and every numeric key value are written into the SQL text, and only UF
            // is bound. For example, protocol 135 gives "SET numeroprotocolo = 135". A protocol of
            // 0 is stored as 0, which the batch readers then show as the receipt number.
            cmdText.AppendFormat("SET numeroprotocolo = {0} ", pNumeroProtocolo);
            cmdText.AppendFormat("WHERE grupo = {0} ", pGrupo);
            cmdText.AppendFormat("AND empresa = {0} ", pEmpresa);
            cmdText.Append("AND uf = @UF ");
            cmdText.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);
            cmdText.AppendFormat("AND numerolote = {0} ", pNumeroLote);
            // Matching on the full key, sequencia included, limits the update to the row with that
            // key.
            cmdText.AppendFormat("AND sequencia = {0} ", pSequencia);

            try
            {
                // The timeout is set through an object initializer here instead of a separate
                // assignment. The value is the same 0.
                using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection){
                    CommandTimeout = 0})
                {
                    command.Parameters.Add("@UF", PgSqlType.VarChar).Value = pUF;
                    try
                    {
                        CreateConnection();
                        // The row count is not checked, so a key with no row updates nothing and
                        // raises no error.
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
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Records the authority answer by access key, across all groups and companies.
        /// </summary>
        public void Update(string chaveAcesso, int situacao, long pNumeroProtocolo)
        {
            StringBuilder cmdText = new StringBuilder();

            cmdText.Append("UPDATE documentoeletronicolote_documento ");
            // The protocol is written into the text. This statement sets four columns:
            // numeroprotocolo, situacao, codigostatusresposta and descricaostatusresposta.
            cmdText.AppendFormat("SET numeroprotocolo = {0} ", pNumeroProtocolo);
            // The situacao written here is looked up from documentoeletronicoretorno: the row's
            // tipo picks a 1-based element of {3,2,4,2,3,3}, so tipo 3 gives 4 and tipo 1, 5 or 6
            // give 3. If no row matches tipodocumento and codigo, the subquery yields NULL and
            // situacao is set to NULL. A tipo outside 1..6 also yields NULL, because PostgreSQL
            // arrays return NULL when indexed out of range.
            cmdText.Append(", situacao = (SELECT ('{3,2,4,2,3,3}'::int[])[tipo]  from documentoeletronicoretorno ");
            // 55 - NF-e | 57 - CT-e
            cmdText.AppendFormat("WHERE tipodocumento = {0} AND codigo = {1}) ", 
                (chaveAcesso.Substring(20,2) == "55") ? 12 : 6,
                situacao);
            // The same status code is used twice, once to look up situacao and once as the stored
            // codigostatusresposta, so both always describe the same authority answer.
            cmdText.AppendFormat(", codigostatusresposta = {0} ", situacao);
            // Clearing the description makes readers fall back to the documentoeletronicoretorno
            // text joined by code, instead of showing a stale free-text description.
            cmdText.Append(", descricaostatusresposta = NULL ");
            // Every row with this access key is updated, in any group, company, UF or batch.
            cmdText.Append("WHERE chaveacesso = @ChaveAcesso ");

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection))
                {
                    command.CommandTimeout = 0;
                    // The Substring(20, 2) call above runs while the SQL is built, outside the
                    // try, so a key shorter than 22 characters throws ArgumentOutOfRangeException
                    // unwrapped. The two characters at positions 20 and 21 pick the type: "55"
                    // gives tipodocumento 12, and any other pair gives 6.
                    command.Parameters.Add("@ChaveAcesso", PgSqlType.VarChar).Value = chaveAcesso;
                    try
                    {
                        CreateConnection();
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
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Stores a rejection: protocol and code arrive as strings and are cast in SQL.
        /// </summary>
        public void UpdateProtocoloRejeitado(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, int pNumero, string pNumeroProtocolo, string pCodigoStatus)
        {
            StringBuilder cmdText = new StringBuilder();

            cmdText.Append("UPDATE documentoeletronicolote_documento ");
            // The protocol arrives as text and is cast in SQL, so an empty or non-numeric string
            // fails the CAST and the whole update is rejected.
            cmdText.Append("SET numeroprotocolo = CAST(@NumeroProtocolo AS bigint), ");
            // The stored code is cast from the same string that the situacao lookup casts through
            // its own parameter.
            cmdText.Append("codigostatusresposta = CAST(@CodigoStatus AS int), ");
            // This uses the same {3,2,4,2,3,3} mapping from the return table's tipo to situacao as
            // the other updates. A code with no matching row leaves situacao NULL.
            cmdText.Append("situacao = (SELECT ('{3,2,4,2,3,3}'::int[])[tipo]  from documentoeletronicoretorno ");
            // The type here is the argument, written into the text. Because the same argument also
            // filters the WHERE clause, the lookup always uses the updated row's own type.
            cmdText.AppendFormat("WHERE tipodocumento = {0} AND codigo = CAST(@CodigoStatusRetorno AS int)) ", pTipoDocumento);
            // Group, company, type and batch are written into the text. UF, the protocol and both
            // copies of the status are bound.
            cmdText.AppendFormat("WHERE grupo = {0} ", pGrupo);
            cmdText.AppendFormat("AND empresa = {0} ", pEmpresa);
            cmdText.Append("AND uf = @UF ");
            cmdText.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);
            cmdText.AppendFormat("AND numerolote = {0} ", pNumeroLote);
            // Rows are matched by the document number within the batch, not by sequencia, so every
            // row in the batch that carries that number is updated.
            cmdText.AppendFormat("AND numeroSequenciaDocumento = {0} ", pNumero);

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection))
                {
                    command.CommandTimeout = 0;
                    command.Parameters.Add("@NumeroProtocolo", PgSqlType.VarChar).Value = pNumeroProtocolo;
                    command.Parameters.Add("@CodigoStatus", PgSqlType.VarChar).Value = pCodigoStatus;
                    // The status is bound twice under separate names, once for the stored code and
                    // once for the lookup, so both casts see the same string. A non-numeric string
                    // makes the CAST to int fail, and the whole update is rejected.
                    command.Parameters.Add("@CodigoStatusRetorno", PgSqlType.VarChar).Value = pCodigoStatus;
                    command.Parameters.Add("@UF", PgSqlType.VarChar).Value = pUF;
                    try
                    {
                        CreateConnection();
                        // The row count is ignored. A document number not present in that batch
                        // changes nothing and raises no error.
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
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Stores the full authority answer for a document found by group, company, type and access
        /// key.
        /// </summary>
        public void Update(int pGrupo, int pEmpresa, int pTipoDocumento, string pChaveAcesso, long pNumeroProtocolo, int pCodigoStatusResposta, DateTime pDataProcessamento, string pDescricaoStatusResposta)
        {
            StringBuilder cmdText = new StringBuilder();

            cmdText.Append("UPDATE documentoeletronicolote_documento ");
            // The code is written into the SQL text twice, as the stored codigostatusresposta and
            // inside the situacao lookup, so both refer to the same answer.
            cmdText.AppendFormat("SET codigostatusresposta = {0}, ", pCodigoStatusResposta);

            // situacao is derived from the return table's tipo through the {3,2,4,2,3,3} array,
            // e.g. tipo 2 gives 2. An unknown code stores NULL.
            cmdText.Append("situacao = (SELECT ('{3,2,4,2,3,3}'::int[])[tipo] FROM documentoeletronicoretorno ");
            // pTipoDocumento also filters the WHERE clause below, so the lookup always uses the
            // updated row's own type.
            cmdText.AppendFormat("WHERE tipodocumento = {0} AND codigo = {1}), ", pTipoDocumento, pCodigoStatusResposta);

            // The description goes through ToSqlValue, which produces the SQL literal for the
            // string, rather than through a bound parameter.
            cmdText.AppendFormat("descricaostatusresposta = {0}, ", pDescricaoStatusResposta.ToSqlValue());
            // The protocol is written as a plain number. A value of 0 is stored as 0, which the
            // batch readers then replace with the receipt number.
            cmdText.AppendFormat("numeroprotocolo = {0}, ", pNumeroProtocolo);

            // The timestamp is formatted with an invariant-style pattern, so 14 Mar 2024 09:05:07
            // becomes '2024-03-14 09:05:07'::TIMESTAMP. Fractional seconds are dropped.
            cmdText.AppendFormat("dtprocessamento = '{0}'::TIMESTAMP ", pDataProcessamento.ToString("yyyy-MM-dd HH:mm:ss"));
            // No UF, batch or sequencia is used, so every row with this group, company, type and
            // access key is updated.
            cmdText.AppendFormat("WHERE grupo = {0} ", pGrupo);
            cmdText.AppendFormat("AND empresa = {0} ", pEmpresa);
            cmdText.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);
            cmdText.Append("AND chaveacesso = @ChaveAcesso ");

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection))
                {
                    command.CommandTimeout = 0;
                    // The access key is the only bound parameter, because the description and
                    // timestamp are already embedded in the text.
                    command.Parameters.Add("@ChaveAcesso", PgSqlType.VarChar).Value = pChaveAcesso;
                    try
                    {
                        CreateConnection();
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
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }
    } 
}
