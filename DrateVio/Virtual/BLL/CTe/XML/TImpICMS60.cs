/*
 * Maps the ICMS60 variant of TImp. It holds a fixed CST element followed by vBCSTRet, vICMSSTRet,
 * pICMSSTRet and vCred as text elements in declaration order. Every value other than CST is a
 * string written verbatim, and a null one drops its element.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TImpICMS60
    {

        /// <summary>
        /// TImpICMS60CST has only Item60, which is its zero value, so CST always serializes as 60.
        /// </summary>
        private TImpICMS60CST cSTField;

        /// <summary>
        /// Here vICMSSTRet is declared before pICMSSTRet, unlike the pICMS-then-vICMS order in the
        /// other variants, and the output follows this declaration order.
        /// </summary>
        private string vBCSTRetField;

        private string vICMSSTRetField;

        private string pICMSSTRetField;

        /// <summary>
        /// When vCred is null the element is left out, and the variant ends at pICMSSTRet.
        /// </summary>
        private string vCredField;

        /// <remarks/>
        public TImpICMS60CST CST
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
        public string vBCSTRet
        {
            get
            {
                return this.vBCSTRetField;
            }
            set
            {
                this.vBCSTRetField = value;
            }
        }

        /// <remarks/>
        public string vICMSSTRet
        {
            get
            {
                return this.vICMSSTRetField;
            }
            set
            {
                this.vICMSSTRetField = value;
            }
        }

        /// <remarks/>
        public string pICMSSTRet
        {
            get
            {
                return this.pICMSSTRetField;
            }
            set
            {
                this.pICMSSTRetField = value;
            }
        }

        /// <remarks/>
        public string vCred
        {
            get
            {
                return this.vCredField;
            }
            set
            {
                this.vCredField = value;
            }
        }
    }
}
