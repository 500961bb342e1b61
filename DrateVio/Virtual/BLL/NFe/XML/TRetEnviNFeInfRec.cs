/*
 * Holds the two infRec values, nRec and tMed, as strings for XmlSerializer; as an anonymous type
 * it appears only as a nested element, here the infRec of TRetEnviNFe.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TRetEnviNFeInfRec {

        private string nRecField;

        /// <summary>
        /// tMed stays a string, so any numeric use requires parsing by the caller.
        /// </summary>
        private string tMedField;

        /// <remarks/>
        public string nRec {
            get {
                return this.nRecField;
            }
            set {
                this.nRecField = value;
            }
        }

        /// <remarks/>
        public string tMed {
            get {
                return this.tMedField;
            }
            set {
                this.tMedField = value;
            }
        }
    }
}
