/*
 * Bundles a CT-e with its authorization protocol under one cteProc root, whose name comes from the
 * class because XmlRoot gives none. It uses TProtCTe, the same type listed in
 * TRetConsReciCTe.protCTe, so a protocol taken from that reply can be assigned to protCTe
 * directly.
 */
namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <summary>
    /// CT-e together with its authorization protocol, root cteProc.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.portalfiscal.inf.br/cte", IsNullable = false)]
    public class cteProc
    {

        /// <summary>
        /// Written as the element CTe, taken from the property name, not from the field name.
        /// </summary>
        private TCTe cTeField;

        private TProtCTe protCTeField;

        /// <summary>
        /// A root attribute; null leaves it out.
        /// </summary>
        private string versaoField;

        /// <remarks/>
        public TCTe CTe
        {
            get
            {
                return this.cTeField;
            }
            set
            {
                this.cTeField = value;
            }
        }

        /// <remarks/>
        public TProtCTe protCTe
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
