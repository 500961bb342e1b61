/*
 * Holds the stored XML text of an electronic document, together with its keys and cancellation
 * data, as a plain mutable object. Each public property reads and writes one private field with no
 * checks, so any value is kept exactly as given, including null or empty.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Stored XML of an electronic document.
    /// </summary>
    public class XmlDocumentoEletronico
    {
        #region Atributos Privados

        /// <summary>
        /// Grupo, Empresa and Filial are plain ints that start at 0 until set, and nothing here
        /// checks that they refer to existing records.
        /// </summary>
        private int grupo;
        private int empresa;
        private int filial;
        private int tipoDocumento;
        /// <summary>
        /// Dtinc is a non-nullable DateTime, so an object whose date was never set reports
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime dtinc;
        private string cnpjCpfCodigoEmissor;
        private string versaoLayout;
        private string chaveAcesso;
        /// <summary>
        /// ConteudoXml keeps the XML as one string that is never parsed or checked, so malformed or
        /// empty text is stored unchanged.
        /// </summary>
        private string conteudoXml;
        /// <summary>
        /// The three cancellation fields are independent, and setting DtCancelamento leaves
        /// NumeroProtocoloCancelamento and MotivoCancelamento untouched. Callers therefore have to
        /// keep the three consistent themselves.
        /// </summary>
        private DateTime? dtCancelamento;
        private long? numeroProtocoloCancelamento;
        private string motivoCancelamento;
        private int tipoInclusao;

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

        public int TipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }

        public DateTime Dtinc
        {
            get { return dtinc; }
            set { dtinc = value; }
        }

        public string CnpjCpfCodigoEmissor
        {
            get { return cnpjCpfCodigoEmissor; }
            set { cnpjCpfCodigoEmissor = value; }
        }

        public string VersaoLayout
        {
            get { return versaoLayout; }
            set { versaoLayout = value; }
        }

        public string ChaveAcesso
        {
            get { return chaveAcesso; }
            set { chaveAcesso = value; }
        }

        public string ConteudoXml
        {
            get { return conteudoXml; }
            set { conteudoXml = value; }
        }

        /// <summary>
        /// Null while the document is not cancelled.
        /// </summary>
        public DateTime? DtCancelamento
        {
            get { return dtCancelamento; }
            set { dtCancelamento = value; }
        }

        /// <summary>
        /// Null while the document is not cancelled.
        /// </summary>
        public long? NumeroProtocoloCancelamento
        {
            get { return numeroProtocoloCancelamento; }
            set { numeroProtocoloCancelamento = value; }
        }

        public string MotivoCancelamento
        {
            get { return motivoCancelamento; }
            set { motivoCancelamento = value; }
        }

        public int TipoInclusao
        {
            get { return tipoInclusao; }
            set { tipoInclusao = value; }
        }

        #endregion Propriedades Publicas
    }
}
