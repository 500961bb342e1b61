/*
 * Reads and writes invalidation records for electronic documents in PostgreSQL through a single
 * Devart PgSqlConnection. Select calls the server function fnc_CTe_Inutiliza for a number range
 * and turns each returned row, together with the caller's own identifiers, into a list of
 * Types.DocumentoEletronicoInutilizacao objects. Insert writes one such object as a row of
 * documentoeletronicoinutilizacao. SelectDocumentosPeloLote condenses the documents of one lot
 * into a minimum and maximum number. All three methods share the connection field and the
 * inTransaction flag set by the constructor, which decides whether each call opens and closes the
 * connection itself or leaves that to the owner of a shared connection.
 */
#region using directives

using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

using DrateVio.Virtual.Types;
using Devart.Data.PostgreSql;

#endregion

namespace DrateVio.Virtual.DAL
{
/// <summary>
/// Each instance is bound to one connection for its whole life, so the choice of constructor fixes
/// how every later call manages that connection.
/// </summary>
public class DocumentoEletronicoInutilizacao
{
	#region Fields

    /// <summary>
    /// Either created here from a connection string or borrowed from a caller's running
    /// transaction; in the borrowed case this class never opens or closes it while the flag stays
    /// set.
    /// </summary>
    private PgSqlConnection connection;

	#endregion
	
	#region Connection Management

    /// <summary>
    /// Creates a connection to the database by using the PgSqlConnection object.
    /// </summary>
    /// <remarks>Higher level methods make calls to this and CloseConnection in a try/finally block to make sure that the connection is always closed.</remarks>
    private void CreateConnection()
    {
        // A borrowed connection that is already closed means the outer transaction is gone, so the
        // call fails instead of silently working outside the transaction.
        if (this.inTransaction && this.connection.State == ConnectionState.Closed)
        {
            // Clearing the flag before throwing means any later call on this instance treats the
            // connection as its own and opens it, rather than failing again.
            this.inTransaction = false;
            throw new Exception("Falha na conexão");
        }

        // With a borrowed connection the caller is expected to have opened it, so only a
        // connection this instance created is opened here.
        if (!this.inTransaction)
            this.connection.Open();
    }

    /// <summary>
    /// Closes the connection.
    /// </summary>
    /// <remarks>Higher level methods make calls to CreateConnection and this in a try/finally block to make sure that the connection is always closed.</remarks>
    private void CloseConnection()
    {
        // Leaves a borrowed connection open, so the owning transaction can keep issuing commands
        // and commit or roll back afterwards.
        if (!this.inTransaction)
            this.connection.Close();
    }

    /// <summary>
    /// True only when the instance was built from an existing connection, until CreateConnection
    /// clears it on finding that connection closed.
    /// </summary>
    private bool inTransaction = false;

	#endregion
	
	#region Constructors

    /// <summary>
    /// Main constructor.
    /// </summary>
    /// <param name="connStr">The connection string.</param>
    public DocumentoEletronicoInutilizacao(string connStr)
    {
        // The connection is only constructed here; it is opened per call by CreateConnection.
        this.connection = new PgSqlConnection(connStr);
    }

    /// <summary>
    /// Constructor that takes a connection.
    /// </summary>
    /// <param name="transactionConnection">The connection in use by a transaction.</param>
    public DocumentoEletronicoInutilizacao(PgSqlConnection transactionConnection)
    {
        this.connection = transactionConnection;
        // Marks the connection as owned by the caller, which turns CreateConnection and
        // CloseConnection into no-ops while it is open.
        this.inTransaction = true;
    }
	
		#endregion

    #region Select
    
