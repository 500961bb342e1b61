/*
 * Maps the fluxo element of compl, an anonymous CTe schema type holding a single xRota text
 * element.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteComplFluxo
    {

        /// <summary>
        /// Null leaves out xRota, so an empty fluxo element is written whenever fluxo itself is
        /// set.
        /// </summary>
        private string xRotaField;

        /// <remarks/>
        public string xRota
        {
            get
            {
                return this.xRotaField;
            }
            set
            {
                this.xRotaField = value;
            }
        }
    }
}
