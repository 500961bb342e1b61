/*
 * Reads and updates electronic transport document rows (table conhecimento) in a PostgreSQL
 * database through the Devart provider. It can also update the layout version of an electronic
 * document lot. Every public method follows the same path: build the SQL text, bind typed
 * parameters, call CreateConnection, run a reader, scalar or non-query command, then call
 * CloseConnection in a finally block. Any exception is rethrown as a plain Exception that carries
 * the original message and inner exception. All methods share one connection field and the
 * inTransaction flag. When a connection is passed in, the instance neither opens nor closes it and
 * needs it already open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DrateVio.Virtual.Types;
using Devart.Data.PostgreSql;
using System.Data.Common;

namespace DrateVio.Virtual.DAL
{
    /// <summary>
    /// One instance holds a single connection and reuses it across calls, so calls on the same
    /// instance run one after another against that connection.
    /// </summary>
    public class ColdCTe
    {

        #region .: Variáveis Privadas :.
        /// <summary>
        ///     Conexão utilizada pelos comandos.
        /// </summary>
        private PgSqlConnection connection;

        /// <summary>
        /// Se for informado uma conexão, será colocada true
        /// para não ser possível fechar a conexão.
        /// </summary>
        private bool inTransaction = false;


        #endregion

        #region .: Construtores :.

        public ColdCTe()
        { }

        /// <summary>
        /// Construtor que cria a conexão a partir da string de conexão
        /// </summary>
        public ColdCTe(string connStr)
        {
            // The connection starts closed and inTransaction stays false, so CreateConnection
            // opens it at the start of each call and CloseConnection closes it in that call's
            // finally block.
            this.connection = new PgSqlConnection(connStr);
        }
        /// <summary>
        ///     Construtor para receber uma transação.
        /// </summary>
        /// <param name="TransactionConnection">Passa uma transação viva. </param>
        public ColdCTe(PgSqlConnection TransactionConnection)
        {
            // The borrowed connection must already be open. This instance never opens or closes
            // it, which leaves the caller in charge of its lifetime and of any transaction running
            // on it.
            this.connection = TransactionConnection;
            // Setting the flag makes both CreateConnection and CloseConnection skip Open and Close
            // for this connection.
            this.inTransaction = true;
        }
        #endregion

        #region .: Private Methods :.

        /// <summary>
        ///     Faz a verificação e tratativa de conexão.
        /// </summary>
        private void CreateConnection()
        {
            // A borrowed connection that has been closed is reported as an error instead of being
            // reopened. The flag is cleared first, so the instance then counts as owning the
            // connection and later calls open and close it themselves.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }


            // An owned connection is opened on every call; CloseConnection in the caller's finally
            // block is the matching half, so a call never leaves the connection open.
            if (!inTransaction)
                connection.Open();

        }

        /// <summary>
        /// Ele quebra a conexão. Apenas se a transação for inválida ou se essa
        /// transação não foi instruída de forma externa. 
        /// </summary>
        private void CloseConnection()
        {
            // A borrowed connection stays open so the caller can keep using it after this method
            // returns.
            if (!inTransaction)
                connection.Close();
        }

        #endregion

        /// <summary>
        /// Returns the access keys (chaveacessocte) of the documents linked to one invoice,
        /// formatted as quoted, comma-separated SQL literals. For example, rows with keys K1 and K2
        /// give 'K1','K2'. An invoice with no matching documents gives an empty string.
        /// </summary>
        public string SelectByFatura(int pGrupo, int pEmpresa, int pFilial
                                                         , int pUnidade, int Sequencia)
        {
            // Stays empty when the reader yields no rows, because it is only assigned from the
            // builder after the loop.
            string Result = string.Empty;
            StringBuilder sql = new StringBuilder();


            sql.Append("SELECT chaveacessocte ");
            sql.Append("FROM   fatura_composicao ");
            // Each composition row points to its source document through seven columns, so the
            // join must match all of them to reach exactly one conhecimento row.
            sql.Append("       JOIN conhecimento ");
            sql.Append("       ON     conhecimento.grupo                    = fatura_composicao.grupodocumentoorigem ");
            sql.Append("          AND conhecimento.empresa                  = fatura_composicao.empresadocumentoorigem ");
            sql.Append("          AND conhecimento.filial                   = fatura_composicao.filialdocumentoorigem ");
            sql.Append("          AND conhecimento.unidade                  = fatura_composicao.unidadedocumentoorigem ");
            sql.Append("          AND conhecimento.diferenciadornumero      = fatura_composicao.diferenciadornumerodocumentoorigem ");
            sql.Append("          AND conhecimento.serie                    = fatura_composicao.seriedocumentoorigem ");
            sql.Append("          AND conhecimento.numero                   = fatura_composicao.numerosequenciadocumentoorigem ");
            // These conditions sit in the ON clause of an inner join, so they filter exactly as
            // they would in WHERE. Only uncancelled documents with emissaoeletronica equal to 1
            // and a non-null key are returned.
            sql.Append("          AND conhecimento.dtcancelamento     IS NULL ");
            sql.Append("          AND conhecimento.emissaoeletronica        = 1 ");
            sql.Append("          AND conhecimento.chaveacessocte IS NOT NULL ");
            // The invoice is identified by group, company, branch, unit and sequence; the five
            // placeholders are bound below with the same names.
            sql.Append("WHERE  fatura_composicao.grupo                      = @Grupo ");
            sql.Append("   AND fatura_composicao.empresa                    = @Empresa ");
            sql.Append("   AND fatura_composicao.filial                     = @Filial ");
            sql.Append("   AND fatura_composicao.unidade                    = @Unidade ");
            sql.Append("   AND fatura_composicao.sequencia                  = @Sequencia");

            try
            {

                // The command runs on the shared connection, whether it is owned or borrowed.
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.Parameters.Add("@Grupo", PgSqlType.Integer).Value = pGrupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Integer).Value = pEmpresa;
                    cmd.Parameters.Add("@Filial", PgSqlType.Integer).Value = pFilial;
                    cmd.Parameters.Add("@Unidade", PgSqlType.Integer).Value = pUnidade;
                    cmd.Parameters.Add("@Sequencia", PgSqlType.Integer).Value = Sequencia;
                    // A timeout of 0 lets the command run without a time limit, so a slow query
                    // blocks the caller rather than failing.
                    cmd.CommandTimeout = 0;

                    // The inner try/finally guarantees CloseConnection even when opening or
                    // reading fails; the outer catch then rewraps whatever was thrown.
                    try
                    {
                        CreateConnection();

                        // Disposing the reader leaves the connection open. The finally block closes
                        // it only when this instance owns it.
                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            StringBuilder sb = new StringBuilder();
                            while (reader.Read())
                            {
                                // Each key is wrapped in single quotes and followed by a comma.
                                // After K1 and K2 the builder holds 'K1','K2', with a trailing
                                // comma.
                                sb.Append("'");
                                sb.Append(reader["chaveacessocte"]);
                                sb.Append("',");
                            }
                            // Removes only the final trailing comma. The length check skips the
                            // removal when no rows were read, which would otherwise pass index -1.
                            if (sb.ToString().Length > 0)
                            {
                                sb.Remove(sb.ToString().Length - 1, 1);
                            }
                            Result = sb.ToString();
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
                // Callers always receive System.Exception with the original message, a tab, and
                // the inner exception's text. A null inner exception formats as an empty string,
                // so a message M becomes M followed by a tab.
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
            return Result;
        }
        /// <summary>
        /// Lists the documents of one document type in an invoice's composition, or null when
        /// the invoice has none of that type.
        /// </summary>
        public List<Types.ColdCTe> SelectByFatura(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia)
        {
            // The list is created only when the first row arrives, so callers must check for null
            // rather than for an empty list.
            List<Types.ColdCTe> listCTe = null;
            StringBuilder sql = new StringBuilder();

            sql.Append("SELECT conhecimento.grupo, conhecimento.empresa, conhecimento.filial, conhecimento.unidade, ");
            sql.Append("       conhecimento.diferenciadornumero, conhecimento.serie, conhecimento.numero, conhecimento.tipodocumento, ");
            // COALESCE turns a missing key into an empty string and a missing emissaoeletronica
            // into 0, so the Convert calls below never receive DBNull for these two columns.
            sql.Append("       COALESCE(conhecimento.chaveacessocte, '') AS chaveacessocte, conhecimento.usuario, ");
            sql.Append("       COALESCE(conhecimento.emissaoeletronica, 0) AS emissaoeletronica ");
            sql.Append("FROM   fatura_composicao ");
            sql.Append("       JOIN conhecimento ");
            sql.Append("       ON     conhecimento.grupo                    = fatura_composicao.grupodocumentoorigem ");
            sql.Append("          AND conhecimento.empresa                  = fatura_composicao.empresadocumentoorigem ");
            sql.Append("          AND conhecimento.filial                   = fatura_composicao.filialdocumentoorigem ");
            sql.Append("          AND conhecimento.unidade                  = fatura_composicao.unidadedocumentoorigem ");
            sql.Append("          AND conhecimento.diferenciadornumero      = fatura_composicao.diferenciadornumerodocumentoorigem ");
            sql.Append("          AND conhecimento.serie                    = fatura_composicao.seriedocumentoorigem ");
            sql.Append("          AND conhecimento.numero                   = fatura_composicao.numerosequenciadocumentoorigem ");
            // Only cancelled documents are excluded here. Unlike the other overload, there is no
            // filter on electronic issue or on a non-null key, and the document type is filtered
            // in WHERE.
            sql.Append("          AND conhecimento.dtcancelamento     IS NULL ");
            sql.Append("WHERE  conhecimento.tipodocumento                   = @TipoDocumento ");
            sql.Append("   AND fatura_composicao.grupo                      = @Grupo ");
            sql.Append("   AND fatura_composicao.empresa                    = @Empresa ");
            sql.Append("   AND fatura_composicao.filial                     = @Filial ");
            sql.Append("   AND fatura_composicao.unidade                    = @Unidade ");
            sql.Append("   AND fatura_composicao.sequencia                  = @Sequencia");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    // Each placeholder in the SQL has a matching parameter, all typed as integer.
                    cmd.Parameters.Add("@TipoDocumento", PgSqlType.Integer).Value = pTipoDocumento;
                    cmd.Parameters.Add("@Grupo", PgSqlType.Integer).Value = pGrupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Integer).Value = pEmpresa;
                    cmd.Parameters.Add("@Filial", PgSqlType.Integer).Value = pFilial;
                    cmd.Parameters.Add("@Unidade", PgSqlType.Integer).Value = pUnidade;
                    cmd.Parameters.Add("@Sequencia", PgSqlType.Integer).Value = pSequencia;
                    cmd.CommandTimeout = 0;

                    try
                    {
                        // Opens the connection only when this instance owns it; the finally below
                        // closes it under the same rule.
                        CreateConnection();

                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                Types.ColdCTe cTe = new Types.ColdCTe();

                                // The identity columns are read with Convert.ToInt32, so each of
                                // them must be non-null in every matched row.
                                cTe.Grupo = Convert.ToInt32(reader["grupo"]);
                                cTe.Empresa = Convert.ToInt32(reader["empresa"]);
                                cTe.Filial = Convert.ToInt32(reader["filial"]);
                                cTe.Unidade = Convert.ToInt32(reader["unidade"]);
                                cTe.DiferenciadorNumero = Convert.ToInt32(reader["diferenciadornumero"]);
                                cTe.Serie = Convert.ToInt32(reader["serie"]);
                                cTe.Numero = Convert.ToInt32(reader["numero"]);
                                cTe.TipoDocumento = Convert.ToInt32(reader["tipodocumento"]);
                                // Cannot be DBNull here, because the query already replaced null
                                // keys with an empty string.
                                cTe.ChaveAcessoCte = Convert.ToString(reader["chaveacessocte"]);
                                // The user column is the only one converted through
                                // BancoDados.Cast into a nullable integer rather than through
                                // Convert.
                                cTe.CodigoUsuario = BancoDados.Cast.ToNullableInt32(reader["usuario"]);
                                cTe.EmissaoEletronica = Convert.ToInt32(reader["emissaoeletronica"]);

                                // Lazy creation is what makes an invoice with no matching
                                // documents return null.
                                if (listCTe == null)
                                    listCTe = new List<Types.ColdCTe>();
                                listCTe.Add(cTe);
                            }
                        }
                    }
                    finally
                    {
                        // Runs whether the read succeeded or failed, so an owned connection is
                        // closed before the exception reaches the outer catch.
                        CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
            return listCTe;
        }

        /// <summary>
        /// Returns the PDF stored for one document, or null when none is stored.
        /// </summary>
        public byte[] SelectPDF(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, long pNumero)
        {
            // A document is identified by eight columns, with the document type included. The
            // number is bound as BigInt here, while the other methods read it as a 32-bit integer.
            StringBuilder sql = new StringBuilder();

            sql.Append("SELECT conteudopdf FROM conhecimento ");
            sql.Append("WHERE tipodocumento = @TipoDocumento AND grupo = @Grupo AND empresa = @Empresa ");
            sql.Append("  AND filial = @Filial AND unidade = @Unidade AND diferenciadornumero = @DiferenciadorNumero ");
            sql.Append("  AND serie = @Serie AND numero = @Numero");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.Parameters.Add("@TipoDocumento", PgSqlType.Integer).Value = pTipoDocumento;
                    cmd.Parameters.Add("@Grupo", PgSqlType.Integer).Value = pGrupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Integer).Value = pEmpresa;
                    cmd.Parameters.Add("@Filial", PgSqlType.Integer).Value = pFilial;
                    cmd.Parameters.Add("@Unidade", PgSqlType.Integer).Value = pUnidade;
                    cmd.Parameters.Add("@DiferenciadorNumero", PgSqlType.Integer).Value = pDiferenciadorNumero;
                    cmd.Parameters.Add("@Serie", PgSqlType.Integer).Value = pSerie;
                    cmd.Parameters.Add("@Numero", PgSqlType.BigInt).Value = pNumero;
                    // A timeout of 0 removes the time limit, which also applies while a large PDF
                    // value is transferred.
                    cmd.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();
                        // ExecuteScalar returns the first column of the first row, null when no
                        // row matches, or DBNull when the column holds SQL NULL.
                        object pdf = cmd.ExecuteScalar();
                        // Both empty cases give null. Convert.IsDBNull(null) is false, and casting
                        // a null object to byte[] yields null. Any non-null value must be a byte
                        // array or the cast throws, and that exception is then wrapped by the
                        // outer catch.
                        return Convert.IsDBNull(pdf) ? null : (byte[])pdf;
                    }
                    finally
                    {
                        // Runs after the return value has been computed, so an owned connection is
                        // closed before the byte array reaches the caller.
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
        /// Sets versaolayout on the lot row identified by group, company, UF, document type and lot
        /// number. The affected-row count is ignored, so a key that matches nothing completes
        /// without any error.
        /// </summary>
        public void UpdateVersaoLayout(int grupo, int empresa, int tipoDocumento,
            string uf, long numeroLote, string versaoLayout)
        {

            StringBuilder sql = new StringBuilder();

            // Every filter column is matched by equality, so the statement updates every row that
            // shares this key, whether that is one row or several.
            sql.Append("UPDATE documentoeletronicolote ");
            sql.Append("SET versaolayout = @VersaoLayout ");
            sql.Append("WHERE grupo = @Grupo ");
            sql.Append("AND empresa = @Empresa ");
            sql.Append("AND uf = @UF ");
            sql.Append("AND tipoDocumento = @TipoDocumento ");
            sql.Append("AND numeroLote = @NumeroLote ");

            try
            {

                // The parameters are added in a different order from their placeholders in the
                // SQL; each one is bound by its name.
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.Parameters.Add("@Grupo", PgSqlType.Integer).Value = grupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Integer).Value = empresa;
                    // UF and the layout version are bound as VarChar; the remaining values are
                    // integer or BigInt.
                    cmd.Parameters.Add("@UF", PgSqlType.VarChar).Value = uf;
                    cmd.Parameters.Add("@TipoDocumento", PgSqlType.Integer).Value = tipoDocumento;
                    cmd.Parameters.Add("@NumeroLote", PgSqlType.BigInt).Value = numeroLote;
                    cmd.Parameters.Add("@VersaoLayout", PgSqlType.VarChar).Value = versaoLayout;
                    cmd.CommandTimeout = 0;

                    try
                    {
                        // No reader is involved, so the connection only has to stay open for the
                        // single ExecuteNonQuery call.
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
        /// Lists documents with situacaocte equal to 3 for one group and company whose issue date
        /// falls within the inclusive range, newest first. The payer code and the issuing UF are
        /// optional filters. An empty result is raised as an exception rather than returned as an
        /// empty list.
        /// </summary>
        public List<Types.ColdCTe> Select(int grupo, int empresa, int tipoDocumento, string cnpjCpfCodigo, string UF,
                                DateTime dataInicial, DateTime dataFinal)
        {
            // Never returned empty, because a result with no rows throws before the loop.
            List<Types.ColdCTe> listCTe = new List<Types.ColdCTe>();

            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT            conhecimento.grupo                         , ");
            sql.Append("                  conhecimento.empresa                       , ");
            sql.Append("                  conhecimento.filial                        , ");
            sql.Append("                  conhecimento.unidade                       , ");
            sql.Append("                  conhecimento.diferenciadornumero           , ");
            sql.Append("                  conhecimento.serie                         , ");
            sql.Append("                  conhecimento.numero                        , ");
            sql.Append("                  conhecimento.tipodocumento                 , ");
            sql.Append("                  conhecimento.dtemissao                     , ");
            sql.Append("                  conhecimento.valortotalprestacao           , ");
            sql.Append("                  conhecimento.chaveacessocte                , ");
            sql.Append("                  conhecimento.cnpjcpfcodigopagadorfrete     , ");
            // In conhecimento, the columns destinatario and remetente hold party codes. They get
            // new aliases because the plain names are used below for the parties' display names
            // from cadastro.
            sql.Append("                  conhecimento.destinatario AS  cnpjcpfcodigodestinatario    , ");
            sql.Append("                  conhecimento.remetente AS  cnpjcpfcodigoremetente    , ");
            sql.Append("                  conhecimento.numerolotecte                 , ");
            sql.Append("                  conhecimento.ufemissorcte                  , ");
            sql.Append("                  documentoeletronicolote.numeroreciboentrega, ");
            sql.Append("                  documentoeletronicolote.versaolayout       , ");
            // Display names come from three separate joins to cadastro, each one under its own
            // alias.
            sql.Append("                  tomador.nomefantasia      AS tomadorservico, ");
            sql.Append("                  remetente.nomefantasia    AS remetente     , ");
            sql.Append("                  destinatario.nomefantasia AS destinatario    ");
            sql.Append("         FROM     conhecimento ");
            // The lot join matches the document's UF and lot number, and that lot row supplies the
            // receipt number and layout version.
            sql.Append("                  JOIN documentoeletronicolote ");
            sql.Append("                  ON       documentoeletronicolote.grupo             = conhecimento.grupo ");
            sql.Append("                           AND documentoeletronicolote.empresa       = conhecimento.empresa ");
            sql.Append("                           AND documentoeletronicolote.uf            = conhecimento.ufemissorcte ");
            sql.Append("                           AND documentoeletronicolote.tipodocumento = conhecimento.tipodocumento ");
            sql.Append("                           AND documentoeletronicolote.numerolote    = conhecimento.numerolotecte ");
            // All joins are inner joins, so a document missing its lot row, or any of its three
            // parties in cadastro, drops out of the result.
            sql.Append("                  JOIN cadastro tomador ");
            sql.Append("                  ON       conhecimento.cnpjcpfcodigopagadorfrete = tomador.codigo ");
            sql.Append("                  JOIN cadastro destinatario ");
            sql.Append("                  ON       conhecimento.destinatario = destinatario.codigo ");
            sql.Append("                  JOIN cadastro remetente ");
            sql.Append("                  ON       conhecimento.remetente = remetente.codigo ");
            sql.Append("         WHERE ( ");
            sql.Append("                           conhecimento.situacaocte = 3 ");
            sql.Append("                  ) ");
            sql.Append("                  AND ( ");
            sql.Append("                           conhecimento.grupo = @Grupo ");
            sql.Append("                  ) ");
            sql.Append("                  AND ( ");
            sql.Append("                           conhecimento.empresa = @Empresa  ");
            sql.Append("                  ) ");
            sql.Append("                  AND ( ");
            // Casting the timestamp to a date drops its time part, so a document issued late on
            // the final day still falls within BETWEEN, and both ends are inclusive.
            sql.Append("                           conhecimento.dtemissao::DATE BETWEEN @DataInicial AND @DataFinal");
            sql.Append("                  ) ");
            // Each optional filter adds its own placeholder only under the same non-empty check
            // that adds its parameter below, which keeps the SQL and the parameter list paired.
            if (!string.IsNullOrEmpty(cnpjCpfCodigo))
            {
                sql.Append("                  AND ( ");
                sql.Append("                  tomador.codigo = @CnpjCpfCodigo");
                sql.Append("                  ) ");
            }
            if (!string.IsNullOrEmpty(UF))
            {
                sql.Append("                  AND ( ");
                sql.Append("                  conhecimento.ufemissorcte = @UF");
                sql.Append("                  ) ");
            }
            // The sort column is not qualified; among the joined tables it is only selected from
            // conhecimento.
            sql.Append("         ORDER BY dtemissao DESC");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.Parameters.Add("@Grupo", PgSqlType.Integer).Value = grupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Integer).Value = empresa;
                    // Both dates are bound as Date, so any time part of the arguments plays no
                    // role in the comparison.
                    cmd.Parameters.Add("@DataInicial", PgSqlType.Date).Value = dataInicial;
                    cmd.Parameters.Add("@DataFinal", PgSqlType.Date).Value = dataFinal;
                    if (!string.IsNullOrEmpty(UF))
                    {
                        // AddWithValue infers the parameter type from the .NET string value,
                        // unlike the explicitly typed parameters above.
                        cmd.Parameters.AddWithValue("@UF", UF);
                    }
                    if (!string.IsNullOrEmpty(cnpjCpfCodigo))
                    {
                        cmd.Parameters.AddWithValue("@CnpjCpfCodigo", cnpjCpfCodigo);
                    }
                    cmd.CommandTimeout = 0;

                    // Opens an owned connection; the matching CloseConnection is in the finally
                    // block inside the reader's using block.
                    CreateConnection();

                    using (PgSqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            // The no-records exception is thrown inside the outer try, so it
                            // reaches the caller wrapped: its message followed by a tab and an
                            // empty inner-exception part.
                            if (!reader.HasRows)
                                throw new Exception("Não foram encontrados registros para esta pesquisa");

                            while (reader.Read())
                            {
                                Types.ColdCTe cTe = new Types.ColdCTe();

                                // Convert.ToString turns a DBNull display name into an empty
                                // string, so missing names in cadastro do not fail the conversion.
                                cTe.TomadorServico = Convert.ToString(reader["tomadorservico"]);
                                cTe.Remetente = Convert.ToString(reader["remetente"]);
                                cTe.Destinatario = Convert.ToString(reader["destinatario"]);
                                cTe.Numero = Convert.ToInt32(reader["numero"]);
                                // The type is copied from the argument, not read from the row; the
                                // query itself does not filter on tipoDocumento.
                                cTe.TipoDocumento = tipoDocumento;
                                cTe.DtEmissao = Convert.ToDateTime(reader["dtemissao"]);
                                // Convert.ToDecimal and the numeric conversions below throw on
                                // DBNull, so those columns must be non-null in every returned row
                                // or the whole call fails.
                                cTe.ValorTotalPrestacao = Convert.ToDecimal(reader["valortotalprestacao"]);
                                cTe.ChaveAcessoCte = Convert.ToString(reader["chaveacessocte"]);
                                cTe.CnpjCpfCodigoPagadorFrete = Convert.ToString(reader["cnpjcpfcodigopagadorfrete"]);
                                cTe.CnpjCpfCodigoRemetente = Convert.ToString(reader["cnpjcpfcodigoremetente"]);
                                cTe.CnpjCpfCodigoDestinatario = Convert.ToString(reader["cnpjcpfcodigodestinatario"]);
                                cTe.NumeroLoteCte = Convert.ToInt64(reader["numerolotecte"]);
                                cTe.Grupo = Convert.ToInt32(reader["grupo"]);
                                cTe.Empresa = Convert.ToInt32(reader["empresa"]);
                                cTe.Filial = Convert.ToInt32(reader["filial"]);
                                cTe.Unidade = Convert.ToInt32(reader["unidade"]);
                                cTe.DiferenciadorNumero = Convert.ToInt32(reader["diferenciadornumero"]);
                                cTe.Serie = Convert.ToInt32(reader["serie"]);
                                cTe.UfEmissorDocumentoEletronico = Convert.ToString(reader["ufemissorcte"]);
                                // The receipt number comes from the joined lot row and must be
                                // non-null, because Convert.ToInt64 rejects DBNull.
                                cTe.NumeroReciboEntrega = Convert.ToInt64(reader["numeroreciboentrega"]);
                                // Read under the column name versaoLayout, while the SQL selects
                                // it unquoted as versaolayout.
                                cTe.VersaoLayout = Convert.ToString(reader["versaoLayout"]);
                                listCTe.Add(cTe);
                            }
                        }
                        finally
                        {
                            // Closes an owned connection after the rows have been read, or after
                            // the no-records exception has been thrown.
                            CloseConnection();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
            return listCTe;
        }

        /// <summary>
        /// Runs the same query and mapping as the filtered Select, without the optional payer and
        /// UF filters. It likewise throws when no rows match and stamps the tipoDocumento argument
        /// on each result.
        /// </summary>
        public List<Types.ColdCTe> SelectMaster(int grupo, int empresa, int tipoDocumento, DateTime dataInicial, DateTime dataFinal)
        {
            List<Types.ColdCTe> listCTe = new List<Types.ColdCTe>();

            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT            conhecimento.grupo                         , ");
            sql.Append("                  conhecimento.empresa                       , ");
            sql.Append("                  conhecimento.filial                        , ");
            sql.Append("                  conhecimento.unidade                       , ");
            sql.Append("                  conhecimento.diferenciadornumero           , ");
            sql.Append("                  conhecimento.serie                         , ");
            sql.Append("                  conhecimento.numero                        , ");
            sql.Append("                  conhecimento.tipodocumento                 , ");
            sql.Append("                  conhecimento.dtemissao                     , ");
            sql.Append("                  conhecimento.valortotalprestacao           , ");
            sql.Append("                  conhecimento.chaveacessocte                , ");
            sql.Append("                  conhecimento.cnpjcpfcodigopagadorfrete     , ");
            sql.Append("                  conhecimento.destinatario AS  cnpjcpfcodigodestinatario    , ");
            sql.Append("                  conhecimento.remetente AS  cnpjcpfcodigoremetente    , ");
            sql.Append("                  conhecimento.numerolotecte                 , ");
            sql.Append("                  conhecimento.ufemissorcte                  , ");
            sql.Append("                  documentoeletronicolote.numeroreciboentrega, ");
            sql.Append("                  documentoeletronicolote.versaolayout       , ");
            sql.Append("                  tomador.nomefantasia      AS tomadorservico, ");
            sql.Append("                  remetente.nomefantasia    AS remetente     , ");
            sql.Append("                  destinatario.nomefantasia AS destinatario    ");
            sql.Append("         FROM     conhecimento ");
            sql.Append("                  JOIN documentoeletronicolote ");
            sql.Append("                  ON       documentoeletronicolote.grupo             = conhecimento.grupo ");
            sql.Append("                           AND documentoeletronicolote.empresa       = conhecimento.empresa ");
            sql.Append("                           AND documentoeletronicolote.uf            = conhecimento.ufemissorcte ");
            sql.Append("                           AND documentoeletronicolote.tipodocumento = conhecimento.tipodocumento ");
            sql.Append("                           AND documentoeletronicolote.numerolote    = conhecimento.numerolotecte ");
            sql.Append("                  JOIN cadastro tomador ");
            sql.Append("                  ON       conhecimento.cnpjcpfcodigopagadorfrete = tomador.codigo ");
            sql.Append("                  JOIN cadastro destinatario ");
            sql.Append("                  ON       conhecimento.destinatario = destinatario.codigo ");
            sql.Append("                  JOIN cadastro remetente ");
            sql.Append("                  ON       conhecimento.remetente = remetente.codigo ");
            sql.Append("         WHERE ( ");
            sql.Append("                           conhecimento.situacaocte = 3 ");
            sql.Append("                  ) ");
            sql.Append("                  AND ( ");
            sql.Append("                           conhecimento.grupo = @Grupo ");
            sql.Append("                  ) ");
            sql.Append("                  AND ( ");
            sql.Append("                           conhecimento.empresa = @Empresa  ");
            sql.Append("                  ) ");
            // Both ends of the range are inclusive. The time part of the issue timestamp is
            // dropped before the comparison.
            sql.Append("                  AND ( ");
            sql.Append("                           conhecimento.dtemissao::DATE BETWEEN @DataInicial AND @DataFinal");
            sql.Append("                  ) ");
            sql.Append("         ORDER BY dtemissao DESC");
            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.Parameters.Add("@Grupo", PgSqlType.Integer).Value = grupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Integer).Value = empresa;
                    cmd.Parameters.Add("@DataInicial", PgSqlType.Date).Value = dataInicial;
                    cmd.Parameters.Add("@DataFinal", PgSqlType.Date).Value = dataFinal;
                    // A timeout of 0 removes the time limit for what may be a broad date range.
                    cmd.CommandTimeout = 0;

                    CreateConnection();

                    using (PgSqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            // Raised inside the outer try, so it reaches the caller as a wrapped
                            // exception with a trailing tab.
                            if (!reader.HasRows)
                                throw new Exception("Não foram encontrados registros para esta pesquisa");

                            while (reader.Read())
                            {
                                Types.ColdCTe cTe = new Types.ColdCTe();

                                cTe.TomadorServico = Convert.ToString(reader["tomadorservico"]);
                                cTe.Remetente = Convert.ToString(reader["remetente"]);
                                cTe.Destinatario = Convert.ToString(reader["destinatario"]);
                                cTe.Numero = Convert.ToInt32(reader["numero"]);
                                // As in Select, the type is taken from the argument, not from the
                                // row.
                                cTe.TipoDocumento = tipoDocumento;
                                cTe.DtEmissao = Convert.ToDateTime(reader["dtemissao"]);
                                cTe.ValorTotalPrestacao = Convert.ToDecimal(reader["valortotalprestacao"]);
                                cTe.ChaveAcessoCte = Convert.ToString(reader["chaveacessocte"]);
                                cTe.CnpjCpfCodigoPagadorFrete = Convert.ToString(reader["cnpjcpfcodigopagadorfrete"]);
                                cTe.CnpjCpfCodigoRemetente = Convert.ToString(reader["cnpjcpfcodigoremetente"]);
                                cTe.CnpjCpfCodigoDestinatario = Convert.ToString(reader["cnpjcpfcodigodestinatario"]);
                                cTe.NumeroLoteCte = Convert.ToInt64(reader["numerolotecte"]);
                                cTe.Grupo = Convert.ToInt32(reader["grupo"]);
                                cTe.Empresa = Convert.ToInt32(reader["empresa"]);
                                cTe.Filial = Convert.ToInt32(reader["filial"]);
                                cTe.Unidade = Convert.ToInt32(reader["unidade"]);
                                cTe.DiferenciadorNumero = Convert.ToInt32(reader["diferenciadornumero"]);
                                cTe.Serie = Convert.ToInt32(reader["serie"]);
                                cTe.UfEmissorDocumentoEletronico = Convert.ToString(reader["ufemissorcte"]);
                                cTe.NumeroReciboEntrega = Convert.ToInt64(reader["numeroreciboentrega"]);
                                cTe.VersaoLayout = Convert.ToString(reader["versaoLayout"]);
                                listCTe.Add(cTe);
                            }
                        }
                        finally
                        {
                            // Runs while the reader is still inside its using block, so an owned
                            // connection is closed just before the reader is disposed.
                            CloseConnection();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
            return listCTe;
        }

        /// <summary>
        /// Looks up documents by one or more access keys passed as a comma-separated string. Each
        /// piece becomes its own bound parameter. Unlike the other list queries, there is no status
        /// filter and no ordering.
        /// </summary>
        public List<Types.ColdCTe> Select(string pChaveAcesso)
        {
            // A null argument throws here, before the try block, so that exception is not wrapped.
            // An empty string splits into one empty piece and still gives one placeholder.
            String[] chavesAcesso = pChaveAcesso.Split(',');
            String ChavesAcesso = String.Empty;
            // Builds one placeholder for each piece. For K1, K2 this gives @Chave0,@Chave1, with
            // no comma after the last one.
            for (int index = 0; index < chavesAcesso.Length; index++)
            {
                ChavesAcesso += "@Chave" + index;
                if (index < chavesAcesso.Length - 1)
                    ChavesAcesso += ",";
            }

            // Filled only after the HasRows check, so it is never returned empty.
            List<Types.ColdCTe> listCTe = new List<Types.ColdCTe>();



            StringBuilder sql = new StringBuilder();
            // This select list omits versaolayout and the remetente and destinatario codes, so
            // those properties keep their default values on the results.
            sql.Append("SELECT            conhecimento.grupo                         , ");
            sql.Append("                  conhecimento.empresa                       , ");
            sql.Append("                  conhecimento.filial                        , ");
            sql.Append("                  conhecimento.unidade                       , ");
            sql.Append("                  conhecimento.diferenciadornumero           , ");
            sql.Append("                  conhecimento.serie                         , ");
            sql.Append("                  conhecimento.numero                        , ");
            sql.Append("                  conhecimento.dtemissao                     , ");
            sql.Append("                  conhecimento.valortotalprestacao           , ");
            sql.Append("                  conhecimento.chaveacessocte                , ");
            sql.Append("                  conhecimento.cnpjcpfcodigopagadorfrete     , ");
            sql.Append("                  conhecimento.numerolotecte                 , ");
            sql.Append("                  conhecimento.ufemissorcte                  , ");
            sql.Append("                  conhecimento.tipodocumento                 , ");
            sql.Append("                  documentoeletronicolote.numeroreciboentrega, ");
            sql.Append("                  tomador.nomefantasia      AS tomadorservico, ");
            sql.Append("                  remetente.nomefantasia    AS remetente     , ");
            sql.Append("                  destinatario.nomefantasia AS destinatario    ");
            sql.Append("         FROM     conhecimento ");
            sql.Append("                  JOIN documentoeletronicolote ");
            sql.Append("                  ON       documentoeletronicolote.grupo             = conhecimento.grupo ");
            sql.Append("                           AND documentoeletronicolote.empresa       = conhecimento.empresa ");
            sql.Append("                           AND documentoeletronicolote.uf            = conhecimento.ufemissorcte ");
            sql.Append("                           AND documentoeletronicolote.tipodocumento = conhecimento.tipodocumento ");
            sql.Append("                           AND documentoeletronicolote.numerolote    = conhecimento.numerolotecte ");
            // Inner joins, as in Select: a key whose document lacks its lot row or any of its
            // three parties is not returned.
            sql.Append("                  JOIN cadastro tomador ");
            sql.Append("                  ON       conhecimento.cnpjcpfcodigopagadorfrete = tomador.codigo ");
            sql.Append("                  JOIN cadastro destinatario ");
            sql.Append("                  ON       conhecimento.destinatario = destinatario.codigo ");
            sql.Append("                  JOIN cadastro remetente ");
            sql.Append("                  ON       conhecimento.remetente = remetente.codigo ");
            // Only the generated placeholder names are concatenated into the SQL; the key values
            // themselves are bound as parameters.
            sql.Append("        WHERE chaveacessocte in (" + ChavesAcesso + " ) ");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    // Index i binds to @Chave{i}, which lines up with the placeholder list built
                    // above. Trim removes the spaces left by the split, so " K2" is matched as K2.
                    for (int index = 0; index < chavesAcesso.Length; index++)
                    {
                        cmd.Parameters.AddWithValue("@Chave" + index, chavesAcesso[index].Trim());
                    }

                    // A timeout of 0 removes the time limit for this lookup.
                    cmd.CommandTimeout = 0;

                    // Opens an owned connection; an open borrowed connection is used as it is.
                    CreateConnection();

                    using (PgSqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            // A string in which no key matches throws the no-records exception,
                            // and the outer catch then wraps it.
                            if (!reader.HasRows)
                            {
                                throw new Exception("Não foram encontrados registros para esta pesquisa");
                            }

                            while (reader.Read())
                            {

                                Types.ColdCTe cTe = new Types.ColdCTe();

                                cTe.TomadorServico = Convert.ToString(reader["tomadorservico"]);
                                cTe.Remetente = Convert.ToString(reader["remetente"]);
                                cTe.Destinatario = Convert.ToString(reader["destinatario"]);
                                cTe.Numero = Convert.ToInt32(reader["numero"]);
                                // Unlike Select and SelectMaster, the type is read from each row,
                                // because no type argument is passed in.
                                cTe.TipoDocumento = Convert.ToInt32(reader["tipodocumento"]);
                                cTe.DtEmissao = Convert.ToDateTime(reader["dtemissao"]);
                                cTe.ValorTotalPrestacao = Convert.ToDecimal(reader["valortotalprestacao"]);
                                cTe.ChaveAcessoCte = Convert.ToString(reader["chaveacessocte"]);
                                cTe.CnpjCpfCodigoPagadorFrete = Convert.ToString(reader["cnpjcpfcodigopagadorfrete"]);
                                cTe.NumeroLoteCte = Convert.ToInt64(reader["numerolotecte"]);
                                cTe.Grupo = Convert.ToInt32(reader["grupo"]);
                                cTe.Empresa = Convert.ToInt32(reader["empresa"]);
                                cTe.Filial = Convert.ToInt32(reader["filial"]);
                                cTe.Unidade = Convert.ToInt32(reader["unidade"]);
                                cTe.DiferenciadorNumero = Convert.ToInt32(reader["diferenciadornumero"]);
                                cTe.Serie = Convert.ToInt32(reader["serie"]);
                                cTe.UfEmissorDocumentoEletronico = Convert.ToString(reader["ufemissorcte"]);
                                // The receipt number comes from the joined lot row;
                                // Convert.ToInt64 requires it to be non-null.
                                cTe.NumeroReciboEntrega = Convert.ToInt64(reader["numeroreciboentrega"]);

                                listCTe.Add(cTe);
                            }
                        }
                        finally
                        {
                            // Runs after the loop or after the no-records exception, and closes
                            // the connection only when this instance owns it.
                            CloseConnection();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The same wrapping as the other methods: the caller receives the original
                // message, a tab, and the inner exception's text.
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
            return listCTe;
        }
    }
}
