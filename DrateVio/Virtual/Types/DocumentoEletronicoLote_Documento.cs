/*
 * Records one document within a submission batch. It holds the batch key (group, company, UF,
 * document type, batch number and sequence), the document's own key, and the status, protocol and
 * receipt values from the reply, alongside a separate batch-level status pair. Each property
 * returns or stores its field with no checks, and no member derives one value from another, so the
 * caller must keep the document-level and batch-level statuses consistent.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// One document inside a submission batch and its reply status.
    /// </summary>
    public class DocumentoEletronicoLote_Documento
    {
        #region Atributos Privados

        private int grupo;
        private int empresa;
        private string uf;
        private int tipoDocumento;
        /// <summary>
        /// NumeroLote, NumeroProtocolo and NumeroReciboEntrega are long, so values above int's
        /// limit of 2,147,483,647 fit. Copying one into an int such as Sequencia would need a
        /// checked conversion to avoid wrapping.
        /// </summary>
        private long numeroLote;
        private int sequencia;
        private DateTime dtInc;
        private DateTime dtAlt;
        /// <summary>
        /// DtProcessamento is separate from DtInc, DtAlt and DtEmissaoDocumento, and each of them
        /// stays DateTime.MinValue until it is set.
        /// </summary>
        private DateTime dtProcessamento;
        private int filialDocumento;
        private int unidadeDocumento;
        private string cnpjcpfCodigoEmissorDocumento;
        private int diferenciadorNumeroDocumento;
        /// <summary>
        /// SerieDocumento is an int and Serie (below) is a string. They are independent fields, so
        /// setting one leaves the other at 0 or null.
        /// </summary>
        private int serieDocumento;
        private DateTime dtEmissaoDocumento;
        private int numeroSequenciaDocumento;
        private int situacao;
        /// <summary>
        /// CodigoStatusResposta and DescricaoStatusResposta describe this document, while the
        /// ...Lote pair at the end describes the whole batch; nothing copies values between them.
        /// </summary>
        private int codigoStatusResposta;
        /// <summary>
        /// Stored as text with no length or digit check.
        /// </summary>
        private string chaveAcesso;
        private long numeroProtocolo;
        private long numeroReciboEntrega;
        /// <summary>
        /// AmbienteEmissao is an int code, and no allowed values are enforced.
        /// </summary>
        private int ambienteEmissao;
        private string versaoLayout;
        private int usuario;
        private string descricaoStatusResposta;
        private string serie;
        private int codigoStatusRespostaLote;
        private string descricaoStatusRespostaLote;
        /// <summary>
        /// hasValue starts false and changes only through the HasValue setter; no other member of
        /// this class reads or writes it.
        /// </summary>
        private bool hasValue;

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

        /// <summary>
        /// The property is named UF in upper case, unlike Uf in Cadastro, so any name-based mapping
        /// must match this spelling.
        /// </summary>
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

        public long NumeroLote
        {
            get { return numeroLote; }
            set { numeroLote = value; }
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

        public DateTime DtProcessamento
        {
            get { return dtProcessamento; }
            set { dtProcessamento = value; }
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

        public string CNPJCPFCodigoEmissorDocumento
        {
            get { return cnpjcpfCodigoEmissorDocumento; }
            set { cnpjcpfCodigoEmissorDocumento = value; }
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

        public int NumeroSequenciaDocumento
        {
            get { return numeroSequenciaDocumento; }
            set { numeroSequenciaDocumento = value; }
        }

        public int Situacao
        {
            get { return situacao; }
            set { situacao = value; }
        }

        public int CodigoStatusResposta
        {
            get { return codigoStatusResposta; }
            set { codigoStatusResposta = value; }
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

        public long NumeroReciboEntrega
        {
            get { return numeroReciboEntrega; }
            set { numeroReciboEntrega = value; }
        }

        public int AmbienteEmissao
        {
            get { return ambienteEmissao; }
            set { ambienteEmissao = value; }
        }

        /// <summary>
        /// VersaoLayout is free text; the class does not check it against any known layout.
        /// </summary>
        public string VersaoLayout
        {
            get { return versaoLayout; }
            set { versaoLayout = value; }
        }

        public int Usuario
        {
            get { return usuario; }
            set { usuario = value; }
        }

        public string DescricaoStatusResposta
        {
            get { return descricaoStatusResposta; }
            set { descricaoStatusResposta = value; }
        }

        public string Serie
        {
            get { return serie; }
            set { serie = value; }
        }

        public int CodigoStatusRespostaLote
        {
            get { return codigoStatusRespostaLote; }
            set { codigoStatusRespostaLote = value; }
        }

        public string DescricaoStatusRespostaLote
        {
            get { return descricaoStatusRespostaLote; }
            set { descricaoStatusRespostaLote = value; }
        }

        public bool HasValue
        {
            get { return hasValue; }
            set { hasValue = value; }
        }

        #endregion Propriedades Publicas
    }
}
