/*
 * Parses enum names strictly, logging the name and the enum type before throwing
 * InvalidCastException when no member has that name.
 */
namespace DrateVio.Virtual.BLL {
    using System;
    using System.Runtime.InteropServices;


public static class Enum
{
[ComVisible(true)]
public static object Parse(Type enumType, string value)
{
    // IsDefined with a string matches exact, case-sensitive member names, so numeric strings and
    // comma-joined flag names are rejected here.
    if (!System.Enum.IsDefined(enumType, value))
    {
        Util.GravaMensagem(string.Format("''{0}'' não existe em {1}", value, enumType.Name));
        throw new InvalidCastException(string.Format("''{0}'' não existe em {1}", value, enumType.Name));
    }
    return System.Enum.Parse(enumType, value);
}
}
}
