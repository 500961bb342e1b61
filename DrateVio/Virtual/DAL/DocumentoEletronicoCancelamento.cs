/*
 * Reads and writes cancellation data for electronic documents in PostgreSQL, keyed by grupo,
 * empresa, filial, unidade, diferenciador, série and número. Each query method builds its SQL
 * text, opens the connection through CreateConnection, runs its command, and closes through
 * CloseConnection in a finally block, so connection handling is the same everywhere.
 * DocumentoEstaCancelado and DocumentoEletronicoAutorizado pick a table from the document type
 * (06, 12 or 97), and only type 12 adds an issuer CNPJ/CPF filter. CancelaDocumento calls
 * DocumentoEstaCancelado first and returns early when a cancellation date already exists. Insert
 * stores a cancellation row whose sequence number is computed inside the same statement.
 */
namespace DrateVio.Virtual.DAL
{
    using DrateVio.Virtual.DAL.BancoDados;
    using DrateVio.Virtual.Types;
    using Devart.Data.PostgreSql;
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Text;

    /// <summary>
    /// Works in one of two modes chosen by the constructor: it owns a connection built from a
    /// connection string, or it borrows a caller's open connection that it must not open or close.
    /// </summary>
    public class DocumentoEletronicoCancelamento
    {
        /// <summary>
        /// Either created here from a connection string or handed in by the caller; the
        /// inTransaction flag records which, and every method reuses this one object.
        /// </summary>
        private PgSqlConnection connection;

        /// <summary>
        /// When the connection is borrowed, it is expected to be open already, so nothing is
        /// opened. When the connection is owned, it is opened for each command and closed again in
        /// CloseConnection.
        /// </summary>
        private void CreateConnection()
        {
            // A borrowed connection found closed means the caller's transaction is gone. The flag
            // is cleared before throwing, so later calls on this instance open and close the
            // connection themselves.
            if (this.inTransaction && (this.connection.State == ConnectionState.Closed))
            {
                this.inTransaction = false;
                throw new Exception("Falha na conexão");
            }
            if (!this.inTransaction)
            {
                this.connection.Open();
            }
        }

        /// <summary>
        /// Closes only an owned connection; a borrowed one stays open so the caller's transaction
        /// can continue after this call.
        /// </summary>
        private void CloseConnection()
        {
            if (!this.inTransaction)
            {
                this.connection.Close();
            }
        }

