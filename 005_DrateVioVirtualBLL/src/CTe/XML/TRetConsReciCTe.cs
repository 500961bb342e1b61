using System.Collections.Generic;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <summary>
    /// Reply to the receipt query, root retConsReciCTe; only read.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("retConsReciCTe", Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class TRetConsReciCTe
    {

        private List<TProtCTe> protCTeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("protCTe")]
        public List<TProtCTe> protCTe
        {
            get
            {
                return this.protCTeField;
            }
            set
            {
                this.protCTeField = value;
            }
        }
    }
}
