using System.Reflection;

namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Helpers for enums marked with AtributoEnum. Inside this namespace the name Enum means
    /// Types.Enum, which is why System.Enum is spelled out.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Returns the AtributoEnum.Valor of the value's field, or null when the field has no
        /// AtributoEnum.
        /// </summary>
        public static string StringValueOf(System.Enum value)
        {
            FieldInfo campo = value.GetType().GetField(value.ToString());
            AtributoEnum[] atributos = (AtributoEnum[])campo.GetCustomAttributes(typeof(AtributoEnum), false);

            return atributos.Length > 0 ? atributos[0].Valor : null;
        }
    }
}
