/*
 * Maps the ICMS20 variant of TImp. It holds a fixed CST element followed by pRedBC, vBC, pICMS and
 * vICMS as text elements. The order comes from the property declarations, so reordering them
 * changes the XML sequence. The values are not computed or checked against each other here.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TImpICMS20
    {

        /// <summary>
        /// TImpICMS20CST has a single member, Item20, which is also its zero value, so CST is
        /// always written as 20, whether or not it is assigned.
        /// </summary>
        private TImpICMS20CST cSTField;

        /// <summary>
        /// Comes before vBC in the output because it is declared first; it is kept as text and
        /// written unchanged, or omitted if null.
        /// </summary>
        private string pRedBCField;

        private string vBCField;

        private string pICMSField;

        private string vICMSField;

        /// <remarks/>
        public TImpICMS20CST CST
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
        public string pRedBC
        {
            get
            {
                return this.pRedBCField;
            }
            set
            {
                this.pRedBCField = value;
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
