/*
 * Holds the receipt data of a batch-send reply as two strings, reached through infRec of
 * TRetEnviCTe.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TRetEnviCTeInfRec
    {

        private string nRecField;

        /// <summary>
        /// Typed xs:integer but stored as a string, so no numeric conversion happens here; a value
        /// such as "5" has to be parsed by the caller before it is used as a number.
        /// </summary>
        private string tMedField;

        /// <remarks/>
        public string nRec
        {
            get
            {
                return this.nRecField;
            }
            set
            {
                this.nRecField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string tMed
        {
            get
            {
                return this.tMedField;
            }
            set
            {
                this.tMedField = value;
            }
        }
    }
}
