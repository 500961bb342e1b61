/*
 * Maps the ICMS45 variant of TImp, which carries only a CST code.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TImpICMS45
    {

        /// <summary>
        /// The enum's zero value is Item40, so a new instance writes CST as 40 unless Item41 or
        /// Item51 is assigned.
        /// </summary>
        private TImpICMS45CST cSTField;

        /// <remarks/>
        public TImpICMS45CST CST
        {
            get
            {
                return this.cSTField;
            }
            set
            {
                this.cSTField = value;
            }
        }
    }
}
