/*
 * Holds a tomaNaoICMS element with a single refCteAnu child. A null refCteAnu leaves the element
 * empty when it is written.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCTeNormInfCteSubTomaNaoICMS
    {

        /// <summary>
        /// Stored as given, with no length or format check.
        /// </summary>
        private string refCteAnuField;

        /// <remarks/>
        public string refCteAnu
        {
            get
            {
                return this.refCteAnuField;
            }
            set
            {
                this.refCteAnuField = value;
            }
        }
    }
}
