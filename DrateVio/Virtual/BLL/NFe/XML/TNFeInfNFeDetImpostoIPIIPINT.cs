/*
 * Carries the IPINT variant of the IPI group, written when the IPI class's Item holds this type;
 * its only content is CST, which is Item01, written "01", if unset.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoIPIIPINT {

        private TNFeInfNFeDetImpostoIPIIPINTCST cSTField;

        /// <remarks/>
        public TNFeInfNFeDetImpostoIPIIPINTCST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }
    }
}
