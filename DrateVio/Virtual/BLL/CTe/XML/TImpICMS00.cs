/*
 * Maps the ICMS00 variant of TImp. It holds a fixed CST element followed by vBC, pICMS and vICMS
 * as text elements in that order. The numeric values are strings, so the serializer does no
 * arithmetic or formatting on them.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TImpICMS00
    {

        /// <summary>
        /// TImpICMS00CST has a single member, Item00, which is also its zero value. CST is
        /// therefore always written as 00, even when the property is never set.
        /// </summary>
        private TImpICMS00CST cSTField;

        /// <summary>
        /// Each of the three string values is emitted exactly as assigned, and a null one omits its
        /// element.
        /// </summary>
        private string vBCField;

        private string pICMSField;

        private string vICMSField;

        /// <remarks/>
        public TImpICMS00CST CST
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

        /// <remarks/>
        public string vBC
        {
            get
            {
                return this.vBCField;
            }
            set
            {
                this.vBCField = value;
            }
        }

        /// <remarks/>
        public string pICMS
        {
            get
            {
                return this.pICMSField;
            }
            set
            {
                this.pICMSField = value;
            }
        }

        /// <remarks/>
        public string vICMS
        {
            get
            {
                return this.vICMSField;
            }
            set
            {
                this.vICMSField = value;
            }
        }
    }
}
