/*
 * XmlSerializer mapping for the retConsStatServCte root element in the portalfiscal cte namespace.
 * Child elements are read and written in property declaration order, and versao is an attribute of
 * the root. Codes and messages such as cStat and xMotivo stay strings. dhRecbto and dhRetorno are
 * parsed straight into DateTime, and dhRetorno is made optional by the dhRetornoSpecified flag.
 */
using DrateVio.Virtual.BLL.Common.XML;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("retConsStatServCte", Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class TRetConsStatServCTe
    {

        private TAmb tpAmbField;

        private string verAplicField;

        private string cStatField;

        private string xMotivoField;

        private TCodUfIBGE cUFField;

        /// <summary>
        /// DateTime is a value type, so dhRecbto is always serialized. If no element was read, it
        /// holds DateTime.MinValue.
        /// </summary>
        private System.DateTime dhRecbtoField;

        private string tMedField;

        private System.DateTime dhRetornoField;

        /// <summary>
        /// Backing flag for dhRetornoSpecified. It is false by default, so a new instance leaves
        /// dhRetorno out of its output.
        /// </summary>
        private bool dhRetornoFieldSpecified;

        private string xObsField;

        private string versaoField;

        public TAmb tpAmb
        {
            get
            {
                return this.tpAmbField;
            }
            set
            {
                this.tpAmbField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string verAplic
        {
            get
            {
                return this.verAplicField;
            }
            set
            {
                this.verAplicField = value;
            }
        }

        /// <summary>
        /// Kept as text even though it carries a code, so callers convert it themselves, as the
        /// cancellation inserts do with int.Parse.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string cStat
        {
            get
            {
                return this.cStatField;
            }
            set
            {
                this.cStatField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string xMotivo
        {
            get
            {
                return this.xMotivoField;
            }
            set
            {
                this.xMotivoField = value;
            }
        }

        public TCodUfIBGE cUF
        {
            get
            {
                return this.cUFField;
            }
            set
            {
                this.cUFField = value;
            }
        }

        public System.DateTime dhRecbto
        {
            get
            {
                return this.dhRecbtoField;
            }
            set
            {
                this.dhRecbtoField = value;
            }
        }

        /// <summary>
        /// The XML Schema integer type has no size limit, so tMed is held as a string instead of a
        /// fixed-width number.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string tMed
        {
            get
            {
                return this.tMedField;
            }
            set
            {
                this.tMedField = value;
            }
        }

        public System.DateTime dhRetorno
        {
            get
            {
                return this.dhRetornoField;
            }
            set
            {
                this.dhRetornoField = value;
            }
        }

        /// <summary>
        /// Follows XmlSerializer's Specified convention. When serializing, dhRetorno is written
        /// only if this is true, and when reading it is set true if the dhRetorno element is
        /// present. XmlIgnore keeps the flag itself out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dhRetornoSpecified
        {
            get
            {
                return this.dhRetornoFieldSpecified;
            }
            set
            {
                this.dhRetornoFieldSpecified = value;
            }
        }

        /// <summary>
        /// Has no data type attribute, so it maps as a plain string element.
        /// </summary>
        public string xObs
        {
            get
            {
                return this.xObsField;
            }
            set
            {
                this.xObsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string versao
        {
            get
            {
                return this.versaoField;
            }
            set
            {
                this.versaoField = value;
            }
        }
    }
}
