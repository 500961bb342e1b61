/*
 * Carries the result data of a cancellation reply as XmlSerializer maps it. Status, message, key
 * and protocol number stay strings, while tpAmb and cUF become enums and dhRecbto a DateTime. The
 * dhRecbto and dhRecbtoSpecified pair follows the serializer's Specified convention, so any code
 * that builds this object has to keep the two in step.
 */
using System;
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TRetCancCTeInfCanc
    {

        /// <summary>
        /// An enum value type: it is always written, and it is default(TAmb) when absent on read.
        /// </summary>
        private TAmb tpAmbField;

        /// <summary>
        /// Like tpAmb, an enum value type that is always written.
        /// </summary>
        private TCodUfIBGE cUFField;

        private string verAplicField;

        /// <summary>
        /// Kept as text, so status checks are string comparisons.
        /// </summary>
        private string cStatField;

        private string xMotivoField;

        private string chCTeField;

        /// <summary>
        /// Parsed as xs:dateTime on read, so a malformed timestamp makes deserialization throw
        /// instead of being kept as text, as TProtCTeInfProt does.
        /// </summary>
        private DateTime dhRecbtoField;

        /// <summary>
        /// Setting dhRecbto alone does not emit it: this flag must also be true, or the serializer
        /// omits the element on write.
        /// </summary>
        private bool dhRecbtoSpecifiedField;

        private string nProtField;

        /// <summary>
        /// Written as an attribute; null leaves it out.
        /// </summary>
        private string idField;

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
        public string chCTe
        {
            get
            {
                return this.chCTeField;
            }
            set
            {
                this.chCTeField = value;
            }
        }

        /// <remarks/>
        public DateTime dhRecbto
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
        /// True when dhRecbto was present in the reply.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dhRecbtoSpecified
        {
            get
            {
                return this.dhRecbtoSpecifiedField;
            }
            set
            {
                this.dhRecbtoSpecifiedField = value;
            }
        }

        /// <remarks/>
        public string nProt
        {
            get
            {
                return this.nProtField;
            }
            set
            {
                this.nProtField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
    }
}
