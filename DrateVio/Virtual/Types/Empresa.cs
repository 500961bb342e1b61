/*
 * Carries a company's code, name and group code, with pass-through properties and no validation.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Company code and name.
    /// </summary>
    public class Empresa
    {
        #region Atributos Privados

        private int codigo;
        /// <summary>
        /// Null until set, and the setter stores null or untrimmed text exactly as given.
        /// </summary>
        private string nome;
        /// <summary>
        /// Only the group code as an int; no link to a Grupo object is kept.
        /// </summary>
        private int grupo;

        #endregion Atributos Privados

        #region Propriedades Publicas

        public int Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        public int Grupo
        {
            get { return grupo; }
            set { grupo = value; }
        }

        #endregion Propriedades Publicas
    }
}
