/*
 * Reads and writes rows of the PostgreSQL table documentoeletronicolote through the Devart
 * provider: it loads rows into DrateVio.Virtual.Types.DocumentoEletronicoLote objects, inserts new
 * ones, and records send and response status codes, receipt numbers and layout versions. Every
 * public method builds its SQL text, creates a PgSqlCommand on the shared connection, calls
 * CreateConnection before executing and CloseConnection in a finally block, and rethrows any
 * failure as a plain Exception. The constructor used decides whether each call opens and closes
 * the connection itself or leaves that to the caller's transaction. Status codes become a situacao
 * value either through RetornaSituacao or through statusHash combined with a lookup in
 * documentoeletronicoretorno.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.DAL.BancoDados;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    /// <summary>
    /// Inside this class the bare name DocumentoEletronicoLote means this data-access class, so the
    /// entity type is always written with its full DrateVio.Virtual.Types namespace.
    /// </summary>
    public class DocumentoEletronicoLote
    {
        #region Atributos

        /// <summary>
        /// Either built here from a connection string, in which case every call opens and closes
        /// it, or handed in by the caller for a transaction, in which case it is never opened or
        /// closed here while inTransaction is true.
        /// </summary>
        PgSqlConnection connection;
        /// <summary>
        /// Status code to situacao map, filled once per instance by FillHash and read only by the
        /// Update overload keyed by receipt number; being a non-generic Hashtable, values come back
        /// as object and are turned into SQL text with ToString.
        /// </summary>
        Hashtable statusHash = new Hashtable();
        /// <summary>
        /// Set only by the transaction constructor; it switches CreateConnection and
        /// CloseConnection from per-call open/close to leaving the connection as the caller opened
        /// it.
        /// </summary>
        bool inTransaction = false;
        /// <summary>
        /// Must run before each command executes. In transaction mode an open connection is used as
        /// is; a closed one clears the flag and throws, so later calls on the same instance open
        /// and close the supplied connection themselves.
        /// </summary>
        private void CreateConnection()
        {
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }
            else if (!inTransaction)
                connection.Open();
        }

        /// <summary>
        /// Paired with CreateConnection in every finally block; in transaction mode it does
        /// nothing, so the caller's connection stays open for the rest of the transaction.
        /// </summary>
        private void CloseConnection()
        {
            if (!inTransaction)
                connection.Close();
        }

        /// <summary>
        /// Hashtable.Add throws on a duplicate key, so this must run only once per instance; each
        /// constructor calls it exactly once.
        /// </summary>
        private void FillHash()
        {
            statusHash.Add(103, 2);
            statusHash.Add(104, 3);
            statusHash.Add(105, 2);
            statusHash.Add(106, 4);
            statusHash.Add(109, 1);

            statusHash.Add(215, 5);
            statusHash.Add(239, 5);
            statusHash.Add(282, 5);
            statusHash.Add(999, 5);
        }
        #endregion

        #region Construtores
        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="connStr">String de conexão com o banco de dados Postgres</param>
        public DocumentoEletronicoLote(string connStr)
        {
            // The connection is created closed; it is opened lazily by CreateConnection at the
            // start of each data-access call.
            connection = new PgSqlConnection(connStr);
            FillHash();
        }

        /// <summary>
        /// Construtor com Transaction
        /// </summary>
        /// <param name="transactionConnection">Conexão do Transaction</param>
        public DocumentoEletronicoLote(PgSqlConnection transactionConnection)
        {
            connection = transactionConnection;
            FillHash();
            // From here on CreateConnection expects the caller to have opened the connection
            // already.
            inTransaction = true;
        }
        #endregion

        #region Métodos de Acesso a Dados

        /// <summary>
        /// Returns numerolote of the first row the reader yields for the group, company, UF,
        /// document type and receipt number, or 0 when no row matches. The reader returns rows in
        /// database order and only the first one is read.
        /// </summary>
        public long SelectNumeroLote(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroRecibo, int pAmbienteEmissao)
        {
            StringBuilder sqlBuilder = new StringBuilder();

            sqlBuilder.Append("SELECT numerolote, ");
            // Example: with pAmbienteEmissao 1, a row whose ambienteemissao is 1 gets
            // criterioordenacao 1 and a row with 2 gets 2; the column is selected alongside
            // numerolote and is not read back here.
            sqlBuilder.AppendFormat("CASE WHEN ambienteemissao = {0} THEN 1 ELSE 2 END as criterioordenacao ", pAmbienteEmissao);
            sqlBuilder.Append("FROM documentoeletronicolote ");
            sqlBuilder.AppendFormat("WHERE grupo = {0} ", pGrupo);
            sqlBuilder.AppendFormat("AND empresa = {0} ", pEmpresa);
            // Only the UF text is bound as a parameter; the numeric arguments are formatted
            // straight into the SQL text.
            sqlBuilder.Append("AND uf = @UF ");
            sqlBuilder.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);
            sqlBuilder.AppendFormat("AND numeroreciboentrega = {0} ", pNumeroRecibo);

            PgSqlCommand cmd = null;
            try
            {
                cmd = new PgSqlCommand(sqlBuilder.ToString(), connection);
                // A CommandTimeout of 0 means the command waits with no time limit.
                cmd.CommandTimeout = 0;
                cmd.Parameters.Add("@UF", PgSqlType.VarChar).Value = pUF;
                try
                {
                    CreateConnection();

					PgSqlDataReader reader = cmd.ExecuteReader();
					try
					{
	                    // The return inside the try still runs every finally in order: the reader
	                    // is disposed, the connection closed (unless in a transaction) and the
	                    // command disposed.
	                    if (reader.Read())
		                    return Cast.ToInt64(reader["numerolote"]);
			            return 0;
					}
					finally
					{
						if (reader != null)
							reader.Dispose();
					}
                }
                finally
                {
                    CloseConnection();
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the conversions and the database errors, surfaces as a
                // plain Exception; the message is the original message, a tab, then the inner
                // exception's text, which String.Format writes as empty when there is none.
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
        }

        /// <summary>
        /// Runs SELECT ... FOR UPDATE through ExecuteNonQuery, so no rows are read back; its effect
        /// is the row lock, which PostgreSQL holds until the enclosing transaction ends, so it only
        /// keeps the lock past this call when the instance uses the caller's transaction
        /// connection.
        /// </summary>
        public void SelectForUpdate(int pGrupo, int pEmpresa, int pTipoDocumento, string pNumeroRecibo)
        {
            StringBuilder sqlBuilder = new StringBuilder();

            sqlBuilder.Append("SELECT numeroreciboentrega ");
            sqlBuilder.Append("FROM documentoeletronicolote ");
            sqlBuilder.AppendFormat("WHERE grupo = {0} ", pGrupo);
            sqlBuilder.AppendFormat("AND empresa = {0} ", pEmpresa);
            sqlBuilder.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);
            sqlBuilder.Append("AND numeroreciboentrega = @NumeroRecibo ");
            sqlBuilder.Append("FOR UPDATE ");

            PgSqlCommand cmd = null;
            try
            {
                cmd = new PgSqlCommand(sqlBuilder.ToString(), connection);
                cmd.CommandTimeout = 0;
                // Convert.ToInt64 turns a null receipt string into 0 and throws FormatException or
                // OverflowException for non-numeric or too long text; being inside the try, those
                // are wrapped by the catch below.
                cmd.Parameters.Add("@NumeroRecibo", PgSqlType.Int8).Value = Convert.ToInt64(pNumeroRecibo);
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
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
        }

        /// <summary>
        /// Loads every row matching the full key of group, company, UF, document type and batch
        /// number; the list is empty when none match. Nulls are defaulted as follows: situacao to 2
        /// in SQL, dtresposta to DtInc, codigostatusenvio to 104, numeroreciboentrega to 0, and
        /// dtalt, dtenvio and tempomedioresposta are left at the object's defaults.
        /// </summary>
        public List<DrateVio.Virtual.Types.DocumentoEletronicoLote> Select(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote)
        {
            List<DrateVio.Virtual.Types.DocumentoEletronicoLote> list = new List<DrateVio.Virtual.Types.DocumentoEletronicoLote>();

            #region ------------------ SQL ------------------
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT grupo, ");
            strSQL.Append("empresa, ");
            strSQL.Append("uf, ");
            strSQL.Append("tipodocumento, ");
            strSQL.Append("numerolote, ");
            strSQL.Append("dtinc, ");
            strSQL.Append("dtalt, ");
            strSQL.Append("dtenvio, ");
            strSQL.Append("dtresposta, ");
            strSQL.Append("usuario, ");
            strSQL.Append("filial, ");
            strSQL.Append("unidade, ");
            // COALESCE turns a null situacao into 2 in the query itself, so the Convert.ToInt32
            // below never meets DBNull for this column.
            strSQL.Append("COALESCE(situacao, 2) AS situacao, ");
            strSQL.Append("ambienteemissao, ");
            // No space follows this comma, which is still valid SQL because the next fragment
            // starts directly with the next column name.
            strSQL.Append("contingencia,");
            strSQL.Append("codigostatusenvio, ");
            strSQL.Append("descricaostatusenvio, ");
            strSQL.Append("numeroreciboentrega, ");
            strSQL.Append("tempomedioresposta, ");
            strSQL.Append("codigostatusresposta ");
            strSQL.Append("FROM documentoeletronicolote ");
            strSQL.AppendFormat("WHERE grupo = {0} ", pGrupo);
            strSQL.AppendFormat("AND empresa = {0} ", pEmpresa);
            strSQL.Append("AND uf = @UF ");
            strSQL.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);
            strSQL.AppendFormat("AND numerolote = {0} ", pNumeroLote);
            #endregion

            PgSqlCommand cmd = null;
            try
            {
                cmd = new PgSqlCommand(strSQL.ToString(), connection);
                cmd.CommandTimeout = 0;
                cmd.Parameters.Add("@UF", PgSqlType.VarChar).Value = pUF;
                try
                {
                    CreateConnection();

                    var reader = cmd.ExecuteReader();
                    try
                    {
                        while (reader.Read())
                        {
                            DrateVio.Virtual.Types.DocumentoEletronicoLote documentoEletronicoLote = new DrateVio.Virtual.Types.DocumentoEletronicoLote();

                            documentoEletronicoLote.Grupo = Convert.ToInt32(reader["grupo"]);

                            documentoEletronicoLote.Empresa = Convert.ToInt32(reader["empresa"]);

                            documentoEletronicoLote.UF = Convert.ToString(reader["uf"]);

                            documentoEletronicoLote.TipoDocumento = Convert.ToInt32(reader["tipodocumento"]);

                            documentoEletronicoLote.NumeroLote = Convert.ToInt64(reader["numerolote"]);

                            // dtinc, usuario, filial, unidade, ambienteemissao and contingencia
                            // are converted without a null check; a DBNull there makes Convert
                            // throw InvalidCastException, which the outer catch wraps.
                            documentoEletronicoLote.DtInc = Convert.ToDateTime(reader["dtinc"]);

                            if (!Convert.IsDBNull(reader["dtalt"]))
                                documentoEletronicoLote.DtAlt = Convert.ToDateTime(reader["dtalt"]);

                            if (!Convert.IsDBNull(reader["dtenvio"]))
                                documentoEletronicoLote.DtEnvio = Convert.ToDateTime(reader["dtenvio"]);

                            // Example: dtresposta null and dtinc at 10:00:00 gives DtResposta
                            // 10:00:00, so callers always get a date here, never the type's
                            // default.
                            documentoEletronicoLote.DtResposta = !Convert.IsDBNull(reader["dtresposta"]) ? Convert.ToDateTime(reader["dtresposta"]) : documentoEletronicoLote.DtInc;

                            documentoEletronicoLote.Usuario = Convert.ToInt32(reader["usuario"]);

                            documentoEletronicoLote.Filial = Convert.ToInt32(reader["filial"]);

                            documentoEletronicoLote.Unidade = Convert.ToInt32(reader["unidade"]);

                            documentoEletronicoLote.Situacao = Convert.ToInt32(reader["situacao"]);

                            documentoEletronicoLote.AmbienteEmissao = Convert.ToInt32(reader["ambienteemissao"]);

                            documentoEletronicoLote.Contingencia = Convert.ToInt32(reader["contingencia"]);

                            // A null send status is read as 104, which RetornaSituacao would map
                            // to situacao 3 if the object were passed back to Update.
                            documentoEletronicoLote.CodigoStatusEnvio = !Convert.IsDBNull(reader["codigostatusenvio"]) ? Convert.ToInt32(reader["codigostatusenvio"]) : 104;

                            // Convert.ToString on DBNull returns an empty string, so a null
                            // description is read as empty text, never null.
                            documentoEletronicoLote.DescricaoStatusEnvio = Convert.ToString(reader["descricaostatusenvio"]);

                            // A batch without a receipt yet is read with NumeroReciboEntrega 0.
                            documentoEletronicoLote.NumeroReciboEntrega = !Convert.IsDBNull(reader["numeroreciboentrega"]) ? Convert.ToInt64(reader["numeroreciboentrega"]) : 0;

                            if (!Convert.IsDBNull(reader["tempomedioresposta"]))
                                documentoEletronicoLote.TempoMedioResposta = Convert.ToInt32(reader["tempomedioresposta"]);

                            // A null codigostatusresposta leaves the property unset.
                            if (!Convert.IsDBNull(reader["codigostatusresposta"]))
                                documentoEletronicoLote.CodigoStatusResposta = Convert.ToInt32(reader["codigostatusresposta"]);

                            list.Add(documentoEletronicoLote);
                        }
                    }
                    finally
                    {
						if (reader != null)
							reader.Dispose();
                    }
                }
                finally
                {
                    CloseConnection();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            // The list is returned only after the reader, connection and command have all been
            // released.
            return list;
        }

        /// <summary>
        /// Returns the stored description for the document type and status code with pDescricao
        /// appended by PostgreSQL's || operator. When no row matches, ExecuteScalar yields null and
        /// Convert.ToString turns that into an empty string; a null description column likewise
        /// ends as empty text.
        /// </summary>
        public string SelectRetornoSEFAZ(int pTipoDocumento, int pStatus, string pDescricao)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT descricao || @Descricao ");
            strSQL.Append("FROM documentoeletronicoretorno ");
            strSQL.AppendFormat("WHERE tipodocumento = {0} ", pTipoDocumento);
            strSQL.AppendFormat("AND codigo = {0} ", pStatus);

            PgSqlCommand cmd = null;
            try
            {
                cmd = new PgSqlCommand(strSQL.ToString(), connection);
                cmd.CommandTimeout = 0;
                cmd.Parameters.Add("@Descricao", PgSqlType.VarChar).Value = pDescricao;

                try
                {
                    CreateConnection();

                    // Example: a stored description "Lote recebido" and pDescricao " (x)" return
                    // "Lote recebido (x)".
                    return Convert.ToString(cmd.ExecuteScalar());
                }
                finally
                {
                    CloseConnection();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
        }

        /// <summary>
        /// Delegates the contingency decision to the database function
        /// fnc_lote_emissao_contingencia with the batch's full key and returns its result as a
        /// bool.
        /// </summary>
        public bool LoteEmissaoContingencia(int grupo, int empresa, string uf, int tipoDocumento, long numeroLote)
        {
            StringBuilder sqlBuilder = new StringBuilder();

            sqlBuilder.Append("SELECT fnc_lote_emissao_contingencia (");
            sqlBuilder.AppendFormat("{0}, ", grupo);
            sqlBuilder.AppendFormat("{0}, ", empresa);
            // The explicit ::varchar cast fixes the argument type of the bound UF so PostgreSQL
            // resolves the function call with a varchar parameter.
            sqlBuilder.Append("@UF::varchar, ");
            sqlBuilder.AppendFormat("{0}, ", tipoDocumento);
            sqlBuilder.AppendFormat("{0})", numeroLote);

            PgSqlCommand cmd = null;
            try
            {
                cmd = new PgSqlCommand(sqlBuilder.ToString(), connection);
                cmd.CommandTimeout = 0;
                cmd.Parameters.Add("@UF", PgSqlType.VarChar).Value = uf;
                try
                {
                    CreateConnection();
                    // An SQL NULL result arrives as DBNull, which Convert.ToBoolean rejects with
                    // InvalidCastException; the catch below wraps it.
                    return Convert.ToBoolean(cmd.ExecuteScalar());
                }
                finally
                {
                    CloseConnection();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
        }

        /// <summary>
        /// Loads every row that already has a receipt number, from any group or company, highest
        /// batch number first. Unlike Select, a null situacao is left unset and a null dtresposta
        /// gets no fallback.
        /// </summary>
        public List<DrateVio.Virtual.Types.DocumentoEletronicoLote> Fill()
        {
            List<DrateVio.Virtual.Types.DocumentoEletronicoLote> lst = new List<DrateVio.Virtual.Types.DocumentoEletronicoLote>();

            #region ------------------ SQL ------------------
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append("grupo, empresa, uf, tipodocumento, numerolote, ");
            strSQL.Append("dtinc, dtalt, dtenvio, dtresposta, usuario, filial, unidade, situacao, ambienteemissao, contingencia,");
            strSQL.Append("codigostatusenvio, descricaostatusenvio, numeroreciboentrega, tempomedioresposta, codigostatusresposta ");
            // The IS NOT NULL filter is what lets numeroreciboentrega be converted below without a
            // null check.
            strSQL.Append("FROM documentoeletronicolote WHERE numeroreciboentrega IS NOT NULL order by numerolote desc ");
            #endregion

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(strSQL.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    try
                    {
                        CreateConnection();

                        // The using blocks dispose the reader before the finally closes the
                        // connection, and the command after that, matching the explicit finally
                        // order used elsewhere.
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var item = new DrateVio.Virtual.Types.DocumentoEletronicoLote();

                                item.Grupo = Convert.ToInt32(reader["grupo"]);

                                item.Empresa = Convert.ToInt32(reader["empresa"]);

                                item.UF = Convert.ToString(reader["uf"]);

                                item.TipoDocumento = Convert.ToInt32(reader["tipodocumento"]);

                                item.NumeroLote = Convert.ToInt64(reader["numerolote"]);

                                item.DtInc = Convert.ToDateTime(reader["dtinc"]);

                                if (!Convert.IsDBNull(reader["dtalt"]))
                                    item.DtAlt = Convert.ToDateTime(reader["dtalt"]);

                                // The send and response dates are written to their own
                                // properties when present.
                                if (!Convert.IsDBNull(reader["dtenvio"]))
                                    item.DtEnvio = Convert.ToDateTime(reader["dtenvio"]);

                                if (!Convert.IsDBNull(reader["dtresposta"]))
                                    item.DtResposta = Convert.ToDateTime(reader["dtresposta"]);

                                item.Usuario = Convert.ToInt32(reader["usuario"]);

                                item.Filial = Convert.ToInt32(reader["filial"]);

                                item.Unidade = Convert.ToInt32(reader["unidade"]);

                                // No COALESCE is applied in this query, so a null situacao leaves
                                // the property at the object's default instead of 2.
                                if (!Convert.IsDBNull(reader["situacao"]))
                                    item.Situacao = Convert.ToInt32(reader["situacao"]);

                                item.AmbienteEmissao = Convert.ToInt32(reader["ambienteemissao"]);

                                item.Contingencia = Convert.ToInt32(reader["contingencia"]);

                                item.CodigoStatusEnvio = Convert.ToInt32(reader["codigostatusenvio"]);

                                item.DescricaoStatusEnvio = Convert.ToString(reader["descricaostatusenvio"]);

                                // Safe from DBNull only because of the WHERE filter on this
                                // column.
                                item.NumeroReciboEntrega = Convert.ToInt64(reader["numeroreciboentrega"]);

                                // Unlike the Select above, codigostatusenvio is converted with
                                // no null check here.
                                if (!Convert.IsDBNull(reader["tempomedioresposta"]))
                                    item.TempoMedioResposta = Convert.ToInt32(reader["tempomedioresposta"]);

                                if (!Convert.IsDBNull(reader["codigostatusresposta"]))
                                    item.CodigoStatusResposta = Convert.ToInt32(reader["codigostatusresposta"]);

                                lst.Add(item);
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

            return lst;
        }

        /// <summary>
        /// Maps a send status code to the situacao stored by Update. Examples: 215 and 999 give 5
        /// through the range check, which runs before the switch; 106 gives 4; 109 gives 1; 110 or
        /// 300 fall through to 3.
        /// </summary>
        private int RetornaSituacao(int statusEnvio)
        {
            if ((statusEnvio >= 200 && statusEnvio <= 299) || statusEnvio == 999)
                return 5; //Rejeitado

            switch (statusEnvio)
            {
                case 103: return 2;
                case 104: return 3;
                case 105: return 2;
                case 106: return 4;
                case 109: return 1;
            }

            return 3;
        }
        #endregion

        #region Métodos de Insert, Delete, Update
        /// <summary>
        /// Insere um novo Documento do Lote
        /// </summary>
        /// <param name="documentoEletronicoLote">Objeto de Documento do Lote da Reciboentrega</param>
        public void Insert(DrateVio.Virtual.Types.DocumentoEletronicoLote documentoEletronicoLote)
        {
            #region ------------------ SQL ------------------
            // Only the identifying columns, user, branch, unit, situacao, contingency and
            // environment are written; send and response fields stay null until the Update methods
            // fill them.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("INSERT INTO documentoeletronicolote ");
            strSQL.Append("(grupo, empresa, uf, tipodocumento, numerolote, usuario, filial, unidade, situacao, contingencia, ambienteemissao, dtinc) ");
            strSQL.Append("VALUES ");
            // dtinc comes from the database's localtimestamp(0), the server's local time to whole
            // seconds, not from the object.
            strSQL.Append("(@Grupo, @Empresa, @UF, @TipoDocumento, @NumeroLote, @Usuario, @Filial, @Unidade, @Situacao, @Contingencia, @AmbienteEmissao, localtimestamp(0)) ");
            #endregion

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(strSQL.ToString(), connection))
                {
                    cmd.Parameters.Add("@Grupo", PgSqlType.Int4).Value = documentoEletronicoLote.Grupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Int4).Value = documentoEletronicoLote.Empresa;
                    // The UF written is Types.Unidade_Parametro.UFEmissor, not the object's UF
                    // property, so reading the row back with Select needs that UF.
                    cmd.Parameters.Add("@UF", PgSqlType.VarChar).Value = Types.Unidade_Parametro.UFEmissor;
                    cmd.Parameters.Add("@TipoDocumento", PgSqlType.Int4).Value = documentoEletronicoLote.TipoDocumento;
                    cmd.Parameters.Add("@NumeroLote", PgSqlType.Int8).Value = documentoEletronicoLote.NumeroLote;
                    cmd.Parameters.Add("@Usuario", PgSqlType.Int4).Value = documentoEletronicoLote.Usuario;
                    cmd.Parameters.Add("@Filial", PgSqlType.Int4).Value = documentoEletronicoLote.Filial;
                    cmd.Parameters.Add("@Unidade", PgSqlType.Int4).Value = documentoEletronicoLote.Unidade;
                    cmd.Parameters.Add("@Situacao", PgSqlType.Int4).Value = documentoEletronicoLote.Situacao;
                    cmd.Parameters.Add("@Contingencia", PgSqlType.Int4).Value = documentoEletronicoLote.Contingencia;
                    cmd.Parameters.Add("@AmbienteEmissao", PgSqlType.Int4).Value = documentoEletronicoLote.AmbienteEmissao;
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
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }
        /// <summary>
        /// Atualiza o Documento do Lote
        /// </summary>
        /// <param name="documentoEletronicoLote">Objeto de Documento do Lote da Reciboentrega</param>
        public void Update(DrateVio.Virtual.Types.DocumentoEletronicoLote documentoEletronicoLote)
        {
            #region ------------------ SQL ------------------
            // Rewrites the send result of one batch matched by group, company, UF, document type
            // and batch number. situacao is derived from CodigoStatusEnvio via RetornaSituacao,
            // for example 106 stores 4.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("UPDATE documentoeletronicolote ");
            strSQL.AppendFormat("SET situacao = {0} ", RetornaSituacao(documentoEletronicoLote.CodigoStatusEnvio));
            strSQL.AppendFormat(" ,codigostatusenvio = {0} ", documentoEletronicoLote.CodigoStatusEnvio);
            strSQL.Append(" ,descricaostatusenvio = @DescricaoStatusEnvio ");
            // DtEnvio is embedded as quoted text with HH giving 24-hour hours and fractional
            // seconds dropped, e.g. 5:07:09.750 PM becomes 17:07:09.
            strSQL.AppendFormat(" ,dtenvio = '{0}' ", documentoEletronicoLote.DtEnvio.ToString("yyyy-MM-dd HH:mm:ss"));
            strSQL.AppendFormat(" ,numeroreciboentrega = {0} ", documentoEletronicoLote.NumeroReciboEntrega);
            // TempoMedioResposta is always written, so an unset value overwrites the column with
            // the type's default.
            strSQL.AppendFormat(" ,tempomedioresposta = {0} ", documentoEletronicoLote.TempoMedioResposta);

            // A response code of 0 or below leaves codigostatusresposta as it is in the database.
            if (documentoEletronicoLote.CodigoStatusResposta > 0)
                strSQL.AppendFormat(" ,codigostatusresposta = {0} ", documentoEletronicoLote.CodigoStatusResposta);

            strSQL.AppendFormat("WHERE grupo = {0} ", documentoEletronicoLote.Grupo);
            strSQL.AppendFormat("AND empresa = {0} ", documentoEletronicoLote.Empresa);
            strSQL.Append("AND uf = @UF ");
            strSQL.AppendFormat("AND tipodocumento = {0} ", documentoEletronicoLote.TipoDocumento);
            strSQL.AppendFormat("AND numerolote = {0} ", documentoEletronicoLote.NumeroLote);
            #endregion

            PgSqlCommand cmd = null;
            try
            {
                cmd = new PgSqlCommand(strSQL.ToString(), connection);
                cmd.CommandTimeout = 0;
                cmd.Parameters.Add("@DescricaoStatusEnvio", PgSqlType.VarChar).Value = documentoEletronicoLote.DescricaoStatusEnvio;
                // This WHERE uses the object's UF, while Insert stored UFEmissor; the update only
                // hits the row when the two agree.
                cmd.Parameters.Add("@UF", PgSqlType.VarChar).Value = documentoEletronicoLote.UF;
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
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
        }

        /// <summary>
        /// Records the response for every row with this receipt number, group, company and document
        /// type; UF and batch number are not part of the match. situacao is chosen in SQL from an
        /// array built from the status code and indexed by the tipo column of the matching
        /// documentoeletronicoretorno row.
        /// </summary>
        public void Update(int pGrupo, int pEmpresa, int pTipoDocumento, long pNumeroReciboEntrega, int pCodigoStatusResposta, string pDescricaoStatusResposta, DateTime pDataHoraRecebimento)
        {
            // Fallback first element of the situacao array.
            var situacaoSQL = "3";

            // Only codes below 200 consult statusHash, and a code under 200 that is not one of its
            // keys keeps the fallback "3". Codes of 200 and above
            // keep the fallback "3" no matter what the hash holds for them.
            if (pCodigoStatusResposta < 200 && statusHash.ContainsKey(pCodigoStatusResposta))
                situacaoSQL = statusHash[pCodigoStatusResposta].ToString();

            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("UPDATE documentoeletronicolote ");
            strSQL.AppendFormat("SET codigostatusresposta = {0}, ", pCodigoStatusResposta);
            strSQL.Append("descricaostatusresposta = @DescricaoStatusResposta, ");
            // Same text format as dtenvio in the other Update: 24-hour time with fractional
            // seconds dropped.
            strSQL.AppendFormat("dtresposta = '{0}', ", pDataHoraRecebimento.ToString("yyyy-MM-dd HH:mm:ss"));
            // Example: code 106 gives situacaoSQL "4", so the array is {4,5,3}; tipo 1 stores 4,
            // tipo 2 stores 5, tipo 3 stores 3. With no retorno row, or a tipo outside 1 to 3,
            // PostgreSQL yields NULL and situacao becomes null, which Select later reads as 2.
            strSQL.Append("situacao = (SELECT ('{" + situacaoSQL + ",5,3}'::int[])[tipo] from documentoeletronicoretorno ");
            strSQL.AppendFormat("WHERE tipodocumento = {0} AND codigo = {1}) ", pTipoDocumento, pCodigoStatusResposta);
            strSQL.AppendFormat("WHERE grupo = {0} ", pGrupo);
            strSQL.AppendFormat("AND empresa = {0} ", pEmpresa);
            strSQL.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);
            strSQL.AppendFormat("AND numeroreciboentrega = {0} ", pNumeroReciboEntrega);

            PgSqlCommand cmd = null;
            try
            {
                cmd = new PgSqlCommand(strSQL.ToString(), connection);

                cmd.CommandTimeout = 0;
                cmd.Parameters.Add("@DescricaoStatusResposta", PgSqlType.VarChar).Value = pDescricaoStatusResposta;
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
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
        }

        /// <summary>
        /// Sets situacao to 3 on every batch linked to the access key through
        /// documentoeletronicolote_documento, joined on all five key columns. When the key is
        /// linked to no batch nothing changes and no error is raised.
        /// </summary>
        public void UpdateSituacaoLote(string chaveAcesso)
        {
            #region ------------------ SQL ------------------
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("UPDATE documentoeletronicolote ");
            strSQL.Append("SET situacao = 3 ");
            strSQL.Append("FROM documentoeletronicolote_documento ");
            strSQL.Append("WHERE documentoeletronicolote.grupo = documentoeletronicolote_documento.grupo ");
            strSQL.Append("AND documentoeletronicolote.empresa = documentoeletronicolote_documento.empresa ");
            strSQL.Append("AND documentoeletronicolote.uf = documentoeletronicolote_documento.uf ");
            strSQL.Append("AND documentoeletronicolote.tipodocumento = documentoeletronicolote_documento.tipodocumento ");
            strSQL.Append("AND documentoeletronicolote.numerolote = documentoeletronicolote_documento.numerolote ");
            strSQL.Append("AND documentoeletronicolote_documento.chaveacesso = @ChaveAcesso ");
            #endregion

            PgSqlCommand cmd = null;
            try
            {
                cmd = new PgSqlCommand(strSQL.ToString(), connection);
                cmd.CommandTimeout = 0;
                cmd.Parameters.Add("@ChaveAcesso", PgSqlType.VarChar).Value = chaveAcesso;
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
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
        }

        /// <summary>
        /// Stores the layout version on the batch that the conhecimento row with this access key
        /// points to, joined through its ufemissorcte, numerolotecte and other key columns; no
        /// match updates nothing.
        /// </summary>
        public void UpdateVersaoLayout(string chaveAcessoDocumentoEletronico, string versaoLayout)
        {
            #region ------------------ SQL ------------------
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("UPDATE documentoeletronicolote ");
            strSQL.Append("SET versaolayout = @VersaoLayout ");
            strSQL.Append("FROM conhecimento ");
            strSQL.Append("WHERE conhecimento.grupo = documentoeletronicolote.grupo ");
            strSQL.Append("AND conhecimento.empresa = documentoeletronicolote.empresa ");
            strSQL.Append("AND conhecimento.ufemissorcte = documentoeletronicolote.uf ");
            strSQL.Append("AND conhecimento.tipodocumento = documentoeletronicolote.tipodocumento ");
            strSQL.Append("AND conhecimento.numerolotecte = documentoeletronicolote.numerolote ");
            strSQL.Append("AND conhecimento.chaveacessocte = @ChaveAcesso");

            #endregion

            PgSqlCommand cmd = null;
            try
            {
                cmd = new PgSqlCommand(strSQL.ToString(), connection);
                cmd.CommandTimeout = 0;
                cmd.Parameters.Add("@VersaoLayout", PgSqlType.VarChar).Value = versaoLayout;
                cmd.Parameters.Add("@ChaveAcesso", PgSqlType.VarChar).Value = chaveAcessoDocumentoEletronico;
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
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
        }

        /// <summary>
        /// Marks one batch as rejected: both status columns get pCodigoStatusEnvio, the send date
        /// becomes the database's current local time to whole seconds, and the response description
        /// is the stored text for that code, a newline and pDescricaoErro. Unlike the other
        /// updates, every value is bound as a parameter.
        /// </summary>
        public void UpdateErroSchema(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, int pCodigoStatusEnvio, string pDescricaoErro)
        {
            #region ------------------ SQL ------------------
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("UPDATE documentoeletronicolote ");
            strSQL.Append("SET codigostatusenvio = @CodigoStatusEnvio, ");
            strSQL.Append("codigostatusresposta = @CodigoStatusResposta, ");
            // When documentoeletronicoretorno has no row for the type and code, the subquery is
            // NULL and PostgreSQL's || with NULL stays NULL, so the description column is set to
            // null.
            strSQL.Append("descricaostatusresposta = (SELECT descricao || '\n' || @DescricaoErro FROM documentoeletronicoretorno WHERE tipodocumento = @TipoDocumentoEletronico AND codigo = @CodigoMensagem), ");
            strSQL.Append("dtenvio = localtimestamp(0), ");
            strSQL.Append("situacao = 5 "); //Rejeitado por Schema XML inválido
            strSQL.Append("WHERE grupo = @Grupo ");
            strSQL.Append("AND empresa = @Empresa ");
            strSQL.Append("AND uf = @UF ");
            strSQL.Append("AND tipodocumento = @TipoDocumento ");
            strSQL.Append("AND numerolote = @NumeroLote ");
            #endregion

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(strSQL.ToString(), connection))
                {
                    cmd.Parameters.Add("@Grupo", PgSqlType.Int4).Value = pGrupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Int4).Value = pEmpresa;
                    cmd.Parameters.Add("@UF", PgSqlType.VarChar).Value = pUF;
                    cmd.Parameters.Add("@TipoDocumento", PgSqlType.Int4).Value = pTipoDocumento;
                    cmd.Parameters.Add("@CodigoStatusEnvio", PgSqlType.Int4).Value = pCodigoStatusEnvio;
                    cmd.Parameters.Add("@CodigoStatusResposta", PgSqlType.Int4).Value = pCodigoStatusEnvio;
                    // Normalize converts the text to Unicode form C, so an "e" followed by a
                    // combining accent is stored as one composed character; a null pDescricaoErro
                    // throws here, inside the try, and is wrapped.
                    cmd.Parameters.Add("@DescricaoErro", PgSqlType.VarChar).Value = pDescricaoErro.Normalize();
                    // The subquery names its own parameters, so the document type and status code
                    // are bound a second time under these names.
                    cmd.Parameters.Add("@TipoDocumentoEletronico", PgSqlType.Int4).Value = pTipoDocumento;
                    cmd.Parameters.Add("@CodigoMensagem", PgSqlType.Int4).Value = pCodigoStatusEnvio;
                    cmd.Parameters.Add("@NumeroLote", PgSqlType.Int8).Value = pNumeroLote;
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
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Stores the receipt number on every batch linked to the access key through
        /// documentoeletronicolote_documento and returns true when at least one row was updated,
        /// false when the key matches none.
        /// </summary>
        public Boolean UpdateReciboEntrega(string chaveAcesso, string reciboEntrega)
        {
            #region ------------------ SQL ------------------
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("UPDATE documentoeletronicolote l SET numeroreciboentrega = @ReciboEntrega ");
            strSQL.Append("FROM documentoeletronicolote_documento d  ");
            strSQL.Append("WHERE l.grupo = d.grupo ");
            strSQL.Append("AND l.empresa = d.empresa ");
            strSQL.Append("AND l.uf = d.uf ");
            strSQL.Append("AND l.tipodocumento = d.tipodocumento ");
            strSQL.Append("AND l.numerolote = d.numerolote ");
            strSQL.Append("AND d.chaveacesso = @ChaveAcesso ");
            #endregion

            PgSqlCommand cmd = null;
            try
            {
                cmd = new PgSqlCommand(strSQL.ToString(), connection);
                cmd.CommandTimeout = 0;
                // Convert.ToInt64 turns a null receipt into 0 and throws FormatException for
                // non-numeric text; both happen inside the try and reach the caller as the wrapped
                // Exception.
                cmd.Parameters.Add("@ReciboEntrega", PgSqlType.Int8).Value = Convert.ToInt64(reciboEntrega);
                cmd.Parameters.Add("@ChaveAcesso", PgSqlType.VarChar).Value = chaveAcesso;
                try
                {
                    CreateConnection();

                    return cmd.ExecuteNonQuery() > 0;
                }
                finally
                {
                    CloseConnection();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}\t{1}", ex.Message, ex.InnerException));
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
        }
        #endregion
    }
}
