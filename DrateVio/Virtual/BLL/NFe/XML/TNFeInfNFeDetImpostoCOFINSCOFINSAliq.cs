/*
 * Carries one COFINS entry as a CST code plus three text amounts, vBC, pCOFINS and vCOFINS. The
 * serializer writes them in declaration order.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoCOFINSCOFINSAliq {

        /// <summary>
        /// Because this is an enum, it is always written. If never set, it holds its first member,
        /// Item01, and serializes as 01.
        /// </summary>
        private TNFeInfNFeDetImpostoCOFINSCOFINSAliqCST cSTField;

        /// <summary>
        /// The strings are written verbatim, so callers format decimals themselves; "100.00" goes
        /// out exactly as given. A null value omits the element.
        /// </summary>
        private string vBCField;

        private string pCOFINSField;

        /// <summary>
        /// Stored as given. Nothing here derives it from vBC and pCOFINS.
        /// </summary>
        private string vCOFINSField;

        /// <remarks/>
        public TNFeInfNFeDetImpostoCOFINSCOFINSAliqCST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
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
        public string pCOFINS {
            get {
                return this.pCOFINSField;
            }
            set {
                this.pCOFINSField = value;
            }
        }

        /// <remarks/>
        public string vCOFINS {
            get {
                return this.vCOFINSField;
            }
            set {
                this.vCOFINSField = value;
            }
        }
    }
}
