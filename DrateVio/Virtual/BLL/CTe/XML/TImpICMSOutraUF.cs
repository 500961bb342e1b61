/*
 * Maps the ICMSOutraUF variant of TImp. It holds a fixed CST element followed by four text
 * elements whose names end in OutraUF, which separates them from the vBC and pICMS elements of the
 * other variants. They are written in declaration order: pRedBCOutraUF, vBCOutraUF, pICMSOutraUF
 * and vICMSOutraUF.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TImpICMSOutraUF
    {

        /// <summary>
        /// TImpICMSOutraUFCST is not among the enums shown; as a value type, CST is always written,
        /// and it uses that enum's zero value when it has not been assigned.
        /// </summary>
        private TImpICMSOutraUFCST cSTField;

        /// <summary>
        /// Each OutraUF string is emitted exactly as assigned, and a null one drops its element
        /// without affecting the others.
        /// </summary>
        private string pRedBCOutraUFField;

        private string vBCOutraUFField;

        private string pICMSOutraUFField;

        private string vICMSOutraUFField;

        /// <remarks/>
        public TImpICMSOutraUFCST CST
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
        public string pRedBCOutraUF
        {
            get
            {
                return this.pRedBCOutraUFField;
            }
            set
            {
                this.pRedBCOutraUFField = value;
            }
        }

        /// <remarks/>
        public string vBCOutraUF
        {
            get
            {
                return this.vBCOutraUFField;
            }
            set
            {
                this.vBCOutraUFField = value;
            }
        }

        /// <remarks/>
        public string pICMSOutraUF
        {
            get
            {
                return this.pICMSOutraUFField;
            }
            set
            {
                this.pICMSOutraUFField = value;
            }
        }

        /// <remarks/>
        public string vICMSOutraUF
        {
            get
            {
                return this.vICMSOutraUFField;
            }
            set
            {
                this.vICMSOutraUFField = value;
            }
        }
    }
}
