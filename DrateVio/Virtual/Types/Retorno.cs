/*
 * Carries the outcome of a call as a pair of values that the properties read and write unchanged.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Result of a web service call: success flag and description.
    /// </summary>
    public class Retorno
    {
        #region Atributos Privados

        /// <summary>
        /// CodigoRetorno is a bool and defaults to false, so a result that is never set reads as a
        /// failure.
        /// </summary>
        private bool codigoRetorno;
        private string descricaoRetorno;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public bool CodigoRetorno
        {
            get { return codigoRetorno; }
            set { codigoRetorno = value; }
        }

        public string DescricaoRetorno
        {
            get { return descricaoRetorno; }
            set { descricaoRetorno = value; }
        }

        #endregion Propriedades Publicas
    }
}
