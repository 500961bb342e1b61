/*
 * Describes one request to void a range of electronic document numbers. It holds the issuer, the
 * document's branch, unit, series and issue date, the first and last number of the range and the
 * justification. It also holds the processing outcome: status, protocol number, batch number,
 * access key, and the sent and returned XML. Values go in through the setters and come out through
 * the getters. The only logic is trimming on several string setters and a configuration override
 * on AmbienteEmissao. The class itself enforces no relation between NumeroInicial and NumeroFinal
 * and no order among the dates.
 */
using System;
using System.Configuration;

namespace DrateVio.Virtual.Types
{
    public class DocumentoEletronicoInutilizacao
    {
        private int grupo;
        private int empresa;
        private string uf;
        private int tipoDocumento;
        private int sequencia;
        private DateTime dtInc;
        private DateTime dtAlt;
        private DateTime dtEnvio;
        private DateTime dtProcessamento;
        private int ambienteEmissao;
        private int usuario;
        private int filialDocumento;
        private int unidadeDocumento;
        private string cnpjCPFCodigoEmissorDocumento;
        private int diferenciadorNumeroDocumento;
        private int serieDocumento;
        private DateTime dtEmissaoDocumento;
        private int numeroInicial;
        private int numeroFinal;
        private string justificativa;
        private int codigoStatusResposta;
        private string descricaoStatusResposta;
        private long numeroProtocolo;
        private string xmlEnvio;
        private string xmlRetornoProcessamento;
        private string chaveAcesso;
        private long numeroLote;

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
            // Trimmed on set, so " SP " is stored as "SP". Trim is called on the incoming value,
            // so null throws NullReferenceException.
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
        public int AmbienteEmissao
        {
            get
            {
                // When ForcarAmbienteHomologacao parses as true, the getter returns 2 no matter
                // what was stored. A missing key reads as false and returns the stored value, and
                // non-boolean text throws FormatException on every read.
                if (Convert.ToBoolean(ConfigurationManager.AppSettings["ForcarAmbienteHomologacao"]))
                    return 2;
                else
                    return ambienteEmissao;
            }
            // The setter keeps the caller's value even while the override is active, so that value
            // reappears once the setting is turned off.
            set { ambienteEmissao = value; }
        }
        public int Usuario
        {
            get { return usuario; }
            set { usuario = value; }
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
        public string CnpjCPFCodigoEmissorDocumento
        {
            get { return cnpjCPFCodigoEmissorDocumento; }
            // Trimmed on set, like UF, Justificativa and ChaveAcesso. DescricaoStatusResposta,
            // XmlEnvio and XmlRetornoProcessamento are stored untrimmed, so whitespace in a
            // response survives there.
            set { cnpjCPFCodigoEmissorDocumento = value.Trim(); }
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
        public DateTime DtEmissaoDocumento
        {
            get { return dtEmissaoDocumento; }
            set { dtEmissaoDocumento = value; }
        }
        public int NumeroInicial
        {
            get { return numeroInicial; }
            set { numeroInicial = value; }
        }
        public int NumeroFinal
        {
            get { return numeroFinal; }
            set { numeroFinal = value; }
        }
        public string Justificativa
        {
            get { return justificativa; }
            set { justificativa = value.Trim(); }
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
        /// <summary>
        /// NumeroProtocolo and NumeroLote are long, unlike the int document numbers, so protocol
        /// and batch values above 2147483647 still fit.
        /// </summary>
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
        public string ChaveAcesso
        {
            get { return chaveAcesso; }
            set { chaveAcesso = value.Trim(); }
        }
        public long NumeroLote
        {
            get { return numeroLote; }
            set { numeroLote = value; }
        }
    }
}
