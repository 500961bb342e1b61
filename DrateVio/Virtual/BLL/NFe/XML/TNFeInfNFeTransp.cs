/*
 * Models the transp element for XmlSerializer: a modFrete value, optional transporta and retTransp
 * objects, one veicTransp, and two repeating lists. The lists carry plain XmlElement attributes,
 * so each entry becomes a sibling element named reboque or vol directly under the parent, with no
 * wrapping element. A null or empty list writes nothing, and reading creates the list as the
 * elements appear.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeTransp {

        /// <summary>
        /// An enum value type, so it is always written. Unset, it gives Item0 and the text "0".
        /// Item9 writes "9", not "3".
        /// </summary>
        private TNFeInfNFeTranspModFrete modFreteField;

        private TNFeInfNFeTranspTransporta transportaField;

        private TNFeInfNFeTranspRetTransp retTranspField;

        /// <summary>
        /// Uses the same TVeiculo type as the reboque entries, but appears as a single element.
        /// </summary>
        private TVeiculo veicTranspField;

        private List<TVeiculo> reboqueField;

        private List<TNFeInfNFeTranspVol> volField;

        /// <remarks/>
        public TNFeInfNFeTranspModFrete modFrete {
            get {
                return this.modFreteField;
            }
            set {
                this.modFreteField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeTranspTransporta transporta {
            get {
                return this.transportaField;
            }
            set {
                this.transportaField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeTranspRetTransp retTransp {
            get {
                return this.retTranspField;
            }
            set {
                this.retTranspField = value;
            }
        }

        /// <remarks/>
        public TVeiculo veicTransp {
            get {
                return this.veicTranspField;
            }
            set {
                this.veicTranspField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("reboque")]
        public List<TVeiculo> reboque {
            get {
                return this.reboqueField;
            }
            set {
                this.reboqueField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("vol")]
        public List<TNFeInfNFeTranspVol> vol {
            get {
                return this.volField;
            }
            set {
                this.volField = value;
            }
        }
    }
}
