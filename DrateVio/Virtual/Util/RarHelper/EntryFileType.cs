namespace DrateVio.Virtual.Util.RarHelper
{
    /// <summary>
    /// Tipo da entrada extraída: arquivo ou diretório.
    /// </summary>
    public enum EntryFileType
    {
        Arquivo,
        Diretorio
    }
}
