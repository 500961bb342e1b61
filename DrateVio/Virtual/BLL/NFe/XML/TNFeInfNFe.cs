/*
 * Holds the body of one NFe: ide, emit, dest, the det item list, total and transp are written as
 * child elements in that order, and versao and Id as attributes of the element. Each property only
 * stores or returns its field, so the caller builds the tree by assigning child objects, and
 * nothing here checks totals against items. Members left null are omitted by XmlSerializer.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFe {

        private TNFeInfNFeIde ideField;

        private TNFeInfNFeEmit emitField;

        private TNFeInfNFeDest destField;

        /// <summary>
        /// Each item is written as its own det element directly under this one, without a wrapping
        /// element; a null or empty list writes no det elements.
        /// </summary>
        private List<TNFeInfNFeDet> detField;

        private TNFeInfNFeTotal totalField;

        private TNFeInfNFeTransp transpField;

        /// <summary>
        /// Attribute on this element, separate from the versao attribute on the enviNFe root.
        /// </summary>
        private string versaoField;

        /// <summary>
        /// Typed as xs:ID and written as the Id attribute, not as a child element.
        /// </summary>
        private string idField;

        /// <remarks/>
        public TNFeInfNFeIde ide {
            get {
                return this.ideField;
            }
            set {
                this.ideField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeEmit emit {
            get {
                return this.emitField;
            }
            set {
                this.emitField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeDest dest {
            get {
                return this.destField;
            }
            set {
                this.destField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("det")]
        public List<TNFeInfNFeDet> det {
            get {
                return this.detField;
            }
            set {
                this.detField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeTotal total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeTransp transp {
            get {
                return this.transpField;
            }
            set {
                this.transpField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao {
            get {
                return this.versaoField;
            }
            set {
                this.versaoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
