/*
 * Stores the XML exchanged for one inutilização record. It holds the keys (grupo, empresa, UF,
 * document type, sequence), the inclusion, change and DtCancelamento timestamps, and the sent and
 * returned XML text. UF and both XML properties trim on set. Whitespace around an XML payload is
 * removed before storage, and a null payload throws NullReferenceException.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class XmlDocumentoEletronicoInutilizacao
    {
        private int grupo;
        private int empresa;
        private string uf;
        private int tipoDocumento;
        private int sequencia;
        /// <summary>
        /// A DateTime field left unset holds DateTime.MinValue, not null, so an absent date cannot
        /// be told apart from that value.
        /// </summary>
        private DateTime dtInc;
        private DateTime dtAlt;
        private DateTime dtCancelamento;
        private string xmlEnvio;
        private string xmlRetorno;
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
        public string UF
        {
            get { return uf; }
            set { uf = value.Trim(); }
        }
        public int TipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }
        public int Sequencia
        {
            get { return sequencia; }
            set { sequencia = value; }
        }
        public DateTime DtInc
        {
            get { return dtInc; }
            set { dtInc = value; }
        }
        public DateTime DtAlt
        {
            get { return dtAlt; }
            set { dtAlt = value; }
        }
        public DateTime DtCancelamento
        {
            get { return dtCancelamento; }
            set { dtCancelamento = value; }
        }
        public string XmlEnvio
        {
            get { return xmlEnvio; }
            set { xmlEnvio = value.Trim(); }
        }
        public string XmlRetorno
        {
            get { return xmlRetorno; }
            set { xmlRetorno = value.Trim(); }
        }
    }
}
