/*
 * Reads, inserts and deletes per-document XML rows that belong to an electronic-document batch in
 * PostgreSQL, using Devart's PgSql provider. Each public method builds a parameterized SQL string
 * and binds its parameters. It then calls CreateConnection, runs the command and calls
 * CloseConnection in a finally block. Any exception is rethrown as a new Exception whose text
 * joins the original message, the inner exception and that inner exception's stack trace. The
 * connection field and the inTransaction flag are shared by every call and decide whether a method
 * opens and closes the connection itself or leaves that to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    /// <summary>
    /// Data access for one table, plus one read that joins the batch header, the batch XML and the
    /// batch-document link; results are returned as the Types class of the same name.
    /// </summary>
    public class XmlDocumentoEletronicoLote_Documento
    {
        /// <summary>
        /// Set only by the constructors; with the parameterless constructor it stays null, because
        /// nothing in this class assigns it later.
        /// </summary>
        PgSqlConnection connection;
        /// <summary>
        /// True while the connection belongs to the caller, in which case CreateConnection and
        /// CloseConnection leave it alone; CreateConnection clears it if that connection turns out
        /// to be closed.
        /// </summary>
        bool inTransaction = false;

        /// <summary>
        /// Leaves connection null, so the methods can run only if the field is somehow set before
        /// use.
        /// </summary>
        public XmlDocumentoEletronicoLote_Documento()
        {
        }

        /// <summary>
        /// Nothing is opened here; each method opens this connection just before running its
        /// command and closes it afterwards.
        /// </summary>
        public XmlDocumentoEletronicoLote_Documento(string connStr)
        {
            this.connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// The caller must open this connection before calling any method and must close it
        /// afterwards, since CloseConnection skips the Close while inTransaction is true.
        /// </summary>
        public XmlDocumentoEletronicoLote_Documento(PgSqlConnection TransactionConnection)
        {
            this.connection = TransactionConnection;
            this.inTransaction = true;
        }

        /// <summary>
        /// Finds the batch that holds the given access key and returns its header fields, the
        /// document's identifying fields and the batch XML, all read from the first matching row.
        /// </summary>
        public DrateVio.Virtual.Types.XmlDocumentoEletronicoLote_Documento Select(string chaveAcesso)
        {
            DrateVio.Virtual.Types.XmlDocumentoEletronicoLote_Documento _select = new DrateVio.Virtual.Types.XmlDocumentoEletronicoLote_Documento();

            StringBuilder selectSQL = new StringBuilder();
            selectSQL.Append("SELECT ");
            selectSQL.Append(" documentoeletronicolote.grupo, ");
            selectSQL.Append(" documentoeletronicolote.empresa, ");
            selectSQL.Append(" documentoeletronicolote.uf, ");
            selectSQL.Append(" documentoeletronicolote.tipodocumento, ");
            selectSQL.Append(" documentoeletronicolote.numerolote, ");
            selectSQL.Append(" documentoeletronicolote.numeroreciboentrega, ");
            selectSQL.Append(" documentoeletronicolote.versaolayout, ");
            selectSQL.Append(" documentoeletronicolote_documento.filialdocumento, ");
            selectSQL.Append(" documentoeletronicolote_documento.unidadedocumento, ");
            selectSQL.Append(" documentoeletronicolote_documento.cnpjcpfcodigoemissordocumento, ");
            selectSQL.Append(" documentoeletronicolote_documento.diferenciadornumerodocumento, ");
            selectSQL.Append(" documentoeletronicolote_documento.seriedocumento, ");
            selectSQL.Append(" documentoeletronicolote_documento.numerosequenciadocumento, ");
            selectSQL.Append(" documentoeletronicolote_documento.dtemissaodocumento, ");
            selectSQL.Append(" documentoeletronicolote_documento.sequencia, ");
            selectSQL.Append(" xmldocumentoeletronicolote.xmlenvio, ");
            selectSQL.Append(" xmldocumentoeletronicolote.xmlretornoenvio, ");
            selectSQL.Append(" xmldocumentoeletronicolote.xmlretornoprocessamento ");
            selectSQL.Append("FROM documentoeletronicolote ");
            // LEFT JOIN keeps batches that have no XML row; their three XML columns come back as
            // DBNull, and Convert.ToString turns those into empty strings.
            selectSQL.Append("LEFT JOIN xmldocumentoeletronicolote USING (grupo, empresa, uf, tipodocumento, numerolote) ");
            // The inner JOIN keeps only batches that have a document row, and the WHERE clause
            // narrows that to the one access key.
            selectSQL.Append("JOIN documentoeletronicolote_documento USING (grupo, empresa, uf, tipodocumento, numerolote) ");
            selectSQL.Append("WHERE documentoeletronicolote_documento.chaveacesso = @ChaveAcesso ");

            try
            {
                using (PgSqlCommand Cmd = new PgSqlCommand(selectSQL.ToString(), this.connection))
                {
                    // A null key is sent as an empty string, so it matches only rows stored with
                    // an empty key rather than failing on a null parameter.
                    Cmd.Parameters.Add("@ChaveAcesso", PgSqlType.VarChar).Value = chaveAcesso ?? string.Empty;
                    // A timeout of zero means the provider waits for the command without a time
                    // limit.
                    Cmd.CommandTimeout = 0;

                    try
                    {
                        // Called inside the inner try so that the finally block runs
                        // CloseConnection whether the open, the read or the mapping fails.
                        this.CreateConnection();

                        using (PgSqlDataReader Rdr = Cmd.ExecuteReader())
                        {

                            // Only the first row is read; there is no ORDER BY, so if the key
                            // matched several rows, which one is returned is up to the server.
                            if (Rdr.HasRows)
                            {
                                Rdr.Read();
                                _select.Grupo = Convert.ToInt32(Rdr["grupo"]);
                                _select.Empresa = Convert.ToInt32(Rdr["empresa"]);
                                _select.UF = Convert.ToString(Rdr["uf"]);
                                _select.TipoDocumento = Convert.ToInt32(Rdr["tipodocumento"]);
                                _select.NumeroLote = Convert.ToInt64(Rdr["numerolote"]);
                                _select.FilialDocumento = Convert.ToInt32(Rdr["filialdocumento"]);
                                _select.UnidadeDocumento = Convert.ToInt32(Rdr["unidadedocumento"]);
                                _select.CnpjCpfCodigoEmissorDocumento = Convert.ToString(Rdr["cnpjcpfcodigoemissordocumento"]);
                                _select.DiferenciadorNumeroDocumento = Convert.ToInt32(Rdr["diferenciadornumerodocumento"]);
                                _select.SerieDocumento = Convert.ToInt32(Rdr["seriedocumento"]);
                                _select.NumeroSequenciaDocumento = Convert.ToInt32(Rdr["numerosequenciadocumento"]);
                                _select.DtEmissaoDocumento = Convert.ToDateTime(Rdr["dtemissaodocumento"]);
                                _select.Sequencia = Convert.ToInt32(Rdr["sequencia"]);
                                // The receipt column can be null before the batch is acknowledged,
                                // so the property is set only when a value exists and otherwise
                                // keeps the default of the Types class.
                                if (!Convert.IsDBNull(Rdr["numeroreciboentrega"]))
                                    _select.ReciboEntrega = Convert.ToInt64(Rdr["numeroreciboentrega"]);
                                _select.VersaoLayout = Convert.ToString(Rdr["versaolayout"]);
                                _select.XmlEnvio = Convert.ToString(Rdr["xmlEnvio"]);
                                _select.XmlRetornoEnvio = Convert.ToString(Rdr["xmlretornoenvio"]);
                                _select.XmlRetornoProcessamento = Convert.ToString(Rdr["xmlRetornoProcessamento"]);
                            }
                            else
                                throw new Exception("Não foi encontrado XML para a chave de acesso informada");
                        }
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // Example: for the not-found exception above, InnerException is null, so both null
                // arguments format as empty text and the new message is that sentence followed by
                // two line breaks. The original exception is not attached as InnerException, so
                // callers see only this text.
                throw new Exception(string.Format("{0}\n{1}\n{2}", ex.Message, ex.InnerException, ex.InnerException == null ? null : ex.InnerException.StackTrace));
            }

            return _select;
        }

        /// <summary>
        /// Returns every document XML row of one batch, identified by group, company, state code,
        /// document type and batch number; the rows come back in whatever order the server returns,
        /// because there is no ORDER BY.
        /// </summary>
        public List<DrateVio.Virtual.Types.XmlDocumentoEletronicoLote_Documento> Select(Int32 pGrupo, Int32 pEmpresa, String pUF, Int32 pTipoDocumento, Int64 pNumeroLote)
        {
            List<DrateVio.Virtual.Types.XmlDocumentoEletronicoLote_Documento> _select = new List<DrateVio.Virtual.Types.XmlDocumentoEletronicoLote_Documento>();

            StringBuilder selectSQL = new StringBuilder();
            selectSQL.Append("SELECT grupo, empresa, uf, tipodocumento, numerolote, sequencia, filialdocumento, unidadedocumento, cnpjcpfcodigoemissordocumento, ");
            selectSQL.Append("diferencidornumerodocumento, seriedocumento, dtemissaodocumento, numerosequenciadocumento, xmldocumento ");
            selectSQL.Append("FROM xmldocumentoeletronicolote_documento ");
            selectSQL.Append("WHERE grupo=@Grupo AND empresa=@Empresa AND uf=@UF AND tipodocumento=@TipoDocumento AND numerolote=@NumeroLote");

            try
            {
                using (PgSqlCommand Cmd = new PgSqlCommand(selectSQL.ToString(), this.connection))
                {
                    Cmd.Parameters.Add("@Grupo", PgSqlType.Integer).Value = pGrupo;
                    Cmd.Parameters.Add("@Empresa", PgSqlType.Integer).Value = pEmpresa;
                    Cmd.Parameters.Add("@UF", PgSqlType.VarChar).Value = pUF;
                    Cmd.Parameters.Add("@TipoDocumento", PgSqlType.Integer).Value = pTipoDocumento;
                    Cmd.Parameters.Add("@NumeroLote", PgSqlType.BigInt).Value = pNumeroLote;
                    Cmd.CommandTimeout = 0;

                    try
                    {
                        this.CreateConnection();

                        using (PgSqlDataReader Rdr = Cmd.ExecuteReader())
                        {
                            // An empty batch throws instead of returning an empty list, so callers
                            // must treat "no rows" as an exception.
                            if (Rdr.HasRows)
                            {
                                while (Rdr.Read())
                                {
                                    DrateVio.Virtual.Types.XmlDocumentoEletronicoLote_Documento _xmlDocumentoEletronicoLote_Documento = new DrateVio.Virtual.Types.XmlDocumentoEletronicoLote_Documento();
                                    _xmlDocumentoEletronicoLote_Documento.Grupo = Convert.ToInt32(Rdr["grupo"]);
                                    _xmlDocumentoEletronicoLote_Documento.Empresa = Convert.ToInt32(Rdr["empresa"]);
                                    _xmlDocumentoEletronicoLote_Documento.UF = Convert.ToString(Rdr["uf"]);
                                    _xmlDocumentoEletronicoLote_Documento.TipoDocumento = Convert.ToInt32(Rdr["tipodocumento"]);
                                    _xmlDocumentoEletronicoLote_Documento.NumeroLote = Convert.ToInt64(Rdr["numerolote"]);
                                    _xmlDocumentoEletronicoLote_Documento.Sequencia = Convert.ToInt32(Rdr["sequencia"]);
                                    _xmlDocumentoEletronicoLote_Documento.FilialDocumento = Convert.ToInt32(Rdr["filialdocumento"]);
                                    _xmlDocumentoEletronicoLote_Documento.UnidadeDocumento = Convert.ToInt32(Rdr["unidadedocumento"]);
                                    _xmlDocumentoEletronicoLote_Documento.CnpjCpfCodigoEmissorDocumento = Convert.ToString(Rdr["cnpjcpfcodigoemissordocumento"]);
                                    _xmlDocumentoEletronicoLote_Documento.DiferenciadorNumeroDocumento = Convert.ToInt32(Rdr["diferencidornumerodocumento"]);
                                    _xmlDocumentoEletronicoLote_Documento.SerieDocumento = Convert.ToInt32(Rdr["seriedocumento"]);
                                    _xmlDocumentoEletronicoLote_Documento.DtEmissaoDocumento = Convert.ToDateTime(Rdr["dtemissaodocumento"]);
                                    _xmlDocumentoEletronicoLote_Documento.NumeroSequenciaDocumento = Convert.ToInt32(Rdr["numerosequenciadocumento"]);
                                    // Each row is mapped into a new object that is appended to the
                                    // list, so the list holds one entry per document row.
                                    _xmlDocumentoEletronicoLote_Documento.XmlDocumento = Convert.ToString(Rdr["xmldocumento"]);
                                    _select.Add(_xmlDocumentoEletronicoLote_Documento);
                                }
                            }
                            else
                            {
                                throw new Exception("Não há dados para ser visualizado");
                            }
                        }
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // The rewrap here works as in the single-key Select, so a "no data" case and a
                // database failure both arrive as a plain Exception with text only.
                throw new Exception(string.Format("{0}\n{1}\n{2}", ex.Message, ex.InnerException, ex.InnerException == null ? null : ex.InnerException.StackTrace));
            }

            return _select;
        }

        /// <summary>
        /// Adds one document XML row to a batch; the sequence number is not taken from the object
        /// but computed by the database inside the same INSERT.
        /// </summary>
        public void Insert(DrateVio.Virtual.Types.XmlDocumentoEletronicoLote_Documento xmlDocumentoEletronicoLote_Documento)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("INSERT INTO xmldocumentoeletronicolote_documento ");
            sql.Append("(grupo, empresa, uf, tipodocumento, numerolote, sequencia, filialdocumento, unidadedocumento, cnpjcpfcodigoemissordocumento, ");
            sql.Append("diferencidornumerodocumento, seriedocumento, dtemissaodocumento, numerosequenciadocumento, xmldocumento) ");
            sql.Append("VALUES ");
            sql.Append("(@Grupo, @Empresa, @UF, @TipoDocumento, @NumeroLote, ");
            // Example: if the batch already holds sequences 1 and 2, MAX gives 2 and the new row
            // gets 3; for a batch with no rows, MAX is null, COALESCE gives 0 and the first row
            // gets 1.
            sql.Append("(SELECT COALESCE(MAX(sequencia ),0)+1 FROM xmldocumentoeletronicolote_documento WHERE grupo=@GrupoMax AND empresa=@EmpresaMax AND uf=@UFMax AND tipodocumento=@TipoDocumentoMax AND numerolote=@NumeroLoteMax), ");
            sql.Append("@Filial, @Unidade, @CnpjCpf, @DiferenciadorNumero, ");
            sql.Append("@Serie, @DtEmissaoDocumento, @NumeroSequenciaDocumento, @XmlDocumento)");

            try
            {
                using (PgSqlCommand Cmd = new PgSqlCommand(sql.ToString(), this.connection))
                {
                    Cmd.Parameters.Add("@Grupo", PgSqlType.Integer).Value = xmlDocumentoEletronicoLote_Documento.Grupo;
                    Cmd.Parameters.Add("@Empresa", PgSqlType.Integer).Value = xmlDocumentoEletronicoLote_Documento.Empresa;
                    Cmd.Parameters.Add("@UF", PgSqlType.VarChar).Value = xmlDocumentoEletronicoLote_Documento.UF;
                    Cmd.Parameters.Add("@TipoDocumento", PgSqlType.Integer).Value = xmlDocumentoEletronicoLote_Documento.TipoDocumento;
                    Cmd.Parameters.Add("@NumeroLote", PgSqlType.BigInt).Value = xmlDocumentoEletronicoLote_Documento.NumeroLote;
                    Cmd.Parameters.Add("@Filial", PgSqlType.Integer).Value = xmlDocumentoEletronicoLote_Documento.FilialDocumento;
                    Cmd.Parameters.Add("@Unidade", PgSqlType.Integer).Value = xmlDocumentoEletronicoLote_Documento.UnidadeDocumento;
                    Cmd.Parameters.Add("@CnpjCpf", PgSqlType.VarChar).Value = xmlDocumentoEletronicoLote_Documento.CnpjCpfCodigoEmissorDocumento;
                    Cmd.Parameters.Add("@DiferenciadorNumero", PgSqlType.Integer).Value = xmlDocumentoEletronicoLote_Documento.DiferenciadorNumeroDocumento;
                    Cmd.Parameters.Add("@Serie", PgSqlType.Integer).Value = xmlDocumentoEletronicoLote_Documento.SerieDocumento;
                    // The issue date is bound with the Date type, unlike the integer and text
                    // parameters around it.
                    Cmd.Parameters.Add("@DtEmissaoDocumento", PgSqlType.Date).Value = xmlDocumentoEletronicoLote_Documento.DtEmissaoDocumento;
                    Cmd.Parameters.Add("@NumeroSequenciaDocumento", PgSqlType.Integer).Value = xmlDocumentoEletronicoLote_Documento.NumeroSequenciaDocumento;
                    Cmd.Parameters.Add("@XmlDocumento", PgSqlType.Text).Value = xmlDocumentoEletronicoLote_Documento.XmlDocumento;
                    // These Max parameters repeat the batch key for the subquery, so the next
                    // sequence is counted only within the batch being inserted into.
                    Cmd.Parameters.Add("@GrupoMax", PgSqlType.Integer).Value = xmlDocumentoEletronicoLote_Documento.Grupo;
                    Cmd.Parameters.Add("@EmpresaMax", PgSqlType.Integer).Value = xmlDocumentoEletronicoLote_Documento.Empresa;
                    Cmd.Parameters.Add("@UFMax", PgSqlType.VarChar).Value = xmlDocumentoEletronicoLote_Documento.UF;
                    Cmd.Parameters.Add("@TipoDocumentoMax", PgSqlType.Integer).Value = xmlDocumentoEletronicoLote_Documento.TipoDocumento;
                    Cmd.Parameters.Add("@NumeroLoteMax", PgSqlType.BigInt).Value = xmlDocumentoEletronicoLote_Documento.NumeroLote;
                    Cmd.CommandTimeout = 0;

                    try
                    {
                        this.CreateConnection();
                        // The number of affected rows is not checked; an error from the database
                        // surfaces as an exception and is rewrapped below.
                        Cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("{0}\n{1}\n{2}", ex.Message, ex.InnerException, ex.InnerException == null ? null : ex.InnerException.StackTrace));
            }

        }

        /// <summary>
        /// Deletes the single row named by the batch key plus its sequence; the affected-row count
        /// is ignored, so deleting a row that does not exist completes without error.
        /// </summary>
        public void Delete(Int32 pGrupo, Int32 pEmpresa, String pUF, Int32 pTipoDocumento, Int64 pNumeroLote, Int32 pSequencia)
        {
            StringBuilder deleteSQL = new StringBuilder();
            deleteSQL.Append("DELETE FROM xmldocumentoeletronicolote_documento ");
            deleteSQL.Append("WHERE grupo=@Grupo AND empresa=@Empresa AND uf=@UF AND tipodocumento=@TipoDocumento ");
            deleteSQL.Append("AND numerolote=@NumeroLote AND sequencia=@Sequencia");

            try
            {
                using (PgSqlCommand Cmd = new PgSqlCommand(deleteSQL.ToString(), this.connection))
                {
                    Cmd.Parameters.Add("@Grupo", PgSqlType.Integer).Value = pGrupo;
                    Cmd.Parameters.Add("@Empresa", PgSqlType.Integer).Value = pEmpresa;
                    Cmd.Parameters.Add("@UF", PgSqlType.VarChar).Value = pUF;
                    Cmd.Parameters.Add("@TipoDocumento", PgSqlType.Integer).Value = pTipoDocumento;
                    Cmd.Parameters.Add("@NumeroLote", PgSqlType.BigInt).Value = pNumeroLote;
                    Cmd.Parameters.Add("@Sequencia", PgSqlType.Integer).Value = pSequencia;
                    Cmd.CommandTimeout = 0;

                    try
                    {
                        this.CreateConnection();
                        // With a caller-owned connection, this delete becomes part of whatever
                        // transaction the caller has open on it, because the connection is neither
                        // opened nor closed here.
                        Cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                // The rewrap here works as in the other methods, so the caller gets the message
                // and the inner stack trace as text only.
                throw new Exception(string.Format("{0}\n{1}\n{2}", ex.Message, ex.InnerException, ex.InnerException == null ? null : ex.InnerException.StackTrace));
            }

        }

        #region Connection methods

        /// <summary>
        /// Example: with a caller-owned connection that is still open, nothing happens; if that
        /// connection is closed, the flag is cleared and the call fails, and from then on later
        /// calls open and close the connection themselves. With a class-owned connection, Open is
        /// always called.
        /// </summary>
        private void CreateConnection()
        {
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction)
                this.connection.Open();
        }

        /// <summary>
        /// Closes only a class-owned connection, so a caller-owned connection stays open for the
        /// rest of the caller's transaction.
        /// </summary>
        private void CloseConnection()
        {
            if (!inTransaction)
                this.connection.Close();
        }

        #endregion

    }
}
