namespace DrateVio.Virtual.Types
{
    /// <summary>
    /// Container of the enums used by the copy pages. The name hides System.Enum for code inside
    /// this namespace and clashes with it (and with BLL.Enum) where both namespaces are imported.
    /// The numbers are the document type codes and flags that PDF.GerarPDF and
    /// ColdCTe.SelectByFatura compare with.
    /// </summary>
    public static class Enum
    {
        public enum TipoPagamento
        {
            BoletoBancario = 1
        }

        public enum TipoFormulario
        {
            FormularioFatura = 7
        }

        /// <summary>
        /// Passed to PDF.GerarPDF as pEmissaoEletronica; 2 selects the unit's plain form
        /// (Unidade_Parametro.NomeFormulario) when no form name is given.
        /// </summary>
        public enum TipoImpressaoAgrupado
        {
            Faturamento = 2
        }
    }
}
