/*
 * Describes one dangerous product: ONU number, proper shipping name, risk class, packing group,
 * total quantity, quantity and type of volumes, and flash point. Every field is a string,
 * including the quantities and the flash point. No numeric format or unit is enforced, and values
 * pass through exactly as set, without trimming, null included.
 */
namespace DrateVio.Virtual.Types
{
    public class ProdutoPerigoso
    {
        #region Atributos Privados

        private string numeroONU;
        private string nomeApropriadoEmbarque;
        private string classeRisco;
        private string grupoEmbalagem;
        private string quantidadeTotalProduto;
        private string quantidadeTipoVolumes;
        private string pontoFulgor;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public string NumeroONU
        {
            get { return numeroONU; }
            set { numeroONU = value; }
        }

        public string NomeApropriadoEmbarque
        {
            get { return nomeApropriadoEmbarque; }
            set { nomeApropriadoEmbarque = value; }
        }

        public string ClasseRisco
        {
            get { return classeRisco; }
            set { classeRisco = value; }
        }

        public string GrupoEmbalagem
        {
            get { return grupoEmbalagem; }
            set { grupoEmbalagem = value; }
        }

        /// <summary>
        /// Because the quantity is a string, "1.5" and "1,5" are both stored as typed. Parsing, and
        /// any choice of culture, is left to whoever reads the value.
        /// </summary>
        public string QuantidadeTotalProduto
        {
            get { return quantidadeTotalProduto; }
            set { quantidadeTotalProduto = value; }
        }

        public string QuantidadeTipoVolumes
        {
            get { return quantidadeTipoVolumes; }
            set { quantidadeTipoVolumes = value; }
        }

        public string PontoFulgor
        {
            get { return pontoFulgor; }
            set { pontoFulgor = value; }
        }

        #endregion Propriedades Publicas
    }
}
