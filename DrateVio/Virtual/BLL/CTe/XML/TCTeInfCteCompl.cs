/*
 * Maps the compl element of the CTe schema for XmlSerializer. It holds an optional fluxo child, an
 * xObs text element and any number of ObsCont entries, written in that declaration order in the
 * portalfiscal CTe namespace.
 */
using System.Collections.Generic;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteCompl
    {

        private TCTeInfCteComplFluxo fluxoField;

        /// <summary>
        /// Written as a plain text element; null leaves it out.
        /// </summary>
        private string xObsField;

        /// <summary>
        /// Each list item becomes its own ObsCont element directly under compl, with no wrapper
        /// element. A null or empty list writes none.
        /// </summary>
        private List<TCTeInfCteComplObsCont> obsContField;

        /// <remarks/>
        public TCTeInfCteComplFluxo fluxo
        {
            get
            {
                return this.fluxoField;
            }
            set
            {
                this.fluxoField = value;
            }
        }

        /// <remarks/>
        public string xObs
        {
            get
            {
                return this.xObsField;
            }
            set
            {
                this.xObsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ObsCont")]
        public List<TCTeInfCteComplObsCont> ObsCont
        {
            get
            {
                return this.obsContField;
            }
            set
            {
                this.obsContField = value;
            }
        }
    }
}
