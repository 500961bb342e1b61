/*
 * Reads rows from PostgreSQL functions into CTeEnvio objects and reserves a lot number for them.
 * SelectGeraLote returns a long lot number. Select takes a lot number and a document type code (6
 * or 97) and passes the call to SelectRodo or SelectAereo; each one runs a set-returning function
 * with a column definition list and copies every row into a new CTeEnvio. All three query methods
 * share one connection and one open/close discipline: CreateConnection right before executing and
 * CloseConnection in a finally block. Both helpers do nothing when the instance was built around a
 * caller's transaction connection. Exceptions raised inside their try blocks come out as plain
 * Exception objects whose message joins the original message and inner exception with a tab.
 */
using System;
using System.Data;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.DAL.BancoDados;
using Devart.Data.PostgreSql;
using System.Text;
using System.Collections.Generic;

namespace DrateVio.Virtual.DAL
{
    /// <summary>
    /// Every query method has the same shape: build the SQL text, bind typed parameters, call
    /// CreateConnection, execute, and call CloseConnection in a finally block. Errors are then
    /// rethrown from an outer catch. The connection and the inTransaction flag are the only state,
    /// and they are shared by all calls on one instance. Because of this, whether a call opens and
    /// closes the connection depends on which constructor built the instance and on any earlier
    /// failed call.
    /// </summary>
    public class conhecimento
    {
        /// <summary>
        /// True only when the constructor received an external connection. While it is true,
        /// CreateConnection and CloseConnection leave the connection's state alone and only check
        /// that it is still open. CreateConnection sets it back to false when it finds that
        /// connection closed, and from then on the instance manages open and close itself.
        /// </summary>
        private bool inTransaction = false;
        /// <summary>
        /// Set by the string constructor (a connection this instance opens and closes) or the
        /// transaction constructor (a connection it only borrows). The parameterless constructor
        /// leaves it null, and no member of this class assigns it afterwards.
        /// </summary>
        private PgSqlConnection connection;

        /// <summary>
        /// Must be called after the command is fully built and before it executes; each query
        /// method pairs it with a CloseConnection in a finally block. With an owned connection it
        /// opens it. With a borrowed one it only checks that the connection has not been closed
        /// underneath the transaction.
        /// </summary>
        private void CreateConnection()
        {
            // Verifica conexão.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                //A conexao dentro da transacao esta fechada
                inTransaction = false;
                // The flag is cleared before throwing, so the CloseConnection in the caller's
                // finally block, and any later call on this instance, treat the connection as
                // owned and call Close or Open on it directly. This exception is raised inside the
                // query methods' try blocks, so the caller sees it rewrapped, for example as
                // "Falha na conexão" followed by a tab.
                throw new Exception("Falha na conexão");
            }

            // For an owned connection this opens it on every query. The matching CloseConnection
            // closes it again, so an instance does not keep a connection open between calls.
            if(!inTransaction) connection.Open();
        }

        /// <summary>
        /// The mirror of CreateConnection. An owned connection is closed after every query. A
        /// borrowed connection is left open so that the transaction's owner can keep issuing
        /// commands on it and commit or roll back.
        /// </summary>
        private void CloseConnection()
        {
            if(!inTransaction) connection.Close();
        }

        /// <summary>
        /// Leaves connection null. Every query method reaches connection.Open or the command
        /// constructor through it, so instances built this way need one of the other constructors'
        /// paths before any query can run.
        /// </summary>
        public conhecimento()
        {
        }

