/*
 * Maps the imp element of a CTe document. It holds the ICMS block as a TImp, then vTotTrib and
 * infAdFisco as optional text elements, in that order in the CTe namespace.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteImp
    {

        private TImp iCMSField;

        /// <summary>
        /// Kept as a string, so the value is written exactly as the caller formatted it; no decimal
        /// conversion or culture formatting happens here.
        /// </summary>
        private string vTotTribField;

        /// <summary>
        /// Null leaves out infAdFisco.
        /// </summary>
        private string infAdFiscoField;

        /// <remarks/>
        public TImp ICMS
        {
            get
            {
                return this.iCMSField;
            }
            set
            {
                this.iCMSField = value;
            }
        }

        /// <remarks/>
        public string vTotTrib
        {
            get
            {
                return this.vTotTribField;
            }
            set
            {
                this.vTotTribField = value;
            }
        }

        /// <remarks/>
        public string infAdFisco
        {
            get
            {
                return this.infAdFiscoField;
            }
            set
            {
                this.infAdFiscoField = value;
            }
        }
    }
}
