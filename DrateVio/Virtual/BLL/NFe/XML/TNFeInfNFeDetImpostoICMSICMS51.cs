/*
 * Holds the ICMS51 variant. Its members match those of ICMS20, except that modBC is optional: the
 * serializer writes it only when modBCSpecified is true. Strings follow the usual rule of being
 * written verbatim, or omitted when null.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetImpostoICMSICMS51 {

        private Torig origField;

        private TNFeInfNFeDetImpostoICMSICMS51CST cSTField;

        /// <summary>
        /// Written only if modBCSpecified is true. Assigning a value here while modBCSpecified
        /// stays false leaves the element out of the output.
        /// </summary>
        private TNFeInfNFeDetImpostoICMSICMS51ModBC modBCField;

        /// <summary>
        /// The XmlSerializer companion flag for modBC, and never written as an element itself. On
        /// reading, it becomes true when a modBC element is present and stays false otherwise.
        /// Callers must set it to true alongside modBC.
        /// </summary>
        private bool modBCSpecifiedField;

        /// <summary>
        /// A null value drops this element, so pRedBC can be omitted by leaving it null.
        /// </summary>
        private string pRedBCField;

        /// <summary>
        /// Written verbatim. No reduction from pRedBC is applied to it here.
        /// </summary>
        private string vBCField;

        private string pICMSField;

        /// <summary>
        /// Stored as given; nothing here computes it from vBC and pICMS.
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
        public TNFeInfNFeDetImpostoICMSICMS51CST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeDetImpostoICMSICMS51ModBC modBC {
            get {
                return this.modBCField;
            }
            set {
                this.modBCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool modBCSpecified {
            get {
                return this.modBCSpecifiedField;
            }
            set {
                this.modBCSpecifiedField = value;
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