    /// <summary>
    /// pCodigoUsuario and pJustificativa are not sent to the database; they are only copied into
    /// every returned object.
    /// </summary>
    public List<Types.DocumentoEletronicoInutilizacao> Select(int pGrupo, int pEmpresa, int pFilial,
        int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumeroInicial, int pNumeroFinal, int pCodigoUsuario, string pJustificativa)
    {
        List<Types.DocumentoEletronicoInutilizacao> documentoInutilizacao = new List<Types.DocumentoEletronicoInutilizacao>();

        StringBuilder cmdText = new StringBuilder();
       
         // The AS clause supplies a column definition list, which PostgreSQL requires when a
         // function returns untyped records; its names and types must match what the function
         // returns, or the query fails.
         cmdText.Append("SELECT * FROM fnc_CTe_Inutiliza(@Grupo, @Empresa, @Filial, @Unidade, @DiferenciadorNumero, @Serie, @NumeroInicial, @NumeroFinal) ");
         cmdText.Append("AS (grupo int, empresa int, filial int, unidade int, diferenciadornumero int, serie int, numero int, numerolote bigint, tipodocumento int, ");
        cmdText.Append("uf varchar, ambienteemissaocte varchar, emitirdocumentoeletronico int, chaveacessocte varchar, numeroprotocolocte bigint)");

        try
        {
            using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection))
            {
                command.Parameters.Add("@Grupo", PgSqlType.Integer).Value = pGrupo;
                command.Parameters.Add("@Empresa", PgSqlType.Integer).Value = pEmpresa;
                command.Parameters.Add("@Filial", PgSqlType.Integer).Value = pFilial;
                command.Parameters.Add("@Unidade", PgSqlType.Integer).Value = pUnidade;
                command.Parameters.Add("@DiferenciadorNumero", PgSqlType.Integer).Value = pDiferenciadorNumero;
                command.Parameters.Add("@Serie", PgSqlType.Integer).Value = pSerie;
                command.Parameters.Add("@NumeroInicial", PgSqlType.Integer).Value = pNumeroInicial;
                // Only these eight values reach the function, all as integers.
                command.Parameters.Add("@NumeroFinal", PgSqlType.Integer).Value = pNumeroFinal;

                // A timeout of zero lets the function run without a time limit.
                command.CommandTimeout = 0;

                try
                {
                    // Opening inside the try lets the finally close a self-owned connection even
                    // when ExecuteReader or the row mapping throws.
                    CreateConnection();
                   

                    using (PgSqlDataReader sqlDataReader = command.ExecuteReader())
                    {
                        // An empty result is treated as an error, so callers never receive an
                        // empty list; the exception is rewrapped by the outer catch like any other
                        // failure.
                        if (!sqlDataReader.HasRows)
                        {
                            throw new Exception("Não exite Conhecimento para ser inutilizado");
                        }

                        while (sqlDataReader.Read())
                        {
                            Types.DocumentoEletronicoInutilizacao dadosDocumentoEletronicoInutilizado = new Types.DocumentoEletronicoInutilizacao();

                            // The organisational identifiers come from the arguments, not from the
                            // grupo, empresa, filial, unidade, diferenciadornumero and serie
                            // columns of the row.
                            dadosDocumentoEletronicoInutilizado.Grupo = pGrupo;
                            dadosDocumentoEletronicoInutilizado.Empresa = pEmpresa;
                            dadosDocumentoEletronicoInutilizado.FilialDocumento = pFilial;
                            dadosDocumentoEletronicoInutilizado.UnidadeDocumento = pUnidade;
                            dadosDocumentoEletronicoInutilizado.DiferenciadorNumeroDocumento = pDiferenciadorNumero;
                            dadosDocumentoEletronicoInutilizado.SerieDocumento = pSerie;
                            // The row's single numero column goes into NumeroInicial; NumeroFinal
                            // is not set here, and the emitirdocumentoeletronico column is not
                            // read.
                            dadosDocumentoEletronicoInutilizado.NumeroInicial = System.Convert.ToInt32(sqlDataReader["numero"]);
                            dadosDocumentoEletronicoInutilizado.NumeroLote = System.Convert.ToInt64(sqlDataReader["numerolote"]);
                            dadosDocumentoEletronicoInutilizado.TipoDocumento = System.Convert.ToInt32(sqlDataReader["tipodocumento"]);
                            dadosDocumentoEletronicoInutilizado.UF = System.Convert.ToString(sqlDataReader["uf"]);
                            // The column is declared varchar, so Convert.ToInt32 parses the text;
                            // a non-numeric value throws FormatException.
                            dadosDocumentoEletronicoInutilizado.AmbienteEmissao = System.Convert.ToInt32(sqlDataReader["ambienteemissaocte"]);
                            dadosDocumentoEletronicoInutilizado.ChaveAcesso = System.Convert.ToString(sqlDataReader["chaveacessocte"]);
                            // Convert.ToInt64 throws InvalidCastException when the column is NULL
                            // (DBNull), which surfaces through the outer catch.
                            dadosDocumentoEletronicoInutilizado.NumeroProtocolo = System.Convert.ToInt64(sqlDataReader["numeroprotocolocte"]);
                            dadosDocumentoEletronicoInutilizado.Usuario = pCodigoUsuario;
                            dadosDocumentoEletronicoInutilizado.Justificativa = pJustificativa;

                            documentoInutilizacao.Add(dadosDocumentoEletronicoInutilizado);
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
            // The rethrown exception keeps only text: for example, a message of "timeout" with no
            // inner exception becomes "timeout" followed by a tab. The original exception type and
            // stack trace are not carried over.
            throw new Exception(String.Format("{0}\t{1}",ex.Message, ex.InnerException));
        }

        // Reached only when at least one row was read, since an empty result throws above.
        return documentoInutilizacao;
    }

    #endregion

    #region Insert

    /// <summary>
    /// Writes exactly one row; all values except the sequence come from the properties of the
    /// argument.
    /// </summary>
    public void Insert(DrateVio.Virtual.Types.DocumentoEletronicoInutilizacao documentoInutilizado)
    {
        StringBuilder cmdText = new StringBuilder();

        cmdText.Append("INSERT INTO documentoeletronicoinutilizacao (");
        cmdText.Append("grupo, ");
        cmdText.Append("empresa, ");
        cmdText.Append("uf, ");
        cmdText.Append("tipodocumento, ");
        cmdText.Append("sequencia, ");
        cmdText.Append("dtinc, ");
        cmdText.Append("dtenvio, ");
        cmdText.Append("dtprocessamento, ");
        cmdText.Append("ambienteemissao, ");
        cmdText.Append("usuario, ");
        cmdText.Append("filialdocumento, ");
        cmdText.Append("unidadedocumento, ");
        cmdText.Append("cnpjcpfcodigoemissordocumento, ");
        cmdText.Append("diferenciadornumerodocumento, ");
        cmdText.Append("seriedocumento, ");
        cmdText.Append("numeroinicial, ");
        cmdText.Append("numerofinal, ");
        cmdText.Append("justificativa, ");
        cmdText.Append("codigostatusresposta, ");
        cmdText.Append("descricaostatusresposta, ");
        cmdText.Append("numeroprotocolo, ");
        cmdText.Append("xmlenvio, ");
        cmdText.Append("xmlretornoprocessamento) VALUES ( ");
        cmdText.Append("@Grupo, ");
        cmdText.Append("@Empresa, ");
        cmdText.Append("@UF, ");
        cmdText.Append("@TipoDocumento, ");
        // The sequencia value is generated on the server at insert time, so any sequence value
        // held in the object is not used.
        cmdText.Append("fnc_sequence('documentoeletronicoinutilizacao',NULL,NULL,NULL,NULL,NULL,NULL), ");
        cmdText.Append("@DataInclusao, ");
        cmdText.Append("@DataEnvio, ");
        cmdText.Append("@DataProcessamento, ");
        cmdText.Append("@AmbienteEmissao, ");
        cmdText.Append("@Usuario, ");
        cmdText.Append("@Filial, ");
        cmdText.Append("@Unidade, ");
        cmdText.Append("@CnpjCpfCodigoEmissor, ");
        cmdText.Append("@Diferenciador, ");
        cmdText.Append("@Serie, ");
        cmdText.Append("@NumeroInicial, ");
        cmdText.Append("@NumeroFinal, ");
        cmdText.Append("@Justificativa, ");
        cmdText.Append("@CodigoStatusResposta, ");
        cmdText.Append("@DescricaoStatusResposta, ");
        cmdText.Append("@NumeroProtocolo, ");
        cmdText.Append("@XmlEnvio, ");
        cmdText.Append("@XmlRetornoProcessamento)");

        try
        {
            using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection))
            {
                command.Parameters.Add("@Grupo", PgSqlType.Integer).Value = documentoInutilizado.Grupo;
                command.Parameters.Add("@Empresa", PgSqlType.Integer).Value = documentoInutilizado.Empresa;
                command.Parameters.Add("@UF", PgSqlType.VarChar).Value = documentoInutilizado.UF;
                command.Parameters.Add("@TipoDocumento", PgSqlType.Integer).Value = documentoInutilizado.TipoDocumento;
                // The three dates are sent as the Date type, so only the day part of each DateTime
                // is meant to be stored.
                command.Parameters.Add("@DataInclusao", PgSqlType.Date).Value = documentoInutilizado.DtInc;
                command.Parameters.Add("@DataEnvio", PgSqlType.Date).Value = documentoInutilizado.DtEnvio;
                command.Parameters.Add("@DataProcessamento", PgSqlType.Date).Value = documentoInutilizado.DtProcessamento;
                command.Parameters.Add("@AmbienteEmissao", PgSqlType.Integer).Value = documentoInutilizado.AmbienteEmissao;
                command.Parameters.Add("@Usuario", PgSqlType.Integer).Value = documentoInutilizado.Usuario; 
                command.Parameters.Add("@Filial", PgSqlType.Integer).Value = documentoInutilizado.FilialDocumento;
                command.Parameters.Add("@Unidade", PgSqlType.Integer).Value = documentoInutilizado.UnidadeDocumento;
                command.Parameters.Add("@CnpjCpfCodigoEmissor", PgSqlType.VarChar).Value = documentoInutilizado.CnpjCPFCodigoEmissorDocumento;
                command.Parameters.Add("@Diferenciador", PgSqlType.Integer).Value = documentoInutilizado.DiferenciadorNumeroDocumento;
                command.Parameters.Add("@Serie", PgSqlType.Integer).Value = documentoInutilizado.SerieDocumento;               
                command.Parameters.Add("@NumeroInicial", PgSqlType.Integer).Value = documentoInutilizado.NumeroInicial;
                command.Parameters.Add("@NumeroFinal", PgSqlType.Integer).Value = documentoInutilizado.NumeroFinal;
                command.Parameters.Add("@Justificativa", PgSqlType.VarChar).Value = documentoInutilizado.Justificativa;
                command.Parameters.Add("@CodigoStatusResposta", PgSqlType.Integer).Value = documentoInutilizado.CodigoStatusResposta;
                command.Parameters.Add("@DescricaoStatusResposta", PgSqlType.VarChar).Value = documentoInutilizado.DescricaoStatusResposta;
                // Sent as BigInt, matching the bigint numeroprotocolocte that Select reads back
                // with Convert.ToInt64.
                command.Parameters.Add("@NumeroProtocolo", PgSqlType.BigInt).Value = documentoInutilizado.NumeroProtocolo;
      
                // Both XML payloads are sent as plain VarChar text.
                command.Parameters.Add("@XmlEnvio", PgSqlType.VarChar).Value = documentoInutilizado.XmlEnvio;
                command.Parameters.Add("@XmlRetornoProcessamento", PgSqlType.VarChar).Value = documentoInutilizado.XmlRetornoProcessamento;

                command.CommandTimeout = 0;

                try
                {
                    CreateConnection();
                    // The number of affected rows is ignored; errors such as constraint violations
                    // come back as exceptions and are rewrapped below.
                    command.ExecuteNonQuery();
                }
                finally
                {
                    this.CloseConnection();
                }
            }

        }
        catch (Exception ex)
        {
            throw new Exception(String.Format("{0}\t{1}",ex.Message, ex.InnerException));
        }
    }

