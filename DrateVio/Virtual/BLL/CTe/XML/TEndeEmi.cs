/*
 * Describes an address as a sequence of XML elements. The sequence runs xLgr, nro, xCpl, xBairro,
 * cMun, xMun, CEP and UF, and ends with fone, where TEnderecoCTe ends with xPais instead.
 * XmlSerializer writes the properties in declaration order, so moving one changes the element
 * sequence. Each member except UF is a string copied verbatim, and a null string leaves its
 * element out.
 */
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TEndeEmi
    {

        /// <summary>
        /// Each string field below is written as the exact text assigned, and no length, trimming
        /// or character checks are applied here.
        /// </summary>
        private string xLgrField;

        private string nroField;

        private string xCplField;

        private string xBairroField;

        /// <summary>
        /// Held as text rather than as a number, so leading zeros survive serialization; for
        /// example, "0012345" stays seven characters.
        /// </summary>
        private string cMunField;

        private string xMunField;

        /// <summary>
        /// The element name comes from the property name CEP, not from this field, so the XML reads
        /// CEP while the field is cEPField.
        /// </summary>
        private string cEPField;

        /// <summary>
        /// TUf is an enum value type, so UF is always emitted, and it uses the enum's zero value
        /// when it has not been set.
        /// </summary>
        private TUf uFField;

        /// <summary>
        /// A null phone omits the fone element, which is the last child of this address.
        /// </summary>
        private string foneField;

        /// <remarks/>
        public string xLgr
        {
            get
            {
                return this.xLgrField;
            }
            set
            {
                this.xLgrField = value;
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
        public string xCpl
        {
            get
            {
                return this.xCplField;
            }
            set
            {
                this.xCplField = value;
            }
        }

        /// <remarks/>
        public string xBairro
        {
            get
            {
                return this.xBairroField;
            }
            set
            {
                this.xBairroField = value;
            }
        }

        /// <remarks/>
        public string cMun
        {
            get
            {
                return this.cMunField;
            }
            set
            {
                this.cMunField = value;
            }
        }

        /// <remarks/>
        public string xMun
        {
            get
            {
                return this.xMunField;
            }
            set
            {
                this.xMunField = value;
            }
        }

        /// <remarks/>
        public string CEP
        {
            get
            {
                return this.cEPField;
            }
            set
            {
                this.cEPField = value;
            }
        }

        /// <remarks/>
        public TUf UF
        {
            get
            {
                return this.uFField;
            }
            set
            {
                this.uFField = value;
            }
        }

        /// <remarks/>
        public string fone
        {
            get
            {
                return this.foneField;
            }
            set
            {
                this.foneField = value;
            }
        }
    }
}
