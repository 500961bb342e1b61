/*
 * Root object for a retInutNFe element, wrapping a single infInut child of type TRetInutNFeInfInut
 * and a versao attribute.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("retInutNFe", Namespace="http://www.portalfiscal.inf.br/nfe", IsNullable=false)]
    public class TRetInutNFe {

        /// <summary>
        /// Null when infInut is absent; nothing here creates it.
        /// </summary>
        private TRetInutNFeInfInut infInutField;

        /// <summary>
        /// Declared with the xsd token data type, like versao in TRetConsSitNFe.
        /// </summary>
        private string versaoField;

        /// <remarks/>
        public TRetInutNFeInfInut infInut {
            get {
                return this.infInutField;
            }
            set {
                this.infInutField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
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