    #endregion

    #region SelectDocumentosPeloLote

    /// <summary>
    /// Builds the range of document numbers held by one lot, identified by group, company, UF,
    /// document type and lot number.
    /// </summary>
    public DrateVio.Virtual.Types.DocumentoEletronicoInutilizacao SelectDocumentosPeloLote(int pGrupo, int pEmpresa, 
                                                                    string pUF, int pTipoDocumento, long pNumeroLote)
    {
        StringBuilder cmdText = new StringBuilder();

        cmdText.Append("SELECT ");
        cmdText.Append("  documentoeletronicolote_documento.grupo,  ");
        cmdText.Append("  documentoeletronicolote_documento.empresa,  ");
        cmdText.Append("  documentoeletronicolote_documento.filialdocumento,  ");
        cmdText.Append("  documentoeletronicolote_documento.unidadedocumento,  ");
        cmdText.Append("  documentoeletronicolote_documento.seriedocumento,  ");
        // The cast to date drops the time of day, so documents issued at different times on the
        // same day fall into the same group.
        cmdText.Append("  documentoeletronicolote_documento.dtemissaodocumento::date as dtemissao,  ");
        cmdText.Append("  min(documentoeletronicolote_documento.numerosequenciadocumento) as numeroinicial,  ");
        cmdText.Append("  max(documentoeletronicolote_documento.numerosequenciadocumento) as numerofinal,  ");
        cmdText.Append("  documentoeletronicolote.usuario  ");
        cmdText.Append("FROM documentoeletronicolote ");
        // USING merges the five shared key columns of the two tables, which is why the WHERE
        // clause below can name them without a table prefix.
        cmdText.Append("JOIN documentoeletronicolote_documento USING (grupo, empresa, uf, tipodocumento, numerolote) ");

        // The numeric filters are formatted straight into the SQL text, while the UF string goes
        // through the @UF parameter.
        cmdText.AppendFormat("WHERE grupo = {0} ", pGrupo);
        cmdText.AppendFormat("AND empresa = {0} ", pEmpresa);
        cmdText.Append("AND uf = @UF ");
        cmdText.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);
        cmdText.AppendFormat("AND numerolote = {0} ", pNumeroLote);

