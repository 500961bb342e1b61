/*
 * Holds column metadata attached to properties: the SQL type name, size, decimal places, and the
 * key and required flags, all set through named arguments.
 */
using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// AllowMultiple lets a property carry several Campo tags. The class has no access modifier, so
    /// it is internal and only this assembly can apply it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    class CampoAttribute : Attribute
    {
        private string tipoSql;

        public string TipoSql
        {
            get { return tipoSql; }
            set { tipoSql = value; }
        }

        private int tamanhoSql;

        public int TamanhoSql
        {
            get { return tamanhoSql; }
            set { tamanhoSql = value; }
        }

        private int decimais;

        public int Decimais
        {
            get { return decimais; }
            set { decimais = value; }
        }

        private bool primaryKey;

        public bool PrimaryKey
        {
            get { return primaryKey; }
            set { primaryKey = value; }
        }

        private bool obrigatorio;

        public bool Obrigatorio
        {
            get { return obrigatorio; }
            set { obrigatorio = value; }
        }
    }
}
