/*
 * Carries one contingency record for an electronic document: ownership keys, a sequence number,
 * and timestamps for inclusion, change, receipt, planned service activation and the start and end
 * of a period. It also holds the environment, status code and texts returned by a query. It is a
 * plain data holder that validates no dates or codes, and each DateTime field holds
 * DateTime.MinValue until assigned. The three text properties trim on set, so their stored values
 * never carry leading or trailing whitespace.
 */
using System;

namespace DrateVio.Virtual.Types
{
    public class DocumentoEletronicoContingencia
    {
        private int grupo;
        private int empresa;
        private int filial;
        private int unidade;
        private int tipoDocumento;
        private int sequencia;
        private DateTime dtInc;
        private DateTime dtAlt;
        private DateTime dtRecebimento;
        private DateTime dtPrevisaoAtivacaoServico;
        private DateTime dtInicial;
        private DateTime dtFinal;
        private int ambienteConsulta;
        private int codigoStatusResposta;
        private string descricaoStatusResposta;
        private string descricaoMotivo;
        private string informacoesAdicionais;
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
        public DateTime DtRecebimento
        {
            get { return dtRecebimento; }
            set { dtRecebimento = value; }
        }
        public DateTime DtPrevisaoAtivacaoServico
        {
            get { return dtPrevisaoAtivacaoServico; }
            set { dtPrevisaoAtivacaoServico = value; }
        }
        public DateTime DtInicial
        {
            get { return dtInicial; }
            set { dtInicial = value; }
        }
        public DateTime DtFinal
        {
            get { return dtFinal; }
            set { dtFinal = value; }
        }
        /// <summary>
        /// Unlike AmbienteEmissao in the inutilização and lote types, this value is returned
        /// exactly as stored, with no configuration override.
        /// </summary>
        public int AmbienteConsulta
        {
            get { return ambienteConsulta; }
            set { ambienteConsulta = value; }
        }
        public int CodigoStatusResposta
        {
            get { return codigoStatusResposta; }
            set { codigoStatusResposta = value; }
        }
        public string DescricaoStatusResposta
        {
            get { return descricaoStatusResposta; }
            // Trim runs on the incoming value, so " OK " is stored as "OK", and assigning null
            // throws NullReferenceException instead of storing null. The getter still returns null
            // while the property was never set. DescricaoMotivo and InformacoesAdicionais follow
            // the same rule.
            set { descricaoStatusResposta = value.Trim(); }
        }
        public string DescricaoMotivo
        {
            get { return descricaoMotivo; }
            set { descricaoMotivo = value.Trim(); }
        }
        public string InformacoesAdicionais
        {
            get { return informacoesAdicionais; }
            set { informacoesAdicionais = value.Trim(); }
        }
    }
}
