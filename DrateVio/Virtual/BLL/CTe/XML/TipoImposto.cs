namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <summary>
    /// Selects which tax structure CTe.Impostos builds.
    /// </summary>
    public enum TipoImposto
    {

        /// <summary>
        /// Tax block of a normal CT-e (TCTeInfCteImp).
        /// </summary>
        Normal,

        /// <summary>
        /// Tax block of a complementary CT-e (TCTeInfCteInfCteCompImpComp).
        /// </summary>
        Complementar,
    }
}
