/*
 * Holds one stored electronic document as listed for the web pages, as plain fields behind get/set
 * properties that neither validate nor convert. Members never assigned keep the defaults: null
 * strings, zero numbers, and DateTime.MinValue for the emission date. It covers much of what
 * ColdCTe holds but has no shared base, and it adds an issuer name and issuer code that ColdCTe
 * does not declare.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Stored electronic document as listed for the web copy pages.
    /// </summary>
    public class ColdWeb
    {
        #region Atributos Privados

        /// <summary>
        /// Grupo, Empresa, Filial and Unidade are independent ints; nothing here checks that they
        /// belong together.
        /// </summary>
        private int grupo;
        private int empresa;
        private int filial;
        private int unidade;
        /// <summary>
        /// Both CNPJ/CPF codes are strings, so leading zeros are kept. The two fields are set
        /// independently, and nothing compares them.
        /// </summary>
        private string cnpjCpfCodigo;
        private string cnpjCpfCodigoEmissor;
        private int diferenciadorNumero;
        private int serie;
        /// <summary>
        /// An int, unlike the long batch and receipt numbers, so it is limited to 2,147,483,647.
        /// </summary>
        private int numero;
        private int tipoDocumento;
        /// <summary>
        /// A non-nullable DateTime, so a date that was never set reads DateTime.MinValue, never
        /// null.
        /// </summary>
        private DateTime dtEmissao;
        /// <summary>
        /// Held as text with no length or digit check on assignment.
        /// </summary>
        private string chaveAcessoDocumentoEletronico;
        private long numeroLoteDocumentoEletronico;
        private string ufEmissorDocumentoEletronico;
        /// <summary>
        /// A decimal keeps the amount exact in base 10, with no rounding added on assignment.
        /// </summary>
        private decimal valorTotalPrestacao;
        /// <summary>
        /// A long, so receipt numbers beyond the int range fit.
        /// </summary>
        private long numeroReciboEntrega;
        /// <summary>
        /// The party names are plain text and start null; none of them is derived from, or checked
        /// against, the CNPJ/CPF codes.
        /// </summary>
        private string destinatario;
        private string emissor;
        private string tomadorServico;
        private string remetente;
        private string cnpjCpfCodigoPagadorFrete;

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

        public string CnpjCpfCodigo
        {
            get { return cnpjCpfCodigo; }
            set { cnpjCpfCodigo = value; }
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

        public int TipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }

        public DateTime DtEmissao
        {
            get { return dtEmissao; }
            set { dtEmissao = value; }
        }

        public string ChaveAcessoDocumentoEletronico
        {
            get { return chaveAcessoDocumentoEletronico; }
            set { chaveAcessoDocumentoEletronico = value; }
        }

        public long NumeroLoteDocumentoEletronico
        {
            get { return numeroLoteDocumentoEletronico; }
            set { numeroLoteDocumentoEletronico = value; }
        }

        public string UfEmissorDocumentoEletronico
        {
            get { return ufEmissorDocumentoEletronico; }
            set { ufEmissorDocumentoEletronico = value; }
        }

        public decimal ValorTotalPrestacao
        {
            get { return valorTotalPrestacao; }
            set { valorTotalPrestacao = value; }
        }

        public long NumeroReciboEntrega
        {
            get { return numeroReciboEntrega; }
            set { numeroReciboEntrega = value; }
        }

        public string Destinatario
        {
            get { return destinatario; }
            set { destinatario = value; }
        }

        public string Emissor
        {
            get { return emissor; }
            set { emissor = value; }
        }

        public string TomadorServico
        {
            get { return tomadorServico; }
            set { tomadorServico = value; }
        }

        public string Remetente
        {
            get { return remetente; }
            set { remetente = value; }
        }

        public string CnpjCpfCodigoPagadorFrete
        {
            get { return cnpjCpfCodigoPagadorFrete; }
            set { cnpjCpfCodigoPagadorFrete = value; }
        }

        #endregion Propriedades Publicas
    }
}
