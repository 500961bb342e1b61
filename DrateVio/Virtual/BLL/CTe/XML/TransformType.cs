/*
 * Models one XML-DSig Transform, whose only data is the Algorithm URI, written as an attribute in
 * the xmldsig namespace.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
    public class TransformType
    {

        /// <summary>
        /// The anyURI value is held as a plain string and is not resolved here; null omits the
        /// attribute.
        /// </summary>
        private string algorithmField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "anyURI")]
        public string Algorithm
        {
            get
            {
                return this.algorithmField;
            }
            set
            {
                this.algorithmField = value;
            }
        }
    }
}
