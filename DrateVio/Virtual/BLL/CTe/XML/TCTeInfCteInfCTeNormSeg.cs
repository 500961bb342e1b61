/*
 * Holds a seg element: a respSeg code from TCTeInfCteInfCTeNormSegRespSeg followed by four plain
 * strings. These are written as child elements in declaration order, with no parsing or checking.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCTeNormSeg
    {

        /// <summary>
        /// Always written because it is an enum. Left unset, it is Item0 and serializes as "0".
        /// Item4 writes &lt;respSeg&gt;4&lt;/respSeg&gt;.
        /// </summary>
        private TCTeInfCteInfCTeNormSegRespSeg respSegField;

        /// <summary>
        /// Each string below is omitted when null and written verbatim otherwise, so an empty
        /// string still yields an empty element.
        /// </summary>
        private string xSegField;

        private string nApolField;

        private string nAverField;

        /// <summary>
        /// This is separate from the vCarga of TCTeInfCteInfCTeNormInfCarga; no code here links the
        /// two.
        /// </summary>
        private string vCargaField;

        /// <remarks/>
        public TCTeInfCteInfCTeNormSegRespSeg respSeg
        {
            get
            {
                return this.respSegField;
            }
            set
            {
                this.respSegField = value;
            }
        }

        /// <remarks/>
        public string xSeg
        {
            get
            {
                return this.xSegField;
            }
            set
            {
                this.xSegField = value;
            }
        }

        /// <remarks/>
        public string nApol
        {
            get
            {
                return this.nApolField;
            }
            set
            {
                this.nApolField = value;
            }
        }

        /// <remarks/>
        public string nAver
        {
            get
            {
                return this.nAverField;
            }
            set
            {
                this.nAverField = value;
            }
        }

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
    }
}
