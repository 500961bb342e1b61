namespace DrateVio.Virtual.BLL.Common.XML
{
    /// <summary>
    /// Signing mode passed to AssinaturaDigital.AssinaDocumento; only Referencia changes how the
    /// reference is resolved.
    /// </summary>
    public enum TipoAssinatura
    {

        /// <summary>
        /// Signature appended inside each element named by the URI, referencing the Id of its first
        /// child.
        /// </summary>
        Enveloped,

        /// <summary>
        /// Same placement as Enveloped; used for the cancellation requests.
        /// </summary>
        Enveloping,

        /// <summary>
        /// Same placement as Enveloped; used for the number-voiding requests.
        /// </summary>
        URI,

        /// <summary>
        /// The reference is resolved in a copy of the element's inner XML instead of the whole
        /// document.
        /// </summary>
        Referencia,
    }
}
