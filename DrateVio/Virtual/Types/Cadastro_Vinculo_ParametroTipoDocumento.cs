/*
 * Holds one party's link to a document type and its sending parameters as plain mutable state.
 * Every property reads and writes its own private field with no checks, conversion or events, so
 * callers read back exactly what a loader assigned. Fields never assigned keep the language
 * defaults: null for strings, 0 for the int and long members, and false for the single bool. The
 * implicit parameterless constructor lets code create an empty instance and then fill it property
 * by property, in any order.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Party linked to an electronic document, with its sending parameters for that document type,
    /// looked up by access key.
    /// </summary>
    public class Cadastro_Vinculo_ParametroTipoDocumento
    {
        #region Atributos Privados

        /// <summary>
        /// Kept as text, so nothing here checks its length or its characters when it is assigned.
        /// </summary>
        private string chaveAcesso;
        private int grupo;
        private int empresa;
        /// <summary>
        /// A long, unlike the int document number below, so protocol values above 2,147,483,647
        /// still fit.
        /// </summary>
        private long numeroProtocoloDocumentoEletronico;
        /// <summary>
        /// A string rather than a number, so a leading zero survives; "0123" stored as an integer
        /// would come back as 123.
        /// </summary>
        private string cnpjCpfCodigo;
        private string nomeFantasia;
        private string razaoSocial;
        private string razaoSocialDestinatario;
        private string razaoSocialRemetente;
        /// <summary>
        /// A bool, so an instance that was never filled reads false here.
        /// </summary>
        private bool enviarEmailAposAutorizacao;
        private string emailIntegracaoDocumentoEletronico;
        private string ufEmissorDocumentoEletronico;
        /// <summary>
        /// A long, like the protocol number, so batch numbers beyond the int range fit.
        /// </summary>
        private long numeroLote;
        private int tipoDocumento;
        /// <summary>
        /// An int, so it tops out at 2,147,483,647; assigning a larger value means a cast in the
        /// caller, and this type does nothing on overflow.
        /// </summary>
        private int numeroDocumentoEletronico;
        /// <summary>
        /// Separate from CnpjCpfCodigo above; nothing in this type keeps the two in step, and
        /// either may be set without the other.
        /// </summary>
        private string cnpj;
        /// <summary>
        /// Stored as an int, not a bool, so whatever value is assigned passes through unchanged;
        /// this type gives no meaning to any particular number.
        /// </summary>
        private int enviarObservacaoDigitadaXml;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public string ChaveAcesso
        {
            get { return chaveAcesso; }
            set { chaveAcesso = value; }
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

        public long NumeroProtocoloDocumentoEletronico
        {
            get { return numeroProtocoloDocumentoEletronico; }
            set { numeroProtocoloDocumentoEletronico = value; }
        }

        public string CnpjCpfCodigo
        {
            get { return cnpjCpfCodigo; }
            set { cnpjCpfCodigo = value; }
        }

        public string NomeFantasia
        {
            get { return nomeFantasia; }
            set { nomeFantasia = value; }
        }

        public string RazaoSocial
        {
            get { return razaoSocial; }
            set { razaoSocial = value; }
        }

        public string RazaoSocialDestinatario
        {
            get { return razaoSocialDestinatario; }
            set { razaoSocialDestinatario = value; }
        }

        public string RazaoSocialRemetente
        {
            get { return razaoSocialRemetente; }
            set { razaoSocialRemetente = value; }
        }

        public bool EnviarEmailAposAutorizacao
        {
            get { return enviarEmailAposAutorizacao; }
            set { enviarEmailAposAutorizacao = value; }
        }

        public string EmailIntegracaoDocumentoEletronico
        {
            get { return emailIntegracaoDocumentoEletronico; }
            set { emailIntegracaoDocumentoEletronico = value; }
        }

        public string UFEmissorDocumentoEletronico
        {
            get { return ufEmissorDocumentoEletronico; }
            set { ufEmissorDocumentoEletronico = value; }
        }

        public long NumeroLote
        {
            get { return numeroLote; }
            set { numeroLote = value; }
        }

        public int TipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }

        public int NumeroDocumentoEletronico
        {
            get { return numeroDocumentoEletronico; }
            set { numeroDocumentoEletronico = value; }
        }

        public string CNPJ
        {
            get { return cnpj; }
            set { cnpj = value; }
        }

        public int EnviarObservacaoDigitadaXml
        {
            get { return enviarObservacaoDigitadaXml; }
            set { enviarObservacaoDigitadaXml = value; }
        }

        #endregion Propriedades Publicas
    }
}
