/*
 * Maps one idDocAnt group as a single ordered list that mixes idDocAntEle and idDocAntPap entries.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCTeNormEmiDocAntIdDocAnt
    {

        /// <summary>
        /// The runtime type of each item picks its element name.
        /// TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntEle is written as idDocAntEle and the Pap
        /// type as idDocAntPap, while objects of any other type cannot be serialized. The XML keeps
        /// the list order.
        /// </summary>
        private List<object> itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("idDocAntEle", typeof(TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntEle))]
        [System.Xml.Serialization.XmlElementAttribute("idDocAntPap", typeof(TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPap))]
        public List<object> Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }
}
