/*
 * Carries one listed document's data as plain fields behind get/set properties that add no checks
 * or conversions: parties, numbering, amounts, keys, batch data, print settings and ten free text
 * slots. Members never assigned keep the language defaults: null strings, zero numbers,
 * DateTime.MinValue for the two DateTime members, and null for the three nullable ints. Many
 * member names match ColdWeb, but the two types share no base class and nothing converts one into
 * the other. Some counterparts are also named differently (ChaveAcessoCte against
 * ChaveAcessoDocumentoEletronico, NumeroLoteCte against NumeroLoteDocumentoEletronico), so copying
 * between them is done field by field.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Stored document (CT-e, NFS-e and others) as listed for copies and PDF generation.
    /// </summary>
    public class ColdCTe
    {
        #region Atributos Privados

        /// <summary>
        /// The party names are stored as plain text, separate from the CNPJ/CPF code fields below;
        /// nothing here links a name to its code.
        /// </summary>
        private string tomadorServico;
        private string remetente;
        private string destinatario;
        /// <summary>
        /// Numero, Serie, DiferenciadorNumero, Filial and Unidade are separate ints; this type
        /// never combines them into one key or checks that they belong together.
        /// </summary>
        private int numero;
        private int tipoDocumento;
        /// <summary>
        /// A non-nullable DateTime, so an unset value reads DateTime.MinValue rather than null.
        /// </summary>
        private DateTime dtEmissao;
        /// <summary>
        /// A decimal stores amounts exactly in base 10, so 0.10 + 0.20 gives exactly 0.30, where a
        /// double would not.
        /// </summary>
        private decimal valorTotalPrestacao;
        private string chaveAcessoCte;
        /// <summary>
        /// CNPJ/CPF codes are held as strings, which keeps leading zeros that a numeric type would
        /// drop.
        /// </summary>
        private string cnpjCpfCodigoPagadorFrete;
        private string cnpjCpfCodigoRemetente;
        private string cnpjCpfCodigoDestinatario;
        /// <summary>
        /// A long, while Numero is an int, so batch numbers beyond 2,147,483,647 fit here but not
        /// in the document number.
        /// </summary>
        private long numeroLoteCte;
        private int grupo;
        private int empresa;
        private int filial;
        private int unidade;
        private int diferenciadorNumero;
        private int serie;
        private string ufEmissorDocumentoEletronico;
        /// <summary>
        /// A long, so receipt numbers wider than the int range fit without a cast.
        /// </summary>
        private long numeroReciboEntrega;
        private string versaoLayout;
        private int? numeroSequenciaFinal;
        /// <summary>
        /// Held apart from DtEmissao; nothing in this type derives one from the other, so the two
        /// can disagree if they are set from different sources.
        /// </summary>
        private DateTime dtHrEmissao;
        /// <summary>
        /// Nullable, so a missing user is null and stays distinct from a user code of 0.
        /// </summary>
        private int? codigoUsuario;
        /// <summary>
        /// A nullable int rather than a bool, so it can be null, 0 or any other number; this type
        /// gives no meaning to any value.
        /// </summary>
        private int? emissaoEletronica;
        private string nomeRelatorio;
        private long idRelatorio_Upload;
        /// <summary>
        /// A plain int with no range check; any number assigned is kept.
        /// </summary>
        private int tipoImpressao;
        /// <summary>
        /// Livre01 through Livre10 are ten string slots that stay null until they are assigned;
        /// this type gives none of them a meaning or a length limit.
        /// </summary>
        private string livre01;
        private string livre02;
        private string livre03;
        private string livre04;
        private string livre05;
        private string livre06;
        private string livre07;
        private string livre08;
        private string livre09;
        private string livre10;

        #endregion Atributos Privados

        #region Propriedades Publicas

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

        public string Destinatario
        {
            get { return destinatario; }
            set { destinatario = value; }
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

        public decimal ValorTotalPrestacao
        {
            get { return valorTotalPrestacao; }
            set { valorTotalPrestacao = value; }
        }

        public string ChaveAcessoCte
        {
            get { return chaveAcessoCte; }
            set { chaveAcessoCte = value; }
        }

        public string CnpjCpfCodigoPagadorFrete
        {
            get { return cnpjCpfCodigoPagadorFrete; }
            set { cnpjCpfCodigoPagadorFrete = value; }
        }

        public string CnpjCpfCodigoRemetente
        {
            get { return cnpjCpfCodigoRemetente; }
            set { cnpjCpfCodigoRemetente = value; }
        }

        public string CnpjCpfCodigoDestinatario
        {
            get { return cnpjCpfCodigoDestinatario; }
            set { cnpjCpfCodigoDestinatario = value; }
        }

        public long NumeroLoteCte
        {
            get { return numeroLoteCte; }
            set { numeroLoteCte = value; }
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

        public string UfEmissorDocumentoEletronico
        {
            get { return ufEmissorDocumentoEletronico; }
            set { ufEmissorDocumentoEletronico = value; }
        }

        public long NumeroReciboEntrega
        {
            get { return numeroReciboEntrega; }
            set { numeroReciboEntrega = value; }
        }

        public string VersaoLayout
        {
            get { return versaoLayout; }
            set { versaoLayout = value; }
        }

        /// <summary>
        /// Nullable: only the request item lists fill it.
        /// </summary>
        public int? NumeroSequenciaFinal
        {
            get { return numeroSequenciaFinal; }
            set { numeroSequenciaFinal = value; }
        }

        public DateTime DtHrEmissao
        {
            get { return dtHrEmissao; }
            set { dtHrEmissao = value; }
        }

        public int? CodigoUsuario
        {
            get { return codigoUsuario; }
            set { codigoUsuario = value; }
        }

        public int? EmissaoEletronica
        {
            get { return emissaoEletronica; }
            set { emissaoEletronica = value; }
        }

        public string NomeRelatorio
        {
            get { return nomeRelatorio; }
            set { nomeRelatorio = value; }
        }

        public long IdRelatorio_Upload
        {
            get { return idRelatorio_Upload; }
            set { idRelatorio_Upload = value; }
        }

        public int TipoImpressao
        {
            get { return tipoImpressao; }
            set { tipoImpressao = value; }
        }

        public string Livre01
        {
            get { return livre01; }
            set { livre01 = value; }
        }

        public string Livre02
        {
            get { return livre02; }
            set { livre02 = value; }
        }

        public string Livre03
        {
            get { return livre03; }
            set { livre03 = value; }
        }

        public string Livre04
        {
            get { return livre04; }
            set { livre04 = value; }
        }

        public string Livre05
        {
            get { return livre05; }
            set { livre05 = value; }
        }

        public string Livre06
        {
            get { return livre06; }
            set { livre06 = value; }
        }

        public string Livre07
        {
            get { return livre07; }
            set { livre07 = value; }
        }

        public string Livre08
        {
            get { return livre08; }
            set { livre08 = value; }
        }

        public string Livre09
        {
            get { return livre09; }
            set { livre09 = value; }
        }

        public string Livre10
        {
            get { return livre10; }
            set { livre10 = value; }
        }

        #endregion Propriedades Publicas
    }
}
