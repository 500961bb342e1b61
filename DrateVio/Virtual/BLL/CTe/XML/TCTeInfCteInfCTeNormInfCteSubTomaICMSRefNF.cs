/*
 * Holds a refNF element: six values written as child elements in declaration order. Five are
 * unchecked strings and mod is a TModDoc enum value.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF
    {

        /// <summary>
        /// Kept as a string, so the text is written exactly as given, with no format check.
        /// </summary>
        private string cNPJField;

        /// <summary>
        /// mod is a value type, so it is always written, even when it was never set, using the XML
        /// name of the enum's zero value.
        /// </summary>
        private TModDoc modField;

        private string serieField;

        private string nroField;

        /// <summary>
        /// valor and dEmi below are also plain strings. This class applies no number or date
        /// formatting, so the text set here is the text written.
        /// </summary>
        private string valorField;

        private string dEmiField;

        /// <remarks/>
        public string CNPJ
        {
            get
            {
                return this.cNPJField;
            }
            set
            {
                this.cNPJField = value;
            }
        }

        /// <remarks/>
        public TModDoc mod
        {
            get
            {
                return this.modField;
            }
            set
            {
                this.modField = value;
            }
        }

        /// <remarks/>
        public string serie
        {
            get
            {
                return this.serieField;
            }
            set
            {
                this.serieField = value;
            }
        }

        /// <remarks/>
        public string nro
        {
            get
            {
                return this.nroField;
            }
            set
            {
                this.nroField = value;
            }
        }

        /// <remarks/>
        public string valor
        {
            get
            {
                return this.valorField;
            }
            set
            {
                this.valorField = value;
            }
        }

        /// <remarks/>
        public string dEmi
        {
            get
            {
                return this.dEmiField;
            }
            set
            {
                this.dEmiField = value;
            }
        }
    }
}
