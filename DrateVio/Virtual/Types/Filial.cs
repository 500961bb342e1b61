/*
 * Holds a branch's numbers (Grupo, Empresa, Codigo) with its nickname and city as settable fields.
 * Nothing here checks them or builds a key from them, and unset numbers read as 0 and strings as
 * null.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Branch code, nickname and city.
    /// </summary>
    public class Filial
    {
        #region Atributos Privados

        private int grupo;
        private int empresa;
        /// <summary>
        /// Named Codigo here, while the other classes in this folder hold the branch number in a
        /// field named Filial.
        /// </summary>
        private int codigo;
        private string apelido;
        private string cidade;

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

        public int Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        public string Apelido
        {
            get { return apelido; }
            set { apelido = value; }
        }

        public string Cidade
        {
            get { return cidade; }
            set { cidade = value; }
        }

        #endregion Propriedades Publicas
    }
}
