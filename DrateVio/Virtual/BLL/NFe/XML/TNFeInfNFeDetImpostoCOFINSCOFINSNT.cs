/*
 * Records a COFINS entry that has only a CST code and no amounts.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoCOFINSCOFINSNT {

        /// <summary>
        /// If never set, it defaults to Item04, the enum's first member, and is written as 04.
        /// </summary>
        private TNFeInfNFeDetImpostoCOFINSCOFINSNTCST cSTField;

        /// <remarks/>
        public TNFeInfNFeDetImpostoCOFINSCOFINSNTCST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }
    }
}
