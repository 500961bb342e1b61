using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Column metadata on a property, read by reflection in the data layer (BaseDAL and
    /// ComandoSql). Public, unlike CampoAttribute, because the data layer reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AtributoCampo : Attribute
    {
        #region Atributos Privados

        private string nomeCampo;
        private string tipoSql;
        private int tamanhoSql;
        private int decimais;
        private bool primaryKey;
        private bool obrigatorio;

        #endregion Atributos Privados

        #region Propriedades Publicas

        /// <summary>
        /// Column name written into the SQL; null when not given.
        /// </summary>
        public string NomeCampo
        {
            get { return nomeCampo; }
            set { nomeCampo = value; }
        }

        public string TipoSql
        {
            get { return tipoSql; }
            set { tipoSql = value; }
        }

        public int TamanhoSql
        {
            get { return tamanhoSql; }
            set { tamanhoSql = value; }
        }

        public int Decimais
        {
            get { return decimais; }
            set { decimais = value; }
        }

        public bool PrimaryKey
        {
            get { return primaryKey; }
            set { primaryKey = value; }
        }

        public bool Obrigatorio
        {
            get { return obrigatorio; }
            set { obrigatorio = value; }
        }

        #endregion Propriedades Publicas
    }
}
