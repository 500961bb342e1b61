/*
 * Records one batch of electronic documents sent for processing. It holds the owner keys and UF,
 * document type, batch number, and timestamps for inclusion, change, sending and response. It also
 * holds the sending user, branch and unit, a situation code, the environment and a contingency
 * code. Finally it holds the returned codes, receipt number and average response time. Every
 * member is a plain get/set pair except UF and DescricaoStatusEnvio, which trim on set, and
 * AmbienteEmissao, whose getter configuration can force.
 */
using System;
using System.Configuration;

namespace DrateVio.Virtual.Types
{
    public class DocumentoEletronicoLote
    {
        private int grupo;
        private int empresa;
        private string uf;
        private int tipoDocumento;
        private long numeroLote;
        private DateTime dtInc;
        private DateTime dtAlt;
        private DateTime dtEnvio;
        private DateTime dtResposta;
        private int usuario;
        private int filial;
        private int unidade;
        private int situacao;
        private int ambienteEmissao;
        private int contingencia;
        private int codigoStatusEnvio;
        private string descricaoStatusEnvio;
        private long numeroReciboEntrega;
        private int tempoMedioResposta;
        private int codigoStatusResposta;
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
        public long NumeroLote
        {
            get { return numeroLote; }
            set { numeroLote = value; }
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
        public DateTime DtResposta
        {
            get { return dtResposta; }
            set { dtResposta = value; }
        }
        public int Usuario
        {
            get { return usuario; }
            set { usuario = value; }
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
        public int Situacao
        {
            get { return situacao; }
            set { situacao = value; }
        }
        public int AmbienteEmissao
        {
            get
            {
                // ForcarAmbienteHomologacao is read on each access. If it is true, the getter
                // yields 2 whatever was stored. A missing key counts as false and the stored value
                // is returned, and text that does not parse throws FormatException.
                // DocumentoEletronicoInutilizacao.AmbienteEmissao uses the same rule.
                if (Convert.ToBoolean(ConfigurationManager.AppSettings["ForcarAmbienteHomologacao"]))
                    return 2;
                else
                    return ambienteEmissao;
            }
            set { ambienteEmissao = value; }
        }
        /// <summary>
        /// Contingencia is an int, not the bool used by
        /// Unidade_Parametro.ContingenciaDocumentoEletronico, so copying between the two needs an
        /// explicit conversion.
        /// </summary>
        public int Contingencia
        {
            get { return contingencia; }
            set { contingencia = value; }
        }
        public int CodigoStatusEnvio
        {
            get { return codigoStatusEnvio; }
            set { codigoStatusEnvio = value; }
        }
        public string DescricaoStatusEnvio
        {
            get { return descricaoStatusEnvio; }
            set { descricaoStatusEnvio = value.Trim(); }
        }
        public long NumeroReciboEntrega
        {
            get { return numeroReciboEntrega; }
            set { numeroReciboEntrega = value; }
        }
        public int TempoMedioResposta
        {
            get { return tempoMedioResposta; }
            set { tempoMedioResposta = value; }
        }
        /// <summary>
        /// The status of sending and the status of the response are kept as two separate codes.
        /// Only the sending code has a matching description property.
        /// </summary>
        public int CodigoStatusResposta
        {
            get { return codigoStatusResposta; }
            set { codigoStatusResposta = value; }
        }
    }
}
