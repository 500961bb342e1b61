/*
 * Carries an item's import tax group (vBC, vDespAdu, vII, vIOF) for XmlSerializer in the
 * portalfiscal nfe namespace. Every member is a string, so a null member is omitted and a set one
 * is written verbatim; no arithmetic links the four values.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoII {

        /// <summary>
        /// Serialized first; the order of the four elements follows this declaration order.
        /// </summary>
        private string vBCField;

        private string vDespAduField;

        private string vIIField;

        private string vIOFField;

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
        public string vDespAdu {
            get {
                return this.vDespAduField;
            }
            set {
                this.vDespAduField = value;
            }
        }

        /// <remarks/>
        public string vII {
            get {
                return this.vIIField;
            }
            set {
                this.vIIField = value;
            }
        }

        /// <remarks/>
        public string vIOF {
            get {
                return this.vIOFField;
            }
            set {
                this.vIOFField = value;
            }
        }
    }
}
