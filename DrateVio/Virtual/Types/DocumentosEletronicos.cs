namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Document type codes of the electronic documents that can be voided (inutilizados).
    /// </summary>
    public enum DocumentosEletronicos
    {
        ConhecimentoTransporteEletronico = 6,
        NotaFiscalEletronica = 12,
        /// <summary>
        /// Voided as a CT-e (model 57). No caller in the code base names its number; 97, the other
        /// CT-e document type code (air), is assumed.
        /// </summary>
        ConhecimentoTransporteEletronicoOS = 97
    }
}