        /// <summary>
        /// The instance owns this connection. It is created closed and is opened and closed around
        /// each query by CreateConnection and CloseConnection.
        /// </summary>
        public conhecimento(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// The caller keeps ownership. The instance never opens or closes this connection while
        /// inTransaction stays true, so the caller must open it before the first query and close it
        /// afterwards.
        /// </summary>
        public conhecimento(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        /// <summary>
        /// Calls a database function with the six identifiers and a fixed limit, and returns the
        /// single scalar it yields as the lot number. The value is read with ExecuteScalar, so only
        /// the first column of the first row matters. The return happens inside the inner try, so
        /// CloseConnection still runs after the value has been read and before it reaches the
        /// caller.
        /// </summary>
        public long SelectGeraLote(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pTipoDocumento, int pCodigoUsuario)
        {
            // Fixed at 2 and sent as @Limite. Callers cannot change it through this method's
            // signature.
            int limite = 2;
            StringBuilder sql = new StringBuilder();

            // Every value reaches the function through named parameters bound below, so the SQL
            // text itself never changes between calls.
            sql.Append("SELECT * FROM fnc_cte_documentoeletronicolote_insert(@Grupo, @Empresa, @Filial, @Unidade, @TipoDocumento, @CodigoUsuario, @Limite)");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.Parameters.Add("@Grupo", PgSqlType.Int).Value = pGrupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Int).Value = pEmpresa;
                    cmd.Parameters.Add("@Filial", PgSqlType.Int).Value = pFilial;
                    cmd.Parameters.Add("@Unidade", PgSqlType.Int).Value = pUnidade;
                    cmd.Parameters.Add("@TipoDocumento", PgSqlType.Int).Value = pTipoDocumento;
                    cmd.Parameters.Add("@CodigoUsuario", PgSqlType.Int).Value = pCodigoUsuario;
                    cmd.Parameters.Add("@Limite", PgSqlType.Int).Value = limite;
                    // Zero removes the command timeout, so the call waits as long as the server
                    // takes instead of failing after the provider's default.
                    cmd.CommandTimeout = 0;

                    // Abre e fecha a conexão
                    try
                    {
                        // Opened only after all parameters are bound, so a failure while building
                        // the command never leaves an owned connection open.
                        CreateConnection();
                        // The cast unboxes the scalar, so the function's first column must arrive
                        // as a 64-bit integer. A null result or an int, numeric or string value
                        // throws here, and the outer catch turns that into a plain Exception.
                        return (long)cmd.ExecuteScalar();
                    }
                    finally
                    {
                        // Runs whether ExecuteScalar succeeded or threw, and it runs before the
                        // outer catch. An owned connection is therefore already closed when the
                        // rewrapped exception leaves the method.
                        CloseConnection();
                    }
                }
            }
            catch (Exception obj)
            {
                // Builds a new plain Exception from the message and the inner exception's text,
                // joined by a tab. The original exception object is not attached, so its type and
                // stack trace are lost. For example, a failure whose message is "X" and which has
                // no inner exception becomes "X" followed by a lone tab, because a null argument
                // formats as an empty string.
                throw new Exception(string.Format("{0}\t{1}", obj.Message, obj.InnerException));
            }
        }

        /// <summary>
        /// Chooses the query by document type code alone. All other arguments are passed through
        /// unchanged, and the code also ends up as the TipoDocumento parameter of the chosen
        /// function.
        /// </summary>
        public List<CTeEnvio> Select(int pGrupo, int pEmpresa, string pUF, int pTipodocumento, long pNumeroLote, bool exportaXML)
        {
            switch (pTipodocumento)
            {
                // Type 6 goes to the road query, which passes exportaXML to the database function
                // as a boolean parameter.
                case 6: // Conhecimento
                    return SelectRodo(pGrupo, pEmpresa, pUF, pTipodocumento, pNumeroLote, exportaXML);
                // Type 97 goes to the air query, which uses exportaXML only to pick between two
                // function names.
                case 97: // Conhecimento Aereo
                    return SelectAereo(pGrupo, pEmpresa, pUF, pTipodocumento, pNumeroLote, exportaXML);
                default:
                    // Thrown outside any try block, so unlike the query errors it reaches the
                    // caller without the tab-joined rewrap. For example, code 57 gives the
                    // message: Documento "57" não encontrado.
                    throw new Exception(string.Format("Documento \"{0}\" não encontrado", pTipodocumento));
            }
        }

        #region Aereo

        /// <summary>
        /// Builds a SELECT over one of two functions with an explicit column definition list. It
        /// binds five parameters, streams the rows and maps each one onto a new CTeEnvio with
        /// TipoDocumento fixed at 97. An empty result is an error rather than an empty list. Any
        /// conversion failure partway through the rows abandons the partial list and surfaces as a
        /// rewrapped exception.
        /// </summary>
        private List<CTeEnvio> SelectAereo(int pGrupo, int pEmpresa, string pUF, int pTipodocumento, long pNumeroLote, bool exportaXML)
        {
            List<CTeEnvio> retorno = new List<CTeEnvio>();

            StringBuilder sql = new StringBuilder();

            // exportaXML is not sent to the database here. It only selects which function name
            // goes into the SQL text, and both functions receive the same five parameters and
            // share the column list below.
            if (!exportaXML)
                sql.Append("SELECT * FROM fnc_CTe_Select_AereoProprio(@Grupo, @Empresa, @UF, @TipoDocumento, @NumeroLote) AS( ");
            else
            sql.Append("SELECT * FROM fnc_CTe_Select_AereoProprio_Exporta_XML(@Grupo, @Empresa, @UF, @TipoDocumento, @NumeroLote) AS( ");

            // PostgreSQL needs this AS(...) list to know the row shape of a function returning
            // records. The list has to match the function's actual output columns in number, order
            // and type, whether or not the reader below uses a column. The reader looks values up
            // by these names, so renaming an entry here means renaming its lookup too.
            sql.Append("grupo int, ");
            sql.Append("empresa int, ");
            sql.Append("filial int, ");
            sql.Append("unidade int, ");
            sql.Append("diferenciadornumero int, ");
            sql.Append("serieconhecimento int, ");
            sql.Append("numerolote bigint, ");
            sql.Append("chaveacesso varchar, ");
            sql.Append("codigoibgeestado varchar, ");
            sql.Append("numero int, ");
            sql.Append("naturezaoperacao int, ");
            sql.Append("naturezaoperacaodescricao varchar, ");
            sql.Append("pagadorfrete varchar, ");
            sql.Append("modelo varchar, ");
            sql.Append("serie varchar, ");
            sql.Append("dtemissao varchar, ");
            sql.Append("orientacaoformulariodocumentoeletronico varchar, ");
            sql.Append("formaemissao varchar, ");
            sql.Append("digitochaveacesso varchar, ");
            sql.Append("ambienteemissaocte varchar, ");
            sql.Append("tpcte varchar, ");
            sql.Append("procemi varchar, ");
            sql.Append("versaosistema varchar, ");
            sql.Append("codigoibgecidadeemissor int, ");
            sql.Append("cidadeemissor varchar, ");
            sql.Append("estadoemissor varchar, ");
            sql.Append("tipofretemodal varchar, ");
            sql.Append("tiposervico varchar, ");
            sql.Append("codigoibgecidadeinicio int, ");
            sql.Append("cidadeinicio varchar, ");
            sql.Append("estadoinicio varchar, ");
            sql.Append("codigoibgecidadefim int, ");
            sql.Append("cidadefim varchar, ");
            sql.Append("estadofim varchar, ");
            sql.Append("clienteretiradestino varchar, ");
            sql.Append("tomadorfrete int, ");
            sql.Append("tomadorservico int, ");
            sql.Append("cnpjcpfconsignatario varchar, ");
            sql.Append("inscricaoestadualconsignatario varchar, ");
            sql.Append("razaosocialconsignatario varchar, ");
            sql.Append("foneconsignatario varchar, ");
            sql.Append("enderecoconsignatario varchar, ");
            sql.Append("numeroenderecoconsignatario varchar, ");
            sql.Append("complementoconsignatario varchar, ");
            sql.Append("bairroconsignatario varchar, ");
            sql.Append("codigoibgeconsignatario int, ");
            sql.Append("cidadeconsignatario varchar, ");
            sql.Append("cepconsignatario int, ");
            sql.Append("ufconsignatario varchar, ");
            sql.Append("paisconsignatario varchar, ");
            sql.Append("cnpj varchar, ");
            sql.Append("inscricaoestadual varchar, ");
            sql.Append("nomeempresa varchar, ");
            sql.Append("endereco varchar, ");
            sql.Append("endereconumero int, ");
            sql.Append("complemento varchar, ");
            sql.Append("bairro varchar, ");
            sql.Append("codigoibgecidade int, ");
            sql.Append("cidade varchar, ");
            sql.Append("cep int, ");
            sql.Append("uf varchar, ");
            sql.Append("nomepais varchar, ");
            sql.Append("fone varchar, ");
            sql.Append("cnpjcpfcodigoremetente varchar, ");
            sql.Append("inscricaoestadualremetente varchar, ");
            sql.Append("razaosocialremetente varchar, ");
            sql.Append("foneremetente varchar, ");
            sql.Append("enderecoremetente varchar, ");
            sql.Append("numeroenderecoremetente varchar, ");
            sql.Append("bairroremetente varchar, ");
            sql.Append("complementoremetente varchar, ");
            sql.Append("codigoibgeremetente int, ");
            sql.Append("cidaderemetente varchar, ");
            sql.Append("cepremetente int, ");
            sql.Append("ufremetente varchar, ");
            sql.Append("paisremetente varchar, ");
            sql.Append("cnpjcpfexpedidor varchar, ");
            sql.Append("inscricaoestadualexpedidor varchar, ");
            sql.Append("razaosocialexpedidor varchar, ");
            sql.Append("foneexpedidor varchar, ");
            sql.Append("enderecoexpedidor varchar, ");
            sql.Append("numeroenderecoexpedidor varchar, ");
            sql.Append("bairroexpedidor varchar, ");
            sql.Append("complementoexpedidor varchar, ");
            sql.Append("codigoibgeexpedidor int, ");
            sql.Append("cidadeexpedidor varchar, ");
            sql.Append("cepexpedidor int, ");
            sql.Append("ufexpedidor varchar, ");
            sql.Append("paisexpedidor varchar, ");
            sql.Append("cnpjcpfrecebedor varchar, ");
            sql.Append("inscricaoestadualrecebedor varchar, ");
            sql.Append("razaosocialrecebedor varchar, ");
            sql.Append("fonerecebedor varchar, ");
            sql.Append("enderecorecebedor varchar, ");
            sql.Append("numeroenderecorecebedor varchar, ");
            sql.Append("bairrorecebedor varchar, ");
            sql.Append("complementorecebedor varchar, ");
            sql.Append("codigoibgerecebedor int, ");
            sql.Append("cidaderecebedor varchar, ");
            sql.Append("ceprecebedor int, ");
            sql.Append("ufrecebedor varchar, ");
            sql.Append("paisrecebedor varchar, ");
            sql.Append("cnpjcpfcodigodestinatario varchar, ");
            sql.Append("inscricaoestadualdestinatario varchar, ");
            sql.Append("razaosocialdestinatario varchar, ");
            sql.Append("fonedestinatario varchar, ");
            sql.Append("inscricaosuframa varchar, ");
            sql.Append("enderecodestinatario varchar, ");
            sql.Append("numeroenderecodestinatario varchar, ");
            sql.Append("bairrodestinatario varchar, ");
            sql.Append("codigoibgedestinatario int, ");
            sql.Append("cidadedestinatario varchar, ");
            sql.Append("cepdestinatario int, ");
            sql.Append("ufdestinatario varchar, ");
            sql.Append("paisdestinatario varchar, ");
            // The numeric(p,s) columns come back as decimal values and are read with
            // Convert.ToDecimal. numeric(15,2) holds at most 13 integer digits and 2 decimals,
            // while the numeric(6,2) and numeric(5,2) percentage columns top out at 9999.99 and
            // 999.99.
            sql.Append("valortotalprestacao numeric(15,2), ");
            sql.Append("valorareceber numeric(15,2), ");
            sql.Append("tipoicms int, ");
            sql.Append("icmsdiferido int, ");
            sql.Append("observacaoicms varchar, ");
            sql.Append("percaliquotaicms numeric(6,2), ");
            sql.Append("percaliquotaicmssubstituicaotributaria numeric(6,2), ");
            sql.Append("percbasecalculoicms numeric(5,2), ");
            sql.Append("valorbasecalculoicms numeric(15,2), ");
            sql.Append("valorbasecalculoicmssubstituicaotributaria numeric(15,2), ");
            sql.Append("valoricms numeric(15,2), ");
            sql.Append("valoricmsisento numeric(15,2), ");
            sql.Append("valoricmsoutros numeric(15,2), ");
            sql.Append("vcred numeric(15,2), ");
            sql.Append("valoricmssubstituicaotributaria numeric(15,2), ");
            sql.Append("valortotalmercadoria numeric(15,2), ");
            sql.Append("naturezamercadoria varchar, ");
            sql.Append("unidademedida varchar, ");
            sql.Append("especiemercadoria varchar, ");
            sql.Append("quantidade numeric(12,2), ");
            sql.Append("dtprevisaoentrega varchar, ");
            sql.Append("lojaagenteemissor varchar, ");
            sql.Append("codigoiata varchar, ");
            sql.Append("complementar int, ");
            sql.Append("complementarimposto int, ");
            // These five origin columns are the only ones in the air list whose reads below are
            // guarded against SQL NULL.
            sql.Append("filialconhecimentoaereoproprioorigem int, ");
            sql.Append("unidadeconhecimentoaereoproprioorigem int, ");
            sql.Append("diferenciadornumeroconhecimentoaereoproprioorigem int, ");
            sql.Append("serieconhecimentoaereoproprioorigem int, ");
            sql.Append("numeroconhecimentoaereoproprioorigem int) ");
            

            try
            {
                // The using block disposes the command even when an exception passes through it.
                // The reader inside is disposed before the finally block closes the connection.
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection))
                {
                    cmd.Parameters.Add("@Grupo", PgSqlType.Int).Value = pGrupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Int).Value = pEmpresa;
                    // The state code is sent as a varchar parameter. A null pUF is assigned as is,
                    // and this method does not check it.
                    cmd.Parameters.Add("@UF", PgSqlType.NVarChar).Value = pUF;
                    cmd.Parameters.Add("@TipoDocumento", PgSqlType.Int).Value = pTipodocumento;
                    cmd.Parameters.Add("@NumeroLote", PgSqlType.BigInt).Value = pNumeroLote;
                    cmd.CommandTimeout = 0;

                    // Abre e fecha a conexão
                    try
                    {
                        // Opened only after the five parameters are bound, and closed in the
                        // finally block below whatever the reader does.
                        CreateConnection();
                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            // HasRows is checked before the first Read, so a lot with no rows for
                            // this filter throws instead of returning an empty list. The outer
                            // catch rewraps it, so the caller sees "Não existem Conhecimentos para
                            // emissão" followed by a tab.
                            if (!reader.HasRows)
                            {
                                // Se retornar vazio
                                throw new Exception("Não existem Conhecimentos para emissão");
                            }
                            else
                            {
                                // One CTeEnvio per row, added in the order the function returns
                                // the rows. Nothing here sorts or removes duplicates.
                                while (reader.Read())
                                {
                                    CTeEnvio item = new CTeEnvio();

                                    // Convert.ToInt32 throws InvalidCastException on DBNull. Every
                                    // unguarded integer or decimal read in this loop therefore
                                    // needs the function to return a non-null value, or the whole
                                    // lot fails.
                                    item.Grupo = Convert.ToInt32(reader["grupo"]);
                                    item.Empresa = Convert.ToInt32(reader["empresa"]);
                                    item.Filial = Convert.ToInt32(reader["filial"]);
                                    item.Unidade = Convert.ToInt32(reader["unidade"]);
                                    item.DiferenciadorNumero = Convert.ToInt32(reader["diferenciadornumero"]);
                                    item.SerieConhecimento = Convert.ToInt32(reader["serieconhecimento"]);
                                    item.NumeroLote = Convert.ToInt64(reader["numerolote"]);
                                    // Convert.ToString turns DBNull into an empty string, so a
                                    // null text column never fails here; it arrives in the
                                    // CTeEnvio as "".
                                    item.ChaveAcesso = Convert.ToString(reader["chaveacesso"]);
                                    // Set from the constant rather than from a column, matching
                                    // the value Select used to route here.
                                    item.TipoDocumento = 97;
                                    item.CodigoIBGEEstado = Convert.ToString(reader["codigoibgeestado"]);
                                    item.NaturezaOperacao = Convert.ToInt32(reader["naturezaoperacao"]);
                                    item.NaturezaOperacaoDescricao = Convert.ToString(reader["naturezaoperacaodescricao"]);
                                    item.PagadorFrete = Convert.ToString(reader["pagadorfrete"]);
                                    item.Modelo = Convert.ToString(reader["modelo"]);
                                    // serie is declared varchar but stored as an int, so
                                    // Convert.ToInt32 parses the text. "001" becomes 1, and an
                                    // empty or non-numeric value throws FormatException, which
                                    // aborts the whole lot.
                                    item.Serie = Convert.ToInt32(reader["serie"]);
                                    item.Numero = Convert.ToInt32(reader["numero"]);
                                    item.DtEmissao = Convert.ToString(reader["dtemissao"]);
                                    item.OrientacaoFormularioDocumentoEletronico = Convert.ToString(reader["orientacaoformulariodocumentoeletronico"]);
                                    item.FormaEmissao = Convert.ToString(reader["formaemissao"]);
                                    item.DigitoChaveAcesso = Convert.ToString(reader["digitochaveacesso"]);
                                    item.AmbienteEmissaoCTe = Convert.ToString(reader["ambienteemissaocte"]);
                                    item.TpCTe = Convert.ToString(reader["tpcte"]);
                                    item.ProcEmi = Convert.ToString(reader["procemi"]);
                                    item.VersaoSistema = Convert.ToString(reader["VersaoSistema"]);
                                    item.CodigoIBGECidadeEmissor = Convert.ToInt32(reader["codigoibgecidadeemissor"]);
                                    item.CidadeEmissor = Convert.ToString(reader["cidadeemissor"]);
                                    item.EstadoEmissor = Convert.ToString(reader["estadoemissor"]);
                                    item.TipoFreteModal = Convert.ToString(reader["tipofretemodal"]);
                                    item.TipoServico = Convert.ToString(reader["tiposervico"]);
                                    item.CodigoIBGECidadeInicio = Convert.ToInt32(reader["codigoibgecidadeinicio"]);
                                    item.CidadeInicio = Convert.ToString(reader["cidadeinicio"]);
                                    item.EstadoInicio = Convert.ToString(reader["estadoinicio"]);
                                    item.CodigoIBGECidadeFim = Convert.ToInt32(reader["codigoibgecidadefim"]);
                                    item.CidadeFim = Convert.ToString(reader["cidadefim"]);
                                    item.EstadoFim = Convert.ToString(reader["estadofim"]);
                                    item.ClienteRetiraDestino = Convert.ToString(reader["clienteretiradestino"]);
                                    item.TomadorFrete = Convert.ToInt32(reader["tomadorfrete"]);
                                    item.TomadorServico = Convert.ToInt32(reader["tomadorservico"]);
                                    item.CNPJ = Convert.ToString(reader["cnpj"]);
                                    item.IE = Convert.ToString(reader["inscricaoestadual"]);
                                    item.NomeEmpresa = Convert.ToString(reader["nomeempresa"]);
                                    item.Endereco = Convert.ToString(reader["endereco"]);
                                    // endereconumero is an int column here, while every party's
                                    // street number (remetente, expedidor, recebedor,
                                    // destinatario, consignatario) is read as text.
                                    item.EnderecoNumero = Convert.ToInt32(reader["endereconumero"]);
                                    item.Complemento = Convert.ToString(reader["complemento"]);
                                    item.Bairro = Convert.ToString(reader["bairro"]);
                                    item.CodigoIBGECidade = Convert.ToInt32(reader["codigoibgecidade"]);
                                    item.Cidade = Convert.ToString(reader["cidade"]);
                                    // cep is declared int, so it is read as a number. The
                                    // consignatario postal code further down is converted to a
                                    // string instead.
                                    item.CEP = Convert.ToInt32(reader["cep"]);
                                    item.UF = Convert.ToString(reader["uf"]);
                                    item.NomePais = Convert.ToString(reader["nomepais"]);
                                    item.Fone = Convert.ToString(reader["fone"]);
                                    item.CnpjcpfRemetente = Convert.ToString(reader["cnpjcpfcodigoremetente"]);
                                    item.InscricaoEstadualRemetente = Convert.ToString(reader["inscricaoestadualremetente"]);
                                    item.RazaoSocialRemetente = Convert.ToString(reader["razaosocialremetente"]);
                                    item.FoneRemetente = Convert.ToString(reader["foneremetente"]);
                                    item.EnderecoRemetente = Convert.ToString(reader["enderecoremetente"]);
                                    item.NumeroEnderecoRemetente = Convert.ToString(reader["numeroenderecoremetente"]);
                                    item.BairroRemetente = Convert.ToString(reader["bairroremetente"]);
                                    item.ComplementoRemetente = Convert.ToString(reader["complementoremetente"]);
                                    item.CodigoIBGERemetente = Convert.ToInt32(reader["codigoibgeremetente"]);
                                    item.CidadeRemetente = Convert.ToString(reader["cidaderemetente"]);
                                    item.CepRemetente = Convert.ToInt32(reader["cepremetente"]);
                                    item.UfRemetente = Convert.ToString(reader["ufremetente"]);
                                    item.PaisRemetente = Convert.ToString(reader["paisremetente"]);
                                    item.CnpjcpfExpedidor = Convert.ToString(reader["cnpjcpfexpedidor"]);
                                    item.InscricaoEstadualExpedidor = Convert.ToString(reader["inscricaoestadualexpedidor"]);
                                    item.RazaoSocialExpedidor = Convert.ToString(reader["razaosocialexpedidor"]);
                                    item.FoneRecebedor = Convert.ToString(reader["foneexpedidor"]);
                                    item.EnderecoExpedidor = Convert.ToString(reader["enderecoexpedidor"]);
                                    item.NumeroEnderecoExpedidor = Convert.ToString(reader["numeroenderecoexpedidor"]);
                                    item.BairroExpedidor = Convert.ToString(reader["bairroexpedidor"]);
                                    item.ComplementoExpedidor = Convert.ToString(reader["complementoexpedidor"]);
                                    item.CodigoIBGEExpedidor = Convert.ToInt32(reader["codigoibgeexpedidor"]);
                                    item.CidadeExpedidor = Convert.ToString(reader["cidadeexpedidor"]);
                                    item.CepExpedidor = Convert.ToInt32(reader["cepexpedidor"]);
                                    item.UfExpedidor = Convert.ToString(reader["ufexpedidor"]);
                                    item.PaisExpedidor = Convert.ToString(reader["paisexpedidor"]);
                                    item.CnpjcpfRecebedor = Convert.ToString(reader["cnpjcpfrecebedor"]);
                                    item.InscricaoEstadualRecebedor = Convert.ToString(reader["inscricaoestadualrecebedor"]);
                                    item.RazaoSocialRecebedor = Convert.ToString(reader["razaosocialrecebedor"]);
                                    item.FoneRecebedor = Convert.ToString(reader["fonerecebedor"]);
                                    item.EnderecoRecebedor = Convert.ToString(reader["enderecorecebedor"]);
                                    item.NumeroEnderecoRecebedor = Convert.ToString(reader["numeroenderecorecebedor"]);
                                    item.BairroRecebedor = Convert.ToString(reader["bairrorecebedor"]);
                                    item.ComplementoRecebedor = Convert.ToString(reader["complementorecebedor"]);
                                    item.CodigoIBGERecebedor = Convert.ToInt32(reader["codigoibgerecebedor"]);
                                    item.CidadeRecebedor = Convert.ToString(reader["cidaderecebedor"]);
                                    item.UfRecebedor = Convert.ToString(reader["ufrecebedor"]);
                                    item.CepRecebedor = Convert.ToInt32(reader["ceprecebedor"]);
                                    item.PaisRecebedor = Convert.ToString(reader["paisrecebedor"]);
                                    item.CnpjcpfDestinatario = Convert.ToString(reader["cnpjcpfcodigodestinatario"]);
                                    item.InscricaoEstadualDestinatario = Convert.ToString(reader["inscricaoestadualdestinatario"]);
                                    item.RazaoSocialDestinatario = Convert.ToString(reader["razaosocialdestinatario"]);
                                    item.FoneDestinatario = Convert.ToString(reader["fonedestinatario"]);
                                    item.InscricaoSUFRAMA = Convert.ToString(reader["inscricaosuframa"]);
                                    item.EnderecoDestinatario = Convert.ToString(reader["enderecodestinatario"]);
                                    item.NumeroEnderecoDestinatario = Convert.ToString(reader["numeroenderecodestinatario"]);
                                    item.BairroDestinatario = Convert.ToString(reader["bairrodestinatario"]);
                                    item.CodigoIBGEDestinatario = Convert.ToInt32(reader["codigoibgedestinatario"]);
                                    item.CidadeDestinatario = Convert.ToString(reader["cidadedestinatario"]);
                                    item.CepDestinatario = Convert.ToInt32(reader["cepdestinatario"]);
                                    item.UfDestinatario = Convert.ToString(reader["ufdestinatario"]);
                                    item.PaisDestinatario = Convert.ToString(reader["paisdestinatario"]);
                                    // The reader resolves columns by name, so this consignatario
                                    // block can sit after destinatario even though its columns
                                    // come much earlier in the AS list.
                                    item.CNPJCPFConsignatario = Convert.ToString(reader["CNPJcpfConsignatario"]);
                                    item.IEConsignatario = Convert.ToString(reader["inscricaoestadualconsignatario"]);
                                    item.RazaoSocialConsignatario = Convert.ToString(reader["razaosocialconsignatario"]);
                                    item.FoneConsignatario = Convert.ToString(reader["foneconsignatario"]);
                                    item.EnderecoConsignatario = Convert.ToString(reader["enderecoconsignatario"]);
                                    item.NumeroEnderecoConsignatario = Convert.ToString(reader["numeroenderecoconsignatario"]);
                                    item.ComplementoConsignatario = Convert.ToString(reader["complementoconsignatario"]);
                                    item.BairroConsignatario = Convert.ToString(reader["bairroconsignatario"]);
                                    item.CodigoIBGEConsignatario = Convert.ToInt32(reader["codigoibgeconsignatario"]);
                                    item.CidadeConsignatario = Convert.ToString(reader["cidadeconsignatario"]);
                                    // cepconsignatario is declared int and Convert.ToString gives
                                    // its plain decimal digits without padding; for example,
                                    // 1310100 becomes "1310100".
                                    item.CEPConsignatario = Convert.ToString(reader["cepconsignatario"]);
                                    item.UFConsignatario = Convert.ToString(reader["ufconsignatario"]);
                                    item.PaisConsignatario = Convert.ToString(reader["paisconsignatario"]);
                                    // Both totals are required. A null in either one stops the
                                    // conversion with InvalidCastException.
                                    item.ValorTotalPrestacao = Convert.ToDecimal(reader["valortotalprestacao"]);
                                    item.ValorAReceber = Convert.ToDecimal(reader["valorareceber"]);
                                    item.TipoICMS = Convert.ToInt32(reader["tipoicms"]);
                                    item.PercBaseCalculoICMS = Convert.ToDecimal(reader["percbasecalculoicms"]);
                                    item.ValorBaseCalculoICMS = Convert.ToDecimal(reader["valorbasecalculoicms"]);
                                    item.PercAliquotaICMS = Convert.ToDecimal(reader["percaliquotaicms"]);
                                    item.ValorICMS = Convert.ToDecimal(reader["valoricms"]);
                                    // Trim strips surrounding whitespace. It works even for a NULL
                                    // column, because Convert.ToString has already turned DBNull
                                    // into "".
                                    item.ObservacaoICMS = Convert.ToString(reader["observacaoicms"]).Trim();
                                    item.ValorICMSIsento = Convert.ToDecimal(reader["valoricmsisento"]);
                                    item.IcmsDiferido = Convert.ToInt32(reader["icmsdiferido"]);
                                    item.ValorBaseCalculoICMSSubstituicaoTributaria = Convert.ToDecimal(reader["valorbasecalculoicmssubstituicaotributaria"]);
                                    item.PercAliquotaICMSSubstituicaoTributaria = Convert.ToDecimal(reader["percaliquotaicmssubstituicaotributaria"]);
                                    item.ValorICMSSubstituicaoTributaria = Convert.ToDecimal(reader["valoricmssubstituicaotributaria"]);
                                    item.ValorICMSOutros = Convert.ToDecimal(reader["valoricmsoutros"]);
                                    item.VCred = Convert.ToDecimal(reader["vcred"]);
                                    // The air column list has no ICMS situation code and no
                                    // Simples flag, so neither is read here.
                                    item.ValorTotalMercadoria = Convert.ToDecimal(reader["valortotalmercadoria"]);
                                    item.NaturezaMercadoria = Convert.ToString(reader["naturezamercadoria"]);
                                    item.UnidadeMedida = Convert.ToString(reader["unidademedida"]);
                                    item.EspecieMercadoria = Convert.ToString(reader["especiemercadoria"]);
                                    item.Quantidade = Convert.ToDecimal(reader["quantidade"]);
                                    item.DtPrevisaoEntrega = Convert.ToString(reader["dtprevisaoentrega"]);
                                    item.LojaAgenteEmissor = Convert.ToString(reader["lojaagenteemissor"]);
                                    item.CodigoIATA = Convert.ToString(reader["codigoiata"]);
                                    // complementar is read into ComplementarValor and
                                    // complementarimposto into ComplementarImposto, both as
                                    // required integers.
                                    item.ComplementarValor = Convert.ToInt32(reader["complementar"]);
                                    item.ComplementarImposto = Convert.ToInt32(reader["complementarimposto"]);
                                    // Each origin column is read only when non-null. When it is
                                    // null, the matching CTeEnvio property keeps whatever value
                                    // the CTeEnvio constructor gave it. These properties share
                                    // their names with the ones SelectRodo fills from its own
                                    // origin columns, so callers read both modes the same way.
                                    if (!Convert.IsDBNull(reader["filialconhecimentoaereoproprioorigem"]))
                                        item.FilialCTRCOrigem = Convert.ToInt32(reader["filialconhecimentoaereoproprioorigem"]);
                                    if (!Convert.IsDBNull(reader["unidadeconhecimentoaereoproprioorigem"]))
                                        item.UnidadeCTRCOrigem = Convert.ToInt32(reader["unidadeconhecimentoaereoproprioorigem"]);
                                    if (!Convert.IsDBNull(reader["diferenciadornumeroconhecimentoaereoproprioorigem"]))
                                        item.DiferenciadorNumeroCTRCOrigem = Convert.ToInt32(reader["diferenciadornumeroconhecimentoaereoproprioorigem"]);
                                    if (!Convert.IsDBNull(reader["serieconhecimentoaereoproprioorigem"]))
                                        item.SerieCTRCOrigem = Convert.ToInt32(reader["serieconhecimentoaereoproprioorigem"]);
                                    if (!Convert.IsDBNull(reader["numeroconhecimentoaereoproprioorigem"]))
                                        item.NumeroCTRCOrigem = Convert.ToInt32(reader["numeroconhecimentoaereoproprioorigem"]);

                                    // Added only after every column has converted; a row that
                                    // fails never reaches the list.
                                    retorno.Add(item);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Runs after the reader's using block has disposed it, so an owned
                        // connection is closed with no open reader. It also runs on the
                        // empty-result throw, before that exception is rewrapped.
                        CloseConnection();
                    }
                }
            }
            catch (Exception obj)
            {
                // Same rewrap as in SelectGeraLote. The caller gets a plain Exception with
                // message, tab and inner-exception text, and no reference to the original
                // exception.
                throw new Exception(string.Format("{0}\t{1}", obj.Message, obj.InnerException));
            }

            // Reached only when at least one row was read and all rows converted, so this list is
            // never empty.
            return retorno;
        }

        #endregion
        #region Rodo
        /// <summary>
        /// The road counterpart of SelectAereo. It uses one function and passes the export choice
        /// as a sixth parameter, and its longer column list adds freight formulas, fees, weights,
        /// vehicles, annulment invoice and insurance data. It sets TipoDocumento to 6 and sets
        /// Contingencia from the emission form.
        /// </summary>
        private List<CTeEnvio> SelectRodo(int pGrupo, int pEmpresa, string pUF, int pTipodocumento, long pNumeroLote, bool exportaXML)
        {
            List<CTeEnvio> retorno = new List<CTeEnvio>();

            StringBuilder sql = new StringBuilder();

            // @ExportaXML is bound as a boolean below, so the same SQL text serves both export
            // modes and the database decides what to return.
            sql.Append("SELECT * FROM fnc_CTe_Select(@Grupo, @Empresa, @UF, @TipoDocumento, @NumeroLote, @ExportaXML) AS( ");
            // As in the air query, this list must follow the function's real output columns in
            // order and type. Columns such as paiscoleta or cidadeentrega have to stay declared
            // even though the loop below does not read them.
            sql.Append("grupo int, ");
            sql.Append("empresa int,  ");
            sql.Append("filial int,  ");
            sql.Append("unidade int, ");
            sql.Append("diferenciadornumero int, ");
            sql.Append("chaveacesso varchar,  ");
            sql.Append("numerolote bigint, ");
            sql.Append("paiscoleta varchar, ");
            sql.Append("ufcoleta varchar, ");
            sql.Append("cidadecoleta varchar,");
            sql.Append("paisentrega varchar, ");
            sql.Append("ufentrega varchar, ");
            sql.Append("cidadeentrega varchar, ");
            sql.Append("codigoibgeestado varchar, ");
            sql.Append("numero int, ");
            sql.Append("serieconhecimento int, ");
            sql.Append("naturezaoperacao int, ");
            sql.Append("naturezaoperacaodescricao varchar, ");
            sql.Append("pagadorfrete varchar, ");
            sql.Append("modelo varchar, ");
            sql.Append("serie varchar, ");
            sql.Append("dtemissao varchar, ");
            sql.Append("orientacaoformulariodocumentoeletronico varchar, ");
            sql.Append("formaemissao varchar, ");
            sql.Append("digitochaveacesso varchar, ");
            sql.Append("ambienteemissaocte varchar, ");
            sql.Append("tpcte varchar, ");
            sql.Append("procemi varchar, ");
            sql.Append("versaosistema varchar, ");
            sql.Append("codigoibgecidadeemissor int, ");
            sql.Append("cidadeemissor varchar, ");
            sql.Append("estadoemissor varchar, ");
            sql.Append("tipofretemodal varchar,  ");
            sql.Append("tiposervico varchar, ");
            sql.Append("codigoibgecidadeinicio int, ");
            sql.Append("cidadeinicio varchar, ");
            sql.Append("estadoinicio varchar, ");
            sql.Append("codigoibgecidadefim int, ");
            sql.Append("cidadefim varchar, ");
            sql.Append("estadofim varchar, ");
            sql.Append("clienteretiradestino varchar, ");
            sql.Append("tomadorfrete int, ");
            sql.Append("tomadorservico int, ");
            sql.Append("cnpjcpfconsignatario varchar, ");
            sql.Append("ieconsignatario varchar, ");
            sql.Append("razaosocialconsignatario varchar,");
            sql.Append("foneconsignatario varchar, ");
            sql.Append("enderecoconsignatario varchar, ");
            sql.Append("numeroenderecoconsignatario varchar, ");
            sql.Append("complementoconsignatario varchar, ");
            sql.Append("bairroconsignatario varchar,");
            sql.Append("codigoibgeconsignatario int, ");
            sql.Append("cidadeconsignatario varchar, ");
            sql.Append("cepconsignatario int, ");
            sql.Append("ufconsignatario varchar, ");
            sql.Append("paisconsignatario varchar, ");
            sql.Append("valorfreteformulaa numeric(15,2), ");
            sql.Append("valorfreteformulab numeric(15,2), ");
            // PostgreSQL folds unquoted identifiers to lowercase, so the mixed-case spellings in
            // this list, such as valorfreteformulaC here and somaValorIcms below, reach the reader
            // as all-lowercase column names.
            sql.Append("valorfreteformulaC numeric(15,2), ");
            sql.Append("valorfreteformulad numeric(15,2), ");
            sql.Append("observacaodigitada varchar, ");
            sql.Append("observacaopadrao varchar, ");
            sql.Append("rota varchar, ");
            sql.Append("rotadescricao varchar, ");
            sql.Append("observacaoValorAproximadoTributos varchar, ");
            sql.Append("cnpj varchar, ");
            sql.Append("inscricaoestadual varchar, ");
            sql.Append("nomeempresa varchar, ");
            sql.Append("endereco varchar, ");
            sql.Append("endereconumero int, ");
            sql.Append("complemento varchar, ");
            sql.Append("bairro varchar, ");
            sql.Append("codigoibgecidade int, ");
            sql.Append("cidade varchar, ");
            sql.Append("cep int, ");
            sql.Append("uf varchar, ");
            sql.Append("nomepais varchar, ");
            sql.Append("fone varchar, ");
            sql.Append("cnpjcpfcodigoremetente varchar, ");
            sql.Append("inscricaoestadualremetente varchar, ");
            sql.Append("razaosocialremetente varchar, ");
            sql.Append("foneremetente varchar, ");
            sql.Append("enderecoremetente varchar, ");
            sql.Append("numeroenderecoremetente varchar, ");
            sql.Append("bairroremetente varchar, ");
            sql.Append("complementoremetente varchar, ");
            sql.Append("codigoibgeremetente int, ");
            sql.Append("cidaderemetente varchar, ");
            sql.Append("cepremetente int, ");
            sql.Append("ufremetente varchar, ");
            sql.Append("paisremetente varchar, ");
            sql.Append("cnpjcpfexpedidor varchar, ");
            sql.Append("inscricaoestadualexpedidor varchar, ");
            sql.Append("razaosocialexpedidor varchar, ");
            sql.Append("foneexpedidor varchar, ");
            sql.Append("enderecoexpedidor varchar, ");
            sql.Append("numeroenderecoexpedidor varchar, ");
            sql.Append("bairroexpedidor varchar, ");
            sql.Append("complementoexpedidor varchar, ");
            sql.Append("codigoibgeexpedidor int, ");
            sql.Append("cidadeexpedidor varchar, ");
            sql.Append("cepexpedidor int, ");
            sql.Append("ufexpedidor varchar, ");
            sql.Append("paisexpedidor varchar, ");
            sql.Append("cnpjcpfrecebedor varchar, ");
            sql.Append("inscricaoestadualrecebedor varchar, ");
            sql.Append("razaosocialrecebedor varchar, ");
            sql.Append("fonerecebedor varchar, ");
            sql.Append("enderecorecebedor varchar, ");
            sql.Append("numeroenderecorecebedor varchar, ");
            sql.Append("bairrorecebedor varchar, ");
            sql.Append("complementorecebedor varchar, ");
            sql.Append("codigoibgerecebedor int, ");
            sql.Append("cidaderecebedor varchar, ");
            sql.Append("ceprecebedor int, ");
            sql.Append("ufrecebedor varchar, ");
            sql.Append("paisrecebedor varchar, ");
            sql.Append("cnpjcpfcodigodestinatario varchar, ");
            sql.Append("inscricaoestadualdestinatario varchar, ");
            sql.Append("razaosocialdestinatario varchar, ");
            sql.Append("fonedestinatario varchar, ");
            sql.Append("inscricaosuframa varchar, ");
            sql.Append("enderecodestinatario varchar, ");
            sql.Append("numeroenderecodestinatario varchar, ");
            sql.Append("bairrodestinatario varchar, ");
            sql.Append("codigoibgedestinatario int, ");
            sql.Append("cidadedestinatario varchar, ");
            sql.Append("cepdestinatario int, ");
            sql.Append("ufdestinatario varchar, ");
            sql.Append("paisdestinatario varchar, ");
            sql.Append("valortotalprestacao numeric(15,2), ");
            sql.Append("valorareceber numeric(15,2), ");
            sql.Append("valorfretepeso numeric(15,2), ");
            sql.Append("valorfretemercadoria numeric(15,2), ");
            sql.Append("valortaxagris numeric(15,2), ");
            sql.Append("valortaxaseccat numeric(15,2), ");
            sql.Append("valortaxaademe numeric(15,2), ");
            sql.Append("valortaxadespacho numeric(15,2), ");
            sql.Append("valortaxaseguro numeric(15,2), ");
            sql.Append("valortaxaentrega numeric(15,2), ");
            sql.Append("valortaxadescarga numeric(15,2), ");
            sql.Append("valortaxareembolso numeric(15,2), ");
            sql.Append("valortaxapedagio numeric(15,2), ");
            sql.Append("valorliquido numeric(15,2), ");
            sql.Append("valoradicionaladvalorem numeric(15,2), ");
            sql.Append("valoradicionalcargaexpressa numeric(15,2), ");

            sql.Append("tipoicms int, ");
            sql.Append("situacaotributariaicms varchar, ");
            sql.Append("icmsdiferido int, ");
            sql.Append("observacaoicms varchar, ");
            sql.Append("percaliquotaicms numeric(6,2), ");
            sql.Append("percaliquotaicmssubstituicaotributaria numeric(6,2), ");
            sql.Append("percbasecalculoicms numeric(5,2), ");
            sql.Append("valorbasecalculoicms numeric(15,2), ");
            sql.Append("valorbasecalculoicmssubstituicaotributaria numeric(15,2), ");
            sql.Append("valoricms numeric(15,2), ");
            sql.Append("valoricmsisento numeric(15,2), ");
            sql.Append("valoricmsoutros numeric(15,2), ");
            sql.Append("vcred numeric(15,2), ");
            sql.Append("valoricmssubstituicaotributaria numeric(15,2), ");

            // Declared numeric(13,2), narrower than the other money columns. This value ends up in
            // TotalImpostos rather than in an ICMS property.
            sql.Append("somaValorIcms numeric(13,2),");
            sql.Append("indsn varchar,");

            sql.Append("valortotalmercadoria numeric(15,2), ");
            sql.Append("naturezamercadoria varchar, ");
            sql.Append("unidademedidam3 varchar, ");
            sql.Append("tipomedidam3 varchar, ");
            sql.Append("m3 numeric(8,5), ");
            sql.Append("unidademedidapeso varchar, ");
            sql.Append("tipomedidapeso varchar, ");
            sql.Append("peso numeric(11,3), ");
            sql.Append("tipomedidapesoaferido varchar, ");
            sql.Append("pesoaferido numeric(11,3), ");
            sql.Append("unidademedidapesocubado varchar, ");
            sql.Append("tipomedidapesocubado varchar, ");
            sql.Append("pesocubado numeric(11,3), ");
            sql.Append("unidademedida varchar, ");
            sql.Append("especiemercadoria varchar, ");
            sql.Append("quantidade numeric(12,2), ");
            sql.Append("numerorntrc varchar, ");
            sql.Append("dtprevisaoentrega varchar, ");
            sql.Append("lotacao varchar, ");
            sql.Append("veiculo varchar, ");
            sql.Append("carreta1 varchar, ");
            sql.Append("carreta2 varchar, ");
            sql.Append("carreta3 varchar, ");
            sql.Append("cnpjcpfcodigonotafiscalentradaanulacao varchar, ");
            // The only date-typed column in either list. It is read with Convert.ToDateTime, and
            // only when it is not null.
            sql.Append("dtemissaonotafiscalentradaanulacao date, ");
            sql.Append("serienotafiscalentradaanulacao int, ");
            sql.Append("numeronotafiscalentradaanulacao int, ");
            sql.Append("valortotalmercadoriaefeitoseguro numeric(15,2), ");
            // These four insurance columns are declared text. Their reads below go through
            // Cast.ToString rather than Convert.ToString.
            sql.Append("responsavelseguro text,");

            sql.Append("nomeseguradora text,");
            sql.Append("numeroapoliceseguradora text,");
            sql.Append("numeroaverbacaoseguradora text,");
            sql.Append("complementar int, ");
            sql.Append("complementarimposto int, ");
            sql.Append("filialctrcorigem int, ");
            sql.Append("unidadectrcorigem int, ");
            sql.Append("diferenciadornumeroctrcorigem int, ");
            sql.Append("seriectrcorigem int, ");
            sql.Append("numeroctrcorigem int )");

            try
            {
                // Here the timeout is set in an object initializer; as in the other queries, zero
                // removes the limit.
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), connection) { CommandTimeout = 0 })
                {
                    cmd.Parameters.Add("@Grupo", PgSqlType.Int).Value = pGrupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Int).Value = pEmpresa;
                    cmd.Parameters.Add("@UF", PgSqlType.NVarChar).Value = pUF;
                    cmd.Parameters.Add("@TipoDocumento", PgSqlType.Int).Value = pTipodocumento;
                    cmd.Parameters.Add("@NumeroLote", PgSqlType.BigInt).Value = pNumeroLote;
                    // The boolean export choice is sent as a real parameter. This is the one input
                    // the air query does not forward to the database.
                    cmd.Parameters.Add("@ExportaXML", PgSqlType.Boolean).Value = exportaXML;

                    // Abre e fecha a conexão
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader reader = cmd.ExecuteReader())
                        {
                            // As in the air query, no rows means an exception. After the outer
                            // catch it reaches the caller as the message plus a tab.
                            if (!reader.HasRows)
                                // Se retornar vazio
                                throw new Exception("Não existem Conhecimentos para emissão");
                            else
                            {
                                while (reader.Read())
                                {
                                    CTeEnvio item = new CTeEnvio();

                                    item.Grupo = Convert.ToInt32(reader["grupo"]);
                                    item.Empresa = Convert.ToInt32(reader["empresa"]);
                                    item.Filial = Convert.ToInt32(reader["filial"]);
                                    item.Unidade = Convert.ToInt32(reader["unidade"]);
                                    // Fixed at 6 to match the code Select used to route here; it
                                    // is not read from the row.
                                    item.TipoDocumento = 6;
                                    item.CodigoIBGEEstado = Convert.ToString(reader["codigoibgeestado"]);
                                    item.ChaveAcesso = Convert.ToString(reader["chaveacesso"]);
                                    item.NaturezaOperacao = Convert.ToInt32(reader["naturezaoperacao"]);
                                    item.NaturezaOperacaoDescricao = Convert.ToString(reader["naturezaoperacaodescricao"]);
                                    item.PagadorFrete = Convert.ToString(reader["pagadorfrete"]);
                                    item.Modelo = Convert.ToString(reader["modelo"]);
                                    item.DiferenciadorNumero = Convert.ToInt32(reader["diferenciadorNumero"]);
                                    item.SerieConhecimento = Convert.ToInt32(reader["serieconhecimento"]);
                                    item.NumeroLote = Convert.ToInt64(reader["numerolote"]);
                                    item.Serie = Convert.ToInt32(reader["serie"]);
                                    item.Numero = Convert.ToInt32(reader["numero"]);
                                    item.DtEmissao = Convert.ToString(reader["dtemissao"]);
                                    item.OrientacaoFormularioDocumentoEletronico = Convert.ToString(reader["orientacaoformulariodocumentoeletronico"]);
                                    item.FormaEmissao = Convert.ToString(reader["formaemissao"]);
                                    // An exact, case-sensitive comparison; "item5" or " Item5"
                                    // would not match. Only a match sets Contingencia, and no
                                    // other value ever sets it to false, so it keeps the value the
                                    // CTeEnvio constructor gave it. The air query never touches
                                    // Contingencia.
                                    if (item.FormaEmissao == "Item5")
                                        item.Contingencia = true;
                                    item.DigitoChaveAcesso = Convert.ToString(reader["digitochaveacesso"]);
                                    item.AmbienteEmissaoCTe = Convert.ToString(reader["ambienteemissaocte"]);
                                    item.TpCTe = Convert.ToString(reader["tpcte"]);
                                    item.ProcEmi = Convert.ToString(reader["procemi"]);
                                    item.VersaoSistema = Convert.ToString(reader["VersaoSistema"]);
                                    item.CodigoIBGECidadeEmissor = Convert.ToInt32(reader["codigoibgecidadeemissor"]);
                                    item.CidadeEmissor = Convert.ToString(reader["cidadeemissor"]);
                                    item.EstadoEmissor = Convert.ToString(reader["estadoemissor"]);
                                    item.TipoFreteModal = Convert.ToString(reader["tipofretemodal"]);
                                    item.TipoServico = Convert.ToString(reader["tiposervico"]);
                                    item.CodigoIBGECidadeInicio = Convert.ToInt32(reader["codigoibgecidadeinicio"]);
                                    item.CidadeInicio = Convert.ToString(reader["cidadeinicio"]);
                                    item.EstadoInicio = Convert.ToString(reader["estadoinicio"]);
                                    item.CodigoIBGECidadeFim = Convert.ToInt32(reader["codigoibgecidadefim"]);
                                    item.CidadeFim = Convert.ToString(reader["cidadefim"]);
                                    item.EstadoFim = Convert.ToString(reader["estadofim"]);
                                    item.ClienteRetiraDestino = Convert.ToString(reader["clienteretiradestino"]);
                                    item.TomadorFrete = Convert.ToInt32(reader["tomadorfrete"]);
                                    item.TomadorServico = Convert.ToInt32(reader["tomadorservico"]);
                                    // The road list calls the consignatario state registration
                                    // ieconsignatario, while the air list calls it
                                    // inscricaoestadualconsignatario; each lookup uses its own
                                    // query's name.
                                    item.CNPJCPFConsignatario = Convert.ToString(reader["CNPJcpfConsignatario"]);
                                    item.IEConsignatario = Convert.ToString(reader["IEConsignatario"]);
                                    item.RazaoSocialConsignatario = Convert.ToString(reader["razaosocialconsignatario"]);
                                    item.FoneConsignatario = Convert.ToString(reader["foneconsignatario"]);
                                    item.EnderecoConsignatario = Convert.ToString(reader["enderecoconsignatario"]);
                                    item.NumeroEnderecoConsignatario = Convert.ToString(reader["numeroenderecoconsignatario"]);
                                    item.ComplementoConsignatario = Convert.ToString(reader["complementoconsignatario"]);
                                    item.BairroConsignatario = Convert.ToString(reader["bairroconsignatario"]);
                                    item.CodigoIBGEConsignatario = Convert.ToInt32(reader["codigoibgeconsignatario"]);
                                    item.CidadeConsignatario = Convert.ToString(reader["cidadeconsignatario"]);
                                    item.CEPConsignatario = Convert.ToString(reader["cepconsignatario"]);
                                    item.UFConsignatario = Convert.ToString(reader["ufconsignatario"]);
                                    item.PaisConsignatario = Convert.ToString(reader["paisconsignatario"]);
                                    // Observacao is filled from the veiculo column, the same value
                                    // that Veiculo receives further down. The typed observation
                                    // text goes separately into ObservacaoDigitada and
                                    // ObservacaoPadrao.
                                    item.Observacao = Convert.ToString(reader["veiculo"]);

                                    // All four formula values are required decimals. A null in any
                                    // of them stops conversion for the whole lot.
                                    item.ValorFreteFormulaA = Convert.ToDecimal(reader["valorfreteformulaa"]);
                                    item.ValorFreteFormulaB = Convert.ToDecimal(reader["valorfreteformulab"]);
                                    item.ValorFreteFormulaC = Convert.ToDecimal(reader["valorfreteformulaC"]);
                                    item.ValorFreteFormulaD = Convert.ToDecimal(reader["valorfreteformulad"]);

                                    item.ObservacaoDigitada = Convert.ToString(reader["observacaodigitada"]);
                                    item.ObservacaoPadrao = Convert.ToString(reader["observacaopadrao"]);
                                    item.Rota = Convert.ToString(reader["rota"]);
                                    item.RotaDescricao = Convert.ToString(reader["rotadescricao"]);
                                    item.ObservacaoValorAproximadoTributos = Convert.ToString(reader["observacaoValorAproximadoTributos"]);
                                    item.CNPJ = Convert.ToString(reader["cnpj"]);
                                    item.IE = Convert.ToString(reader["inscricaoestadual"]);
                                    item.NomeEmpresa = Convert.ToString(reader["nomeempresa"]);
                                    item.Endereco = Convert.ToString(reader["endereco"]);
                                    item.EnderecoNumero = Convert.ToInt32(reader["endereconumero"]);
                                    item.Complemento = Convert.ToString(reader["complemento"]);
                                    item.Bairro = Convert.ToString(reader["bairro"]);
                                    item.CodigoIBGECidade = Convert.ToInt32(reader["codigoibgecidade"]);
                                    item.Cidade = Convert.ToString(reader["cidade"]);
                                    item.CEP = Convert.ToInt32(reader["cep"]);
                                    item.UF = Convert.ToString(reader["uf"]);
                                    item.NomePais = Convert.ToString(reader["nomepais"]);
                                    item.Fone = Convert.ToString(reader["fone"]);
                                    item.CnpjcpfRemetente = Convert.ToString(reader["cnpjcpfcodigoremetente"]);
                                    item.InscricaoEstadualRemetente = Convert.ToString(reader["inscricaoestadualremetente"]);
                                    item.RazaoSocialRemetente = Convert.ToString(reader["razaosocialremetente"]);
                                    item.FoneRemetente = Convert.ToString(reader["foneremetente"]);
                                    item.EnderecoRemetente = Convert.ToString(reader["enderecoremetente"]);
                                    item.NumeroEnderecoRemetente = Convert.ToString(reader["numeroenderecoremetente"]);
                                    item.BairroRemetente = Convert.ToString(reader["bairroremetente"]);
                                    item.ComplementoRemetente = Convert.ToString(reader["complementoremetente"]);
                                    item.CodigoIBGERemetente = Convert.ToInt32(reader["codigoibgeremetente"]);
                                    item.CidadeRemetente = Convert.ToString(reader["cidaderemetente"]);
                                    item.CepRemetente = Convert.ToInt32(reader["cepremetente"]);
                                    item.UfRemetente = Convert.ToString(reader["ufremetente"]);
                                    item.PaisRemetente = Convert.ToString(reader["paisremetente"]);
                                    item.CnpjcpfExpedidor = Convert.ToString(reader["cnpjcpfexpedidor"]);
                                    item.InscricaoEstadualExpedidor = Convert.ToString(reader["inscricaoestadualexpedidor"]);
                                    item.RazaoSocialExpedidor = Convert.ToString(reader["razaosocialexpedidor"]);
                                    item.FoneRecebedor = Convert.ToString(reader["foneexpedidor"]);
                                    item.EnderecoExpedidor = Convert.ToString(reader["enderecoexpedidor"]);
                                    item.NumeroEnderecoExpedidor = Convert.ToString(reader["numeroenderecoexpedidor"]);
                                    item.BairroExpedidor = Convert.ToString(reader["bairroexpedidor"]);
                                    item.ComplementoExpedidor = Convert.ToString(reader["complementoexpedidor"]);
                                    item.CodigoIBGEExpedidor = Convert.ToInt32(reader["codigoibgeexpedidor"]);
                                    item.CidadeExpedidor = Convert.ToString(reader["cidadeexpedidor"]);
                                    item.CepExpedidor = Convert.ToInt32(reader["cepexpedidor"]);
                                    item.UfExpedidor = Convert.ToString(reader["ufexpedidor"]);
                                    item.PaisExpedidor = Convert.ToString(reader["paisexpedidor"]);
                                    item.CnpjcpfRecebedor = Convert.ToString(reader["cnpjcpfrecebedor"]);
                                    item.InscricaoEstadualRecebedor = Convert.ToString(reader["inscricaoestadualrecebedor"]);
                                    item.RazaoSocialRecebedor = Convert.ToString(reader["razaosocialrecebedor"]);
                                    item.FoneRecebedor = Convert.ToString(reader["fonerecebedor"]);
                                    item.EnderecoRecebedor = Convert.ToString(reader["enderecorecebedor"]);
                                    item.NumeroEnderecoRecebedor = Convert.ToString(reader["numeroenderecorecebedor"]);
                                    item.BairroRecebedor = Convert.ToString(reader["bairrorecebedor"]);
                                    item.ComplementoRecebedor = Convert.ToString(reader["complementorecebedor"]);
                                    item.CodigoIBGERecebedor = Convert.ToInt32(reader["codigoibgerecebedor"]);
                                    item.CidadeRecebedor = Convert.ToString(reader["cidaderecebedor"]);
                                    item.UfRecebedor = Convert.ToString(reader["ufrecebedor"]);
                                    item.CepRecebedor = Convert.ToInt32(reader["ceprecebedor"]);
                                    item.PaisRecebedor = Convert.ToString(reader["paisrecebedor"]);
                                    item.CnpjcpfDestinatario = Convert.ToString(reader["cnpjcpfcodigodestinatario"]);
                                    item.InscricaoEstadualDestinatario = Convert.ToString(reader["inscricaoestadualdestinatario"]);
                                    item.RazaoSocialDestinatario = Convert.ToString(reader["razaosocialdestinatario"]);
                                    item.FoneDestinatario = Convert.ToString(reader["fonedestinatario"]);
                                    item.InscricaoSUFRAMA = Convert.ToString(reader["inscricaosuframa"]);
                                    item.EnderecoDestinatario = Convert.ToString(reader["enderecodestinatario"]);
                                    item.NumeroEnderecoDestinatario = Convert.ToString(reader["numeroenderecodestinatario"]);
                                    item.BairroDestinatario = Convert.ToString(reader["bairrodestinatario"]);
                                    item.CodigoIBGEDestinatario = Convert.ToInt32(reader["codigoibgedestinatario"]);
                                    item.CidadeDestinatario = Convert.ToString(reader["cidadedestinatario"]);
                                    item.CepDestinatario = Convert.ToInt32(reader["cepdestinatario"]);
                                    item.UfDestinatario = Convert.ToString(reader["ufdestinatario"]);
                                    item.PaisDestinatario = Convert.ToString(reader["paisdestinatario"]);
                                    item.ValorTotalPrestacao = Convert.ToDecimal(reader["valortotalprestacao"]);
                                    item.ValorAReceber = Convert.ToDecimal(reader["valorareceber"]);
                                    // Each fee and surcharge is read from its own column as a
                                    // required decimal. None of them is summed here;
                                    // ValorTotalPrestacao and ValorLiquido come from the function
                                    // already computed.
                                    item.ValorFretePeso = Convert.ToDecimal(reader["valorfretepeso"]);
                                    item.ValorFreteMercadoria = Convert.ToDecimal(reader["valorfretemercadoria"]);
                                    item.ValorTaxaGris = Convert.ToDecimal(reader["valortaxagris"]);
                                    item.ValorTaxaSECCAT = Convert.ToDecimal(reader["valortaxaseccat"]);
                                    item.ValorTaxaAdeme = Convert.ToDecimal(reader["valortaxaademe"]);
                                    item.ValorTaxaDespacho = Convert.ToDecimal(reader["valortaxadespacho"]);
                                    item.ValorTaxaSeguro = Convert.ToDecimal(reader["valortaxaseguro"]);
                                    item.ValorTaxaEntrega = Convert.ToDecimal(reader["valortaxaentrega"]);
                                    item.ValorTaxaDescarga = Convert.ToDecimal(reader["valortaxadescarga"]);
                                    item.ValorTaxaReembolso = Convert.ToDecimal(reader["valortaxareembolso"]);
                                    item.ValorTaxaPedagio = Convert.ToDecimal(reader["valortaxapedagio"]);
                                    item.ValorLiquido = Convert.ToDecimal(reader["valorliquido"]);
                                    item.ValorAdicionalAdValorem = Convert.ToDecimal(reader["valoradicionaladvalorem"]);
                                    item.ValorAdicionalCargaExpressa = Convert.ToDecimal(reader["valoradicionalcargaexpressa"]);

                                    item.TipoICMS = Convert.ToInt32(reader["tipoicms"]);
                                    item.PercBaseCalculoICMS = Convert.ToDecimal(reader["percbasecalculoicms"]);
                                    item.ValorBaseCalculoICMS = Convert.ToDecimal(reader["valorbasecalculoicms"]);
                                    item.PercAliquotaICMS = Convert.ToDecimal(reader["percaliquotaicms"]);
                                    item.ValorICMS = Convert.ToDecimal(reader["valoricms"]);
                                    item.ObservacaoICMS = Convert.ToString(reader["observacaoicms"]).Trim();
                                    item.ValorICMSIsento = Convert.ToDecimal(reader["valoricmsisento"]);
                                    item.IcmsDiferido = Convert.ToInt32(reader["icmsdiferido"]);
                                    item.ValorBaseCalculoICMSSubstituicaoTributaria = Convert.ToDecimal(reader["valorbasecalculoicmssubstituicaotributaria"]);
                                    item.PercAliquotaICMSSubstituicaoTributaria = Convert.ToDecimal(reader["percaliquotaicmssubstituicaotributaria"]);
                                    item.ValorICMSSubstituicaoTributaria = Convert.ToDecimal(reader["valoricmssubstituicaotributaria"]);
                                    item.ValorICMSOutros = Convert.ToDecimal(reader["valoricmsoutros"]);
                                    item.VCred = Convert.ToDecimal(reader["vcred"]);
                                    // Unlike the air query, the road query carries the ICMS
                                    // situation code, the summed ICMS value and the indsn flag,
                                    // and all three are read here as they come.
                                    item.SituacaoTributariaICMS = Convert.ToString(reader["situacaotributariaicms"]);
                                    // TotalImpostos is filled straight from somaValorIcms,
                                    // declared numeric(13,2). No other tax column is added to it.
                                    item.TotalImpostos = Convert.ToDecimal(reader["somaValorIcms"]);
                                    // Read as text with no interpretation; a NULL becomes "".
                                    item.IndSN = Convert.ToString(reader["indsn"]);

                                    item.ValorTotalMercadoria = Convert.ToDecimal(reader["valortotalmercadoria"]);
                                    item.NaturezaMercadoria = Convert.ToString(reader["naturezamercadoria"]);
                                    item.UnidadeMedidaM3 = Convert.ToString(reader["unidademedidam3"]);
                                    item.TipoMedidaM3 = Convert.ToString(reader["tipomedidam3"]);
                                    // m3 is numeric(8,5), so it carries up to three integer digits
                                    // and five decimals, at most 999.99999. The three weights are
                                    // numeric(11,3), at most 99999999.999.
                                    item.M3 = Convert.ToDecimal(reader["m3"]);
                                    item.UnidadeMedidaPeso = Convert.ToString(reader["unidademedidapeso"]);
                                    item.TipoMedidaPeso = Convert.ToString(reader["tipomedidapeso"]);
                                    item.Peso = Convert.ToDecimal(reader["peso"]);
                                    item.TipoMedidaPesoAferido = Convert.ToString(reader["tipomedidapesoaferido"]);
                                    item.PesoAferido = Convert.ToDecimal(reader["pesoaferido"]);
                                    item.UnidadeMedidaPesoCubado = Convert.ToString(reader["unidademedidapesocubado"]);
                                    item.TipoMedidaPesoCubado = Convert.ToString(reader["tipomedidapesocubado"]);
                                    item.PesoCubado = Convert.ToDecimal(reader["pesocubado"]);
                                    item.UnidadeMedida = Convert.ToString(reader["unidademedida"]);
                                    item.EspecieMercadoria = Convert.ToString(reader["especiemercadoria"]);
                                    item.Quantidade = Convert.ToDecimal(reader["quantidade"]);
                                    // The remaining transport fields (RNTRC number, forecast date,
                                    // lotacao, vehicle and three trailers) are plain text, so
                                    // NULLs arrive as empty strings.
                                    item.NumeroRNTRC = Convert.ToString(reader["numerorntrc"]);
                                    item.DtPrevisaoEntrega = Convert.ToString(reader["dtprevisaoentrega"]);
                                    item.Lotacao = Convert.ToString(reader["lotacao"]);
                                    item.Veiculo = Convert.ToString(reader["veiculo"]);
                                    item.Carreta1 = Convert.ToString(reader["carreta1"]);
                                    item.Carreta2 = Convert.ToString(reader["carreta2"]);
                                    item.Carreta3 = Convert.ToString(reader["carreta3"]);
                                    item.CnpjCpfCodigoNotaFiscalEntradaAnulacao = Convert.ToString(reader["cnpjcpfcodigonotafiscalentradaanulacao"]);
                                    // The annulment invoice date, series and number are optional.
                                    // Each is assigned only when its column is non-null; otherwise
                                    // the property keeps its constructed value. The CNPJ/CPF
                                    // column just above is read unguarded, because
                                    // Convert.ToString already copes with NULL.
                                    if (!Convert.IsDBNull(reader["dtemissaonotafiscalentradaanulacao"]))
                                        item.DtEmissaoNotaFiscalEntradaAnulacao = Convert.ToDateTime(reader["dtemissaonotafiscalentradaanulacao"]);
                                    if (!Convert.IsDBNull(reader["serienotafiscalentradaanulacao"]))
                                        item.SerieNotaFiscalEntradaAnulacao = Convert.ToInt32(reader["serienotafiscalentradaanulacao"]);
                                    if (!Convert.IsDBNull(reader["numeronotafiscalentradaanulacao"]))
                                        item.NumeroNotaFiscalEntradaAnulacao = Convert.ToInt32(reader["numeronotafiscalentradaanulacao"]);
                                    // Assigned only when non-null and greater than zero. For
                                    // example, 1500.00 is copied, while 0.00, a negative value or
                                    // NULL leaves ValorTotalMercadoriaEfeitoSeguro at its
                                    // constructed value.
                                    if (!Convert.IsDBNull(reader["valortotalmercadoriaefeitoseguro"]))
                                    {
                                        if (Convert.ToDecimal(reader["valortotalmercadoriaefeitoseguro"]) > 0)
                                            item.ValorTotalMercadoriaEfeitoSeguro = Convert.ToDecimal(reader["valortotalmercadoriaefeitoseguro"]);
                                    }
                                  
                                    // The four text-typed insurance columns go through
                                    // Cast.ToString. Every other text column in both queries uses
                                    // Convert.ToString.
                                    item.ResponsavelSeguro = Cast.ToString(reader["responsavelseguro"]);
                                    item.NomeSeguradora = Cast.ToString(reader["nomeseguradora"]);
                                    item.NumeroApoliceSeguradora = Cast.ToString(reader["numeroapoliceseguradora"]);
                                    item.NumeroAverbacaoSeguradora = Cast.ToString(reader["numeroaverbacaoseguradora"]);
                                    item.ComplementarValor = Convert.ToInt32(reader["complementar"]);
                                    item.ComplementarImposto = Convert.ToInt32(reader["complementarimposto"]);
                                    // The road origin columns use the ctrc names and are guarded
                                    // like the air ones, so either query fills the same five
                                    // origin properties only when the database supplies them.
                                    if (!Convert.IsDBNull(reader["filialctrcorigem"]))
                                        item.FilialCTRCOrigem = Convert.ToInt32(reader["filialctrcorigem"]);
                                    if (!Convert.IsDBNull(reader["unidadectrcorigem"]))
                                        item.UnidadeCTRCOrigem = Convert.ToInt32(reader["unidadectrcorigem"]);
                                    if (!Convert.IsDBNull(reader["diferenciadornumeroctrcorigem"]))
                                        item.DiferenciadorNumeroCTRCOrigem = Convert.ToInt32(reader["diferenciadornumeroctrcorigem"]);
                                    if (!Convert.IsDBNull(reader["seriectrcorigem"]))
                                        item.SerieCTRCOrigem = Convert.ToInt32(reader["seriectrcorigem"]);
                                    if (!Convert.IsDBNull(reader["numeroctrcorigem"]))
                                        item.NumeroCTRCOrigem = Convert.ToInt32(reader["numeroctrcorigem"]);

                                    // Reached only after every conversion in the row succeeded, so
                                    // the list never holds a half-filled item.
                                    retorno.Add(item);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Closes an owned connection after the reader is disposed. A borrowed
                        // transaction connection stays open for its owner.
                        CloseConnection();
                    }
                }
            }
            catch (Exception obj)
            {
                // Rewraps any failure, including the empty-result exception and conversion errors,
                // into a plain Exception of message, tab and inner-exception text.
                throw new Exception(string.Format("{0}\t{1}", obj.Message, obj.InnerException));
            }

            // Like the air query, this returns only a non-empty list; an empty lot always leaves
            // through the exception path instead.
            return retorno;
        }

        #endregion
    }
}
