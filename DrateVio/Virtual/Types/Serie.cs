/*
 * Holds one document series for a group and company: a code plus three separate text fields,
 * Descricao, Nome and SerieNome, each stored with no checks.
 */
namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Document series.
    /// </summary>
    public class Serie
    {
        #region Atributos Privados

        private int grupo;
        private int empresa;
        /// <summary>
        /// An int code with no range check that reads 0 when never set.
        /// </summary>
        private int codigo;
        /// <summary>
        /// The three strings are independent here; setting one does not fill or change the others.
        /// </summary>
        private string descricao;
        private string nome;
        private string serieNome;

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

        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        public string SerieNome
        {
            get { return serieNome; }
            set { serieNome = value; }
        }

        #endregion Propriedades Publicas
    }
}
