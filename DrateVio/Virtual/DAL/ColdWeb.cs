/*
 * Reads CT-e freight documents (conhecimento) and outgoing NF-e invoices (notafiscalsaida) from
 * PostgreSQL through Devart's PgSqlConnection, and maps each row into a Types.ColdWeb object. An
 * instance either owns its connection, built from a connection string, or borrows one from the
 * caller, and the inTransaction flag records which. Each query method builds its SQL in a
 * StringBuilder, binds typed parameters, calls CreateConnection, reads the rows and calls
 * CloseConnection at the end, which closes only an owned connection. Errors raised inside the try
 * blocks reach the caller as a plain Exception carrying text only. The list-returning methods also
 * treat an empty result as an error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DrateVio.Virtual.Types;
using Devart.Data.PostgreSql;

namespace DrateVio.Virtual.DAL
{
    /// <summary>
    /// Query methods share the single connection field and open and close it per call when it is
    /// owned, so calls on one instance run one after another.
    /// </summary>
    public class ColdWeb
    {
        /// <summary>
        /// Set only by a constructor and never replaced afterwards. It stays null after the
        /// parameterless constructor.
        /// </summary>
        private PgSqlConnection connection;

        /// <summary>
        /// True means the connection belongs to the caller, so CreateConnection and CloseConnection
        /// leave its open state alone. Only the borrowing constructor sets it, and only
        /// CreateConnection clears it.
        /// </summary>
        private bool inTransaction = false;

        public ColdWeb()
        {
        }

        /// <summary>
        /// The connection is created closed. Each query method opens it and closes it again before
        /// returning, so no connection stays open between calls.
        /// </summary>
        public ColdWeb(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// The caller passes a connection that is already open and keeps the job of closing it.
        /// Commands from this class run on it as they find it.
        /// </summary>
        public ColdWeb(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// Opens an owned connection before a query. For a borrowed connection it only checks that
        /// the caller has not closed it, and reports a closed one as a failure instead of reopening
        /// it, because opening and closing belong to the caller.
        /// </summary>
        private void CreateConnection()
        {
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                // The flag is cleared before throwing, so afterwards the instance treats the
                // connection as its own: a later query on this instance opens it and closes it at
                // the end.
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction)
                connection.Open();
        }

        /// <summary>
        /// Called from finally blocks after each query, whether the query succeeded or not. A
        /// borrowed connection is left open for the caller's further work.
        /// </summary>
        private void CloseConnection()
        {
            if (!inTransaction)
                connection.Close();
        }

        /// <summary>
        /// Used by the list methods, whose CreateConnection call and ExecuteReader call sit outside
        /// the try/finally that closes the connection. Without it, a failing query would leave an
        /// owned connection open.
        /// </summary>
        private PgSqlDataReader ExecuteReaderOrClose(PgSqlCommand command)
        {
            try
            {
                return command.ExecuteReader();
            }
            catch
            {
                CloseConnection();
                // A bare throw keeps the original exception and its stack trace for the caller's
                // outer catch, which then rewraps it as text.
                throw;
            }
        }

        /// <summary>
        /// Collects the CT-e access keys of the documents that make up one invoice composition,
        /// found by grupo, empresa, filial, unidade and sequencia. The keys come back as one
        /// comma-separated string, each key in single quotes. Only documents that are not
        /// cancelled, were issued electronically and have a key are included. An empty string means
        /// nothing matched; unlike the list methods, no rows is not an error here.
        /// </summary>
        public string SelectByFatura(
            int pGrupo,
            int pEmpresa,
            int pFilial,
            int pUnidade,
            int Sequencia
        )
        {
            string tList = string.Empty;

            StringBuilder Sql = new StringBuilder();
            Sql.Append("SELECT chaveacessocte ");
            Sql.Append("FROM   fatura_composicao ");
            Sql.Append("       JOIN conhecimento ");
            // The composition row points to its source document through seven columns, and all
            // seven must match for the join to find it.
            Sql.Append("       ON     conhecimento.grupo                    = fatura_composicao.grupodocumentoorigem ");
            Sql.Append("          AND conhecimento.empresa                  = fatura_composicao.empresadocumentoorigem ");
            Sql.Append("          AND conhecimento.filial                   = fatura_composicao.filialdocumentoorigem ");
            Sql.Append("          AND conhecimento.unidade                  = fatura_composicao.unidadedocumentoorigem ");
            Sql.Append("          AND conhecimento.diferenciadornumero      = fatura_composicao.diferenciadornumerodocumentoorigem ");
            Sql.Append("          AND conhecimento.serie                    = fatura_composicao.seriedocumentoorigem ");
            Sql.Append("          AND conhecimento.numero                   = fatura_composicao.numerosequenciadocumentoorigem ");
            // These filters sit in the ON clause of an inner join, so they drop rows just as a
            // WHERE condition would.
            Sql.Append("          AND conhecimento.dtcancelamento     IS NULL ");
            Sql.Append("          AND conhecimento.emissaoeletronica        = 1 ");
            Sql.Append("          AND conhecimento.chaveacessocte IS NOT NULL ");
            Sql.Append("WHERE  fatura_composicao.grupo                      = @Grupo ");
            Sql.Append("   AND fatura_composicao.empresa                    = @Empresa ");
            Sql.Append("   AND fatura_composicao.filial                     = @Filial ");
            Sql.Append("   AND fatura_composicao.unidade                    = @Unidade ");
            Sql.Append("   AND fatura_composicao.sequencia                  = @Sequencia");

            try
            {
                using (PgSqlCommand IDbCommand = new PgSqlCommand(Sql.ToString(), this.connection))
                {
                    IDbCommand.Parameters.Add("@Grupo", PgSqlType.Integer).Value = pGrupo;
                    IDbCommand.Parameters.Add("@Empresa", PgSqlType.Integer).Value = pEmpresa;
                    IDbCommand.Parameters.Add("@Filial", PgSqlType.Integer).Value = pFilial;
                    IDbCommand.Parameters.Add("@Unidade", PgSqlType.Integer).Value = pUnidade;
                    IDbCommand.Parameters.Add("@Sequencia", PgSqlType.Integer).Value = Sequencia;
                    // In ADO.NET a timeout of 0 means no time limit, so a slow query blocks the
                    // caller instead of failing.
                    IDbCommand.CommandTimeout = 0;

                    try
                    {
                        // Here the open call sits inside the try, so the finally block runs
                        // CloseConnection even when opening fails.
                        CreateConnection();
                        // The reader leaves the connection open when disposed; the finally block
                        // below closes it only when this class owns it.
                        using (PgSqlDataReader rd = IDbCommand.ExecuteReader())
                        {
                            StringBuilder List = new StringBuilder();
                            // Each key is written as a quote, the key, a quote and a comma. For
                            // keys K1 and K2 the builder holds 'K1','K2', before the trailing
                            // comma is cut.
                            while (rd.Read())
                            {
                                List.Append("'");
                                List.Append(rd["chaveacessocte"]);
                                List.Append("',");
                            }

                            // Removing the last character drops the final comma, giving 'K1','K2'.
                            // With no rows the builder is empty and is left as it is.
                            if (List.ToString().Length > 0)
                            {
                                List.Remove(List.ToString().Length - 1, 1);
                            }

                            tList = List.ToString();
                        }
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
            }
            catch (System.Exception Ex)
            {
                // The new Exception carries only text: the original message, a tab, then the inner
                // exception's ToString, which is empty when there is none. The original exception
                // type and stack trace are not attached, so callers can only inspect the message.
                throw new System.Exception(string.Format("{0}\t{1}", Ex.Message, Ex.InnerException));
            }

            return tList;
        }

        /// <summary>
        /// Lists authorised invoices (situacaonfe = 3) for a group and company, with issue dates in
        /// an inclusive day range, newest first. Rows come back only if the batch and both registry
        /// entries exist, because all three joins are inner joins. Only the invoices of the client
        /// cnpjCpfCodigo are listed; tipoDocumento plays no part in the query.
        /// </summary>
        public List<Types.ColdWeb> SelectNFe(
            int grupo,
            int empresa,
            int tipoDocumento,
            string cnpjCpfCodigo,
            DateTime dataInicial,
            DateTime dataFinal
        )
        {
            // A successful call returns at least one item here, because an empty result raises an
            // exception below.
            List<Types.ColdWeb> list = new List<Types.ColdWeb>();

            StringBuilder Sql = new StringBuilder();
            Sql.Append("SELECT notafiscalsaida.grupo                   , ");
            Sql.Append("	notafiscalsaida.empresa                    , ");
            Sql.Append("	notafiscalsaida.filial                     , ");
            Sql.Append("	notafiscalsaida.unidade                    , ");
            Sql.Append("	notafiscalsaida.cnpjcpfcodigo              , ");
            Sql.Append("	notafiscalsaida.cnpjcpfcodigoemissor       , ");
            Sql.Append("	notafiscalsaida.diferenciadornumero        , ");
            Sql.Append("	notafiscalsaida.serie                      , ");
            Sql.Append("	notafiscalsaida.numero                     , ");
            Sql.Append("	notafiscalsaida.tipodocumento              , ");
            Sql.Append("	notafiscalsaida.dtemissao                  , ");
            Sql.Append("	notafiscalsaida.chaveacessonfe             , ");
            Sql.Append("	notafiscalsaida.numerolotenfe              , ");
            Sql.Append("	notafiscalsaida.ufemissornfe               , ");
            Sql.Append("	notafiscalsaida.valortotalnotafiscal       , ");
            Sql.Append("	documentoeletronicolote.numeroreciboentrega, ");
            Sql.Append("    cadastro_emissor.nomefantasia AS nomefantasiaEmissor, ");
            Sql.Append("	cadastro_destinatario.nomefantasia AS nomefantasiaDestinatario ");
            Sql.Append("FROM notafiscalsaida ");
            Sql.Append("JOIN documentoeletronicolote ");
            Sql.Append("ON  documentoeletronicolote.grupo             = notafiscalsaida.grupo ");
            Sql.Append("	AND documentoeletronicolote.empresa       = notafiscalsaida.empresa ");
            // The batch is matched within the same group and company by the state code, document
            // type and batch number stored on the invoice itself.
            Sql.Append("	AND documentoeletronicolote.uf            = notafiscalsaida.ufemissornfe ");
            Sql.Append("	AND documentoeletronicolote.tipodocumento = notafiscalsaida.tipodocumento ");
            Sql.Append("	AND documentoeletronicolote.numerolote    = notafiscalsaida.numerolotenfe ");
            Sql.Append("JOIN cadastro cadastro_destinatario ");
            // cadastro is joined twice under different aliases, once for the recipient and once
            // for the issuer, so each name can be read separately.
            Sql.Append("ON  cadastro_destinatario.codigo = notafiscalsaida.cnpjcpfcodigo ");
            Sql.Append("JOIN cadastro cadastro_emissor ");
            Sql.Append("ON cadastro_emissor.codigo = notafiscalsaida.cnpjcpfcodigoemissor ");
            Sql.Append("WHERE (  notafiscalsaida.situacaonfe = 3    ) ");
            Sql.Append("  AND (  notafiscalsaida.grupo = @Grupo     ) ");
            Sql.Append("  AND (  notafiscalsaida.empresa = @Empresa ) ");
            Sql.Append("  AND (  notafiscalsaida.cnpjcpfcodigo = @CnpjCpfCodigo ) ");
            // Casting dtemissao to a date drops its time of day, so an invoice issued late on the
            // final day still falls inside BETWEEN, which includes both ends.
            Sql.Append("  AND (  notafiscalsaida.dtemissao::DATE BETWEEN @DataInicial  AND @DataFinal) ");

            Sql.Append("ORDER BY dtemissao DESC ");

            try
            {
                using (PgSqlCommand IDbCommand = new PgSqlCommand(Sql.ToString(), this.connection))
                {
                    IDbCommand.Parameters.Add("@Grupo", PgSqlType.Integer).Value = grupo;
                    IDbCommand.Parameters.Add("@Empresa", PgSqlType.Integer).Value = empresa;
                    // The client code is compared as text, exactly as passed, with no trimming.
                    IDbCommand.Parameters.Add("@CnpjCpfCodigo", PgSqlType.VarChar).Value = cnpjCpfCodigo;
                    IDbCommand.Parameters.Add("@DataInicial", PgSqlType.Date).Value = dataInicial;
                    IDbCommand.Parameters.Add("@DataFinal", PgSqlType.Date).Value = dataFinal;

                    IDbCommand.CommandTimeout = 0;

                    // The connection is opened outside the inner try block. If ExecuteReader
                    // throws, ExecuteReaderOrClose closes a connection this class owns before
                    // rethrowing.
                    CreateConnection();
                    using (PgSqlDataReader dr = ExecuteReaderOrClose(IDbCommand))
                    {
                        try
                        {
                            // An empty result becomes an exception with a Portuguese "no records
                            // found" message. The outer catch rewraps it, so callers see that
                            // message followed by a tab, since it has no inner exception.
                            if (!dr.HasRows)
                                throw new System.Exception("Não foram encontrados registro para esta pesquisa");

                            while (dr.Read())
                            {
                                Types.ColdWeb item = new Types.ColdWeb();

                                // Grupo and Empresa are copied from the arguments rather than read
                                // from the row; the WHERE clause makes them equal anyway.
                                item.Grupo = grupo;
                                item.Empresa = empresa;
                                // Convert.ToInt32 and the other numeric and date conversions throw
                                // on a NULL column value, which aborts the whole call.
                                // Convert.ToString turns NULL into an empty string instead.
                                item.Filial = Convert.ToInt32(dr["filial"]);
                                item.Unidade = Convert.ToInt32(dr["unidade"]);
                                item.CnpjCpfCodigo = Convert.ToString(dr["cnpjcpfcodigo"]);
                                item.CnpjCpfCodigoEmissor = Convert.ToString(dr["cnpjcpfcodigoemissor"]);
                                item.DiferenciadorNumero = Convert.ToInt32(dr["diferenciadornumero"]);
                                item.Serie = Convert.ToInt32(dr["serie"]);
                                item.Numero = Convert.ToInt32(dr["numero"]);
                                item.TipoDocumento = Convert.ToInt32(dr["tipodocumento"]);
                                item.DtEmissao = Convert.ToDateTime(dr["dtemissao"]);
                                item.ChaveAcessoDocumentoEletronico = Convert.ToString(dr["chaveacessonfe"]);
                                // Batch and receipt numbers are read as 64-bit values, while the
                                // document number, series and the other keys are read as 32-bit
                                // values.
                                item.NumeroLoteDocumentoEletronico = Convert.ToInt64(dr["numerolotenfe"]);
                                item.UfEmissorDocumentoEletronico = Convert.ToString(dr["ufemissornfe"]);
                                item.ValorTotalPrestacao = Convert.ToDecimal(dr["valortotalnotafiscal"]);
                                item.NumeroReciboEntrega = Convert.ToInt64(dr["numeroreciboentrega"]);
                                // These two names are read through the aliases given in the SELECT
                                // list, not through the cadastro column name.
                                item.Destinatario = Convert.ToString(dr["nomefantasiaDestinatario"]);
                                item.Emissor = Convert.ToString(dr["nomefantasiaEmissor"]);

                                list.Add(item);
                            }
                        }
                        finally
                        {
                            // Runs before the reader is disposed, so an owned connection is closed
                            // even when a row conversion throws partway through the loop.
                            CloseConnection();
                        }
                    }
                }
            }
            catch (System.Exception Ex)
            {
                // Same text-only wrapping as in SelectByFatura. The no-records exception raised
                // above is wrapped too.
                throw new System.Exception(string.Format("{0}\t{1}", Ex.Message, Ex.InnerException));
            }

            return list;
        }

        /// <summary>
        /// Runs the same query and mapping as SelectNFe but without the cnpjCpfCodigo filter, so
        /// every client's invoices are listed. Any other change to one should be made to both.
        /// </summary>
        public List<Types.ColdWeb> SelectNFeMaster(
            int grupo,
            int empresa,
            int tipoDocumento,
            DateTime dataInicial,
            DateTime dataFinal
        )
        {
            List<Types.ColdWeb> list = new List<Types.ColdWeb>();

            StringBuilder Sql = new StringBuilder();
            Sql.Append("SELECT notafiscalsaida.grupo                   , ");
            Sql.Append("	notafiscalsaida.empresa                    , ");
            Sql.Append("	notafiscalsaida.filial                     , ");
            Sql.Append("	notafiscalsaida.unidade                    , ");
            Sql.Append("	notafiscalsaida.cnpjcpfcodigo              , ");
            Sql.Append("	notafiscalsaida.cnpjcpfcodigoemissor       , ");
            Sql.Append("	notafiscalsaida.diferenciadornumero        , ");
            Sql.Append("	notafiscalsaida.serie                      , ");
            Sql.Append("	notafiscalsaida.numero                     , ");
            Sql.Append("	notafiscalsaida.tipodocumento              , ");
            Sql.Append("	notafiscalsaida.dtemissao                  , ");
            Sql.Append("	notafiscalsaida.chaveacessonfe             , ");
            Sql.Append("	notafiscalsaida.numerolotenfe              , ");
            Sql.Append("	notafiscalsaida.ufemissornfe               , ");
            Sql.Append("	notafiscalsaida.valortotalnotafiscal       , ");
            Sql.Append("	documentoeletronicolote.numeroreciboentrega, ");
            Sql.Append("    cadastro_emissor.nomefantasia AS nomefantasiaEmissor, ");
            Sql.Append("	cadastro_destinatario.nomefantasia AS nomefantasiaDestinatario ");
            Sql.Append("FROM notafiscalsaida ");
            Sql.Append("JOIN documentoeletronicolote ");
            Sql.Append("ON  documentoeletronicolote.grupo             = notafiscalsaida.grupo ");
            Sql.Append("	AND documentoeletronicolote.empresa       = notafiscalsaida.empresa ");
            Sql.Append("	AND documentoeletronicolote.uf            = notafiscalsaida.ufemissornfe ");
            Sql.Append("	AND documentoeletronicolote.tipodocumento = notafiscalsaida.tipodocumento ");
            Sql.Append("	AND documentoeletronicolote.numerolote    = notafiscalsaida.numerolotenfe ");
            Sql.Append("JOIN cadastro cadastro_destinatario ");
            Sql.Append("ON  cadastro_destinatario.codigo = notafiscalsaida.cnpjcpfcodigo ");
            Sql.Append("JOIN cadastro cadastro_emissor ");
            Sql.Append("ON cadastro_emissor.codigo = notafiscalsaida.cnpjcpfcodigoemissor ");
            Sql.Append("WHERE (  notafiscalsaida.situacaonfe = 3    ) ");
            Sql.Append("  AND (  notafiscalsaida.grupo = @Grupo     ) ");
            Sql.Append("  AND (  notafiscalsaida.empresa = @Empresa ) ");
            // With no client filter, only group, company and the date range narrow the result, so
            // a wide range can return many rows, all loaded into the list at once.
            Sql.Append("  AND (  notafiscalsaida.dtemissao::DATE BETWEEN @DataInicial  AND @DataFinal) ");

            Sql.Append("ORDER BY dtemissao DESC ");

            try
            {
                using (PgSqlCommand IDbCommand = new PgSqlCommand(Sql.ToString(), this.connection))
                {
                    IDbCommand.Parameters.Add("@Grupo", PgSqlType.Integer).Value = grupo;
                    IDbCommand.Parameters.Add("@Empresa", PgSqlType.Integer).Value = empresa;
                    IDbCommand.Parameters.Add("@DataInicial", PgSqlType.Date).Value = dataInicial;
                    IDbCommand.Parameters.Add("@DataFinal", PgSqlType.Date).Value = dataFinal;

                    IDbCommand.CommandTimeout = 0;

                    // The connection is opened before the try, and ExecuteReaderOrClose covers a
                    // failed query, as in SelectNFe.
                    CreateConnection();
                    using (PgSqlDataReader dr = ExecuteReaderOrClose(IDbCommand))
                    {
                        try
                        {
                            // Raised when no invoice of the company falls in the range, then
                            // rewrapped by the outer catch.
                            if (!dr.HasRows)
                                throw new System.Exception("Não foram encontrados registro para esta pesquisa");

                            while (dr.Read())
                            {
                                Types.ColdWeb item = new Types.ColdWeb();

                                // Copied from the arguments, as in SelectNFe.
                                item.Grupo = grupo;
                                item.Empresa = empresa;
                                item.Filial = Convert.ToInt32(dr["filial"]);
                                item.Unidade = Convert.ToInt32(dr["unidade"]);
                                item.CnpjCpfCodigo = Convert.ToString(dr["cnpjcpfcodigo"]);
                                item.CnpjCpfCodigoEmissor = Convert.ToString(dr["cnpjcpfcodigoemissor"]);
                                item.DiferenciadorNumero = Convert.ToInt32(dr["diferenciadornumero"]);
                                item.Serie = Convert.ToInt32(dr["serie"]);
                                item.Numero = Convert.ToInt32(dr["numero"]);
                                item.TipoDocumento = Convert.ToInt32(dr["tipodocumento"]);
                                item.DtEmissao = Convert.ToDateTime(dr["dtemissao"]);
                                item.ChaveAcessoDocumentoEletronico = Convert.ToString(dr["chaveacessonfe"]);
                                item.NumeroLoteDocumentoEletronico = Convert.ToInt64(dr["numerolotenfe"]);
                                item.UfEmissorDocumentoEletronico = Convert.ToString(dr["ufemissornfe"]);
                                item.ValorTotalPrestacao = Convert.ToDecimal(dr["valortotalnotafiscal"]);
                                item.NumeroReciboEntrega = Convert.ToInt64(dr["numeroreciboentrega"]);
                                item.Destinatario = Convert.ToString(dr["nomefantasiaDestinatario"]);
                                item.Emissor = Convert.ToString(dr["nomefantasiaEmissor"]);

                                list.Add(item);
                            }
                        }
                        finally
                        {
                            // Closes an owned connection whether the loop finished or a conversion
                            // threw.
                            CloseConnection();
                        }
                    }
                }
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(string.Format("{0}\t{1}", Ex.Message, Ex.InnerException));
            }

            return list;
        }

        /// <summary>
        /// Lists authorised CT-e documents (situacaocte = 3) for a group and company, newest first.
        /// Issue dates are filtered by an inclusive day range. Only the documents whose freight payer
        /// is cnpjCpfCodigo are listed; tipoDocumento plays no part in the query.
        /// </summary>
        public List<Types.ColdWeb> Select(
            int grupo,
            int empresa,
            int tipoDocumento,
            string cnpjCpfCodigo,
            DateTime dataInicial,
            DateTime dataFinal
        )
        {
            List<Types.ColdWeb> list = new List<Types.ColdWeb>();

            StringBuilder Sql = new StringBuilder();
            Sql.Append("SELECT            conhecimento.grupo                         , ");
            Sql.Append("                  conhecimento.empresa                       , ");
            Sql.Append("                  conhecimento.filial                        , ");
            Sql.Append("                  conhecimento.unidade                       , ");
            Sql.Append("                  conhecimento.diferenciadornumero           , ");
            Sql.Append("                  conhecimento.serie                         , ");
            Sql.Append("                  conhecimento.numero                        , ");
            Sql.Append("                  conhecimento.tipodocumento                 , ");
            Sql.Append("                  conhecimento.dtemissao                     , ");
            Sql.Append("                  conhecimento.valortotalprestacao           , ");
            Sql.Append("                  conhecimento.chaveacessocte                , ");
            Sql.Append("                  conhecimento.cnpjcpfcodigopagadorfrete     , ");
            Sql.Append("                  conhecimento.numerolotecte                 , ");
            Sql.Append("                  conhecimento.ufemissorcte                  , ");
            Sql.Append("                  documentoeletronicolote.numeroreciboentrega, ");
            // cadastro is joined three times: as the freight payer, aliased tomador, and as
            // recipient and sender. Each alias must find a row, or the document is left out of the
            // result.
            Sql.Append("                  tomador.nomefantasia      AS tomadorservico     , ");
            Sql.Append("                  remetente.nomefantasia    AS remetente          , ");
            Sql.Append("                  destinatario.nomefantasia AS destinatario ");
            Sql.Append("         FROM     conhecimento ");
            Sql.Append("                  JOIN documentoeletronicolote ");
            Sql.Append("                  ON       documentoeletronicolote.grupo             = conhecimento.grupo ");
            Sql.Append("                           AND documentoeletronicolote.empresa       = conhecimento.empresa ");
            // The batch is found through the CT-e's own state code, document type and batch
            // number.
            Sql.Append("                           AND documentoeletronicolote.uf            = conhecimento.ufemissorcte ");
            Sql.Append("                           AND documentoeletronicolote.tipodocumento = conhecimento.tipodocumento ");
            Sql.Append("                           AND documentoeletronicolote.numerolote    = conhecimento.numerolotecte ");
            Sql.Append("                  JOIN cadastro tomador ");
            Sql.Append("                  ON       conhecimento.cnpjcpfcodigopagadorfrete = tomador.codigo ");
            Sql.Append("                  JOIN cadastro destinatario ");
            Sql.Append("                  ON       conhecimento.destinatario = destinatario.codigo ");
            Sql.Append("                  JOIN cadastro remetente ");
            Sql.Append("                  ON       conhecimento.remetente = remetente.codigo ");
            Sql.Append("         WHERE ( ");
            Sql.Append("                           conhecimento.situacaocte = 3 ");
            Sql.Append("                  ) ");
            Sql.Append("                  AND ( ");
            Sql.Append("                           conhecimento.grupo = @Grupo ");
            Sql.Append("                  ) ");
            Sql.Append("                  AND ( ");
            Sql.Append("                           conhecimento.empresa = @Empresa  ");
            Sql.Append("                  ) ");
            Sql.Append("                  AND ( ");
            // The client is matched only against the freight payer, not against the sender or
            // recipient.
            Sql.Append("                           conhecimento.cnpjcpfcodigopagadorfrete = @CnpjCpfCodigo ");
            Sql.Append("                  ) ");
            Sql.Append("                  AND ( ");
            // Dates are compared on the day only, and both ends of the range are included.
            Sql.Append("                           conhecimento.dtemissao::DATE BETWEEN @DataInicial AND @DataFinal ");
            Sql.Append("                  ) ");
            Sql.Append("         ORDER BY dtemissao DESC");

            try
            {
                using (PgSqlCommand IDbCommand = new PgSqlCommand(Sql.ToString(), this.connection))
                {
                    IDbCommand.Parameters.Add("@Grupo", PgSqlType.Integer).Value = grupo;
                    IDbCommand.Parameters.Add("@Empresa", PgSqlType.Integer).Value = empresa;
                    IDbCommand.Parameters.Add("@CnpjCpfCodigo", PgSqlType.VarChar).Value = cnpjCpfCodigo;
                    IDbCommand.Parameters.Add("@DataInicial", PgSqlType.Date).Value = dataInicial;
                    IDbCommand.Parameters.Add("@DataFinal", PgSqlType.Date).Value = dataFinal;
                    IDbCommand.CommandTimeout = 0;

                    CreateConnection();
                    using (PgSqlDataReader dr = ExecuteReaderOrClose(IDbCommand))
                    {
                        try
                        {
                            // Same no-records exception as the NF-e methods, rewrapped the same
                            // way by the outer catch.
                            if (!dr.HasRows)
                                throw new System.Exception("Não foram encontrados registros para esta pesquisa");

                            while (dr.Read())
                            {
                                Types.ColdWeb item = new Types.ColdWeb();

                                // The three party names come from the cadastro aliases. CT-e rows
                                // fill TomadorServico, Remetente and CnpjCpfCodigoPagadorFrete;
                                // Emissor and CnpjCpfCodigo are not assigned here, unlike in the
                                // NF-e methods.
                                item.TomadorServico = Convert.ToString(dr["tomadorservico"]);
                                item.Remetente = Convert.ToString(dr["remetente"]);
                                item.Destinatario = Convert.ToString(dr["destinatario"]);
                                item.Numero = Convert.ToInt32(dr["numero"]);
                                item.TipoDocumento = Convert.ToInt32(dr["tipodocumento"]);
                                item.DtEmissao = Convert.ToDateTime(dr["dtemissao"]);
                                item.ValorTotalPrestacao = Convert.ToDecimal(dr["valortotalprestacao"]);
                                item.ChaveAcessoDocumentoEletronico = Convert.ToString(dr["chaveacessocte"]);
                                item.CnpjCpfCodigoPagadorFrete = Convert.ToString(dr["cnpjcpfcodigopagadorfrete"]);
                                item.NumeroLoteDocumentoEletronico = Convert.ToInt64(dr["numerolotecte"]);
                                // Unlike the NF-e methods, Grupo and Empresa are read from the row
                                // itself.
                                item.Grupo = Convert.ToInt32(dr["grupo"]);
                                item.Empresa = Convert.ToInt32(dr["empresa"]);
                                item.Filial = Convert.ToInt32(dr["filial"]);
                                item.Unidade = Convert.ToInt32(dr["unidade"]);
                                item.DiferenciadorNumero = Convert.ToInt32(dr["diferenciadornumero"]);
                                item.Serie = Convert.ToInt32(dr["serie"]);
                                item.UfEmissorDocumentoEletronico = Convert.ToString(dr["ufemissorcte"]);
                                item.NumeroReciboEntrega = Convert.ToInt64(dr["numeroreciboentrega"]);

                                list.Add(item);
                            }
                        }
                        finally
                        {
                            // Closes an owned connection before the reader is disposed, even when
                            // a row fails to convert.
                            CloseConnection();
                        }
                    }
                }
            }
            catch (System.Exception Ex)
            {
                // Every error inside the try, including the no-records case, leaves as a plain
                // Exception with message text only.
                throw new System.Exception(string.Format("{0}\t{1}", Ex.Message, Ex.InnerException));
            }

            return list;
        }

        /// <summary>
        /// Fetches CT-e documents by access key. pChaveAcesso is a comma-separated list; each piece
        /// is trimmed and bound as its own parameter, and only the generated placeholder names
        /// enter the SQL text. No status, group, company or date filter applies, and with no ORDER
        /// BY the rows come back in whatever order the database returns. A null argument throws at
        /// Split, before the try block, so that error is not rewrapped.
        /// </summary>
        public List<Types.ColdWeb> Select(string pChaveAcesso)
        {
            List<Types.ColdWeb> list = new List<Types.ColdWeb>();
            // For "K1, K2,K3" the split gives three pieces, and " K2" keeps its space until the
            // Trim when binding. An empty string gives one empty piece, which matches no key and
            // leads to the no-records exception. Single quotes are not stripped, so a quoted piece
            // is compared with its quotes.
            string[] ChaveList = pChaveAcesso.Split(',');
            string ChaveAcesso = string.Empty;

            // Builds the placeholder list: three pieces give "@Chave0,@Chave1,@Chave2", with a
            // comma after every name but the last.
            for (int i = 0; i < ChaveList.Length; i++)
            {
                ChaveAcesso += "@Chave" + i;

                if (i < ChaveList.Length - 1)
                    ChaveAcesso += ",";
            }

            StringBuilder Sql = new StringBuilder();
            Sql.Append("SELECT            conhecimento.grupo                         , ");
            Sql.Append("                  conhecimento.empresa                       , ");
            Sql.Append("                  conhecimento.filial                        , ");
            Sql.Append("                  conhecimento.unidade                       , ");
            Sql.Append("                  conhecimento.diferenciadornumero           , ");
            Sql.Append("                  conhecimento.serie                         , ");
            Sql.Append("                  conhecimento.numero                        , ");
            Sql.Append("                  conhecimento.dtemissao                     , ");
            Sql.Append("                  conhecimento.valortotalprestacao           , ");
            Sql.Append("                  conhecimento.chaveacessocte                , ");
            Sql.Append("                  conhecimento.cnpjcpfcodigopagadorfrete     , ");
            Sql.Append("                  conhecimento.numerolotecte                 , ");
            Sql.Append("                  conhecimento.ufemissorcte                  , ");
            Sql.Append("                  conhecimento.tipodocumento                 , ");
            Sql.Append("                  documentoeletronicolote.numeroreciboentrega, ");
            Sql.Append("                  tomador.nomefantasia      AS tomadorservico     , ");
            Sql.Append("                  remetente.nomefantasia    AS remetente          , ");
            Sql.Append("                  destinatario.nomefantasia AS destinatario ");
            Sql.Append("         FROM     conhecimento ");
            Sql.Append("                  JOIN documentoeletronicolote ");
            Sql.Append("                  ON       documentoeletronicolote.grupo             = conhecimento.grupo ");
            Sql.Append("                           AND documentoeletronicolote.empresa       = conhecimento.empresa ");
            Sql.Append("                           AND documentoeletronicolote.uf            = conhecimento.ufemissorcte ");
            Sql.Append("                           AND documentoeletronicolote.tipodocumento = conhecimento.tipodocumento ");
            Sql.Append("                           AND documentoeletronicolote.numerolote    = conhecimento.numerolotecte ");
            Sql.Append("                  JOIN cadastro tomador ");
            Sql.Append("                  ON       conhecimento.cnpjcpfcodigopagadorfrete = tomador.codigo ");
            Sql.Append("                  JOIN cadastro destinatario ");
            Sql.Append("                  ON       conhecimento.destinatario = destinatario.codigo ");
            Sql.Append("                  JOIN cadastro remetente ");
            Sql.Append("                  ON       conhecimento.remetente = remetente.codigo ");
            // The IN list holds one placeholder per piece, and the loop below must add a parameter
            // of the same name for each one.
            Sql.Append("        WHERE chaveacessocte in (" + ChaveAcesso + " ) ");

            try
            {
                using (PgSqlCommand IDbCommand = new PgSqlCommand(Sql.ToString(), this.connection))
                {
                    // Index i here is the same index used to build the placeholder names, so
                    // @Chave1 gets the second trimmed piece.
                    for (int i = 0; i < ChaveList.Length; i++)
                        IDbCommand.Parameters.Add("@Chave" + i, PgSqlType.VarChar).Value = ChaveList[i].Trim();

                    IDbCommand.CommandTimeout = 0;

                    // Opened outside the try, as in the other list methods. ExecuteReaderOrClose
                    // closes an owned connection if the query fails.
                    CreateConnection();
                    using (PgSqlDataReader dr = ExecuteReaderOrClose(IDbCommand))
                    {
                        try
                        {
                            // Raised only when none of the keys matches a document. A partial
                            // match returns the documents found and does not report the keys that
                            // were missing.
                            if (!dr.HasRows)
                                throw new System.Exception("Não foram encontrados registros para esta pesquisa");

                            while (dr.Read())
                            {
                                Types.ColdWeb item = new Types.ColdWeb();

                                // The mapping matches the other Select overload field for field,
                                // so callers get the same shape of item from either.
                                item.TomadorServico = Convert.ToString(dr["tomadorservico"]);
                                item.Remetente = Convert.ToString(dr["remetente"]);
                                item.Destinatario = Convert.ToString(dr["destinatario"]);
                                item.Numero = Convert.ToInt32(dr["numero"]);
                                item.TipoDocumento = Convert.ToInt32(dr["tipodocumento"]);
                                item.DtEmissao = Convert.ToDateTime(dr["dtemissao"]);
                                item.ValorTotalPrestacao = Convert.ToDecimal(dr["valortotalprestacao"]);
                                item.ChaveAcessoDocumentoEletronico = Convert.ToString(dr["chaveacessocte"]);
                                item.CnpjCpfCodigoPagadorFrete = Convert.ToString(dr["cnpjcpfcodigopagadorfrete"]);
                                item.NumeroLoteDocumentoEletronico = Convert.ToInt64(dr["numerolotecte"]);
                                item.Grupo = Convert.ToInt32(dr["grupo"]);
                                item.Empresa = Convert.ToInt32(dr["empresa"]);
                                item.Filial = Convert.ToInt32(dr["filial"]);
                                item.Unidade = Convert.ToInt32(dr["unidade"]);
                                item.DiferenciadorNumero = Convert.ToInt32(dr["diferenciadornumero"]);
                                item.Serie = Convert.ToInt32(dr["serie"]);
                                item.UfEmissorDocumentoEletronico = Convert.ToString(dr["ufemissorcte"]);
                                item.NumeroReciboEntrega = Convert.ToInt64(dr["numeroreciboentrega"]);

                                list.Add(item);
                            }
                        }
                        finally
                        {
                            // Closes an owned connection before the reader is disposed, even when
                            // a row fails to convert.
                            CloseConnection();
                        }
                    }
                }
            }
            catch (System.Exception Ex)
            {
                // Rewraps the error as text only, like the other query methods.
                throw new System.Exception(string.Format("{0}\t{1}", Ex.Message, Ex.InnerException));
            }

            return list;
        }

    }
}
