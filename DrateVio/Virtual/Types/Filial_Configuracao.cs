/*
 * Holds one branch's settings for receiving XML from a POP3 mailbox, keyed by Grupo, Empresa and
 * Filial. The class only stores values: it opens no connection and checks no port, flag or
 * interval. The flags are short numbers rather than bool, so callers compare them with a number
 * instead of testing true or false.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Branch settings for receiving XML by e-mail.
    /// </summary>
    public class Filial_Configuracao
    {
        #region Atributos Privados

        private int grupo;
        private int empresa;
        private int filial;
        /// <summary>
        /// Stored as short, not bool, so each flag here accepts any value from -32768 to 32767 and
        /// nothing narrows it to two states.
        /// </summary>
        private short receberXmlDocumentoEletronico;
        private string nomeContaEmailReceberXml;
        private string servidorPop3ReceberXml;
        private short utilizarSslReceberXml;
        /// <summary>
        /// Defaults to 0 when never assigned, and the setter stores any short without a range
        /// check.
        /// </summary>
        private short portaPop3ReceberXml;
        /// <summary>
        /// Kept as the exact string the caller assigns; the class applies no transformation to it.
        /// </summary>
        private string senhaContaEmailReceberXml;
        private short manterCopiaCaixaEmailReceberXml;
        private short tempoRecebimentoAutomaticoXml;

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

        public short ReceberXmlDocumentoEletronico
        {
            get { return receberXmlDocumentoEletronico; }
            set { receberXmlDocumentoEletronico = value; }
        }

        public string NomeContaEmailReceberXml
        {
            get { return nomeContaEmailReceberXml; }
            set { nomeContaEmailReceberXml = value; }
        }

        public string ServidorPop3ReceberXml
        {
            get { return servidorPop3ReceberXml; }
            set { servidorPop3ReceberXml = value; }
        }

        public short UtilizarSslReceberXml
        {
            get { return utilizarSslReceberXml; }
            set { utilizarSslReceberXml = value; }
        }

        public short PortaPop3ReceberXml
        {
            get { return portaPop3ReceberXml; }
            set { portaPop3ReceberXml = value; }
        }

        public string SenhaContaEmailReceberXml
        {
            get { return senhaContaEmailReceberXml; }
            set { senhaContaEmailReceberXml = value; }
        }

        public short ManterCopiaCaixaEmailReceberXml
        {
            get { return manterCopiaCaixaEmailReceberXml; }
            set { manterCopiaCaixaEmailReceberXml = value; }
        }

        public short TempoRecebimentoAutomaticoXml
        {
            get { return tempoRecebimentoAutomaticoXml; }
            set { tempoRecebimentoAutomaticoXml = value; }
        }

        #endregion Propriedades Publicas
    }
}