        /// <summary>
        /// True only after the borrowing constructor runs, and reset by CreateConnection if the
        /// borrowed connection turns out to be closed.
        /// </summary>
        private bool inTransaction = false;
        /// <summary>
        /// Owned-connection mode: the connection is not opened here, only per call through
        /// CreateConnection.
        /// </summary>
        public DocumentoEletronicoCancelamento(string connStr)
        {
            this.connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// Borrowed-connection mode: the caller opens and closes this connection and owns any
        /// transaction on it.
        /// </summary>
        public DocumentoEletronicoCancelamento(PgSqlConnection transactionConnection)
        {
            this.connection = transactionConnection;
            this.inTransaction = true;
        }

        /// <summary>
        /// Calls the database function fnc_CTe_Cancela and fills a cancellation object. The key
        /// fields, user and justification are copied straight from the arguments; only lot, type,
        /// UF, environment, issue flag, access key and protocol come from the result row.
        /// </summary>
        public DrateVio.Virtual.Types.DocumentoEletronicoCancelamento Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa)
        {
            DrateVio.Virtual.Types.DocumentoEletronicoCancelamento eDocumnetoCancelamento = new DrateVio.Virtual.Types.DocumentoEletronicoCancelamento();
            StringBuilder strbSelect = new StringBuilder();
            // fnc_CTe_Cancela returns a generic record, so the AS clause built next declares the
            // column names and types the reader looks up by name below.
            strbSelect.AppendFormat("SELECT * FROM fnc_CTe_Cancela({0}, {1}, {2}, {3}, {4}, {5}, {6})", pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero);
            strbSelect.Append("AS (grupo int, empresa int, filial int, unidade int, diferenciadornumero int, serie int, numero int, numerolote bigint, tipodocumento int, ");
            strbSelect.Append("uf varchar, ambienteemissaocte varchar, emitirdocumentoeletronico int, chaveacessocte varchar, numeroprotocolocte bigint)");
            try
            {
                // A CommandTimeout of 0 lets the call wait without a time limit; the same setting
                // is used by every command in this class.
                using (PgSqlCommand cmdSelect = new PgSqlCommand(strbSelect.ToString(), this.connection) { CommandTimeout = 0 })
                {
                    try
                    {
                        this.CreateConnection();
                        using (PgSqlDataReader drSelect = cmdSelect.ExecuteReader())
                        {
                            // Only the first row of the result is read; the result of Read is not
                            // checked before the columns are accessed.
                            drSelect.Read();
                            eDocumnetoCancelamento.Grupo = pGrupo;
                            eDocumnetoCancelamento.Empresa = pEmpresa;
                            eDocumnetoCancelamento.FilialDocumento = pFilial;
                            eDocumnetoCancelamento.UnidadeDocumento = pUnidade;
                            eDocumnetoCancelamento.DiferenciadorNumeroDocumento = pDiferenciadorNumero;
                            eDocumnetoCancelamento.SerieDocumento = pSerie;
                            eDocumnetoCancelamento.NumeroSequenciaDocumento = pNumero;
                            eDocumnetoCancelamento.Usuario = pCodigoUsuario;
                            eDocumnetoCancelamento.Justificativa = pJustificativa;
                            eDocumnetoCancelamento.NumeroLote = Convert.ToInt64(drSelect["numerolote"]);
                            eDocumnetoCancelamento.TipoDocumento = Convert.ToInt32(drSelect["tipodocumento"]);
                            eDocumnetoCancelamento.UF = Convert.ToString(drSelect["uf"]);
                            // The column is declared varchar in the AS clause but stored as an
                            // int, so Convert.ToInt32 must parse its text and throws if it is not
                            // numeric.
                            eDocumnetoCancelamento.AmbienteEmissao = Convert.ToInt32(drSelect["ambienteemissaocte"]);
                            eDocumnetoCancelamento.EmitirDocumentoELetronico = Convert.ToInt32(drSelect["emitirdocumentoeletronico"]);
                            eDocumnetoCancelamento.ChaveAcesso = Convert.ToString(drSelect["chaveacessocte"]);
                            eDocumnetoCancelamento.NumeroProtocolo = Convert.ToInt64(drSelect["numeroprotocolocte"]);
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
                // Callers receive a plain Exception whose message joins the original message and
                // the inner exception's text with a tab; the original exception object is not
                // attached as InnerException.
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }

            return eDocumnetoCancelamento;
        }

        /// <summary>
        /// Asks the database function fnc_integridadecancelardeletaralterar whether the given
        /// action on a document is allowed, and returns its scalar result as text. The meaning of
        /// that text is defined by the function.
        /// </summary>
        public string VerificaIntegridadeCancelarDeletarAlterar(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpf, DateTime pEmissao, int pAcao, int pDiferenciador, int pSerie, int pNumero, int pUsuario, string pDocumento)
        {
            StringBuilder strbSelect = new StringBuilder();
            strbSelect.Append("SELECT fnc_integridadecancelardeletaralterar( ");
            strbSelect.AppendFormat("{0},", pTipoDocumento);
            strbSelect.AppendFormat("{0},", pGrupo);
            strbSelect.AppendFormat("{0},", pEmpresa);
            strbSelect.AppendFormat("{0},", pFilial);
            strbSelect.AppendFormat("{0},", pUnidade);
            strbSelect.AppendFormat("{0},", pDiferenciador);
            strbSelect.AppendFormat("{0},", pSerie);
            strbSelect.AppendFormat("{0},", pNumero);
            // The CNPJ/CPF and the document text are bound as named parameters; the numeric
            // arguments are formatted straight into the SQL.
            strbSelect.Append(":cnpjcpf,");
            // The date is sent as a yyyy-MM-dd literal cast to DATE, so any time part of pEmissao
            // is dropped.
            strbSelect.AppendFormat("'{0}'::DATE,", pEmissao.ToString("yyyy-MM-dd"));
            strbSelect.AppendFormat("{0},", pAcao);
            strbSelect.AppendFormat("{0},", pUsuario);
            strbSelect.Append(":documento)");
            try
            {
                using (PgSqlCommand cmdSelect = new PgSqlCommand(strbSelect.ToString(), this.connection) { CommandTimeout = 0 })
                {
                    // Null strings are sent as empty strings, so the function never receives SQL
                    // NULL for these two arguments.
                    cmdSelect.Parameters.AddWithValue("cnpjcpf", pCnpjCpf ?? string.Empty);
                    cmdSelect.Parameters.AddWithValue("documento", pDocumento ?? string.Empty);
                    try
                    {
                        this.CreateConnection();
                        // ToString is called on the scalar directly, so a null scalar throws, and
                        // that exception is wrapped by the catch below.
                        return cmdSelect.ExecuteScalar().ToString();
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
        }
        /// <summary>
        /// Returns true when the matching row in the table for this document type has a non-null
        /// dtcancelamento. It returns false when the row exists without a date or when no row
        /// matches. pCodigoUsuario and pDataEmissao do not take part in the query.
        /// </summary>
        public bool DocumentoEstaCancelado(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, DateTime pDataEmissao)
        {
            StringBuilder strbSelect = new StringBuilder();
            // Type 06 reads table conhecimento, 12 reads notafiscalsaida and 97 reads
            // conhecimentoaereoproprio; only 12 also filters on the issuer CNPJ/CPF.
            if (pTipoDocumento == 06)
            {
                strbSelect.Append("SELECT dtcancelamento FROM conhecimento");
                strbSelect.AppendFormat(" WHERE grupo = {0}", pGrupo);
                strbSelect.AppendFormat(" AND empresa = {0}", pEmpresa);
                strbSelect.AppendFormat(" AND filial = {0}", pFilial);
                strbSelect.AppendFormat(" AND unidade = {0}", pUnidade);
                strbSelect.AppendFormat(" AND diferenciadornumero = {0}", pDiferenciadorNumero);
                strbSelect.AppendFormat(" AND serie = {0}", pSerie);
                strbSelect.AppendFormat(" AND numero = {0}", pNumero);
            }
            else if (pTipoDocumento == 12)
            {
                strbSelect.Append("SELECT dtcancelamento FROM notafiscalsaida");
                strbSelect.AppendFormat(" WHERE grupo =  {0}", pGrupo);
                strbSelect.AppendFormat(" AND empresa =  {0}", pEmpresa);
                strbSelect.AppendFormat(" AND filial = {0}", pFilial);
                strbSelect.AppendFormat(" AND unidade = {0}", pUnidade);
                strbSelect.Append(" AND cnpjcpfcodigoemissor = :cnpjcpfcodigoemissor");
                strbSelect.AppendFormat(" AND diferenciadornumero = {0}", pDiferenciadorNumero);
                strbSelect.AppendFormat(" AND serie = {0}", pSerie);
                strbSelect.AppendFormat(" AND numero = {0}", pNumero);
            }
            else if (pTipoDocumento == 97)
            {
                strbSelect.Append("SELECT dtcancelamento FROM conhecimentoaereoproprio");
                strbSelect.AppendFormat(" WHERE grupo = {0}", pGrupo);
                strbSelect.AppendFormat(" AND empresa = {0}", pEmpresa);
                strbSelect.AppendFormat(" AND filial = {0}", pFilial);
                strbSelect.AppendFormat(" AND unidade = {0}", pUnidade);
                strbSelect.AppendFormat(" AND diferenciadornumero = {0}", pDiferenciadorNumero);
                strbSelect.AppendFormat(" AND serie = {0}", pSerie);
                strbSelect.AppendFormat(" AND numero = {0}", pNumero);
            }

            // Unlike the other methods, this one has no wrapping catch, so database errors reach
            // the caller with their original type.
            using (PgSqlCommand cmdSelect = new PgSqlCommand(strbSelect.ToString(), this.connection) { CommandTimeout = 0 })
            {
                // The parameter is added only for type 12 because only that branch puts
                // :cnpjcpfcodigoemissor in the SQL text.
                if (pTipoDocumento == 12) cmdSelect.Parameters.AddWithValue("cnpjcpfcodigoemissor", pCnpjCpfCodigoEmissorDocumento ?? string.Empty);
                try
                {
                    this.CreateConnection();
                    using (PgSqlDataReader drSelect = cmdSelect.ExecuteReader())
                    {
                        if (drSelect.Read())
                        {
                            // The cancellation date's value is not inspected; any non-null
                            // dtcancelamento counts as cancelled.
                            return !Convert.IsDBNull(drSelect[0]);
                        }

                        return false;
                    }
                }
                finally
                {
                    this.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Marks a document as cancelled through fnc_cancelar_documentos. It does nothing when
        /// DocumentoEstaCancelado already finds a cancellation date, so repeated calls for the same
        /// document are harmless.
        /// </summary>
        public void CancelaDocumento(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa, DateTime pDataEmissao)
        {
            // This check opens and closes its own command before the cancel command runs; with an
            // owned connection, that means two separate open and close cycles.
            if (this.DocumentoEstaCancelado(pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissorDocumento, pDiferenciadorNumero, pSerie, pNumero, pCodigoUsuario, pDataEmissao)) return;
            // Apostrophes are removed from the justification even though it is bound as a
            // parameter below; for example, "can't" is stored as "cant".
            if (!string.IsNullOrEmpty(pJustificativa)) pJustificativa = pJustificativa.Replace("'", "");
            StringBuilder strbCancelaDocumento = new StringBuilder();
            strbCancelaDocumento.Append("SELECT fnc_cancelar_documentos ( ");
            strbCancelaDocumento.AppendFormat("{0}, ", pTipoDocumento);
            strbCancelaDocumento.AppendFormat("{0}, ", pGrupo);
            strbCancelaDocumento.AppendFormat("{0}, ", pEmpresa);
            strbCancelaDocumento.AppendFormat("{0}, ", pFilial);
            strbCancelaDocumento.AppendFormat("{0}, ", pUnidade);
            strbCancelaDocumento.AppendFormat("{0}, ", pDiferenciadorNumero);
            strbCancelaDocumento.AppendFormat("{0}, ", pSerie);
            strbCancelaDocumento.AppendFormat("{0}, ", pNumero);
            strbCancelaDocumento.Append(":cnpjcpfcodigoemissor, ");
            // As in VerificaIntegridadeCancelarDeletarAlterar, the issue date goes in as a
            // yyyy-MM-dd literal cast to DATE.
            strbCancelaDocumento.AppendFormat("'{0}'::DATE, ", pDataEmissao.ToString("yyyy-MM-dd"));
            strbCancelaDocumento.AppendFormat("{0}, ", pCodigoUsuario);
            strbCancelaDocumento.Append(":justificativa ) ");
            try
            {
                using (PgSqlCommand cmdCancelaDocumento = new PgSqlCommand(strbCancelaDocumento.ToString(), this.connection) { CommandTimeout = 0 })
                {
                    // Both string arguments fall back to empty strings, so a null issuer is sent
                    // as '' rather than NULL.
                    cmdCancelaDocumento.Parameters.AddWithValue("cnpjcpfcodigoemissor", pCnpjCpfCodigoEmissorDocumento ?? string.Empty);
                    cmdCancelaDocumento.Parameters.AddWithValue("justificativa", pJustificativa ?? string.Empty);

                    try
                    {
                        this.CreateConnection();
                        cmdCancelaDocumento.ExecuteNonQuery();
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
        }

        /// <summary>
        /// Returns true when documentoeletronicocancelamento already holds at least one row for
        /// this document whose codigostatusresposta is 101 or 218.
        /// </summary>
        public bool VerificaCancelamentoAnterior(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial,
            int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie,
            int pNumero)
        {
            StringBuilder sqlSelect = new StringBuilder();
            sqlSelect.Append("SELECT count(grupo) ");
            sqlSelect.Append("FROM documentoeletronicocancelamento ");
            sqlSelect.AppendFormat("WHERE grupo = {0} ", pGrupo);
            sqlSelect.AppendFormat("AND empresa = {0} ", pEmpresa);
            sqlSelect.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);
            sqlSelect.AppendFormat("AND filialdocumento = {0} ", pFilial);
            sqlSelect.AppendFormat("AND unidadedocumento = {0} ", pUnidade);
            // The issuer filter is skipped only for an exact empty string. A null value still adds
            // the filter, and the parameter below binds it as '', so null matches only rows stored
            // with an empty issuer.
            if (pCnpjCpfCodigoEmissorDocumento != string.Empty) sqlSelect.Append("AND cnpjcpfcodigoemissordocumento = :cnpjcpfcodigoemissordocumento ");
            sqlSelect.AppendFormat("AND diferenciadornumerodocumento = {0} ", pDiferenciadorNumero);
            sqlSelect.AppendFormat("AND seriedocumento = {0} ", pSerie);
            sqlSelect.AppendFormat("AND numerosequenciadocumento = {0} ", pNumero);
            sqlSelect.AppendFormat("AND codigostatusresposta in (101, 218) ");
            try
            {
                using (PgSqlCommand cmdSelect = new PgSqlCommand(sqlSelect.ToString(), this.connection) { CommandTimeout = 0 })
                {
                    // The condition matches the one used for the SQL text, so the parameter exists
                    // exactly when the placeholder does.
                    if (pCnpjCpfCodigoEmissorDocumento != string.Empty) cmdSelect.Parameters.AddWithValue("cnpjcpfcodigoemissordocumento", pCnpjCpfCodigoEmissorDocumento ?? string.Empty);
                    try
                    {
                        this.CreateConnection();
                        long iCancelamentosAnteriores;
                        // count() returns bigint, which comes back boxed as a long; that is why
                        // the value is unboxed to long and not int.
                        iCancelamentosAnteriores = (long)cmdSelect.ExecuteScalar();
                        if (iCancelamentosAnteriores > 0) return true;
                        return false;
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
        }

        /// <summary>
        /// Inserts one cancellation record. The column list and the VALUES list are built in the
        /// same order and must stay aligned, including the optional issuer column, which is added
        /// to both only when CnpjCPFCodigoEmissorDocumento is non-empty.
        /// </summary>
        public void Insert(DrateVio.Virtual.Types.DocumentoEletronicoCancelamento documento)
        {
            StringBuilder strbInsertDoctoEletronico = new StringBuilder();
            strbInsertDoctoEletronico.Append("INSERT INTO documentoeletronicocancelamento ");
            strbInsertDoctoEletronico.Append("(grupo, ");
            strbInsertDoctoEletronico.Append("empresa,  ");
            strbInsertDoctoEletronico.Append("uf, ");
            strbInsertDoctoEletronico.Append("tipodocumento,  ");
            strbInsertDoctoEletronico.Append("sequencia,  ");
            strbInsertDoctoEletronico.Append("dtinc,  ");
            strbInsertDoctoEletronico.Append("dtenvio,  ");
            strbInsertDoctoEletronico.Append("dtprocessamento,  ");
            strbInsertDoctoEletronico.Append("ambienteemissao,  ");
            strbInsertDoctoEletronico.Append("usuario,  ");
            strbInsertDoctoEletronico.Append("filialdocumento,  ");
            strbInsertDoctoEletronico.Append("unidadedocumento, ");
            // When the issuer is null or empty, the column is omitted and the table's default
            // applies to it.
            if (!string.IsNullOrEmpty(documento.CnpjCPFCodigoEmissorDocumento)) strbInsertDoctoEletronico.Append("cnpjcpfcodigoemissordocumento, ");
            strbInsertDoctoEletronico.Append("diferenciadornumerodocumento,  ");
            strbInsertDoctoEletronico.Append("seriedocumento,  ");
            strbInsertDoctoEletronico.Append("numerosequenciadocumento,  ");
            strbInsertDoctoEletronico.Append("justificativa,  ");
            strbInsertDoctoEletronico.Append("codigostatusresposta, ");
            strbInsertDoctoEletronico.Append("descricaostatusresposta,  ");
            strbInsertDoctoEletronico.Append("xmlenvio, ");
            strbInsertDoctoEletronico.Append("xmlretornoprocessamento, ");
            strbInsertDoctoEletronico.Append("numeroprotocolo) ");
            strbInsertDoctoEletronico.AppendFormat("VALUES ({0}, ", documento.Grupo);
            strbInsertDoctoEletronico.AppendFormat("{0}, ", documento.Empresa);
            strbInsertDoctoEletronico.Append(":uf, ");
            strbInsertDoctoEletronico.AppendFormat("{0}, ", documento.TipoDocumento);
            // The sequence number is computed inside the insert as the highest sequencia for the
            // same grupo, empresa, uf and tipodocumento, plus one. For example, existing 1, 2 and
            // 4 give 5, and no rows gives COALESCE(NULL,0)+1 = 1.
            strbInsertDoctoEletronico.AppendFormat("(SELECT COALESCE(MAX(sequencia),0)+1 FROM documentoeletronicocancelamento WHERE grupo={0} AND empresa={1} AND uf=:uf AND tipodocumento={2}),", documento.Grupo, documento.Empresa, documento.TipoDocumento);
            // dtinc takes the server's local time truncated to whole seconds, not the client
            // clock.
            strbInsertDoctoEletronico.AppendFormat("localtimestamp(0), ");
            // The send and processing timestamps are written as text literals in yyyy-MM-dd
            // HH:mm:ss form, so fractions of a second are dropped.
            strbInsertDoctoEletronico.AppendFormat("'{0}', ", documento.DtEnvio.ToString("yyyy-MM-dd HH:mm:ss"));
            strbInsertDoctoEletronico.AppendFormat("'{0}', ", documento.DtProcessamento.ToString("yyyy-MM-dd HH:mm:ss"));
            strbInsertDoctoEletronico.AppendFormat("{0}, ", documento.AmbienteEmissao);
            strbInsertDoctoEletronico.AppendFormat("{0}, ", documento.Usuario);
            strbInsertDoctoEletronico.AppendFormat("{0}, ", documento.FilialDocumento);
            strbInsertDoctoEletronico.AppendFormat("{0}, ", documento.UnidadeDocumento);
            if (!string.IsNullOrEmpty(documento.CnpjCPFCodigoEmissorDocumento)) strbInsertDoctoEletronico.Append(":cnpjcpfcodigoemissordocumento, ");
            strbInsertDoctoEletronico.AppendFormat("{0}, ", documento.DiferenciadorNumeroDocumento);
            strbInsertDoctoEletronico.AppendFormat("{0}, ", documento.SerieDocumento);
            strbInsertDoctoEletronico.AppendFormat("{0}, ", documento.NumeroSequenciaDocumento);
            strbInsertDoctoEletronico.Append(":justificativa, ");
            strbInsertDoctoEletronico.AppendFormat("{0}, ", documento.CodigoStatusResposta);
            strbInsertDoctoEletronico.Append(":descricaostatusresposta, ");
            strbInsertDoctoEletronico.Append(":xmlenvio,");
            strbInsertDoctoEletronico.Append(":xmlretornoprocessamento, ");
            strbInsertDoctoEletronico.AppendFormat("{0})", documento.NumeroProtocolo);
            try
            {
                using (PgSqlCommand cmdInsertDoctoEletronico = new PgSqlCommand(strbInsertDoctoEletronico.ToString(), this.connection) { CommandTimeout = 0 })
                {
                    // :uf appears twice, in VALUES and in the sequence subquery, and both places
                    // share this single parameter.
                    cmdInsertDoctoEletronico.Parameters.AddWithValue("uf", documento.UF ?? string.Empty);
                    // Added under the same condition as the column and the placeholder; adding it
                    // when the placeholder is absent would leave an unused parameter.
                    if (!string.IsNullOrEmpty(documento.CnpjCPFCodigoEmissorDocumento)) cmdInsertDoctoEletronico.Parameters.AddWithValue("cnpjcpfcodigoemissordocumento", documento.CnpjCPFCodigoEmissorDocumento);
                    cmdInsertDoctoEletronico.Parameters.AddWithValue("justificativa", documento.Justificativa ?? string.Empty);
                    cmdInsertDoctoEletronico.Parameters.AddWithValue("descricaostatusresposta", documento.DescricaoStatusResposta ?? string.Empty);
                    cmdInsertDoctoEletronico.Parameters.AddWithValue("xmlenvio", documento.XmlEnvio ?? string.Empty);
                    cmdInsertDoctoEletronico.Parameters.AddWithValue("xmlretornoprocessamento", documento.XmlRetornoProcessamento ?? string.Empty);

                    try
                    {
                        this.CreateConnection();
                        cmdInsertDoctoEletronico.ExecuteNonQuery();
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

        }

        /// <summary>
        /// Builds, without running it, the query for situacaonfe in notafiscalsaida; the caller
        /// must bind :cnpjcpfcodigoemissor.
        /// </summary>
        private string NotaFiscalAutorizada(int pGrupo, int pEmpresa, int pFilial, int pUnidade,
            string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            StringBuilder strbSelect = new StringBuilder();
            strbSelect.Append("SELECT situacaonfe ");
            strbSelect.Append("FROM notafiscalsaida ");
            strbSelect.AppendFormat("WHERE grupo = {0} ", pGrupo);
            strbSelect.AppendFormat("AND empresa = {0} ", pEmpresa);
            strbSelect.AppendFormat("AND filial = {0} ", pFilial);
            strbSelect.AppendFormat("AND unidade = {0} ", pUnidade);
            strbSelect.Append("AND cnpjcpfcodigoemissor = :cnpjcpfcodigoemissor ");
            strbSelect.AppendFormat("AND diferenciadornumero = {0} ", pDiferenciadorNumero);
            strbSelect.AppendFormat("AND serie = {0} ", pSerie);
            strbSelect.AppendFormat("AND numero = {0} ", pNumero);
            return strbSelect.ToString();
        }
        /// <summary>
        /// Builds the situacaocte query for table conhecimento; no parameters need binding.
        /// </summary>
        private string ConhecimentoRodoviarioAutorizado(int pGrupo, int pEmpresa, int pFilial, int pUnidade,
            int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            StringBuilder strbSelect = new StringBuilder();
            strbSelect.Append("SELECT situacaocte  ");
            strbSelect.Append("FROM conhecimento ");
            strbSelect.AppendFormat("WHERE grupo = {0} ", pGrupo);
            strbSelect.AppendFormat("AND empresa = {0} ", pEmpresa);
            strbSelect.AppendFormat("AND filial = {0} ", pFilial);
            strbSelect.AppendFormat("AND unidade = {0} ", pUnidade);
            strbSelect.AppendFormat("AND diferenciadornumero = {0} ", pDiferenciadorNumero);
            strbSelect.AppendFormat("AND serie = {0} ", pSerie);
            strbSelect.AppendFormat("AND numero = {0} ", pNumero);
            return strbSelect.ToString();
        }

        /// <summary>
        /// Same shape as ConhecimentoRodoviarioAutorizado but reads conhecimentoaereoproprio.
        /// </summary>
        private string ConhecimentoAereoProprioAutorizado(int pGrupo, int pEmpresa, int pFilial, int pUnidade,
            int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            StringBuilder strbSelect = new StringBuilder();
            strbSelect.Append("SELECT situacaocte  ");
            strbSelect.Append("FROM conhecimentoaereoproprio ");
            strbSelect.AppendFormat("WHERE grupo = {0} ", pGrupo);
            strbSelect.AppendFormat("AND empresa = {0} ", pEmpresa);
            strbSelect.AppendFormat("AND filial = {0} ", pFilial);
            strbSelect.AppendFormat("AND unidade = {0} ", pUnidade);
            strbSelect.AppendFormat("AND diferenciadornumero = {0} ", pDiferenciadorNumero);
            strbSelect.AppendFormat("AND serie = {0} ", pSerie);
            strbSelect.AppendFormat("AND numero = {0} ", pNumero);
            return strbSelect.ToString();
        }

        /// <summary>
        /// Returns true only when the status column of the document's row equals 3. The query comes
        /// from one of the three private builders, chosen by document type.
        /// </summary>
        public bool DocumentoEletronicoAutorizado(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            string sqlSelect = string.Empty;
            // Types 06, 12 and 97 each select a builder; for any other type, sqlSelect stays
            // empty.
            switch (pTipoDocumento)
            {
                case 06:
                    sqlSelect = this.ConhecimentoRodoviarioAutorizado(pGrupo, pEmpresa, pFilial, pUnidade,
                        pDiferenciadorNumero, pSerie, pNumero);
                    break;
                case 12:
                    sqlSelect = this.NotaFiscalAutorizada(pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissor,
                        pDiferenciadorNumero, pSerie, pNumero);
                    break;
                case 97:
                    sqlSelect = this.ConhecimentoAereoProprioAutorizado(pGrupo, pEmpresa, pFilial, pUnidade,
                        pDiferenciadorNumero, pSerie, pNumero);
                    break;
            }
            try
            {
                using (PgSqlCommand cmdSelect = new PgSqlCommand(sqlSelect.ToString(), this.connection) { CommandTimeout = 0 })
                {
                    // Only the notafiscalsaida query carries the issuer placeholder, so only type
                    // 12 binds it.
                    if (pTipoDocumento == 12) cmdSelect.Parameters.AddWithValue("cnpjcpfcodigoemissor", pCnpjCpfCodigoEmissor ?? string.Empty);

                    try
                    {
                        this.CreateConnection();
                        int coStatus;
                        // The unboxing cast requires the column to come back as a 32-bit integer.
                        // When no row matches, the scalar is null and the cast throws, which
                        // reaches the caller as the wrapped Exception.
                        coStatus = (int)cmdSelect.ExecuteScalar();
                        if (coStatus == 3)
                            return true;
                        return false;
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

        }

        /// <summary>
        /// Finds a stored cancellation by access key. It matches the key against the chNFe or chCTe
        /// element inside xmlenvio, using a regular expression built around the key.
        /// </summary>
        public DrateVio.Virtual.Types.DocumentoEletronicoCancelamento SelectByChaveAcesso(string pChaveAcesso)
        {
            DrateVio.Virtual.Types.DocumentoEletronicoCancelamento documentoEletronicoCancelamento = new DrateVio.Virtual.Types.DocumentoEletronicoCancelamento();

            string sqlSelect = "SELEC * FROM documentoeletronicocancelamento LIMIT 0";
            // The two characters at zero-based positions 20 and 21 of the key choose the XML
            // element to search. This Substring runs before the try, so a key shorter than 22
            // characters throws ArgumentOutOfRangeException unwrapped.
            if (pChaveAcesso.Substring(20, 2) == "55") sqlSelect = "SELECT * FROM documentoeletronicocancelamento WHERE xmlenvio ~ ('chNFe>' || :chaveacesso || '</chNFe')";
            else if (pChaveAcesso.Substring(20, 2) == "57") sqlSelect = "SELECT * FROM documentoeletronicocancelamento WHERE xmlenvio ~ ('chCTe>' || :chaveacesso || '</chCTe')";


            try
            {
                using (PgSqlCommand cmdSelect = new PgSqlCommand(sqlSelect.ToString(), this.connection) { CommandTimeout = 0 })
                {
                    // The key is bound only when one of the two searching queries was chosen, and
                    // it is trimmed first so that surrounding spaces do not break the match.
                    if (sqlSelect.Contains(":chaveacesso")) cmdSelect.Parameters.AddWithValue("chaveacesso", pChaveAcesso.Trim());
                    try
                    {
                        this.CreateConnection();
                        using (PgSqlDataReader drSelect = cmdSelect.ExecuteReader())
                        {
                            // Only the first matching row is used; with several cancellations for
                            // the same key, which one comes first depends on the database, since
                            // there is no ORDER BY.
                            drSelect.Read();
                            // Grupo, empresa and filialdocumento go through Convert, while the
                            // remaining columns go through the BancoDados Cast helpers.
                            documentoEletronicoCancelamento.Grupo = Convert.ToInt32(drSelect["grupo"]);
                            documentoEletronicoCancelamento.Empresa = Convert.ToInt32(drSelect["empresa"]);
                            documentoEletronicoCancelamento.FilialDocumento = Convert.ToInt32(drSelect["filialdocumento"]);
                            documentoEletronicoCancelamento.UnidadeDocumento = DrateVio.Virtual.DAL.BancoDados.Cast.ToInt32(drSelect["unidadedocumento"]);
                            documentoEletronicoCancelamento.DiferenciadorNumeroDocumento = DrateVio.Virtual.DAL.BancoDados.Cast.ToInt32(drSelect["diferenciadornumerodocumento"]);
                            documentoEletronicoCancelamento.SerieDocumento = DrateVio.Virtual.DAL.BancoDados.Cast.ToInt32(drSelect["seriedocumento"]);
                            documentoEletronicoCancelamento.NumeroSequenciaDocumento = DrateVio.Virtual.DAL.BancoDados.Cast.ToInt32(drSelect["numerosequenciadocumento"]);
                            documentoEletronicoCancelamento.Usuario = DrateVio.Virtual.DAL.BancoDados.Cast.ToInt32(drSelect["usuario"]);
                            documentoEletronicoCancelamento.Justificativa = DrateVio.Virtual.DAL.BancoDados.Cast.ToString(drSelect["justificativa"]);
                            documentoEletronicoCancelamento.TipoDocumento = DrateVio.Virtual.DAL.BancoDados.Cast.ToInt32(drSelect["tipodocumento"]);
                            documentoEletronicoCancelamento.UF = DrateVio.Virtual.DAL.BancoDados.Cast.ToString(drSelect["uf"]);
                            documentoEletronicoCancelamento.AmbienteEmissao = DrateVio.Virtual.DAL.BancoDados.Cast.ToInt32(drSelect["ambienteemissao"]);
                            documentoEletronicoCancelamento.NumeroProtocolo = DrateVio.Virtual.DAL.BancoDados.Cast.ToInt64(drSelect["numeroprotocolo"]);
                            documentoEletronicoCancelamento.XmlEnvio = DrateVio.Virtual.DAL.BancoDados.Cast.ToString(drSelect["xmlenvio"]);
                            documentoEletronicoCancelamento.XmlRetornoProcessamento = DrateVio.Virtual.DAL.BancoDados.Cast.ToString(drSelect["xmlretornoprocessamento"]);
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

            return documentoEletronicoCancelamento;
        }
    }
}
