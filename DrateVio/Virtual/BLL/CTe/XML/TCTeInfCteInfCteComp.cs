using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    [System.Xml.Serialization.XmlRootAttribute("infCTeComp", Namespace = "", IsNullable = false)]
    public class TCTeInfCteInfCteComp
    {

        private string chaveField;

        private TCTeInfCteInfCteCompVPresComp vPresCompField;

        private TCTeInfCteInfCteCompImpComp impCompField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string chave
        {
            get
            {
                return this.chaveField;
            }
            set
            {
                this.chaveField = value;
            }
        }

        /// <remarks/>
        public TCTeInfCteInfCteCompVPresComp vPresComp
        {
            get
            {
                return this.vPresCompField;
            }
            set
            {
                this.vPresCompField = value;
            }
        }

        /// <remarks/>
        public TCTeInfCteInfCteCompImpComp impComp
        {
            get
            {
                return this.impCompField;
            }
            set
            {
                this.impCompField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCteCompVPresComp
    {

        private string vTPrestField;

        private System.Collections.Generic.List<TCTeInfCteInfCteCompVPresCompCompComp> compCompField;

        /// <remarks/>
        public string vTPrest
        {
            get
            {
                return this.vTPrestField;
            }
            set
            {
                this.vTPrestField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("compComp")]
        public System.Collections.Generic.List<TCTeInfCteInfCteCompVPresCompCompComp> compComp
        {
            get
            {
                return this.compCompField;
            }
            set
            {
                this.compCompField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCteCompVPresCompCompComp
    {

        private string xNomeField;

        private string vCompField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string xNome
        {
            get
            {
                return this.xNomeField;
            }
            set
            {
                this.xNomeField = value;
            }
        }

        /// <remarks/>
        public string vComp
        {
            get
            {
                return this.vCompField;
            }
            set
            {
                this.vCompField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCteCompImpComp
    {

        private TImp iCMSCompField;

        private string vTotimpField;

        private string infAdFiscoField;

        /// <remarks/>
        public TImp ICMSComp
        {
            get
            {
                return this.iCMSCompField;
            }
            set
            {
                this.iCMSCompField = value;
            }
        }

        /// <remarks/>
        public string vTotTrib
        {
            get
            {
                return this.vTotimpField;
            }
            set
            {
                this.vTotimpField = value;
            }
        }

        /// <remarks/>
        public string infAdFisco
        {
            get
            {
                return this.infAdFiscoField;
            }
            set
            {
                this.infAdFiscoField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TCTeInfCteInfCteCompImpCompICMSComp
    {

        private object itemField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CST20Comp", typeof(TCTeInfCteInfCteCompImpCompICMSCompCST20Comp))]
        [System.Xml.Serialization.XmlElementAttribute("CST45Comp", typeof(TCTeInfCteInfCteCompImpCompICMSCompCST45Comp))]
        [System.Xml.Serialization.XmlElementAttribute("CST00Comp", typeof(TCTeInfCteInfCteCompImpCompICMSCompCST00Comp))]
        [System.Xml.Serialization.XmlElementAttribute("CST80Comp", typeof(TCTeInfCteInfCteCompImpCompICMSCompCST80Comp))]
        [System.Xml.Serialization.XmlElementAttribute("CST90Comp", typeof(TCTeInfCteInfCteCompImpCompICMSCompCST90Comp))]
        [System.Xml.Serialization.XmlElementAttribute("CST81Comp", typeof(TCTeInfCteInfCteCompImpCompICMSCompCST81Comp))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }
}
