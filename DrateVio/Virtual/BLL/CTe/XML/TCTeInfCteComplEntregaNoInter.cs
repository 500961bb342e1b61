/*
 * Holds the delivery-time window of a CT-e complement as an anonymous XML type in the CT-e
 * namespace, which XmlSerializer writes as child elements tphor, hIni and hFim in the order the
 * properties are declared.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using DrateVio.Virtual.BLL.NFe.XML;

namespace DrateVio.Virtual.BLL.CTe.XML
{
    /// <remarks/>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class TCTeInfCteComplEntregaNoInter {
        private TCTeInfCteComplEntregaNoInterTphor tphorField;
        /// <summary>
        /// The start and end times are kept as raw strings with no parsing or range check here, and
        /// the token data type on their properties only marks them as whitespace-collapsed XML
        /// tokens.
        /// </summary>
        private string hIniField;
        private string hFimField;

		/// <remarks/>
		public TCTeInfCteComplEntregaNoInterTphor tphor {
            get {
                return this.tphorField;
            }
            set {
                this.tphorField = value;
            }
        }

		/// <remarks/>
		[XmlElement(DataType = "token")]
		public string hIni {
            get {
                return this.hIniField;
            }
            set {
                this.hIniField = value;
            }
        }

		/// <remarks/>
		[XmlElement(DataType = "token")]
		public string hFim {
            get {
                return this.hFimField;
            }
            set {
                this.hFimField = value;
            }
        }
    }
}
