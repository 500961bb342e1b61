namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Document type codes: 6 road CT-e, 12 NF-e, 97 air CT-e.
    /// </summary>
    public enum EnumTipoDocumento
    {
        Conhecimento = 6,
        NFe = 12,
        ConhecimentoAereoProprio = 97
    }
}
