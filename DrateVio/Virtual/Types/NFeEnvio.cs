/*
 * Carries the header of one NF-e: the identifying numbers, emitter, recipient, tax totals,
 * transport and volume data, free texts and a list of referenced notes. Every member is a plain
 * field behind a get/set property, and no value is derived from another, checked or formatted, so
 * totals, dates and codes must be filled in by the caller. The items are not held here;
 * NFeEnvioItem repeats the same identifying fields instead. A new instance starts with nulls,
 * zeros and a null NFRef list.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// NF-e header data used to build the XML sent.
    /// </summary>
    public class NFeEnvio
    {
        #region Atributos Privados

        /// <summary>
        /// Grupo, Empresa, Filial and Unidade appear with the same names and types in NFeEnvioItem.
        /// </summary>
        private int grupo;
        private int empresa;
        private int filial;
        private int unidade;
        /// <summary>
        /// DiferenciadorNumero, Serie and Numero are, with the four fields above, the identifying
        /// fields NFeEnvioItem repeats.
        /// </summary>
        private int diferenciadorNumero;
        /// <summary>
        /// The only long field: it holds up to 9,223,372,036,854,775,807, while Numero as an int
        /// stops at 2,147,483,647.
        /// </summary>
        private long numeroLote;
        /// <summary>
        /// Serie is an int while SerieNotaFiscal below is a string; the class keeps the two apart
        /// and never copies one into the other.
        /// </summary>
        private int serie;
        /// <summary>
        /// A plain int, not EnumTipoDocumento: assigning (int)EnumTipoDocumento.NFe stores 12, and
        /// nothing rejects other numbers.
        /// </summary>
        private int tipoDocumento;
        /// <summary>
        /// A string here, while Estado.CodigoIBGE and the city codes in this class are ints; as
        /// text it keeps any leading zero the caller supplies.
        /// </summary>
        private string codigoIBGEEstado;
        /// <summary>
        /// ChaveAcesso, DigitoChaveAcesso and ChaveAcessoEstorno are independent strings; setting
        /// the key neither fills nor checks the digit.
        /// </summary>
        private string chaveAcesso;
        /// <summary>
        /// CfopNf is numeric while NaturezaOperacao and NaturezaOperacaoDescricao are text, and the
        /// class keeps no link between the code and its texts.
        /// </summary>
        private int cfopNf;
        private string naturezaOperacaoDescricao;
        /// <summary>
        /// A string, whereas Types.Enum.TipoPagamento uses numbers; the class does no conversion
        /// between them.
        /// </summary>
        private string formaPagamento;
        private string modelo;
        private string serieNotaFiscal;
        private int numero;
        /// <summary>
        /// Dates and the exit time are strings, so they keep exactly the text assigned; nothing
        /// parses them or checks that DtSaida is not before DtEmissao.
        /// </summary>
        private string dtEmissao;
        private string dtSaida;
        private string horaSaida;
        private string naturezaOperacao;
        private int codigoIBGECidadeEmissor;
        private string orientacaoFormularioDocumentoEletronico;
        /// <summary>
        /// Contingency, environment, purpose and process values are strings rather than enums, so
        /// any text is accepted.
        /// </summary>
        private string contingenciaNFe;
        private string digitoChaveAcesso;
        private string chaveAcessoEstorno;
        private string ambienteEmissaoNFe;
        private string finalidadeEmissaoNFe;
        private string processoEmissao;
        /// <summary>
        /// Holds whatever text the caller assigns; nothing here reads the running assembly's
        /// version.
        /// </summary>
        private string versaoSistema;
        /// <summary>
        /// Emitter data starts here; CNPJ is a string, so leading zeros survive, while
        /// EnderecoNumero and CEP below are ints.
        /// </summary>
        private string cnpj;
        private string nomeEmpresa;
        private string inscricaoEstadual;
        private string inscricaoMunicipal;
        /// <summary>
        /// RegimeTributario is text while AtividadeEconomica is an int; unset, they read null and
        /// 0.
        /// </summary>
        private string regimeTributario;
        private int atividadeEconomica;
        private string endereco;
        /// <summary>
        /// An int, so a house number containing letters cannot be stored here, unlike the string
        /// NumeroDestinatario.
        /// </summary>
        private int enderecoNumero;
        private string complemento;
        private string bairro;
        /// <summary>
        /// The emitter address's city code, stored apart from CodigoIBGECidadeEmissor above; the
        /// class does not keep the two equal.
        /// </summary>
        private int codigoIBGECidade;
        private string cidade;
        private string uf;
        /// <summary>
        /// Held as int, so a postal code with leading zeros loses them: 01310100 is stored as
        /// 1310100, and a writer needing eight digits has to pad it.
        /// </summary>
        private int cep;
        private string nomePais;
        private string fone;
        /// <summary>
        /// Recipient data: NumeroDestinatario is a string, unlike the emitter's int EnderecoNumero,
        /// while CodigoIBGEDestinatario and CEPDestinatario are ints like the emitter's.
        /// </summary>
        private string cnpjcpfDestinatario;
        private string razaoSocialDestinatario;
        private string nomeFantasiaDestinatario;
        private string inscricaoEstadualDestinatario;
        private string inscricaoSUFRAMADestinatario;
        private string enderecoDestinatario;
        private string numeroDestinatario;
        private string complementoDestinatario;
        private string bairroDestinatario;
        private int codigoIBGEDestinatario;
        private string cidadeDestinatario;
        private string ufDestinatario;
        /// <summary>
        /// Same int storage as CEP, so leading zeros are dropped here as well.
        /// </summary>
        private int cepDestinatario;
        private string paisDestinatario;
        /// <summary>
        /// The recipient's country code is a string, and the emitter side has NomePais but no
        /// country code field.
        /// </summary>
        private string codigoPaisDestinatario;
        private string foneDestinatario;
        /// <summary>
        /// Tax totals start here; each is a decimal set by the caller, and the class never sums the
        /// items or the parts.
        /// </summary>
        private decimal valorBaseICMS;
        private decimal valorICMS;
        private decimal valorBaseSubstituicaoTributaria;
        private decimal valorSubstituicaoTributaria;
        /// <summary>
        /// decimal keeps base-10 digits and the scale given, so 10.50m stays 10.50 and 0.1m + 0.2m
        /// is exactly 0.3m; no rounding happens in the setter.
        /// </summary>
        private decimal valorTotalProdutosServicos;
        private decimal valorFrete;
        private decimal valorSeguro;
        private decimal valorDesconto;
        private decimal valorImpostoImportacao;
        private decimal valorIPI;
        /// <summary>
        /// PIS and COFINS totals are separate from the retained PIS and COFINS below, and neither
        /// pair is derived from the other.
        /// </summary>
        private decimal valorPIS;
        private decimal valorCOFINS;
        private decimal valorOutrasDespesasAcessorias;
        /// <summary>
        /// Not computed: with ValorTotalProdutosServicos 100 and ValorFrete 10, this still reads 0
        /// until a value is assigned, and later changes to ValorFrete leave it as it was.
        /// </summary>
        private decimal valorTotalNotaFiscal;
        private decimal valorAproximadoTributos;
        /// <summary>
        /// Retained PIS, COFINS and CSLL amounts follow, each set on its own.
        /// </summary>
        private decimal valorPISRetido;
        private decimal valorCOFINSRetido;
        private decimal valorCSLLRetido;
        /// <summary>
        /// IRRF and INSS each have a base and an amount, and neither amount is computed from its
        /// base.
        /// </summary>
        private decimal valorBaseIRRF;
        private decimal valorIRRFRetido;
        private decimal valorBaseINSS;
        private decimal valorINSS;
        /// <summary>
        /// Transport data: ModalidadeFrete is a string code, and the carrier fields are all
        /// strings.
        /// </summary>
        private string modalidadeFrete;
        private string cnpjCpfTransportadora;
        private string razaoSocialTransportadora;
        private string inscricaoEstadualTransportadora;
        /// <summary>
        /// One string for the carrier's address and number, unlike the emitter's separate Endereco
        /// and EnderecoNumero.
        /// </summary>
        private string enderecoNumeroTransportadora;
        private string cidadeTransportadora;
        private string ufTrasnportadora;
        /// <summary>
        /// ICMS retention on the transport service: base, rate and retained amount are stored
        /// separately, and the retained amount is not derived from base times rate.
        /// </summary>
        private decimal valorServicoICMS;
        private decimal valorBaseRetencaoICMS;
        /// <summary>
        /// Stored as given; the class does not divide it by 100 or otherwise scale it.
        /// </summary>
        private decimal percAliquotaRetencaoICMS;
        private decimal valorICMSRetido;
        /// <summary>
        /// Text and an int city code for the retention, held apart from the emitter's and
        /// recipient's codes.
        /// </summary>
        private string naturezaOperacaoRetencao;
        private int codigoIBGERetencao;
        /// <summary>
        /// One vehicle plate plus exactly three trailer slots, each with its own UF; a fourth
        /// trailer has no field.
        /// </summary>
        private string placaVeiculo;
        private string ufEmplacamentoVeiculo;
        private string placaReboque1;
        private string ufEmplacamentoReboque1;
        private string placaReboque2;
        private string ufEmplacamentoReboque2;
        private string placaReboque3;
        private string ufEmplacamentoReboque3;
        /// <summary>
        /// An int, so only whole volumes count, and 0 is both the default and a storable count.
        /// </summary>
        private int quantidadeTotalVolumes;
        private string especieMercadoria;
        private string marcaMercadoria;
        private string numeroMercadoria;
        private decimal pesoLiquido;
        private decimal pesoBruto;
        /// <summary>
        /// A single string; the class has no list of seals.
        /// </summary>
        private string numeroLacre;
        /// <summary>
        /// Free texts passed through unchanged, with no length limit enforced here.
        /// </summary>
        private string informacoesAdicionaisFisco;
        private string informacoesComplementares;
        /// <summary>
        /// Null on a new instance, since no constructor creates the list; a caller must assign a
        /// List before adding to NFRef, or Add throws NullReferenceException.
        /// </summary>
        private List<NFeEnvioNFRef> nfRef;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public int Grupo
        {
            get { return grupo; }
            set { grupo = value; }
        }

        public int Empresa
        {
            get { return empresa; }
            set { empresa = value; }
        }

        public int Filial
        {
            get { return filial; }
            set { filial = value; }
        }

        public int Unidade
        {
            get { return unidade; }
            set { unidade = value; }
        }

        public int DiferenciadorNumero
        {
            get { return diferenciadorNumero; }
            set { diferenciadorNumero = value; }
        }

        /// <summary>
        /// The getter returns long, so assigning it to an int variable needs an explicit cast and
        /// can overflow above 2,147,483,647.
        /// </summary>
        public long NumeroLote
        {
            get { return numeroLote; }
            set { numeroLote = value; }
        }

        public int Serie
        {
            get { return serie; }
            set { serie = value; }
        }

        /// <summary>
        /// Getter and setter pass the int straight through, so comparisons against
        /// EnumTipoDocumento need a cast.
        /// </summary>
        public int TipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }

        public string CodigoIBGEEstado
        {
            get { return codigoIBGEEstado; }
            set { codigoIBGEEstado = value; }
        }

        public string ChaveAcesso
        {
            get { return chaveAcesso; }
            set { chaveAcesso = value; }
        }

        public int CfopNf
        {
            get { return cfopNf; }
            set { cfopNf = value; }
        }

        public string NaturezaOperacaoDescricao
        {
            get { return naturezaOperacaoDescricao; }
            set { naturezaOperacaoDescricao = value; }
        }

        public string FormaPagamento
        {
            get { return formaPagamento; }
            set { formaPagamento = value; }
        }

        public string Modelo
        {
            get { return modelo; }
            set { modelo = value; }
        }

        public string SerieNotaFiscal
        {
            get { return serieNotaFiscal; }
            set { serieNotaFiscal = value; }
        }

        public int Numero
        {
            get { return numero; }
            set { numero = value; }
        }

        public string DtEmissao
        {
            get { return dtEmissao; }
            set { dtEmissao = value; }
        }

        public string DtSaida
        {
            get { return dtSaida; }
            set { dtSaida = value; }
        }

        public string HoraSaida
        {
            get { return horaSaida; }
            set { horaSaida = value; }
        }

        public string NaturezaOperacao
        {
            get { return naturezaOperacao; }
            set { naturezaOperacao = value; }
        }

        public int CodigoIBGECidadeEmissor
        {
            get { return codigoIBGECidadeEmissor; }
            set { codigoIBGECidadeEmissor = value; }
        }

        public string OrientacaoFormularioDocumentoEletronico
        {
            get { return orientacaoFormularioDocumentoEletronico; }
            set { orientacaoFormularioDocumentoEletronico = value; }
        }

        public string ContingenciaNFe
        {
            get { return contingenciaNFe; }
            set { contingenciaNFe = value; }
        }

        public string DigitoChaveAcesso
        {
            get { return digitoChaveAcesso; }
            set { digitoChaveAcesso = value; }
        }

        public string ChaveAcessoEstorno
        {
            get { return chaveAcessoEstorno; }
            set { chaveAcessoEstorno = value; }
        }

        public string AmbienteEmissaoNFe
        {
            get { return ambienteEmissaoNFe; }
            set { ambienteEmissaoNFe = value; }
        }

        public string FinalidadeEmissaoNFe
        {
            get { return finalidadeEmissaoNFe; }
            set { finalidadeEmissaoNFe = value; }
        }

        public string ProcessoEmissao
        {
            get { return processoEmissao; }
            set { processoEmissao = value; }
        }

        public string VersaoSistema
        {
            get { return versaoSistema; }
            set { versaoSistema = value; }
        }

        public string CNPJ
        {
            get { return cnpj; }
            set { cnpj = value; }
        }

        public string NomeEmpresa
        {
            get { return nomeEmpresa; }
            set { nomeEmpresa = value; }
        }

        public string InscricaoEstadual
        {
            get { return inscricaoEstadual; }
            set { inscricaoEstadual = value; }
        }

        public string InscricaoMunicipal
        {
            get { return inscricaoMunicipal; }
            set { inscricaoMunicipal = value; }
        }

        public string RegimeTributario
        {
            get { return regimeTributario; }
            set { regimeTributario = value; }
        }

        public int AtividadeEconomica
        {
            get { return atividadeEconomica; }
            set { atividadeEconomica = value; }
        }

        public string Endereco
        {
            get { return endereco; }
            set { endereco = value; }
        }

        public int EnderecoNumero
        {
            get { return enderecoNumero; }
            set { enderecoNumero = value; }
        }

        public string Complemento
        {
            get { return complemento; }
            set { complemento = value; }
        }

        public string Bairro
        {
            get { return bairro; }
            set { bairro = value; }
        }

        public int CodigoIBGECidade
        {
            get { return codigoIBGECidade; }
            set { codigoIBGECidade = value; }
        }

        public string Cidade
        {
            get { return cidade; }
            set { cidade = value; }
        }

        public string UF
        {
            get { return uf; }
            set { uf = value; }
        }

        public int CEP
        {
            get { return cep; }
            set { cep = value; }
        }

        public string NomePais
        {
            get { return nomePais; }
            set { nomePais = value; }
        }

        public string Fone
        {
            get { return fone; }
            set { fone = value; }
        }

        public string CNPJCPFDestinatario
        {
            get { return cnpjcpfDestinatario; }
            set { cnpjcpfDestinatario = value; }
        }

        public string RazaoSocialDestinatario
        {
            get { return razaoSocialDestinatario; }
            set { razaoSocialDestinatario = value; }
        }

        public string NomeFantasiaDestinatario
        {
            get { return nomeFantasiaDestinatario; }
            set { nomeFantasiaDestinatario = value; }
        }

        public string InscricaoEstadualDestinatario
        {
            get { return inscricaoEstadualDestinatario; }
            set { inscricaoEstadualDestinatario = value; }
        }

        public string InscricaoSUFRAMADestinatario
        {
            get { return inscricaoSUFRAMADestinatario; }
            set { inscricaoSUFRAMADestinatario = value; }
        }

        public string EnderecoDestinatario
        {
            get { return enderecoDestinatario; }
            set { enderecoDestinatario = value; }
        }

        public string NumeroDestinatario
        {
            get { return numeroDestinatario; }
            set { numeroDestinatario = value; }
        }

        public string ComplementoDestinatario
        {
            get { return complementoDestinatario; }
            set { complementoDestinatario = value; }
        }

        public string BairroDestinatario
        {
            get { return bairroDestinatario; }
            set { bairroDestinatario = value; }
        }

        public int CodigoIBGEDestinatario
        {
            get { return codigoIBGEDestinatario; }
            set { codigoIBGEDestinatario = value; }
        }

        public string CidadeDestinatario
        {
            get { return cidadeDestinatario; }
            set { cidadeDestinatario = value; }
        }

        public string UFDestinatario
        {
            get { return ufDestinatario; }
            set { ufDestinatario = value; }
        }

        public int CEPDestinatario
        {
            get { return cepDestinatario; }
            set { cepDestinatario = value; }
        }

        public string PaisDestinatario
        {
            get { return paisDestinatario; }
            set { paisDestinatario = value; }
        }

        public string CodigoPaisDestinatario
        {
            get { return codigoPaisDestinatario; }
            set { codigoPaisDestinatario = value; }
        }

        public string FoneDestinatario
        {
            get { return foneDestinatario; }
            set { foneDestinatario = value; }
        }

        public decimal ValorBaseICMS
        {
            get { return valorBaseICMS; }
            set { valorBaseICMS = value; }
        }

        public decimal ValorICMS
        {
            get { return valorICMS; }
            set { valorICMS = value; }
        }

        public decimal ValorBaseSubstituicaoTributaria
        {
            get { return valorBaseSubstituicaoTributaria; }
            set { valorBaseSubstituicaoTributaria = value; }
        }

        public decimal ValorSubstituicaoTributaria
        {
            get { return valorSubstituicaoTributaria; }
            set { valorSubstituicaoTributaria = value; }
        }

        public decimal ValorTotalProdutosServicos
        {
            get { return valorTotalProdutosServicos; }
            set { valorTotalProdutosServicos = value; }
        }

        public decimal ValorFrete
        {
            get { return valorFrete; }
            set { valorFrete = value; }
        }

        public decimal ValorSeguro
        {
            get { return valorSeguro; }
            set { valorSeguro = value; }
        }

        public decimal ValorDesconto
        {
            get { return valorDesconto; }
            set { valorDesconto = value; }
        }

        public decimal ValorImpostoImportacao
        {
            get { return valorImpostoImportacao; }
            set { valorImpostoImportacao = value; }
        }

        public decimal ValorIPI
        {
            get { return valorIPI; }
            set { valorIPI = value; }
        }

        public decimal ValorPIS
        {
            get { return valorPIS; }
            set { valorPIS = value; }
        }

        public decimal ValorCOFINS
        {
            get { return valorCOFINS; }
            set { valorCOFINS = value; }
        }

        public decimal ValorOutrasDespesasAcessorias
        {
            get { return valorOutrasDespesasAcessorias; }
            set { valorOutrasDespesasAcessorias = value; }
        }

        public decimal ValorTotalNotaFiscal
        {
            get { return valorTotalNotaFiscal; }
            set { valorTotalNotaFiscal = value; }
        }

        public decimal ValorAproximadoTributos
        {
            get { return valorAproximadoTributos; }
            set { valorAproximadoTributos = value; }
        }

        public decimal ValorPISRetido
        {
            get { return valorPISRetido; }
            set { valorPISRetido = value; }
        }

        public decimal ValorCOFINSRetido
        {
            get { return valorCOFINSRetido; }
            set { valorCOFINSRetido = value; }
        }

        public decimal ValorCSLLRetido
        {
            get { return valorCSLLRetido; }
            set { valorCSLLRetido = value; }
        }

        public decimal ValorBaseIRRF
        {
            get { return valorBaseIRRF; }
            set { valorBaseIRRF = value; }
        }

        public decimal ValorIRRFRetido
        {
            get { return valorIRRFRetido; }
            set { valorIRRFRetido = value; }
        }

        public decimal ValorBaseINSS
        {
            get { return valorBaseINSS; }
            set { valorBaseINSS = value; }
        }

        public decimal ValorINSS
        {
            get { return valorINSS; }
            set { valorINSS = value; }
        }

        public string ModalidadeFrete
        {
            get { return modalidadeFrete; }
            set { modalidadeFrete = value; }
        }

        public string CnpjCpfTransportadora
        {
            get { return cnpjCpfTransportadora; }
            set { cnpjCpfTransportadora = value; }
        }

        public string RazaoSocialTransportadora
        {
            get { return razaoSocialTransportadora; }
            set { razaoSocialTransportadora = value; }
        }

        public string InscricaoEstadualTransportadora
        {
            get { return inscricaoEstadualTransportadora; }
            set { inscricaoEstadualTransportadora = value; }
        }

        public string EnderecoNumeroTransportadora
        {
            get { return enderecoNumeroTransportadora; }
            set { enderecoNumeroTransportadora = value; }
        }

        public string CidadeTransportadora
        {
            get { return cidadeTransportadora; }
            set { cidadeTransportadora = value; }
        }

        public string UFTrasnportadora
        {
            get { return ufTrasnportadora; }
            set { ufTrasnportadora = value; }
        }

        public decimal ValorServicoICMS
        {
            get { return valorServicoICMS; }
            set { valorServicoICMS = value; }
        }

        public decimal ValorBaseRetencaoICMS
        {
            get { return valorBaseRetencaoICMS; }
            set { valorBaseRetencaoICMS = value; }
        }

        /// <summary>
        /// No range check: 150 or -5 is stored as readily as 12.
        /// </summary>
        public decimal PercAliquotaRetencaoICMS
        {
            get { return percAliquotaRetencaoICMS; }
            set { percAliquotaRetencaoICMS = value; }
        }

        public decimal ValorICMSRetido
        {
            get { return valorICMSRetido; }
            set { valorICMSRetido = value; }
        }

        public string NaturezaOperacaoRetencao
        {
            get { return naturezaOperacaoRetencao; }
            set { naturezaOperacaoRetencao = value; }
        }

        public int CodigoIBGERetencao
        {
            get { return codigoIBGERetencao; }
            set { codigoIBGERetencao = value; }
        }

        public string PlacaVeiculo
        {
            get { return placaVeiculo; }
            set { placaVeiculo = value; }
        }

        public string UFEmplacamentoVeiculo
        {
            get { return ufEmplacamentoVeiculo; }
            set { ufEmplacamentoVeiculo = value; }
        }

        public string PlacaReboque1
        {
            get { return placaReboque1; }
            set { placaReboque1 = value; }
        }

        public string UFEmplacamentoReboque1
        {
            get { return ufEmplacamentoReboque1; }
            set { ufEmplacamentoReboque1 = value; }
        }

        public string PlacaReboque2
        {
            get { return placaReboque2; }
            set { placaReboque2 = value; }
        }

        public string UFEmplacamentoReboque2
        {
            get { return ufEmplacamentoReboque2; }
            set { ufEmplacamentoReboque2 = value; }
        }

        public string PlacaReboque3
        {
            get { return placaReboque3; }
            set { placaReboque3 = value; }
        }

        public string UFEmplacamentoReboque3
        {
            get { return ufEmplacamentoReboque3; }
            set { ufEmplacamentoReboque3 = value; }
        }

        public int QuantidadeTotalVolumes
        {
            get { return quantidadeTotalVolumes; }
            set { quantidadeTotalVolumes = value; }
        }

        public string EspecieMercadoria
        {
            get { return especieMercadoria; }
            set { especieMercadoria = value; }
        }

        public string MarcaMercadoria
        {
            get { return marcaMercadoria; }
            set { marcaMercadoria = value; }
        }

        public string NumeroMercadoria
        {
            get { return numeroMercadoria; }
            set { numeroMercadoria = value; }
        }

        public decimal PesoLiquido
        {
            get { return pesoLiquido; }
            set { pesoLiquido = value; }
        }

        /// <summary>
        /// Accepts a value below PesoLiquido; neither setter compares the two weights.
        /// </summary>
        public decimal PesoBruto
        {
            get { return pesoBruto; }
            set { pesoBruto = value; }
        }

        public string NumeroLacre
        {
            get { return numeroLacre; }
            set { numeroLacre = value; }
        }

        public string InformacoesAdicionaisFisco
        {
            get { return informacoesAdicionaisFisco; }
            set { informacoesAdicionaisFisco = value; }
        }

        public string InformacoesComplementares
        {
            get { return informacoesComplementares; }
            set { informacoesComplementares = value; }
        }

        /// <summary>
        /// Returns the stored reference itself, so adding to the list obtained here changes this
        /// instance's list, and assigning null clears it.
        /// </summary>
        public List<NFeEnvioNFRef> NFRef
        {
            get { return nfRef; }
            set { nfRef = value; }
        }

        #endregion Propriedades Publicas
    }
}
