/*
 * Carries the PISQtde variant of the PIS group: CST, qBCProd, vAliqProd and vPIS, written in that
 * order. The CST enum has only Item03, so CST is always written as "03".
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoPISPISQtde {

        private TNFeInfNFeDetImpostoPISPISQtdeCST cSTField;

        /// <summary>
        /// These strings are emitted verbatim and null ones skipped; vPIS is stored as given, not
        /// derived from qBCProd and vAliqProd.
        /// </summary>
        private string qBCProdField;

        private string vAliqProdField;

        private string vPISField;

        /// <remarks/>
        public TNFeInfNFeDetImpostoPISPISQtdeCST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }

        /// <remarks/>
        public string qBCProd {
            get {
                return this.qBCProdField;
            }
            set {
                this.qBCProdField = value;
            }
        }

        /// <remarks/>
        public string vAliqProd {
            get {
                return this.vAliqProdField;
            }
            set {
                this.vAliqProdField = value;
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
