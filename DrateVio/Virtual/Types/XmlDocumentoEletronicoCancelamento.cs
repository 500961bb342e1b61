/*
 * Holds one stored cancellation of an electronic document, with the XML sent and the XML returned,
 * as a mutable object. Each property wraps one private field without any validation.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Stored cancellation XML of an electronic document, sent and returned.
    /// </summary>
    public class XmlDocumentoEletronicoCancelamento
    {
        #region Atributos Privados

        private int grupo;
        private int empresa;
        private string uf;
        private int tipoDocumento;
        /// <summary>
        /// Sequencia is an int here, while the Sequencia of XmlRecebido is a long.
        /// </summary>
        private int sequencia;
        private DateTime dtInc;
        private DateTime dtAlt;
        /// <summary>
        /// Unlike DtCancelamento in XmlDocumentoEletronico, this date is not nullable, and neither
        /// is NumeroProtocolo. A freshly created object therefore reports DateTime.MinValue and 0
        /// for them, not null.
        /// </summary>
        private DateTime dtCancelamento;
        /// <summary>
        /// XmlEnvio and XmlRetorno are kept as separate raw strings, and setting one leaves the
        /// other unchanged. A record can therefore hold the sent XML while XmlRetorno is still
        /// null.
        /// </summary>
        private string xmlEnvio;
        private string xmlRetorno;
        private string chaveAcesso;
        private long numeroProtocolo;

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

        public string UF
        {
            get { return uf; }
            set { uf = value; }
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
            set { xmlEnvio = value; }
        }

        public string XmlRetorno
        {
            get { return xmlRetorno; }
            set { xmlRetorno = value; }
        }

        public string ChaveAcesso
        {
            get { return chaveAcesso; }
            set { chaveAcesso = value; }
        }

        public long NumeroProtocolo
        {
            get { return numeroProtocolo; }
            set { numeroProtocolo = value; }
        }

        #endregion Propriedades Publicas
    }
}
