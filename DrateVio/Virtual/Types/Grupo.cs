/*
 * Carries a group's code and name, with pass-through properties and no checks.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Group code and name.
    /// </summary>
    public class Grupo
    {
        #region Atributos Privados

        private int codigo;
        /// <summary>
        /// Null until set, and stored exactly as given.
        /// </summary>
        private string nome;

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

        #endregion Propriedades Publicas
    }
}
