/*
 * Carries two text values for XmlSerializer as an anonymous nested type, and each property maps to
 * a child element of the same name.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetProdCombICMSInter {

        /// <summary>
        /// A null leaves the element out of the output, while an empty string still writes an empty
        /// element.
        /// </summary>
        private string vBCICMSSTDestField;

        private string vICMSSTDestField;

        /// <remarks/>
        public string vBCICMSSTDest {
            get {
                return this.vBCICMSSTDestField;
            }
            set {
                this.vBCICMSSTDestField = value;
            }
        }

        /// <remarks/>
        public string vICMSSTDest {
            get {
                return this.vICMSSTDestField;
            }
            set {
                this.vICMSSTDestField = value;
            }
        }
    }
}
