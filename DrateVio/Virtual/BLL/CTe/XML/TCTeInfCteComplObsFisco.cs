/*
 * Carries one named observation in the same shape as TCTeInfCteComplObsCont but as a separate
 * anonymous type, so the two kinds of entry are not interchangeable during serialization.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class TCTeInfCteComplObsFisco {
        private string xTextoField;
        /// <summary>
        /// This value is written as an attribute because of the XmlAttribute mark on its property,
        /// while xTexto stays a child element.
        /// </summary>
        private string xCampoField;

        /// <remarks/>
        public string xTexto {
            get {
                return this.xTextoField;
            }
            set {
                this.xTextoField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "token")]
        public string xCampo {
            get {
                return this.xCampoField;
            }
            set {
                this.xCampoField = value;
            }
        }
    }
}
