/*
 * Holds the ICMS30 variant, which has only the ST members modBCST, pRedBCST, vBCST, pICMSST and
 * vICMSST after orig and CST. It has no modBC, vBC, pICMS or vICMS members, unlike ICMS10 and
 * ICMS20. Those elements are therefore never written for this variant.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoICMSICMS30 {

        private Torig origField;

        /// <summary>
        /// The enum's only member is Item30, so CST is always written as 30.
        /// </summary>
        private TNFeInfNFeDetImpostoICMSICMS30CST cSTField;

        /// <summary>
        /// Six members, written as 0 to 5. If unset, it defaults to Item0 and still appears in the
        /// output.
        /// </summary>
        private TNFeInfNFeDetImpostoICMSICMS30ModBCST modBCSTField;

        /// <summary>
        /// Stored and written independently of vBCST; no reduction is computed here.
        /// </summary>
        private string pRedBCSTField;

        private string vBCSTField;

        private string pICMSSTField;

        /// <summary>
        /// Supplied by the caller. A null value omits the element.
        /// </summary>
        private string vICMSSTField;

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
        public TNFeInfNFeDetImpostoICMSICMS30CST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeDetImpostoICMSICMS30ModBCST modBCST {
            get {
                return this.modBCSTField;
            }
            set {
                this.modBCSTField = value;
            }
        }

        /// <remarks/>
        public string pRedBCST {
            get {
                return this.pRedBCSTField;
            }
            set {
                this.pRedBCSTField = value;
            }
        }

        /// <remarks/>
        public string vBCST {
            get {
                return this.vBCSTField;
            }
            set {
                this.vBCSTField = value;
            }
        }

        /// <remarks/>
        public string pICMSST {
            get {
                return this.pICMSSTField;
            }
            set {
                this.pICMSSTField = value;
            }
        }

        /// <remarks/>
        public string vICMSST {
            get {
                return this.vICMSSTField;
            }
            set {
                this.vICMSSTField = value;
            }
        }
    }
}
