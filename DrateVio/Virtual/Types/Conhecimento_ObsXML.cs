/*
 * Holds one observation entry as a location code, a field name and the field's content, each
 * stored exactly as set.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Observation field sent in the CT-e XML.
    /// </summary>
    public class Conhecimento_ObsXML
    {
        #region Atributos Privados

        /// <summary>
        /// An int code for where the observation goes; no allowed values are defined or checked
        /// here.
        /// </summary>
        private int ondeInformar;
        private string descricaoCampo;
        private string conteudoCampo;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public int OndeInformar
        {
            get { return ondeInformar; }
            set { ondeInformar = value; }
        }

        public string DescricaoCampo
        {
            get { return descricaoCampo; }
            set { descricaoCampo = value; }
        }

        public string ConteudoCampo
        {
            get { return conteudoCampo; }
            set { conteudoCampo = value; }
        }

        #endregion Propriedades Publicas
    }
}
