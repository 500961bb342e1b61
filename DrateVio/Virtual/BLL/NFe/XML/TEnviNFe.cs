/*
 * Root of the enviNFe document: a batch identifier, the list of NFe elements and a versao
 * attribute, all in the NFe namespace. Serializing an instance produces the whole batch XML that
 * wraps each TNFe.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("enviNFe", Namespace="http://www.portalfiscal.inf.br/nfe", IsNullable=false)]
    public class TEnviNFe {

        private string idLoteField;

        /// <summary>
        /// Because of the XmlElement attribute on NFe, each entry is written as a sibling NFe
        /// element directly under enviNFe with no wrapping element; a null list writes none.
        /// </summary>
        private List<TNFe> nFeField;

        /// <summary>
        /// Written as an attribute on the enviNFe root, not as a child element.
        /// </summary>
        private string versaoField;

        /// <remarks/>
        public string idLote {
            get {
                return this.idLoteField;
            }
            set {
                this.idLoteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NFe")]
        public List<TNFe> NFe {
            get {
                return this.nFeField;
            }
            set {
                this.nFeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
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
