/*
 * Holds the fare block nested as the tarifa element of aereo, as three strings that the serializer
 * copies as text.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class aereoTarifa
    {

        /// <summary>
        /// The property is named CL with a capital letter, so the element is written as CL, not as
        /// the field name suggests.
        /// </summary>
        private string cLField;

        private string cTarField;

        /// <summary>
        /// A string, so any decimal formatting, such as the point in 123.45, is set by whoever
        /// assigns the value.
        /// </summary>
        private string vTarField;

        /// <remarks/>
        public string CL
        {
            get
            {
                return this.cLField;
            }
            set
            {
                this.cLField = value;
            }
        }

        /// <remarks/>
        public string cTar
        {
            get
            {
                return this.cTarField;
            }
            set
            {
                this.cTarField = value;
            }
        }

        /// <remarks/>
        public string vTar
        {
            get
            {
                return this.vTarField;
            }
            set
            {
                this.vTarField = value;
            }
        }
    }
}
