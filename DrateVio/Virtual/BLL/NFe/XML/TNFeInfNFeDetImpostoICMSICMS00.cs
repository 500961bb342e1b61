/*
 * Holds the ICMS00 variant: orig, CST and modBC as enums, followed by three text values, vBC,
 * pICMS and vICMS. The serializer writes them in declaration order, and no arithmetic happens in
 * this class.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoICMSICMS00 {

        /// <summary>
        /// Torig is an enum, so orig is always written. If never set, it holds Torig's zero value.
        /// </summary>
        private Torig origField;

        /// <summary>
        /// The enum has a single member, so CST is always written as 00.
        /// </summary>
        private TNFeInfNFeDetImpostoICMSICMS00CST cSTField;

        /// <summary>
        /// If unset, it defaults to Item0 and is written as 0. Unlike ICMS51 there is no Specified
        /// flag, so this element cannot be left out.
        /// </summary>
        private TNFeInfNFeDetImpostoICMSICMS00ModBC modBCField;

        /// <summary>
        /// The strings go out verbatim; "1000.00" is written as is, with no reformatting or
        /// validation of numbers. A null string omits its element.
        /// </summary>
        private string vBCField;

        private string pICMSField;

        /// <summary>
        /// Kept as given and never derived from vBC and pICMS.
        /// </summary>
        private string vICMSField;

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
        public TNFeInfNFeDetImpostoICMSICMS00CST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeDetImpostoICMSICMS00ModBC modBC {
            get {
                return this.modBCField;
            }
            set {
                this.modBCField = value;
            }
        }

        /// <remarks/>
        public string vBC {
            get {
                return this.vBCField;
            }
            set {
                this.vBCField = value;
            }
        }

        /// <remarks/>
        public string pICMS {
            get {
                return this.pICMSField;
            }
            set {
                this.pICMSField = value;
            }
        }

        /// <remarks/>
        public string vICMS {
            get {
                return this.vICMSField;
            }
            set {
                this.vICMSField = value;
            }
        }
    }
}
