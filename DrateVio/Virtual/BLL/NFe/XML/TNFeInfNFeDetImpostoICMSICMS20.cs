/*
 * Holds the ICMS20 variant, which adds pRedBC between modBC and vBC. Serialization follows
 * declaration order: orig, CST, modBC, pRedBC, vBC, pICMS, vICMS. The three enums are always
 * written. The strings are written as given, or omitted when null.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoICMSICMS20 {

        private Torig origField;

        /// <summary>
        /// The enum has a single member, so CST is always written as 20.
        /// </summary>
        private TNFeInfNFeDetImpostoICMSICMS20CST cSTField;

        /// <summary>
        /// Four members, written as 0 to 3. If unset, it defaults to Item0.
        /// </summary>
        private TNFeInfNFeDetImpostoICMSICMS20ModBC modBCField;

        /// <summary>
        /// Kept as text. The class does not apply it to vBC; both values are stored and written
        /// independently.
        /// </summary>
        private string pRedBCField;

        private string vBCField;

        private string pICMSField;

        /// <summary>
        /// Stored as given and not derived from vBC, pRedBC or pICMS.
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
        public TNFeInfNFeDetImpostoICMSICMS20CST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeDetImpostoICMSICMS20ModBC modBC {
            get {
                return this.modBCField;
            }
            set {
                this.modBCField = value;
            }
        }

        /// <remarks/>
        public string pRedBC {
            get {
                return this.pRedBCField;
            }
            set {
                this.pRedBCField = value;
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
