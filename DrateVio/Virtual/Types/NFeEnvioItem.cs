/*
 * Carries one item of an NF-e: which note it belongs to, its position, the product data, its
 * amounts and the per-tax blocks for ICMS, substitution ICMS, IPI, PIS, COFINS, ISS and import
 * duties. It repeats the header's Grupo, Empresa, Filial, Unidade, DiferenciadorNumero, Serie,
 * Numero and ChaveAcesso fields and adds CnpjCpfCodigoEmissor, but holds no reference to an
 * NFeEnvio object. Every property is a plain field read or write; amounts are stored as given and
 * never computed from quantities, bases or rates.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// One NF-e item with its taxes.
    /// </summary>
    public class NFeEnvioItem
    {
        #region Atributos Privados

        /// <summary>
        /// ChaveAcesso and Sequencia come before the organisational numbers; Sequencia is an int
        /// that defaults to 0, and nothing checks that it is unique within a note.
        /// </summary>
        private string chaveAcesso;
        private int sequencia;
        /// <summary>
        /// Separate text from Descricao; the class never joins the two.
        /// </summary>
        private string complementoDescricaoProduto;
        private int grupo;
        private int empresa;
        private int filial;
        private int unidade;
        /// <summary>
        /// A single string; the class does not check its length or digits.
        /// </summary>
        private string cnpjCpfCodigoEmissor;
        private int diferenciadorNumero;
        private int serie;
        private int numero;
        /// <summary>
        /// Produto, CodigoBarras, Descricao and NCM are strings, so codes keep leading zeros as
        /// assigned.
        /// </summary>
        private string produto;
        private string codigoBarras;
        private string descricao;
        private string ncm;
        private string codigoANP;
        private string ufCons;
        /// <summary>
        /// ExcecaoIPI, NaturezaOperacao and Abreviacao are free strings, and an item's
        /// NaturezaOperacao is not copied from the header's.
        /// </summary>
        private string excecaoIPI;
        private string naturezaOperacao;
        private string abreviacao;
        /// <summary>
        /// Not multiplied out: Quantidade 3 and ValorUnitario 2.50 leave ValorTotal at 0 until the
        /// caller assigns 7.50.
        /// </summary>
        private decimal quantidade;
        /// <summary>
        /// decimal keeps the scale assigned, so a unit value of 2.5000 reads back with four
        /// decimals.
        /// </summary>
        private decimal valorUnitario;
        private decimal valorTotal;
        /// <summary>
        /// A per-item figure; the header keeps its own ValorAproximadoTributos, and no code here
        /// adds the items into it.
        /// </summary>
        private decimal valorAproximadoTributos;
        /// <summary>
        /// Subtracted from nothing: ValorTotal is not reduced by ValorDesconto.
        /// </summary>
        private decimal valorDesconto;
        /// <summary>
        /// PedidoCompra is free text; freight, insurance and other expenses below are per-item
        /// amounts, and nothing splits the header's ValorFrete across items.
        /// </summary>
        private string pedidoCompra;
        private decimal valorFrete;
        private decimal valorSeguro;
        private decimal valorOutrasDespesasAcessorias;
        /// <summary>
        /// ICMS block: origin, situation and modality are strings, and base, rate and value are
        /// decimals.
        /// </summary>
        private string origemSituacaoTributariaICMS;
        private string situacaoTributariaICMS;
        private string modalidadeDeterminacaoBaseCalculoICMS;
        private decimal valorBaseICMS;
        /// <summary>
        /// Stored as given: with ValorBaseICMS 100 and PercAliquotaICMS 12, ValorICMS still reads 0
        /// unless it is set.
        /// </summary>
        private decimal percAliquotaICMS;
        private decimal valorICMS;
        /// <summary>
        /// Substitution ICMS has its own modality, reduction percentages, base, rate and value,
        /// independent of the plain ICMS fields above.
        /// </summary>
        private string modalidadeDeterminacaoBaseCalculoSubstituicaoTributariaICMS;
        /// <summary>
        /// Reduction percentages are stored but not applied, so the bases are not lowered by them
        /// here.
        /// </summary>
        private decimal percAliquotaReducaoBaseICMS;
        private decimal percAliquotaReducaoBaseSubstituicaoTributariaICMS;
        /// <summary>
        /// A zero base with a nonzero substitution value is accepted, as no setter compares fields.
        /// </summary>
        private decimal valorBaseSubstituicaoTributariaICMS;
        private decimal percAliquotaSubstituicaoTributariaICMS;
        private decimal valorSubstituicaoTributariaICMS;
        /// <summary>
        /// IPI block: class, code and situation are strings; a base-and-rate pair and a
        /// quantity-and-unit-value pair exist side by side, and the class fills neither from the
        /// other.
        /// </summary>
        private string classeEnquadramentoIPI;
        private string codigoEnquadramentoIPI;
        private string situacaoTributariaIPI;
        /// <summary>
        /// With a base of 200 and a rate of 10, ValorIPI remains 0 until assigned, since only the
        /// caller computes it.
        /// </summary>
        private decimal valorBaseIPI;
        private decimal percAliquotaIPI;
        private decimal valorIPI;
        /// <summary>
        /// Quantity and per-unit value for IPI are decimals, so a fractional quantity such as 2.5
        /// is kept.
        /// </summary>
        private decimal quantidadeTotalUnidadeTributacaoIPI;
        private decimal valorUnidadeTributavelIPI;
        /// <summary>
        /// PIS keeps a percentage, a quantity and a per-unit value; which of them a writer uses is
        /// not decided here.
        /// </summary>
        private string situacaoTributariaPIS;
        private decimal valorBasePIS;
        private decimal percAliquotaPIS;
        private decimal valorPIS;
        private decimal quantidadeVendidaPIS;
        /// <summary>
        /// ValorAliquotaPIS and ValorAliquotaCOFINS sit together between the PIS and COFINS blocks,
        /// and each is read and written on its own.
        /// </summary>
        private decimal valorAliquotaPIS;
        private decimal valorAliquotaCOFINS;
        /// <summary>
        /// COFINS mirrors PIS with situation, base, rate, value and quantity sold.
        /// </summary>
        private string situacaoTributariaCOFINS;
        private decimal valorBaseCOFINS;
        private decimal percAliquotaCOFINS;
        private decimal valorCOFINS;
        private decimal quantidadeVendidaCOFINS;
        /// <summary>
        /// ISS fields: base, rate and value as decimals plus two int codes.
        /// </summary>
        private decimal valorBaseISS;
        private decimal percAliquotaISS;
        private decimal valorISS;
        /// <summary>
        /// Int codes lose leading zeros, so a code written with a leading zero is stored without
        /// it.
        /// </summary>
        private int codigoIBGEISSQN;
        private int codigoListaServico;
        /// <summary>
        /// Import values: base, customs expense, duty and IOF are separate decimals, and no total
        /// of them is kept.
        /// </summary>
        private decimal valorBaseImpostoExterior;
        private decimal valorDespesaAduaneira;
        private decimal valorImpostoExterior;
        private decimal valorIOF;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public string ChaveAcesso
        {
            get { return chaveAcesso; }
            set { chaveAcesso = value; }
        }

        /// <summary>
        /// Plain read and write; a negative sequence is accepted.
        /// </summary>
        public int Sequencia
        {
            get { return sequencia; }
            set { sequencia = value; }
        }

        public string ComplementoDescricaoProduto
        {
            get { return complementoDescricaoProduto; }
            set { complementoDescricaoProduto = value; }
        }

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

        public string CnpjCpfCodigoEmissor
        {
            get { return cnpjCpfCodigoEmissor; }
            set { cnpjCpfCodigoEmissor = value; }
        }

        public int DiferenciadorNumero
        {
            get { return diferenciadorNumero; }
            set { diferenciadorNumero = value; }
        }

        public int Serie
        {
            get { return serie; }
            set { serie = value; }
        }

        public int Numero
        {
            get { return numero; }
            set { numero = value; }
        }

        /// <summary>
        /// Text, so a product code may hold letters or leading zeros.
        /// </summary>
        public string Produto
        {
            get { return produto; }
            set { produto = value; }
        }

        public string CodigoBarras
        {
            get { return codigoBarras; }
            set { codigoBarras = value; }
        }

        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        public string NCM
        {
            get { return ncm; }
            set { ncm = value; }
        }

        public string CodigoANP
        {
            get { return codigoANP; }
            set { codigoANP = value; }
        }

        public string UFCons
        {
            get { return ufCons; }
            set { ufCons = value; }
        }

        public string ExcecaoIPI
        {
            get { return excecaoIPI; }
            set { excecaoIPI = value; }
        }

        public string NaturezaOperacao
        {
            get { return naturezaOperacao; }
            set { naturezaOperacao = value; }
        }

        public string Abreviacao
        {
            get { return abreviacao; }
            set { abreviacao = value; }
        }

        public decimal Quantidade
        {
            get { return quantidade; }
            set { quantidade = value; }
        }

        public decimal ValorUnitario
        {
            get { return valorUnitario; }
            set { valorUnitario = value; }
        }

        /// <summary>
        /// Returns only what was stored; it does not read Quantidade or ValorUnitario.
        /// </summary>
        public decimal ValorTotal
        {
            get { return valorTotal; }
            set { valorTotal = value; }
        }

        public decimal ValorAproximadoTributos
        {
            get { return valorAproximadoTributos; }
            set { valorAproximadoTributos = value; }
        }

        public decimal ValorDesconto
        {
            get { return valorDesconto; }
            set { valorDesconto = value; }
        }

        public string PedidoCompra
        {
            get { return pedidoCompra; }
            set { pedidoCompra = value; }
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

        public decimal ValorOutrasDespesasAcessorias
        {
            get { return valorOutrasDespesasAcessorias; }
            set { valorOutrasDespesasAcessorias = value; }
        }

        public string OrigemSituacaoTributariaICMS
        {
            get { return origemSituacaoTributariaICMS; }
            set { origemSituacaoTributariaICMS = value; }
        }

        public string SituacaoTributariaICMS
        {
            get { return situacaoTributariaICMS; }
            set { situacaoTributariaICMS = value; }
        }

        public string ModalidadeDeterminacaoBaseCalculoICMS
        {
            get { return modalidadeDeterminacaoBaseCalculoICMS; }
            set { modalidadeDeterminacaoBaseCalculoICMS = value; }
        }

        public decimal ValorBaseICMS
        {
            get { return valorBaseICMS; }
            set { valorBaseICMS = value; }
        }

        /// <summary>
        /// No range check on the rate; 0, 100 and negative values are all stored.
        /// </summary>
        public decimal PercAliquotaICMS
        {
            get { return percAliquotaICMS; }
            set { percAliquotaICMS = value; }
        }

        public decimal ValorICMS
        {
            get { return valorICMS; }
            set { valorICMS = value; }
        }

        public string ModalidadeDeterminacaoBaseCalculoSubstituicaoTributariaICMS
        {
            get { return modalidadeDeterminacaoBaseCalculoSubstituicaoTributariaICMS; }
            set { modalidadeDeterminacaoBaseCalculoSubstituicaoTributariaICMS = value; }
        }

        public decimal PercAliquotaReducaoBaseICMS
        {
            get { return percAliquotaReducaoBaseICMS; }
            set { percAliquotaReducaoBaseICMS = value; }
        }

        public decimal PercAliquotaReducaoBaseSubstituicaoTributariaICMS
        {
            get { return percAliquotaReducaoBaseSubstituicaoTributariaICMS; }
            set { percAliquotaReducaoBaseSubstituicaoTributariaICMS = value; }
        }

        public decimal ValorBaseSubstituicaoTributariaICMS
        {
            get { return valorBaseSubstituicaoTributariaICMS; }
            set { valorBaseSubstituicaoTributariaICMS = value; }
        }

        public decimal PercAliquotaSubstituicaoTributariaICMS
        {
            get { return percAliquotaSubstituicaoTributariaICMS; }
            set { percAliquotaSubstituicaoTributariaICMS = value; }
        }

        public decimal ValorSubstituicaoTributariaICMS
        {
            get { return valorSubstituicaoTributariaICMS; }
            set { valorSubstituicaoTributariaICMS = value; }
        }

        public string ClasseEnquadramentoIPI
        {
            get { return classeEnquadramentoIPI; }
            set { classeEnquadramentoIPI = value; }
        }

        public string CodigoEnquadramentoIPI
        {
            get { return codigoEnquadramentoIPI; }
            set { codigoEnquadramentoIPI = value; }
        }

        public string SituacaoTributariaIPI
        {
            get { return situacaoTributariaIPI; }
            set { situacaoTributariaIPI = value; }
        }

        public decimal ValorBaseIPI
        {
            get { return valorBaseIPI; }
            set { valorBaseIPI = value; }
        }

        public decimal PercAliquotaIPI
        {
            get { return percAliquotaIPI; }
            set { percAliquotaIPI = value; }
        }

        public decimal ValorIPI
        {
            get { return valorIPI; }
            set { valorIPI = value; }
        }

        public decimal QuantidadeTotalUnidadeTributacaoIPI
        {
            get { return quantidadeTotalUnidadeTributacaoIPI; }
            set { quantidadeTotalUnidadeTributacaoIPI = value; }
        }

        public decimal ValorUnidadeTributavelIPI
        {
            get { return valorUnidadeTributavelIPI; }
            set { valorUnidadeTributavelIPI = value; }
        }

        public string SituacaoTributariaPIS
        {
            get { return situacaoTributariaPIS; }
            set { situacaoTributariaPIS = value; }
        }

        public decimal ValorBasePIS
        {
            get { return valorBasePIS; }
            set { valorBasePIS = value; }
        }

        public decimal PercAliquotaPIS
        {
            get { return percAliquotaPIS; }
            set { percAliquotaPIS = value; }
        }

        public decimal ValorPIS
        {
            get { return valorPIS; }
            set { valorPIS = value; }
        }

        public decimal QuantidadeVendidaPIS
        {
            get { return quantidadeVendidaPIS; }
            set { quantidadeVendidaPIS = value; }
        }

        public decimal ValorAliquotaPIS
        {
            get { return valorAliquotaPIS; }
            set { valorAliquotaPIS = value; }
        }

        public decimal ValorAliquotaCOFINS
        {
            get { return valorAliquotaCOFINS; }
            set { valorAliquotaCOFINS = value; }
        }

        public string SituacaoTributariaCOFINS
        {
            get { return situacaoTributariaCOFINS; }
            set { situacaoTributariaCOFINS = value; }
        }

        public decimal ValorBaseCOFINS
        {
            get { return valorBaseCOFINS; }
            set { valorBaseCOFINS = value; }
        }

        public decimal PercAliquotaCOFINS
        {
            get { return percAliquotaCOFINS; }
            set { percAliquotaCOFINS = value; }
        }

        public decimal ValorCOFINS
        {
            get { return valorCOFINS; }
            set { valorCOFINS = value; }
        }

        public decimal QuantidadeVendidaCOFINS
        {
            get { return quantidadeVendidaCOFINS; }
            set { quantidadeVendidaCOFINS = value; }
        }

        public decimal ValorBaseISS
        {
            get { return valorBaseISS; }
            set { valorBaseISS = value; }
        }

        public decimal PercAliquotaISS
        {
            get { return percAliquotaISS; }
            set { percAliquotaISS = value; }
        }

        public decimal ValorISS
        {
            get { return valorISS; }
            set { valorISS = value; }
        }

        public int CodigoIBGEISSQN
        {
            get { return codigoIBGEISSQN; }
            set { codigoIBGEISSQN = value; }
        }

        public int CodigoListaServico
        {
            get { return codigoListaServico; }
            set { codigoListaServico = value; }
        }

        /// <summary>
        /// Each import field keeps its own value, and nothing adds them into ValorTotal.
        /// </summary>
        public decimal ValorBaseImpostoExterior
        {
            get { return valorBaseImpostoExterior; }
            set { valorBaseImpostoExterior = value; }
        }

        public decimal ValorDespesaAduaneira
        {
            get { return valorDespesaAduaneira; }
            set { valorDespesaAduaneira = value; }
        }

        public decimal ValorImpostoExterior
        {
            get { return valorImpostoExterior; }
            set { valorImpostoExterior = value; }
        }

        /// <summary>
        /// The last field; like the others it starts at 0 and has no range check.
        /// </summary>
        public decimal ValorIOF
        {
            get { return valorIOF; }
            set { valorIOF = value; }
        }

        #endregion Propriedades Publicas
    }
}
