/*
 * Pairs an NF-e access key with group, company, branch, unit and sequence numbers. The properties
 * pass values straight to and from their fields, with no checks.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Customer NF-e XML key.
    /// </summary>
    public class NotaFiscalClienteXml
    {
        #region Atributos Privados

        private int grupo;
        private int empresa;
        private int filial;
        private int unidade;
        /// <summary>
        /// Sequencia is a long, unlike the int fields above, so it can hold values past
        /// int.MaxValue (2,147,483,647).
        /// </summary>
        private long sequencia;
        /// <summary>
        /// Null until set, and its length and format are not checked here.
        /// </summary>
        private string chaveAcessoNFe;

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

        public int Unidade
        {
            get { return unidade; }
            set { unidade = value; }
        }

        public long Sequencia
        {
            get { return sequencia; }
            set { sequencia = value; }
        }

        public string ChaveAcessoNFe
        {
            get { return chaveAcessoNFe; }
            set { chaveAcessoNFe = value; }
        }

        #endregion Propriedades Publicas
    }
}
