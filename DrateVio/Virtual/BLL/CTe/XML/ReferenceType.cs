/*
 * Maps one signature Reference element: the transforms applied, the digest algorithm, the digest
 * bytes and the URI attribute of the signed content. XmlSerializer writes the child elements in
 * declaration order and leaves out any that are null.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
    public class ReferenceType
    {

        /// <summary>
        /// Written as a Transforms wrapper holding one Transform element per list item. A null list
        /// leaves out the wrapper, and null items are skipped rather than written as nil.
        /// </summary>
        private List<TransformType> transformsField;

        private ReferenceTypeDigestMethod digestMethodField;

        /// <summary>
        /// Raw digest bytes; the serializer turns them into base64 text on write and back into
        /// bytes on read.
        /// </summary>
        private byte[] digestValueField;

        /// <summary>
        /// Written as the URI attribute of Reference, not as a child element.
        /// </summary>
        private string uRIField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Transform", IsNullable = false)]
        public List<TransformType> Transforms
        {
            get
            {
                return this.transformsField;
            }
            set
            {
                this.transformsField = value;
            }
        }

        /// <remarks/>
        public ReferenceTypeDigestMethod DigestMethod
        {
            get
            {
                return this.digestMethodField;
            }
            set
            {
                this.digestMethodField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] DigestValue
        {
            get
            {
                return this.digestValueField;
            }
            set
            {
                this.digestValueField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "anyURI")]
        public string URI
        {
            get
            {
                return this.uRIField;
            }
            set
            {
                this.uRIField = value;
            }
        }
    }
}
