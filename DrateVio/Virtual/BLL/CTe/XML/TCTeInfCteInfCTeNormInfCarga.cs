/*
 * Holds the values of one infCarga element for the XmlSerializer: two plain strings and a
 * repeating list of infQ entries, written as child elements in property order. The class does no
 * parsing or checking, so each string is written exactly as it was set.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCTeNormInfCarga
    {

        private string vCargaField;

        private string proPredField;

        /// <summary>
        /// Written flattened: each list entry becomes its own infQ element directly under infCarga,
        /// with no wrapper element, in list order. A null or empty list writes no infQ element at
        /// all.
        /// </summary>
        private List<TCTeInfCteInfCTeNormInfCargaInfQ> infQField;

        /// <remarks/>
        public string vCarga
        {
            get
            {
                return this.vCargaField;
            }
            set
            {
                this.vCargaField = value;
            }
        }

        /// <remarks/>
        public string proPred
        {
            get
            {
                return this.proPredField;
            }
            set
            {
                this.proPredField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("infQ")]
        public List<TCTeInfCteInfCTeNormInfCargaInfQ> infQ
        {
            get
            {
                return this.infQField;
            }
            set
            {
                this.infQField = value;
            }
        }
    }
}
