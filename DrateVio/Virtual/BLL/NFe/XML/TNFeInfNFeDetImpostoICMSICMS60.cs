/*
 * Carries one item's ICMS group with CST 60 for XmlSerializer, in the portalfiscal nfe namespace;
 * AnonymousType means it appears only as the content of a parent element, never as a named schema
 * type. The CST enum has only Item60, and an unset enum field is 0, so CST is written as "60" even
 * if never assigned.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoICMSICMS60 {

        private Torig origField;

        private TNFeInfNFeDetImpostoICMSICMS60CST cSTField;

        /// <summary>
        /// Both amounts are strings placed in the XML exactly as given; a null one is omitted from
        /// the output.
        /// </summary>
        private string vBCSTRetField;

        private string vICMSSTRetField;

        /// <remarks/>
        public Torig orig {
            get {
                return this.origField;
            }
            set {
                this.origField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeDetImpostoICMSICMS60CST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }

        /// <remarks/>
        public string vBCSTRet {
            get {
                return this.vBCSTRetField;
            }
            set {
                this.vBCSTRetField = value;
            }
        }

        /// <remarks/>
        public string vICMSSTRet {
            get {
                return this.vICMSSTRetField;
            }
            set {
                this.vICMSSTRetField = value;
            }
        }
    }
}
