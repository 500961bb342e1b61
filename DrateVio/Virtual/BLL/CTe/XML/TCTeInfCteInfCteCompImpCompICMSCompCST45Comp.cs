using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCteCompImpCompICMSCompCST45Comp
    {

        private TCTeInfCteInfCteCompImpCompICMSCompCST45CompCST cSTField;

        /// <remarks/>
        public TCTeInfCteInfCteCompImpCompICMSCompCST45CompCST CST
        {
            get
            {
                return this.cSTField;
            }
            set
            {
                this.cSTField = value;
            }
        }
    }
}
