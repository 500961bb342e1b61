/*
 * Holds three values as strings for XmlSerializer, each mapped to a child element of the same name
 * in the NFe namespace given in the attribute. The serializer writes each string exactly as set,
 * so any number formatting must be done before assignment.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetProdCombCIDE {

        /// <summary>
        /// A null here makes the serializer leave the qBCProd element out of the output.
        /// </summary>
        private string qBCProdField;

        private string vAliqProdField;

        private string vCIDEField;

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
        public string vCIDE {
            get {
                return this.vCIDEField;
            }
            set {
                this.vCIDEField = value;
            }
        }
    }
}
