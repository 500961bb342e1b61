/*
 * Holds the ICMS40 variant, which carries only orig and CST and no amounts.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoICMSICMS40 {

        private Torig origField;

        /// <summary>
        /// Three allowed codes: 40, 41 and 50. If unset, it defaults to Item40 and is written as
        /// 40.
        /// </summary>
        private TNFeInfNFeDetImpostoICMSICMS40CST cSTField;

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
        public TNFeInfNFeDetImpostoICMSICMS40CST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }
    }
}
