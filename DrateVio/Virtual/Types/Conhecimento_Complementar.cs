namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Complement CT-e; no members are read or written through this type.
    /// </summary>
    public class Conhecimento_Complementar
    {
    }
}
