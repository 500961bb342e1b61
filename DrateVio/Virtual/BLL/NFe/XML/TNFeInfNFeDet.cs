/*
 * Represents one det item: prod and imposto, then the infAdProd text, are child elements, and
 * nItem is an attribute on the det element. TNFeInfNFe holds a list of these, each written as its
 * own det element.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDet {

        private TNFeInfNFeDetProd prodField;

        private TNFeInfNFeDetImposto impostoField;

        private string infAdProdField;

        /// <summary>
        /// A string attribute, so no numbering is generated or checked here; the caller sets each
        /// item's nItem, and duplicates pass through as written.
        /// </summary>
        private string nItemField;

        /// <remarks/>
        public TNFeInfNFeDetProd prod {
            get {
                return this.prodField;
            }
            set {
                this.prodField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeDetImposto imposto {
            get {
                return this.impostoField;
            }
            set {
                this.impostoField = value;
            }
        }

        /// <remarks/>
        public string infAdProd {
            get {
                return this.infAdProdField;
            }
            set {
                this.infAdProdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string nItem {
            get {
                return this.nItemField;
            }
            set {
                this.nItemField = value;
            }
        }
    }
}
