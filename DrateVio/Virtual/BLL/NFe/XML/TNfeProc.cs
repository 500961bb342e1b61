/*
 * Root object that XmlSerializer maps to an nfeProc element, pairing an NFe document with its
 * protNFe protocol; versao is written as an attribute and the other two as child elements, in the
 * order they are declared.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("nfeProc", Namespace="http://www.portalfiscal.inf.br/nfe", IsNullable=false)]
    public class TNfeProc {

        /// <summary>
        /// Left null, the NFe element is omitted when serializing.
        /// </summary>
        private TNFe nFeField;

        private TProtNFe protNFeField;

        /// <summary>
        /// Stays null unless set; a null attribute value is not written.
        /// </summary>
        private string versaoField;

        /// <remarks/>
        public TNFe NFe {
            get {
                return this.nFeField;
            }
            set {
                this.nFeField = value;
            }
        }

        /// <remarks/>
        public TProtNFe protNFe {
            get {
                return this.protNFeField;
            }
            set {
                this.protNFeField = value;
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
