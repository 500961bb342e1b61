/*
 * Models one authorization protocol: the infProt data block, an XML-DSig signature and a versao
 * attribute. It appears singly inside cteProc and as repeated entries of TRetConsReciCTe.protCTe,
 * so a change here alters both documents.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TProtCTe
    {

        private TProtCTeInfProt infProtField;

        /// <summary>
        /// The namespace override writes Signature in the xmldsig namespace instead of the cte
        /// namespace of its parent; moving it to the cte namespace would stop the element from
        /// matching on read.
        /// </summary>
        private SignatureType signatureField;

        private string versaoField;

        /// <remarks/>
        public TProtCTeInfProt infProt
        {
            get
            {
                return this.infProtField;
            }
            set
            {
                this.infProtField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature
        {
            get
            {
                return this.signatureField;
            }
            set
            {
                this.signatureField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string versao
        {
            get
            {
                return this.versaoField;
            }
            set
            {
                this.versaoField = value;
            }
        }
    }
}
