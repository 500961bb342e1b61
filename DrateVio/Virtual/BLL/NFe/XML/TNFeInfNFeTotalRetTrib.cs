/*
 * Holds seven optional text values for the retTrib element, each written by XmlSerializer under
 * its own property name and left out when null. When every property is null, the object still
 * serializes as an empty retTrib element, so dropping the block entirely takes a null reference in
 * the parent.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeTotalRetTrib {

        /// <summary>
        /// Each of the seven values is independent. Setting only this one and leaving the rest null
        /// writes a retTrib that contains just vRetPIS.
        /// </summary>
        private string vRetPISField;

        private string vRetCOFINSField;

        private string vRetCSLLField;

        /// <summary>
        /// vBCIRRF and vIRRF are independent strings, and no code here derives one from the other.
        /// </summary>
        private string vBCIRRFField;

        private string vIRRFField;

        /// <summary>
        /// The same holds for vBCRetPrev and vRetPrev: each is written exactly as assigned.
        /// </summary>
        private string vBCRetPrevField;

        private string vRetPrevField;

        /// <remarks/>
        public string vRetPIS {
            get {
                return this.vRetPISField;
            }
            set {
                this.vRetPISField = value;
            }
        }

        /// <remarks/>
        public string vRetCOFINS {
            get {
                return this.vRetCOFINSField;
            }
            set {
                this.vRetCOFINSField = value;
            }
        }

        /// <remarks/>
        public string vRetCSLL {
            get {
                return this.vRetCSLLField;
            }
            set {
                this.vRetCSLLField = value;
            }
        }

        /// <remarks/>
        public string vBCIRRF {
            get {
                return this.vBCIRRFField;
            }
            set {
                this.vBCIRRFField = value;
            }
        }

        /// <remarks/>
        public string vIRRF {
            get {
                return this.vIRRFField;
            }
            set {
                this.vIRRFField = value;
            }
        }

        /// <remarks/>
        public string vBCRetPrev {
            get {
                return this.vBCRetPrevField;
            }
            set {
                this.vBCRetPrevField = value;
            }
        }

        /// <remarks/>
        public string vRetPrev {
            get {
                return this.vRetPrevField;
            }
            set {
                this.vRetPrevField = value;
            }
        }
    }
}
