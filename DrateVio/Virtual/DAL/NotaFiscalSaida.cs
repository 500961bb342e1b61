/*
 * Reads outbound invoice data from PostgreSQL through one connection, which the instance either
 * owns or borrows from a caller that already holds it open. SelectGeraLote calls the function
 * fnc_NFe_notafiscalsaida_documentoeletronicolote_insert with the scope keys, the user code and a
 * limit, and returns the scalar it yields as a long. Select calls fnc_NFe_select for a given
 * pNumeroLote and maps each row to an NFeEnvio, then fills two more properties per row through
 * helper classes built on the same connection. Every call is wrapped in CreateConnection and
 * CloseConnection, and both public methods rethrow any failure as a plain Exception with a
 * tab-joined message.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    /// <summary>
    /// Data access for outbound invoices; the same instance can serve several calls, and the
    /// constructor chosen decides whether each call opens and closes the connection or leaves that
    /// to the caller.
    /// </summary>
    public class NotaFiscalSaida
    {
        /// <summary>
        /// Shared by every query in this class and handed on to the helper classes in Select, so
        /// all of them run on the same physical connection.
        /// </summary>
        private PgSqlConnection connection;

        /// <summary>
        /// True when the connection came from the caller; it switches CreateConnection and
        /// CloseConnection to leave the connection's open or closed state alone.
        /// </summary>
        private Boolean inTransaction = false;

        

        /// <summary>
        /// Opens the connection before a command runs, unless it is borrowed. A borrowed connection
        /// is expected to be open already; if it is closed, the flag is cleared before throwing, so
        /// the caller's finally block and any later call on this instance treat the connection as
        /// owned and open and close it themselves.
        /// </summary>
        private void CreateConnection()
        {
            if (inTransaction && (connection.State == ConnectionState.Closed))
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }
            if (!inTransaction) connection.Open();
        }

        /// <summary>
        /// Closes only an owned connection, so a borrowed one stays open for the caller's remaining
        /// work; each public method calls this from a finally block, so it runs after both success
        /// and failure.
        /// </summary>
        private void CloseConnection()
        {
            if (!inTransaction) connection.Close();
        }

        /// <summary>
        /// Leaves connection unassigned and inTransaction false; the other two constructors are the
        /// ones that supply a connection.
        /// </summary>
        public NotaFiscalSaida() : base()
        {
        }


        /// <summary>
        /// The instance owns this connection: each public call opens it in CreateConnection and
        /// closes it again in CloseConnection, so it is closed between calls.
        /// </summary>
        public NotaFiscalSaida(String connStr)
        {
            connection = new PgSqlConnection(connStr);
        }        

        /// <summary>
        /// Borrowed connection: the caller keeps ownership and must have it open, because
        /// CreateConnection will neither open nor close it and throws if it finds it closed.
        /// </summary>
        public NotaFiscalSaida(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        public long SelectGeraLote(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pCodigoUsuario)
        {
            // Fixed value sent as @Limite; callers have no way to change it through this method.
            int pLimite = 2;

            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT * FROM fnc_NFe_notafiscalsaida_documentoeletronicolote_insert(@Grupo, @Empresa, @Filial, @Unidade, @Codigo_Usuario, @Limite)");

            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), this.connection))
                {
                    cmd.Parameters.Add("@Grupo", PgSqlType.Int).Value = pGrupo;
                    cmd.Parameters.Add("@Empresa", PgSqlType.Int).Value = pEmpresa;
                    cmd.Parameters.Add("@Filial", PgSqlType.Int).Value = pFilial;
                    cmd.Parameters.Add("@Unidade", PgSqlType.Int).Value = pUnidade;
                    cmd.Parameters.Add("@Codigo_Usuario", PgSqlType.Int).Value = pCodigoUsuario;
                    cmd.Parameters.Add("@Limite", PgSqlType.Int).Value = pLimite;

                    // A timeout of 0 lifts the command time limit, so the call waits for as long
                    // as the function runs.
                    cmd.CommandTimeout = 0;

                    try
                    {
                        // Opened only after the parameters are bound, and inside the try, so the
                        // finally closes an owned connection even if ExecuteScalar throws.
                        this.CreateConnection();

                        // The unboxing cast needs the function's first column to come back as a
                        // bigint. An int result, or no row at all, throws instead of converting,
                        // and that error is rewrapped by the outer catch.
                        return ((long)cmd.ExecuteScalar());                        
                    }
                    finally
                    {
                        this.CloseConnection();
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure, including ones raised in this method, becomes a new Exception
                // whose message is the original message, a tab, and the inner exception's text; if
                // there is no inner exception, the part after the tab is empty. The original
                // exception is not attached as InnerException.
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
        }

        /// <summary>
        /// Builds one NFeEnvio per row that fnc_NFe_select returns for the given group, company,
        /// UF, document type and pNumeroLote. It throws when there are no rows, so callers get
        /// either a non-empty list or an exception. For each row, it also asks the observation and
        /// referenced-note helpers for data keyed by that row's values, so the work grows with the
        /// number of rows.
        /// </summary>
        public List<NFeEnvio> Select(int pGrupo, int pEmpresa, String pUF, int pTipodocumento, long pNumeroLote, bool exportaXML)
        {
            List<NFeEnvio> retorno = new List<NFeEnvio>();

            StringBuilder sql = new StringBuilder();
            // The numeric arguments and exportaXML are formatted straight into the SQL text; only
            // UF is bound as a parameter. The bool is written as True or False, which PostgreSQL
            // reads as boolean literals, for example fnc_NFe_select(1, 2, @UF::VARCHAR, 55, 10,
            // False).
            sql.AppendFormat("SELECT * FROM fnc_NFe_select({0}, {1}, @UF::VARCHAR, {2}, {3}, {4}) ", pGrupo, pEmpresa, pTipodocumento, pNumeroLote, exportaXML);            
            // The AS (...) column definition list tells PostgreSQL the names and types of the
            // record the function returns. It must match the function's output column for column,
            // and the names declared here are the ones the reader looks up below.
            sql.Append("AS (grupo int,  ");
            sql.Append("empresa int,  ");
            sql.Append("filial int,  ");
            sql.Append("unidade int,  ");
            sql.Append("diferenciadornumero int,  ");
            sql.Append("numerolote bigint,  ");
            sql.Append("serie int, ");
	        sql.Append("codigoibgeestado varchar, ");
	        sql.Append("chaveacesso varchar,  ");
	        sql.Append("cfopnf int,  ");
	        sql.Append("naturezaoperacaodescricao varchar,  ");
	        sql.Append("formapagamento varchar, ");
	        sql.Append("modelo varchar, ");
	        sql.Append("serienotafiscal varchar, ");
	        sql.Append("numero int,  ");
	        sql.Append("dtemissao varchar,  ");
	        sql.Append("dtsaida varchar,  ");
	        sql.Append("hsaida varchar, ");
	        sql.Append("naturezaoperacao varchar, ");
	        sql.Append("codigoibgecidadeemissor int, ");
            // Declared with a length of 44, unlike the other text columns, which are left
            // unbounded.
            sql.Append("chaveacessonfeestorno varchar(44), ");
	        sql.Append("orientacaoformulariodocumentoeletronico varchar,  ");
	        sql.Append("contingencianfe varchar, ");
	        sql.Append("digitochaveacesso varchar,  ");
	        sql.Append("ambienteemissaonfe varchar,  ");
	        sql.Append("finalidadeemissaonfe varchar,  ");
	        sql.Append("processoemissao varchar,  ");
	        sql.Append("versaosistema varchar,  ");
	        sql.Append("cnpj varchar,  ");
	        sql.Append("nomeempresa varchar,  ");
	        sql.Append("inscricaoestadual varchar,  ");
	        sql.Append("inscricaomunicipal varchar, ");
	        sql.Append("regimetributario varchar, ");
	        sql.Append("atividadeeconomica int,  ");
	        sql.Append("endereco varchar,  ");
	        sql.Append("endereconumero int,  ");
	        sql.Append("complemento varchar,  ");
	        sql.Append("bairro varchar,  ");
	        sql.Append("codigoibgecidade int,  ");
	        sql.Append("cidade varchar,  ");
	        sql.Append("uf varchar,  ");
	        sql.Append("cep int,  ");
	        sql.Append("nomepais varchar,  ");
	        sql.Append("fone varchar,  ");
	        sql.Append("cnpjcpfdestinatario varchar,  ");
	        sql.Append("razaosocialdestinatario varchar,  ");
	        sql.Append("nomefantasiadestinatario varchar,  ");
	        sql.Append("inscricaoestadualdestinatario varchar, ");
	        sql.Append("inscricaosuframadestinatario varchar,  ");
	        sql.Append("enderecodestinatario varchar,  ");
	        sql.Append("numerodestinatario varchar,  ");
	        sql.Append("complementodestinatario varchar,  ");
	        sql.Append("bairrodestinatario varchar,  ");
	        sql.Append("codigoibgedestinatario int, ");
	        sql.Append("cidadedestinatario varchar,  ");
	        sql.Append("ufdestinatario varchar,  ");
	        sql.Append("cepdestinatario int,  ");
	        sql.Append("paisdestinatario varchar, ");
	        sql.Append("codigopaisdestinatario varchar, ");
	        sql.Append("fonedestinatario varchar,  ");
	        sql.Append("valorbaseicms numeric(15,2),  ");
	        sql.Append("valoricms numeric(15,2),  ");
	        sql.Append("valorbasesubstituicaotributaria numeric(15,2), ");
	        sql.Append("valorsubstituicaotributaria numeric(15,2),  ");
	        sql.Append("valortotalprodutosservicos numeric(15,2),  ");
	        sql.Append("valorfrete numeric(15,2),  ");
	        sql.Append("valorseguro numeric(15,2),  ");
	        sql.Append("valordesconto numeric(15,2),  ");
	        sql.Append("valorimpostoimportacao numeric(15,2),  ");
	        sql.Append("valoripi numeric(15,2),  ");
	        sql.Append("valorpis numeric(15,2),  ");
	        sql.Append("valorcofins numeric(15,2),  ");
	        sql.Append("valoroutrasdespesasacessorias numeric(15,2),  ");
	        sql.Append("valortotalnotafiscal numeric(15,2), ");
	        sql.Append("valoraproximadotributos numeric(15,2), ");
	        sql.Append("valorpisretido numeric(15,2),   ");
	        sql.Append("valorcofinsretido numeric(15,2),  ");
	        sql.Append("valorcsllretido numeric(15,2),  ");
	        sql.Append("valorbaseirrf numeric(15,2),  ");
	        sql.Append("valorirrfretido numeric(15,2),  ");
	        sql.Append("valorbaseinss numeric(15,2),  ");
	        sql.Append("valorinss numeric(15,2), ");
	        sql.Append("modalidadefrete varchar,  ");
	        sql.Append("cnpjcpftransportadora varchar,  ");
	        sql.Append("razaosocialtransportadora varchar,  ");
	        sql.Append("inscricaoestadualtransportadora varchar,  ");
	        sql.Append("endereconumerotransportadora varchar,  ");
	        sql.Append("cidadetransportadora varchar,  ");
	        sql.Append("uftransportadora varchar, ");
	        // These retention columns use numeric(13,2) and numeric(3,2), not the (15,2) used for
	        // the main totals; numeric(3,2) holds values only up to 9.99.
	        sql.Append("valorservicoicms numeric(13,2), ");
	        sql.Append("valorbaseretencaoicms numeric(13,2), ");
	        sql.Append("percaliquotaretencaoicms numeric(3,2), ");
	        sql.Append("valoricmsretido numeric(13,2), ");
	        sql.Append("naturezaoperacaoretencao varchar, ");
	        sql.Append("codigoibgeretencao int, ");
	        sql.Append("placaveiculo varchar, ");
	        sql.Append("ufemplacamentoveiculo varchar, ");
	        sql.Append("placareboque1 varchar, ");
	        sql.Append("ufemplacamentoreboque1 varchar, ");
	        sql.Append("placareboque2 varchar, ");
	        sql.Append("ufemplacamentoreboque2 varchar, ");
	        sql.Append("placareboque3 varchar, ");
	        sql.Append("ufemplacamentoreboque3 varchar, ");
	        sql.Append("quantidadetotalvolumes int, ");
	        sql.Append("especiemercadoria varchar, ");
	        sql.Append("marcamercadoria varchar, ");
	        sql.Append("numeromercadoria varchar, ");
	        // The two weights keep three decimal places, so a value such as 1234.567 reaches
	        // PesoLiquido unrounded as a decimal.
	        sql.Append("pesoliquido numeric(13,3), ");
	        sql.Append("pesobruto numeric(13,3), ");
	        sql.Append("numerolacre varchar, ");
	        sql.Append("informacaoadicionalfisco varchar)");

            try
            {
              using ( PgSqlCommand cmd = new PgSqlCommand(sql.ToString(), this.connection))
              {
                  // A null UF is sent as an empty string rather than NULL, and the ::VARCHAR cast
                  // in the SQL fixes the argument type for the function call.
                  cmd.Parameters.Add("@UF", PgSqlType.VarChar).Value = pUF ?? String.Empty;

                  cmd.CommandTimeout = 0;

                  try
                  {
                      // Opened only after the command is fully built; the finally below closes it
                      // again when the connection is owned.
                      this.CreateConnection();

                      using (PgSqlDataReader reader = cmd.ExecuteReader())
                      {
                          // This exception is raised inside the outer try, so the caller receives
                          // it rewrapped as "Não existe Nota fiscal para emissão" followed by a
                          // tab and nothing else.
                          if (!reader.HasRows)
                              throw new Exception("Não existe Nota fiscal para emissão");

                          while (reader.Read())
                          {
                              NFeEnvio nfe = new NFeEnvio();
                              // Grupo, Empresa and NumeroLote come from the arguments, not from
                              // the row, while Filial and Unidade are read from each row, so one
                              // call can return invoices for several branches and units.
                              nfe.Grupo = pGrupo;
                              nfe.Empresa = pEmpresa;
                              nfe.Filial = Convert.ToInt32(reader["filial"]);
                              nfe.Unidade = Convert.ToInt32(reader["unidade"]);
                              nfe.DiferenciadorNumero = Convert.ToInt32(reader["diferenciadornumero"]);
                              nfe.NumeroLote = pNumeroLote;                              
                              // Converted through the value's string form, so the column must hold
                              // integer text; for example 1 becomes "1" and then 1, while a NULL
                              // becomes an empty string and fails to parse.
                              nfe.Serie = Convert.ToInt32(reader["serie"].ToString());
                              // Always the constant 12, whatever pTipodocumento was passed to the
                              // query.
                              nfe.TipoDocumento = 12;
                              // Columns read with Convert.ToString and no guard turn a NULL into
                              // an empty string. Columns read with ToInt32 or ToDecimal and no
                              // guard must not be NULL, because those conversions throw on DBNull
                              // and abort the whole call.
                              nfe.CodigoIBGEEstado = Convert.ToString(reader["codigoibgeestado"]);
                              nfe.ChaveAcesso = Convert.ToString(reader["chaveacesso"]);
                              nfe.CfopNf = Convert.ToInt32(reader["cfopnf"]);
                              nfe.NaturezaOperacaoDescricao = Convert.ToString(reader["naturezaoperacaodescricao"]);
                              nfe.FormaPagamento = Convert.ToString(reader["formapagamento"]);
                              nfe.Modelo = Convert.ToString(reader["modelo"]);
                              nfe.SerieNotaFiscal = Convert.ToString(reader["serienotafiscal"]);
                              nfe.Numero = Convert.ToInt32(reader["numero"]);
                              nfe.DtEmissao = Convert.ToString(reader["dtemissao"]);
                              nfe.DtSaida = Convert.ToString(reader["dtsaida"]);
                              nfe.HoraSaida = Convert.ToString(reader["hsaida"]);
                              nfe.NaturezaOperacao = Convert.ToString(reader["naturezaoperacao"]);
                              nfe.CodigoIBGECidadeEmissor = Convert.ToInt32(reader["codigoibgecidadeemissor"]);
                              nfe.OrientacaoFormularioDocumentoEletronico = Convert.ToString(reader["orientacaoformulariodocumentoeletronico"]);
                              nfe.ContingenciaNFe = Convert.ToString(reader["contingencianfe"]);
                              nfe.DigitoChaveAcesso = Convert.ToString(reader["digitochaveacesso"]);

                              // Optional columns are copied only when not NULL; otherwise the
                              // property keeps whatever value NFeEnvio starts with. This pattern
                              // repeats for every guarded field below.
                              if (!(Convert.IsDBNull(reader["chaveacessonfeestorno"])))
                                  nfe.ChaveAcessoEstorno = Convert.ToString(reader["chaveacessonfeestorno"]);

                              nfe.AmbienteEmissaoNFe = Convert.ToString(reader["ambienteemissaonfe"]);
                              nfe.FinalidadeEmissaoNFe = Convert.ToString(reader["finalidadeemissaonfe"]);
                              nfe.ProcessoEmissao = Convert.ToString(reader["processoemissao"]);
                              nfe.VersaoSistema = Convert.ToString(reader["versaosistema"]);
                              nfe.CNPJ = Convert.ToString(reader["cnpj"]);
                              nfe.NomeEmpresa = Convert.ToString(reader["nomeempresa"]);
                              nfe.InscricaoEstadual = Convert.ToString(reader["inscricaoestadual"]);
                              nfe.InscricaoMunicipal = Convert.ToString(reader["inscricaomunicipal"]);
                              nfe.RegimeTributario = Convert.ToString(reader["regimetributario"]);

                              if (!(Convert.IsDBNull(reader["atividadeeconomica"])))
                                  nfe.AtividadeEconomica = Convert.ToInt32(reader["atividadeeconomica"]);

                              nfe.Endereco = Convert.ToString(reader["endereco"]);
                              nfe.EnderecoNumero = Convert.ToInt32(reader["endereconumero"]);
                              nfe.Complemento = Convert.ToString(reader["complemento"]);
                              nfe.Bairro = Convert.ToString(reader["bairro"]);
                              nfe.CodigoIBGECidade = Convert.ToInt32(reader["codigoibgecidade"]);
                              nfe.Cidade = Convert.ToString(reader["cidade"]);
                              nfe.UF = Convert.ToString(reader["uf"]);
                              nfe.CEP = Convert.ToInt32(reader["cep"]);
                              nfe.NomePais = Convert.ToString(reader["nomepais"]);
                              nfe.Fone = Convert.ToString(reader["fone"]);
                              nfe.CNPJCPFDestinatario = Convert.ToString(reader["cnpjcpfdestinatario"]);
                              nfe.RazaoSocialDestinatario = Convert.ToString(reader["razaosocialdestinatario"]);
                              nfe.NomeFantasiaDestinatario = Convert.ToString(reader["nomefantasiadestinatario"]);
                              nfe.InscricaoEstadualDestinatario = Convert.ToString(reader["inscricaoestadualdestinatario"]);
                              nfe.InscricaoSUFRAMADestinatario = Convert.ToString(reader["inscricaosuframadestinatario"]);
                              nfe.EnderecoDestinatario = Convert.ToString(reader["enderecodestinatario"]);
                              nfe.NumeroDestinatario = Convert.ToString(reader["numerodestinatario"]);
                              nfe.ComplementoDestinatario = Convert.ToString(reader["complementodestinatario"]);
                              nfe.BairroDestinatario = Convert.ToString(reader["bairrodestinatario"]);

                              if (!(Convert.IsDBNull(reader["codigoibgedestinatario"])))
                                  nfe.CodigoIBGEDestinatario = Convert.ToInt32(reader["codigoibgedestinatario"]);

                              nfe.CidadeDestinatario = Convert.ToString(reader["cidadedestinatario"]);
                              nfe.UFDestinatario = Convert.ToString(reader["ufdestinatario"]);

                              if (!(Convert.IsDBNull(reader["cepdestinatario"])))
                                  nfe.CEPDestinatario = Convert.ToInt32(reader["cepdestinatario"]);

                              nfe.PaisDestinatario = Convert.ToString(reader["paisdestinatario"]);
                              // The only field read through BancoDados.Cast.ToString instead of
                              // Convert.ToString.
                              nfe.CodigoPaisDestinatario = BancoDados.Cast.ToString(reader["codigopaisdestinatario"]);
                              nfe.FoneDestinatario = Convert.ToString(reader["fonedestinatario"]);
                              // Money columns declared numeric(15,2) map to decimal without
                              // rounding, for example 1500.75 stays 1500.75.
                              nfe.ValorBaseICMS = Convert.ToDecimal(reader["valorbaseicms"]);
                              nfe.ValorICMS = Convert.ToDecimal(reader["valoricms"]);
                              nfe.ValorBaseSubstituicaoTributaria = Convert.ToDecimal(reader["valorbasesubstituicaotributaria"]);
                              nfe.ValorSubstituicaoTributaria = Convert.ToDecimal(reader["valorsubstituicaotributaria"]);
                              nfe.ValorTotalProdutosServicos = Convert.ToDecimal(reader["valortotalprodutosservicos"]);
                              nfe.ValorFrete = Convert.ToDecimal(reader["valorfrete"]);
                              nfe.ValorSeguro = Convert.ToDecimal(reader["valorseguro"]);
                              nfe.ValorDesconto = Convert.ToDecimal(reader["valordesconto"]);

                              if (!(Convert.IsDBNull(reader["valorimpostoimportacao"])))
                                  nfe.ValorImpostoImportacao = Convert.ToDecimal(reader["valorimpostoimportacao"]);

                              nfe.ValorIPI = Convert.ToDecimal(reader["valoripi"]);
                              nfe.ValorPIS = Convert.ToDecimal(reader["valorpis"]);
                              nfe.ValorCOFINS = Convert.ToDecimal(reader["valorcofins"]);
                              nfe.ValorOutrasDespesasAcessorias = Convert.ToDecimal(reader["valoroutrasdespesasacessorias"]);
                              nfe.ValorTotalNotaFiscal = Convert.ToDecimal(reader["valortotalnotafiscal"]);
                              nfe.ValorAproximadoTributos = Convert.ToDecimal(reader["valoraproximadotributos"]);
                              nfe.ValorPISRetido = Convert.ToDecimal(reader["valorpisretido"]);
                              nfe.ValorCOFINSRetido = Convert.ToDecimal(reader["valorcofinsretido"]);
                              nfe.ValorCSLLRetido = Convert.ToDecimal(reader["valorcsllretido"]);
                              nfe.ValorBaseIRRF = Convert.ToDecimal(reader["valorbaseirrf"]);
                              nfe.ValorIRRFRetido = Convert.ToDecimal(reader["valorirrfretido"]);
                              nfe.ValorBaseINSS = Convert.ToDecimal(reader["valorbaseinss"]);
                              nfe.ValorINSS = Convert.ToDecimal(reader["valorinss"]);
                              nfe.ModalidadeFrete = Convert.ToString(reader["modalidadefrete"]);
                              nfe.CnpjCpfTransportadora = Convert.ToString(reader["cnpjcpftransportadora"]);
                              nfe.RazaoSocialTransportadora = Convert.ToString(reader["razaosocialtransportadora"]);
                              nfe.InscricaoEstadualTransportadora = Convert.ToString(reader["inscricaoestadualtransportadora"]);
                              nfe.EnderecoNumeroTransportadora = Convert.ToString(reader["endereconumerotransportadora"]);
                              nfe.CidadeTransportadora = Convert.ToString(reader["cidadetransportadora"]);
                              // The property name UFTrasnportadora is used exactly as NFeEnvio
                              // declares it.
                              nfe.UFTrasnportadora = Convert.ToString(reader["uftransportadora"]);

                              if (!(Convert.IsDBNull(reader["valorservicoicms"])))
                                  nfe.ValorServicoICMS = Convert.ToDecimal(reader["valorservicoicms"]);

                              if (!(Convert.IsDBNull(reader["valorbaseretencaoicms"])))
                                  nfe.ValorBaseRetencaoICMS = Convert.ToDecimal(reader["valorbaseretencaoicms"]);

                              // Declared numeric(3,2) in the column list, so the value read here
                              // is at most 9.99 in magnitude.
                              if (!(Convert.IsDBNull(reader["percaliquotaretencaoicms"])))
                                  nfe.PercAliquotaRetencaoICMS = Convert.ToDecimal(reader["percaliquotaretencaoicms"]);

                              if (!(Convert.IsDBNull(reader["valoricmsretido"])))
                                  nfe.ValorICMSRetido = Convert.ToDecimal(reader["valoricmsretido"]);

                              nfe.NaturezaOperacaoRetencao = Convert.ToString(reader["naturezaoperacaoretencao"]);

                              if (!(Convert.IsDBNull(reader["codigoibgeretencao"])))
                                  nfe.CodigoIBGERetencao = Convert.ToInt32(reader["codigoibgeretencao"]);

                              nfe.PlacaVeiculo = Convert.ToString(reader["placaveiculo"]);
                              nfe.UFEmplacamentoVeiculo = Convert.ToString(reader["ufemplacamentoveiculo"]);
                              nfe.PlacaReboque1 = Convert.ToString(reader["placareboque1"]);
                              nfe.UFEmplacamentoReboque1 = Convert.ToString(reader["ufemplacamentoreboque1"]);
                              nfe.PlacaReboque2 = Convert.ToString(reader["placareboque2"]);
                              nfe.UFEmplacamentoReboque2 = Convert.ToString(reader["ufemplacamentoreboque2"]);
                              nfe.PlacaReboque3 = Convert.ToString(reader["placareboque3"]);
                              nfe.UFEmplacamentoReboque3 = Convert.ToString(reader["ufemplacamentoreboque3"]);

                              if (!(Convert.IsDBNull(reader["quantidadetotalvolumes"])))
                                  nfe.QuantidadeTotalVolumes = Convert.ToInt32(reader["quantidadetotalvolumes"]);

                              nfe.EspecieMercadoria = Convert.ToString(reader["especiemercadoria"]);
                              nfe.MarcaMercadoria = Convert.ToString(reader["marcamercadoria"]);
                              nfe.NumeroMercadoria = Convert.ToString(reader["numeromercadoria"]);

                              if (!(Convert.IsDBNull(reader["pesoliquido"])))
                                  nfe.PesoLiquido = Convert.ToDecimal(reader["pesoliquido"]);

                              if (!(Convert.IsDBNull(reader["pesobruto"])))
                                  nfe.PesoBruto = Convert.ToDecimal(reader["pesobruto"]);

                              if (!(Convert.IsDBNull(reader["numerolacre"])))
                                  nfe.NumeroLacre = Convert.ToString(reader["numerolacre"]);

                              if (!(Convert.IsDBNull(reader["informacaoadicionalfisco"])))
                                  nfe.InformacoesAdicionaisFisco = Convert.ToString(reader["informacaoadicionalfisco"]);

                              // Built per row on this.connection, with the reader still open, and
                              // called with keys taken from the row just mapped: group, company,
                              // branch, unit, CNPJ, DiferenciadorNumero, series and number. Its
                              // result becomes InformacoesComplementares.
                              NotaFiscalSaida_Obs _nfObs = new NotaFiscalSaida_Obs(this.connection);

                              nfe.InformacoesComplementares = _nfObs.GetObservacao(nfe.Grupo, nfe.Empresa, nfe.Filial
                                                                                            , nfe.Unidade, nfe.CNPJ, nfe.DiferenciadorNumero
                                                                                            , nfe.Serie, nfe.Numero);

                              // Also built per row on the same connection and called with the same
                              // eight keys; its result is stored in NFRef.
                              NotaFiscalSaida_Referenciado _nfRef = new NotaFiscalSaida_Referenciado(this.connection);
                              nfe.NFRef = _nfRef.Select(nfe.Grupo, nfe.Empresa, nfe.Filial
                                                                  , nfe.Unidade, nfe.CNPJ, nfe.DiferenciadorNumero
                                                                  , nfe.Serie, nfe.Numero);                              
                              
                              // Added only after every column and both helper lookups succeed, so
                              // a failure in any row ends the call without returning a partial
                              // list.
                              retorno.Add(nfe);
                          }
                      }

                      // Returned after the reader has been disposed; the finally then closes an
                      // owned connection before control goes back to the caller.
                      return retorno;

                  }
                  finally
                  {
                      this.CloseConnection();
                  }
              }
            }
            catch (Exception e)
            {
                // Same rewrap as SelectGeraLote: the caller gets a plain Exception made of the
                // original message, a tab and the inner exception's text, with the original
                // exception not kept as InnerException.
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
        }
    }
}
