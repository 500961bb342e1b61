/*
 * Pairs a cancellation request with its reply under one procCancCTe document, so XmlSerializer can
 * read or write both in a single pass. The request and reply are separate objects held by
 * reference, and versao is written as an attribute of the root element.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <summary>
    /// Cancellation request together with its reply, root procCancCTe.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("procCancCTe", Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class TProcCancCTe
    {

        /// <summary>
        /// A null request leaves the cancCTe element out of the written XML.
        /// </summary>
        private TCancCTe cancCTeField;

        private TRetCancCTe retCancCTeField;

        /// <summary>
        /// Stays null unless set, and a null value writes no versao attribute.
        /// </summary>
        private string versaoField;

        /// <remarks/>
        public TCancCTe cancCTe
        {
            get
            {
                return this.cancCTeField;
            }
            set
            {
                this.cancCTeField = value;
            }
        }

        /// <remarks/>
        public TRetCancCTe retCancCTe
        {
            get
            {
                return this.retCancCTeField;
            }
            set
            {
                this.retCancCTeField = value;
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