        // One row is produced for each distinct combination of branch, unit, series, issue date
        // and user. A lot spanning two series or two issue dates yields several rows, and only the
        // first is read below.
        cmdText.Append("GROUP BY documentoeletronicolote_documento.grupo, ");
        cmdText.Append("documentoeletronicolote_documento.empresa, ");
        cmdText.Append("documentoeletronicolote_documento.filialdocumento, ");
        cmdText.Append("documentoeletronicolote_documento.unidadedocumento, ");
        cmdText.Append("documentoeletronicolote_documento.seriedocumento, ");
        cmdText.Append("documentoeletronicolote_documento.dtemissaodocumento::DATE, ");
        cmdText.Append("documentoeletronicolote.usuario ");
    

        // Created before the query; it is returned only after a row has been mapped into it.
        DrateVio.Virtual.Types.DocumentoEletronicoInutilizacao documentoInutilizar = new Types.DocumentoEletronicoInutilizacao();

        try
        {
            using (PgSqlCommand command = new PgSqlCommand(cmdText.ToString(), connection))
            {
                command.Parameters.Add("@UF", PgSqlType.VarChar).Value = pUF;

                command.CommandTimeout = 0;

                try
                {
                    CreateConnection();
                 
                    using (PgSqlDataReader sqlDataReader = command.ExecuteReader())
                    {
                        // As in Select, a lot with no matching documents is reported as an
                        // exception instead of a null or empty result.
                        if (!sqlDataReader.HasRows)
                        {
                            throw new Exception("Não exite Conhecimento para ser inutilizado");
                        }

                        // Only the first row is read, and without an ORDER BY the order of the
                        // groups is not fixed.
                        sqlDataReader.Read();

                        documentoInutilizar.Grupo = pGrupo;
                        documentoInutilizar.Empresa = pEmpresa;
                        documentoInutilizar.UF = pUF;
                        documentoInutilizar.TipoDocumento = pTipoDocumento;
                        documentoInutilizar.NumeroLote = pNumeroLote;
                        // For example, a lot whose documents in one group carry numbers 10, 11 and
                        // 12 gives NumeroInicial 10 and NumeroFinal 12. Numbers skipped inside
                        // that range still fall within it.
                        documentoInutilizar.NumeroInicial = System.Convert.ToInt32(sqlDataReader["numeroinicial"]);
                        documentoInutilizar.NumeroFinal = System.Convert.ToInt32(sqlDataReader["numerofinal"]);
                        documentoInutilizar.DtEmissaoDocumento = System.Convert.ToDateTime(sqlDataReader["dtemissao"]);
                        documentoInutilizar.SerieDocumento = System.Convert.ToInt32(sqlDataReader["seriedocumento"]);
                        // Unlike Select, the user comes from the lot row rather than from an
                        // argument, and the branch and unit columns of the query are not copied
                        // into the object.
                        documentoInutilizar.Usuario  = System.Convert.ToInt32(sqlDataReader["usuario"]);

                        // Returning from inside the using and try blocks still disposes the reader
                        // and runs the finally, so a self-owned connection is closed before the
                        // caller receives the object.
                        return documentoInutilizar;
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
            // Failures are rewrapped the same way as in Select and Insert, keeping only the
            // message text and the inner exception text separated by a tab.
            throw new Exception(String.Format("{0}\t{1}",ex.Message, ex.InnerException));
        }
    }

    #endregion
}
}
