/*
 * Carries the PISAliq variant of the PIS group: CST, vBC, pPIS and vPIS, serialized in that order.
 * The CST enum has two members and an unset field is Item01, written "01". The three strings are
 * copied into the XML as given, with null ones omitted, and vPIS is not computed from vBC and
 * pPIS.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoPISPISAliq {

        private TNFeInfNFeDetImpostoPISPISAliqCST cSTField;

        private string vBCField;

        private string pPISField;

        private string vPISField;

        /// <remarks/>
        public TNFeInfNFeDetImpostoPISPISAliqCST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }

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
        public string pPIS {
            get {
                return this.pPISField;
            }
            set {
                this.pPISField = value;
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
    }
}
