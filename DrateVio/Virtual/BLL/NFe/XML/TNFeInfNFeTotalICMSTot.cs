/*
 * Holds fourteen values as strings for XmlSerializer, each mapped to a child element of the same
 * name. Because every value is text, no rounding, summing or decimal formatting happens here. The
 * serializer copies each string into the XML and, on reading, copies the element text back without
 * parsing it. The class does not relate one value to another, so any arithmetic agreement between
 * them has to come from the code that fills it.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeTotalICMSTot {

        /// <summary>
        /// The text is written unchanged, so formatting decides the output. For example, decimal
        /// 1234.5 formatted under a culture that uses a comma gives "1234,5", and that exact text
        /// goes into the element.
        /// </summary>
        private string vBCField;

        private string vICMSField;

        private string vBCSTField;

        /// <summary>
        /// A null leaves the vST element out entirely, whereas "0.00" writes an explicit zero.
        /// </summary>
        private string vSTField;

        private string vProdField;

        private string vFreteField;

        private string vSegField;

        /// <summary>
        /// Stored as entered. Nothing here subtracts it from vProd or from any other value.
        /// </summary>
        private string vDescField;

        private string vIIField;

        private string vIPIField;

        private string vPISField;

        private string vCOFINSField;

        private string vOutroField;

        /// <summary>
        /// Not computed from the fields above. If vProd is "100.00" and vFrete is "10.00", vNF
        /// still holds whatever string was assigned, or is omitted when null.
        /// </summary>
        private string vNFField;

        /// <remarks/>
        public string vBC {
            get {
                return this.vBCField;
            }
            set {
                this.vBCField = value;
            }
        }

        /// <remarks/>
        public string vICMS {
            get {
                return this.vICMSField;
            }
            set {
                this.vICMSField = value;
            }
        }

        /// <remarks/>
        public string vBCST {
            get {
                return this.vBCSTField;
            }
            set {
                this.vBCSTField = value;
            }
        }

        /// <remarks/>
        public string vST {
            get {
                return this.vSTField;
            }
            set {
                this.vSTField = value;
            }
        }

        /// <remarks/>
        public string vProd {
            get {
                return this.vProdField;
            }
            set {
                this.vProdField = value;
            }
        }

        /// <remarks/>
        public string vFrete {
            get {
                return this.vFreteField;
            }
            set {
                this.vFreteField = value;
            }
        }

        /// <remarks/>
        public string vSeg {
            get {
                return this.vSegField;
            }
            set {
                this.vSegField = value;
            }
        }

        /// <remarks/>
        public string vDesc {
            get {
                return this.vDescField;
            }
            set {
                this.vDescField = value;
            }
        }

        /// <remarks/>
        public string vII {
            get {
                return this.vIIField;
            }
            set {
                this.vIIField = value;
            }
        }

        /// <remarks/>
        public string vIPI {
            get {
                return this.vIPIField;
            }
            set {
                this.vIPIField = value;
            }
        }

        /// <remarks/>
        public string vPIS {
            get {
                return this.vPISField;
            }
            set {
                this.vPISField = value;
            }
        }

        /// <remarks/>
        public string vCOFINS {
            get {
                return this.vCOFINSField;
            }
            set {
                this.vCOFINSField = value;
            }
        }

        /// <remarks/>
        public string vOutro {
            get {
                return this.vOutroField;
            }
            set {
                this.vOutroField = value;
            }
        }

        /// <remarks/>
        public string vNF {
            get {
                return this.vNFField;
            }
            set {
                this.vNFField = value;
            }
        }
    }
}
