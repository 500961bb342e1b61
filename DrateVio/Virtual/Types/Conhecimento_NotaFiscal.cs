/*
 * Holds one invoice carried by a transport document as plain fields behind get/set properties with
 * no validation. Identifying values such as the numbers, series, model and date are kept as
 * strings, and amounts and weight are kept as decimals. Nothing here relates the amounts to each
 * other, and nothing parses the text fields. Members never assigned stay null for strings and 0
 * for the decimals and the int.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Invoice carried by a CT-e.
    /// </summary>
    public class Conhecimento_NotaFiscal
    {
        #region Atributos Privados

        /// <summary>
        /// The order number, series and invoice number are strings, so leading zeros and letters
        /// are kept as given; "001" stays "001".
        /// </summary>
        private string numeroPedidoNotaFiscal;
        private string serieNotaFiscal;
        private string numeroNotaFiscal;
        /// <summary>
        /// The date is held as text, not DateTime, so no format is enforced on assignment; any code
        /// that needs a date must parse it.
        /// </summary>
        private string dtEmissaoNotaFical;
        /// <summary>
        /// The base and tax amounts are set independently; this type never computes ICMS from its
        /// base, so the values can be inconsistent if the source is.
        /// </summary>
        private decimal valorBaseCalculoICMSNotaFiscal;
        private decimal valorICMSNotaFiscal;
        /// <summary>
        /// These substitution-tax pairs follow the same rule: both are plain decimals, and neither
        /// is derived from the other.
        /// </summary>
        private decimal valorBaseCalculoICMSSubstituicaoTributariaNotaFiscal;
        private decimal valorICMSSubstituicaoTributariaNotaFiscal;
        /// <summary>
        /// The product and goods totals are separate decimals, and nothing here checks that one
        /// matches the other.
        /// </summary>
        private decimal valorProdutoNotaFiscal;
        private decimal valorMercadoriaNotaFiscal;
        /// <summary>
        /// An int code kept as given, with no lookup or range check.
        /// </summary>
        private int naturezaOperacaoNotaFiscal;
        /// <summary>
        /// A decimal, so fractional weights such as 12.345 keep every digit they are given.
        /// </summary>
        private decimal pesoNotaFiscal;
        /// <summary>
        /// Text with no length or digit check on assignment.
        /// </summary>
        private string chaveAcessoNFe;
        private string modeloNotaFiscal;
        private string numeroDocumento;
        private string descricaoOutros;
        private string numeroRomaneio;
        /// <summary>
        /// A plain string that starts null and is never checked here.
        /// </summary>
        private string pinSuframa;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public string NumeroPedidoNotaFiscal
        {
            get { return numeroPedidoNotaFiscal; }
            set { numeroPedidoNotaFiscal = value; }
        }

        public string SerieNotaFiscal
        {
            get { return serieNotaFiscal; }
            set { serieNotaFiscal = value; }
        }

        public string NumeroNotaFiscal
        {
            get { return numeroNotaFiscal; }
            set { numeroNotaFiscal = value; }
        }

        public string DtEmissaoNotaFical
        {
            get { return dtEmissaoNotaFical; }
            set { dtEmissaoNotaFical = value; }
        }

        public decimal ValorBaseCalculoICMSNotaFiscal
        {
            get { return valorBaseCalculoICMSNotaFiscal; }
            set { valorBaseCalculoICMSNotaFiscal = value; }
        }

        public decimal ValorICMSNotaFiscal
        {
            get { return valorICMSNotaFiscal; }
            set { valorICMSNotaFiscal = value; }
        }

        public decimal ValorBaseCalculoICMSSubstituicaoTributariaNotaFiscal
        {
            get { return valorBaseCalculoICMSSubstituicaoTributariaNotaFiscal; }
            set { valorBaseCalculoICMSSubstituicaoTributariaNotaFiscal = value; }
        }

        public decimal ValorICMSSubstituicaoTributariaNotaFiscal
        {
            get { return valorICMSSubstituicaoTributariaNotaFiscal; }
            set { valorICMSSubstituicaoTributariaNotaFiscal = value; }
        }

        public decimal ValorProdutoNotaFiscal
        {
            get { return valorProdutoNotaFiscal; }
            set { valorProdutoNotaFiscal = value; }
        }

        public decimal ValorMercadoriaNotaFiscal
        {
            get { return valorMercadoriaNotaFiscal; }
            set { valorMercadoriaNotaFiscal = value; }
        }

        public int NaturezaOperacaoNotaFiscal
        {
            get { return naturezaOperacaoNotaFiscal; }
            set { naturezaOperacaoNotaFiscal = value; }
        }

        public decimal PesoNotaFiscal
        {
            get { return pesoNotaFiscal; }
            set { pesoNotaFiscal = value; }
        }

        public string ChaveAcessoNFe
        {
            get { return chaveAcessoNFe; }
            set { chaveAcessoNFe = value; }
        }

        public string ModeloNotaFiscal
        {
            get { return modeloNotaFiscal; }
            set { modeloNotaFiscal = value; }
        }

        public string NumeroDocumento
        {
            get { return numeroDocumento; }
            set { numeroDocumento = value; }
        }

        public string DescricaoOutros
        {
            get { return descricaoOutros; }
            set { descricaoOutros = value; }
        }

        public string NumeroRomaneio
        {
            get { return numeroRomaneio; }
            set { numeroRomaneio = value; }
        }

        public string PinSuframa
        {
            get { return pinSuframa; }
            set { pinSuframa = value; }
        }

        #endregion Propriedades Publicas
    }
}
