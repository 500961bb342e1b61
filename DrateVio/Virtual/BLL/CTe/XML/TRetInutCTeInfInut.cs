/*
 * Carries the result block of a reply: environment, status code and message, receipt time and
 * protocol number, all mapped by XmlSerializer in the cte namespace. Unlike TRetCancCTeInfCanc,
 * its dhRecbto has no Specified flag, and it has no Id attribute.
 */
using System;
using DrateVio.Virtual.BLL.Common.XML;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class TRetInutCTeInfInut
    {

        /// <summary>
        /// An enum value type; it is default(TAmb) when the element is absent on read.
        /// </summary>
        private TAmb tpAmbField;

        private string cStatField;

        private string xMotivoField;

        /// <summary>
        /// With no dhRecbtoSpecified companion, this DateTime is always written: left unset, it
        /// goes out as DateTime.MinValue, and a missing element on read leaves that same value.
        /// </summary>
        private DateTime dhRecbtoField;

        private string nProtField;

        /// <remarks/>
        public TAmb tpAmb
        {
            get
            {
                return this.tpAmbField;
            }
            set
            {
                this.tpAmbField = value;
            }
        }

        /// <remarks/>
        public string cStat
        {
            get
            {
                return this.cStatField;
            }
            set
            {
                this.cStatField = value;
            }
        }

        /// <remarks/>
        public string xMotivo
        {
            get
            {
                return this.xMotivoField;
            }
            set
            {
                this.xMotivoField = value;
            }
        }

        /// <remarks/>
        public DateTime dhRecbto
        {
            get
            {
                return this.dhRecbtoField;
            }
            set
            {
                this.dhRecbtoField = value;
            }
        }

        /// <remarks/>
        public string nProt
        {
            get
            {
                return this.nProtField;
            }
            set
            {
                this.nProtField = value;
            }
        }
    }
}
