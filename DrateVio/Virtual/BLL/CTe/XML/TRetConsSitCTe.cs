/*
 * Models the retConsSitCTe root of a CT-e status query response so XmlSerializer can read or write
 * it. Environment, application version, status code, reason and state code become child elements,
 * versao becomes an attribute, and one choice element lands in Item. Callers compare cStat as a
 * string and must test Item's runtime type to learn which branch the response carried.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.portalfiscal.inf.br/cte")]
    [XmlRoot("retConsSitCTe", Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class TRetConsSitCTe {
        /// <summary>
        /// tpAmb and cUF are enums, so an incoming element value that matches no enum member makes
        /// deserialization throw instead of producing a default value.
        /// </summary>
        private Common.XML.TAmb tpAmbField;
        private string verAplicField;
        /// <summary>
        /// The status code is kept as text, so comparisons against it are string comparisons and
        /// leading zeros matter.
        /// </summary>
        private string cStatField;
        private string xMotivoField;
        private Common.XML.TCodUfIBGE cUFField;
        /// <summary>
        /// Holds either a TRetCancCTe or a TProtCTe, because the two XmlElement marks on Item map
        /// element names to types. On reading, the element name picks the type, and on writing, the
        /// object's type picks the name. It stays null when neither element is present, and any
        /// other type fails serialization.
        /// </summary>
        private object itemField;
        private string versaoField;

        /// <remarks/>
        public Common.XML.TAmb tpAmb {
            get {
                return this.tpAmbField;
            }
            set {
                this.tpAmbField = value;
            }
        }

        /// <remarks/>
        [XmlElement(DataType = "token")]
        public string verAplic {
            get {
                return this.verAplicField;
            }
            set {
                this.verAplicField = value;
            }
        }

        /// <remarks/>
        [XmlElement(DataType = "token")]
        public string cStat {
            get {
                return this.cStatField;
            }
            set {
                this.cStatField = value;
            }
        }

        /// <remarks/>
        [XmlElement(DataType = "token")]
        public string xMotivo {
            get {
                return this.xMotivoField;
            }
            set {
                this.xMotivoField = value;
            }
        }

        /// <remarks/>
        public Common.XML.TCodUfIBGE cUF {
            get {
                return this.cUFField;
            }
            set {
                this.cUFField = value;
            }
        }

        /// <remarks/>
        [XmlElement("retCancCTe", typeof(TRetCancCTe))]
        [XmlElement("protCTe", typeof(TProtCTe))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "token")]
        public string versao {
            get {
                return this.versaoField;
            }
            set {
                this.versaoField = value;
            }
        }
    }
}
