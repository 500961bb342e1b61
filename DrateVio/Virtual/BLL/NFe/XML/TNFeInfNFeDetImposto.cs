using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImposto {

        private string vTotTribField;

        private object[] itemsField;

        private TNFeInfNFeDetImpostoPIS pISField;

        private TNFeInfNFeDetImpostoCOFINS cOFINSField;

        /// <remarks/>
        public string vTotTrib {
            get {
                return this.vTotTribField;
            }
            set {
                this.vTotTribField = value;
            }
        }

        /// <summary>
        /// The schema's ICMS, IPI, II group. Elements are written in array order, so the array must
        /// hold ICMS first, then IPI and II when present. ISSQN, the schema's alternative to this
        /// group, is not declared.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ICMS", typeof(TNFeInfNFeDetImpostoICMS))]
        [System.Xml.Serialization.XmlElementAttribute("II", typeof(TNFeInfNFeDetImpostoII))]
        [System.Xml.Serialization.XmlElementAttribute("IPI", typeof(TNFeInfNFeDetImpostoIPI))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeDetImpostoPIS PIS {
            get {
                return this.pISField;
            }
            set {
                this.pISField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeDetImpostoCOFINS COFINS {
            get {
                return this.cOFINSField;
            }
            set {
                this.cOFINSField = value;
            }
        }
    }
}
