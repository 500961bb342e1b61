/*
 * Holds one adição entry tied to the DI of an NF-e item: the addition number and its sequence, the
 * foreign manufacturer code and a discount value. Each property is a plain field wrapper with no
 * trimming or validation.
 */
namespace DrateVio.Virtual.Types
{
    public class NFeEnvioItemDIAdicao
    {
        #region Atributos Privados

        private int numeroAdicao;
        private int sequenciaAdicao;
        private string codigoFabricanteEstrangeiro;
        private decimal valorDescontoItemDI;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public int NumeroAdicao
        {
            get { return numeroAdicao; }
            set { numeroAdicao = value; }
        }

        public int SequenciaAdicao
        {
            get { return sequenciaAdicao; }
            set { sequenciaAdicao = value; }
        }

        public string CodigoFabricanteEstrangeiro
        {
            get { return codigoFabricanteEstrangeiro; }
            set { codigoFabricanteEstrangeiro = value; }
        }

        /// <summary>
        /// decimal keeps the discount exact in base ten, so amounts such as 0.10 are stored without
        /// binary rounding.
        /// </summary>
        public decimal ValorDescontoItemDI
        {
            get { return valorDescontoItemDI; }
            set { valorDescontoItemDI = value; }
        }

        #endregion Propriedades Publicas
    }
}
