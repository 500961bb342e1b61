namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Document type codes of the transport documents: 6 road CT-e, 97 air CT-e.
    /// </summary>
    public enum TipoDocumento
    {
        ConhecimentoRodoviario = 6,
        ConhecimentoAereo = 97
    }
}
