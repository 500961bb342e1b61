/*
 * Holds the ICMS tax group of a CT-e for XmlSerializer as one child element that can take any of
 * six CST shapes. Item carries the object, and the XmlElement attributes on it map each runtime
 * class to its element name. When writing, the serializer picks the element name (CST00, CST20, …)
 * from the object's class. When reading, the element name found picks the class to create.
 */
namespace DrateVio.Virtual.BLL.CTe.XML {
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteImpICMS {
        
        /// <summary>
        /// Holds whichever of the six CST objects was assigned. An object of any other class makes
        /// XmlSerializer fail, because no element name is mapped to it.
        /// </summary>
        private object itemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CST20", typeof(TCTeInfCteImpICMSCST20))]
        [System.Xml.Serialization.XmlElementAttribute("CST81", typeof(TCTeInfCteImpICMSCST81))]
        [System.Xml.Serialization.XmlElementAttribute("CST90", typeof(TCTeInfCteImpICMSCST90))]
        [System.Xml.Serialization.XmlElementAttribute("CST45", typeof(TCTeInfCteImpICMSCST45))]
        [System.Xml.Serialization.XmlElementAttribute("CST00", typeof(TCTeInfCteImpICMSCST00))]
        [System.Xml.Serialization.XmlElementAttribute("CST80", typeof(TCTeInfCteImpICMSCST80))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
