using System;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Text attached to an enum value; EnumHelper.StringValueOf returns it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AtributoEnum : Attribute
    {
        private string valor;

        public string Valor
        {
            get { return valor; }
            set { valor = value; }
        }
    }
}
