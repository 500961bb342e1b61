/*
 * Holds the ICMS10 variant, which pairs one block (modBC, vBC, pICMS, vICMS) with a second ST
 * block (modBCST, vBCST, pICMSST, vICMSST). Elements are written in declaration order, so orig and
 * CST come first, then the first block, then the ST block. Each string is written verbatim, and
 * null strings are left out.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoICMSICMS10 {

        /// <summary>
        /// An enum, so it is always written, holding Torig's zero value if never set.
        /// </summary>
        private Torig origField;

        /// <summary>
        /// The only member is Item10, so CST always serializes as 10.
        /// </summary>
        private TNFeInfNFeDetImpostoICMSICMS10CST cSTField;

        /// <summary>
        /// Four members, written as 0 to 3. If unset, it defaults to Item0.
        /// </summary>
        private TNFeInfNFeDetImpostoICMSICMS10ModBC modBCField;

        private string vBCField;

        private string pICMSField;

        /// <summary>
        /// Not computed here; callers supply it along with vBC and pICMS.
        /// </summary>
        private string vICMSField;

        /// <summary>
        /// A separate enum from modBC, with six members written as 0 to 5. If unset, it is Item0,
        /// so 0 is written even when every ST string is null.
        /// </summary>
        private TNFeInfNFeDetImpostoICMSICMS10ModBCST modBCSTField;

        /// <summary>
        /// Stored and written independently of vBC; nothing links the two values.
        /// </summary>
        private string vBCSTField;

        private string pICMSSTField;

        /// <summary>
        /// Stored as given and not derived from vBCST and pICMSST.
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
        public TNFeInfNFeDetImpostoICMSICMS10CST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeDetImpostoICMSICMS10ModBC modBC {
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

        /// <remarks/>
        public TNFeInfNFeDetImpostoICMSICMS10ModBCST modBCST {
            get {
                return this.modBCSTField;
            }
            set {
                this.modBCSTField = value;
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
