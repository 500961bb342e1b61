/*
 * Records one cancellation request for an electronic document: which document it targets, the user
 * and reason, the XML sent and received, and the reply status and times. Every member is a plain
 * field behind a get/set property, with no validation or conversion. Members never assigned keep
 * the defaults: null for the strings, 0 for the ints and longs, and DateTime.MinValue for the two
 * DateTime members.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Cancellation of one electronic document, with the XML sent and the processing reply.
    /// </summary>
    public class DocumentoEletronicoCancelamento
    {
        #region Atributos Privados

        private int grupo;
        private int empresa;
        /// <summary>
        /// The document's branch, unit, differentiator, series and sequence number are separate
        /// ints; this type never combines or checks them together.
        /// </summary>
        private int filialDocumento;
        private int unidadeDocumento;
        private int diferenciadorNumeroDocumento;
        private int serieDocumento;
        private int numeroSequenciaDocumento;
        /// <summary>
        /// A plain int, so no user reads as 0, not null.
        /// </summary>
        private int usuario;
        /// <summary>
        /// Free text with no length or content check on assignment.
        /// </summary>
        private string justificativa;
        /// <summary>
        /// The batch and protocol numbers are longs, so values beyond the int range fit.
        /// </summary>
        private long numeroLote;
        private int tipoDocumento;
        private string uf;
        /// <summary>
        /// A plain int with no range check.
        /// </summary>
        private int ambienteEmissao;
        /// <summary>
        /// Stored as an int, not a bool; any number assigned is kept, and this type gives no
        /// meaning to any value.
        /// </summary>
        private int emitirDocumentoELetronico;
        private string chaveAcesso;
        private long numeroProtocolo;
        /// <summary>
        /// Both XML values are raw strings; nothing here parses them or checks that they are
        /// well-formed.
        /// </summary>
        private string xmlEnvio;
        private string xmlRetornoProcessamento;
        private string cnpjCPFCodigoEmissorDocumento;
        /// <summary>
        /// An int that defaults to 0, so a reply that was never stored reads the same as a status
        /// code of 0.
        /// </summary>
        private int codigoStatusResposta;
        private string descricaoStatusResposta;
        /// <summary>
        /// Non-nullable, so an unset send or processing time reads DateTime.MinValue; callers
        /// cannot use null to spot a missing date.
        /// </summary>
        private DateTime dtEnvio;
        private DateTime dtProcessamento;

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

        public int FilialDocumento
        {
            get { return filialDocumento; }
            set { filialDocumento = value; }
        }

        public int UnidadeDocumento
        {
            get { return unidadeDocumento; }
            set { unidadeDocumento = value; }
        }

        public int DiferenciadorNumeroDocumento
        {
            get { return diferenciadorNumeroDocumento; }
            set { diferenciadorNumeroDocumento = value; }
        }

        public int SerieDocumento
        {
            get { return serieDocumento; }
            set { serieDocumento = value; }
        }

        public int NumeroSequenciaDocumento
        {
            get { return numeroSequenciaDocumento; }
            set { numeroSequenciaDocumento = value; }
        }

        public int Usuario
        {
            get { return usuario; }
            set { usuario = value; }
        }

        public string Justificativa
        {
            get { return justificativa; }
            set { justificativa = value; }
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

        public string UF
        {
            get { return uf; }
            set { uf = value; }
        }

        public int AmbienteEmissao
        {
            get { return ambienteEmissao; }
            set { ambienteEmissao = value; }
        }

        public int EmitirDocumentoELetronico
        {
            get { return emitirDocumentoELetronico; }
            set { emitirDocumentoELetronico = value; }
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

        public string XmlEnvio
        {
            get { return xmlEnvio; }
            set { xmlEnvio = value; }
        }

        public string XmlRetornoProcessamento
        {
            get { return xmlRetornoProcessamento; }
            set { xmlRetornoProcessamento = value; }
        }

        public string CnpjCPFCodigoEmissorDocumento
        {
            get { return cnpjCPFCodigoEmissorDocumento; }
            set { cnpjCPFCodigoEmissorDocumento = value; }
        }

        public int CodigoStatusResposta
        {
            get { return codigoStatusResposta; }
            set { codigoStatusResposta = value; }
        }

        public string DescricaoStatusResposta
        {
            get { return descricaoStatusResposta; }
            set { descricaoStatusResposta = value; }
        }

        public DateTime DtEnvio
        {
            get { return dtEnvio; }
            set { dtEnvio = value; }
        }

        public DateTime DtProcessamento
        {
            get { return dtProcessamento; }
            set { dtProcessamento = value; }
        }

        #endregion Propriedades Publicas
    }
}
