/*
 * Models air-transport data serialized as its own root element, named aereo after the class
 * because XmlRoot gives no name. It holds five text fields and a nested aereoTarifa, all in the
 * cte namespace, with no attributes.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <summary>
    /// Air modal document, serialized on its own and placed in infModal.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class aereo
    {

        /// <summary>
        /// Each string member here is written only when non-null; an empty string still produces an
        /// empty element.
        /// </summary>
        private string nMinuField;

        private string nOCAField;

        /// <summary>
        /// Text, not DateTime, so the date is written exactly as assigned and no format is imposed
        /// here.
        /// </summary>
        private string dPrevField;

        private string xLAgEmiField;

        /// <summary>
        /// Held as text, with no length or character check.
        /// </summary>
        private string cIATAField;

        /// <summary>
        /// Null omits the tarifa element; when it is set, its three strings nest inside that
        /// element.
        /// </summary>
        private aereoTarifa tarifaField;

        /// <remarks/>
        public string nMinu
        {
            get
            {
                return this.nMinuField;
            }
            set
            {
                this.nMinuField = value;
            }
        }

        /// <remarks/>
        public string nOCA
        {
            get
            {
                return this.nOCAField;
            }
            set
            {
                this.nOCAField = value;
            }
        }

        /// <remarks/>
        public string dPrev
        {
            get
            {
                return this.dPrevField;
            }
            set
            {
                this.dPrevField = value;
            }
        }

        /// <remarks/>
        public string xLAgEmi
        {
            get
            {
                return this.xLAgEmiField;
            }
            set
            {
                this.xLAgEmiField = value;
            }
        }

        /// <remarks/>
        public string cIATA
        {
            get
            {
                return this.cIATAField;
            }
            set
            {
                this.cIATAField = value;
            }
        }

        /// <remarks/>
        public aereoTarifa tarifa
        {
            get
            {
                return this.tarifaField;
            }
            set
            {
                this.tarifaField = value;
            }
        }
    }
}
