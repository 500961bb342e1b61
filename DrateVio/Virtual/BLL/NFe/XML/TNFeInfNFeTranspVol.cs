/*
 * Describes one vol entry of TNFeInfNFeTransp for XmlSerializer: six text values and a repeating
 * lacres list. qVol, pesoL and pesoB are strings like the rest, so whatever text is assigned, such
 * as "12.500", is written exactly as it is and read back without parsing.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeTranspVol {

        /// <summary>
        /// qVol is text too, so a count of 3 has to be stored as "3". A null omits the element.
        /// </summary>
        private string qVolField;

        private string espField;

        private string marcaField;

        private string nVolField;

        /// <summary>
        /// pesoL and pesoB are separate strings, and nothing compares them or checks one against
        /// the other.
        /// </summary>
        private string pesoLField;

        private string pesoBField;

        /// <summary>
        /// Each TNFeInfNFeTranspVolLacres becomes its own lacres element directly inside vol, with
        /// no wrapper. Two entries give two sibling lacres elements, and a null or empty list
        /// writes none.
        /// </summary>
        private List<TNFeInfNFeTranspVolLacres> lacresField;

        /// <remarks/>
        public string qVol {
            get {
                return this.qVolField;
            }
            set {
                this.qVolField = value;
            }
        }

        /// <remarks/>
        public string esp {
            get {
                return this.espField;
            }
            set {
                this.espField = value;
            }
        }

        /// <remarks/>
        public string marca {
            get {
                return this.marcaField;
            }
            set {
                this.marcaField = value;
            }
        }

        /// <remarks/>
        public string nVol {
            get {
                return this.nVolField;
            }
            set {
                this.nVolField = value;
            }
        }

        /// <remarks/>
        public string pesoL {
            get {
                return this.pesoLField;
            }
            set {
                this.pesoLField = value;
            }
        }

        /// <remarks/>
        public string pesoB {
            get {
                return this.pesoBField;
            }
            set {
                this.pesoBField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lacres")]
        public List<TNFeInfNFeTranspVolLacres> lacres {
            get {
                return this.lacresField;
            }
            set {
                this.lacresField = value;
            }
        }
    }
}
