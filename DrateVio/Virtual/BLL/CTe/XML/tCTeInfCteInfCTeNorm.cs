/*
 * Maps the infCTeNorm node of a CT-e document in the portalfiscal cte namespace to an object for
 * XmlSerializer, with warning 1591 (missing XML doc comment) silenced for the public members.
 * Single child nodes are plain properties, and repeated nodes are lists written as sibling
 * elements. docAnt is the one list written inside a wrapper element. Item holds a single choice
 * among five transport-mode types. Every property only reads and writes its own backing field,
 * except the docAnt getter, which hides an empty list.
 */
#pragma warning disable 1591

namespace DrateVio.Virtual.BLL.CTe.XML {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// AnonymousType maps the class to the unnamed schema type under infCTeNorm, and XmlRoot lets
    /// it also be serialized on its own as a root infCTeNorm element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("infCTeNorm", Namespace="http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCTeNorm {
        
        private TCTeInfCteInfCTeNormInfCarga infCargaField;
        
        private System.Collections.Generic.List<TCTeInfCteInfCTeNormContQt> contQtField;
        
        private System.Collections.Generic.List<TCTeInfCteInfCTeNormEmiDocAnt> docAntField;
        
        private System.Collections.Generic.List<TCTeInfCteInfCTeNormSeg> segField;
        
        private TCTeInfCteInfCTeNormInfModal infModalField;
        
        /// <summary>
        /// Typed as object because it must hold whichever mode class is present; the attributes on
        /// Item list the allowed types.
        /// </summary>
        private object itemField;
        
        private System.Collections.Generic.List<TCTeInfCteInfCTeNormPeri> periField;
        
        private System.Collections.Generic.List<TCTeInfCteInfCTeNormVeicNovos> veicNovosField;
        
        private TCTeInfCteInfCTeNormInfCteSub infCteSubField;
        
        /// <summary>
        /// With no attribute, the element takes the property name infCarga in the class namespace,
        /// and a null value writes nothing.
        /// </summary>
        public TCTeInfCteInfCTeNormInfCarga infCarga {
            get {
                return this.infCargaField;
            }
            set {
                this.infCargaField = value;
            }
        }
        
        /// <summary>
        /// Each list entry becomes a repeated contQt element directly under this node, with no
        /// wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("contQt")]
        public System.Collections.Generic.List<TCTeInfCteInfCTeNormContQt> contQt {
            get {
                return this.contQtField;
            }
            set {
                this.contQtField = value;
            }
        }
        
        /// <summary>
        /// Serialized as a docAnt wrapper holding one emiDocAnt per entry; null entries are not
        /// allowed.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("emiDocAnt", IsNullable=false)]
        public System.Collections.Generic.List<TCTeInfCteInfCTeNormEmiDocAnt> docAnt {
            get {
                // An empty list is reported as null so the serializer leaves out the docAnt
                // wrapper instead of writing it with no children.
                if ((this.docAntField != null))
                {
                    // For example, a list with two entries gives a docAnt wrapper with two
                    // emiDocAnt children, while a list with zero entries returns null and no
                    // docAnt is written.
                    if (this.docAntField.Count > 0)
                        return this.docAntField;
                    else
                        return null;
                }
                else
                    return null;
            }
            set {
                // The field keeps whatever list is assigned, even an empty one; only the getter
                // hides it from the serializer.
                this.docAntField = value;
            }
        }
        
        /// <summary>
        /// Written like contQt, as repeated seg elements with no wrapper; a null list writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("seg")]
        public System.Collections.Generic.List<TCTeInfCteInfCTeNormSeg> seg {
            get {
                return this.segField;
            }
            set {
                this.segField = value;
            }
        }
        
        /// <summary>
        /// A null value leaves infModal out of the output.
        /// </summary>
        public TCTeInfCteInfCTeNormInfModal infModal {
            get {
                return this.infModalField;
            }
            set {
                this.infModalField = value;
            }
        }
        
        /// <summary>
        /// Holds exactly one transport mode; the runtime type of the object decides the element
        /// name, and any other type fails at serialization.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("aereo", typeof(TCTeInfCteInfCTeNormAereo))]
        [System.Xml.Serialization.XmlElementAttribute("aquav", typeof(TCTeInfCteInfCTeNormAquav))]
        [System.Xml.Serialization.XmlElementAttribute("duto", typeof(TCTeInfCteInfCTeNormDuto))]
        [System.Xml.Serialization.XmlElementAttribute("ferrov", typeof(TCTeInfCteInfCTeNormFerrov))]
        [System.Xml.Serialization.XmlElementAttribute("rodo", typeof(TCTeInfCteInfCTeNormRodo))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <summary>
        /// Null lists are omitted; each entry is written as its own peri element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("peri")]
        public System.Collections.Generic.List<TCTeInfCteInfCTeNormPeri> peri {
            get {
                return this.periField;
            }
            set {
                this.periField = value;
            }
        }
        
        /// <summary>
        /// Each vehicle entry becomes its own veicNovos element; a null list writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("veicNovos")]
        public System.Collections.Generic.List<TCTeInfCteInfCTeNormVeicNovos> veicNovos {
            get {
                return this.veicNovosField;
            }
            set {
                this.veicNovosField = value;
            }
        }
        
        /// <summary>
        /// Present only when set; a null value leaves infCteSub out.
        /// </summary>
        public TCTeInfCteInfCTeNormInfCteSub infCteSub {
            get {
                return this.infCteSubField;
            }
            set {
                this.infCteSubField = value;
            }
        }
    }
}

#pragma warning restore 1591
