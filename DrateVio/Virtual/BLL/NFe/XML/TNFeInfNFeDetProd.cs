/*
 * Carries an item's product data for XmlSerializer in the portalfiscal nfe namespace: codes and
 * description, NCM and EXTIPI, CFOP, the commercial unit, quantity and prices, the taxable unit,
 * quantity and prices, vFrete, vSeg, vDesc, vOutro, indTot, xPed and the optional comb group.
 * Elements appear in the order the properties are declared, so reordering properties reorders the
 * XML. Every quantity and amount is a string written exactly as assigned, leaving decimal places
 * and separators to the caller. Null strings and a null comb are left out, while indTot, being an
 * enum, is always written.
 */
using System.Xml.Serialization;

namespace DrateVio.Virtual.BLL.NFe.XML {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
    public class TNFeInfNFeDetProd {

        private string cProdField;

        /// <summary>
        /// An empty string is still written as an empty cEAN element; only null omits it.
        /// </summary>
        private string cEANField;

        private string xProdField;

        /// <summary>
        /// NCM and EXTIPI are plain strings: no length or digit checks happen here, and EXTIPI left
        /// null is omitted.
        /// </summary>
        private string nCMField;

        private string eXTIPIField;

        /// <summary>
        /// Its serialized text comes from the TCfop type itself, so changes to that type change
        /// what appears in this element.
        /// </summary>
        private TCfop cFOPField;

        private string uComField;

        /// <summary>
        /// qCom, vUnCom and vProd are independent strings and nothing here multiplies them, so with
        /// qCom "2.0000" and vUnCom "10.50" the caller sets vProd itself, such as "21.00".
        /// </summary>
        private string qComField;

        private string vUnComField;

        private string vProdField;

        /// <summary>
        /// The taxable fields (cEANTrib, uTrib, qTrib, vUnTrib) are stored apart from the
        /// commercial ones and are not copied from them when left null.
        /// </summary>
        private string cEANTribField;

        private string uTribField;

        private string qTribField;

        private string vUnTribField;

        /// <summary>
        /// vFrete, vSeg, vDesc and vOutro are independent strings; when null they are omitted, and
        /// none of them alters vProd.
        /// </summary>
        private string vFreteField;

        private string vSegField;

        private string vDescField;

        private string vOutroField;

        /// <summary>
        /// A value-type enum, so it cannot be null and is always serialized; an unset field holds
        /// the enum's zero value.
        /// </summary>
        private TNFeInfNFeDetProdIndTot indTotField;

        /// <summary>
        /// Written after indTot and before comb, following declaration order.
        /// </summary>
        private string xPedField;

        private TNFeInfNFeDetProdComb combField;

        /// <remarks/>
        public string cProd {
            get {
                return this.cProdField;
            }
            set {
                this.cProdField = value;
            }
        }

        /// <remarks/>
        public string cEAN {
            get {
                return this.cEANField;
            }
            set {
                this.cEANField = value;
            }
        }

        /// <remarks/>
        public string xProd {
            get {
                return this.xProdField;
            }
            set {
                this.xProdField = value;
            }
        }

        /// <remarks/>
        public string NCM {
            get {
                return this.nCMField;
            }
            set {
                this.nCMField = value;
            }
        }

        /// <remarks/>
        public string EXTIPI {
            get {
                return this.eXTIPIField;
            }
            set {
                this.eXTIPIField = value;
            }
        }

        /// <remarks/>
        public TCfop CFOP {
            get {
                return this.cFOPField;
            }
            set {
                this.cFOPField = value;
            }
        }

        /// <remarks/>
        public string uCom {
            get {
                return this.uComField;
            }
            set {
                this.uComField = value;
            }
        }

        /// <remarks/>
        public string qCom {
            get {
                return this.qComField;
            }
            set {
                this.qComField = value;
            }
        }

        /// <remarks/>
        public string vUnCom {
            get {
                return this.vUnComField;
            }
            set {
                this.vUnComField = value;
            }
        }

        /// <remarks/>
        public string vProd {
            get {
                return this.vProdField;
            }
            set {
                this.vProdField = value;
            }
        }

        /// <remarks/>
        public string cEANTrib {
            get {
                return this.cEANTribField;
            }
            set {
                this.cEANTribField = value;
            }
        }

        /// <remarks/>
        public string uTrib {
            get {
                return this.uTribField;
            }
            set {
                this.uTribField = value;
            }
        }

        /// <remarks/>
        public string qTrib {
            get {
                return this.qTribField;
            }
            set {
                this.qTribField = value;
            }
        }

        /// <remarks/>
        public string vUnTrib {
            get {
                return this.vUnTribField;
            }
            set {
                this.vUnTribField = value;
            }
        }

        /// <remarks/>
        public string vFrete {
            get {
                return this.vFreteField;
            }
            set {
                this.vFreteField = value;
            }
        }

        /// <remarks/>
        public string vSeg {
            get {
                return this.vSegField;
            }
            set {
                this.vSegField = value;
            }
        }

        /// <remarks/>
        public string vDesc {
            get {
                return this.vDescField;
            }
            set {
                this.vDescField = value;
            }
        }

        /// <remarks/>
        public string vOutro {
            get {
                return this.vOutroField;
            }
            set {
                this.vOutroField = value;
            }
        }

        /// <remarks/>
        public TNFeInfNFeDetProdIndTot indTot {
            get {
                return this.indTotField;
            }
            set {
                this.indTotField = value;
            }
        }

        /// <remarks/>
        public string xPed {
            get {
                return this.xPedField;
            }
            set {
                this.xPedField = value;
            }
        }

        /// <summary>
        /// Fuel group. Of the schema's choice (veicProd, med, arma, comb) only comb is declared.
        /// </summary>
        public TNFeInfNFeDetProdComb comb {
            get {
                return this.combField;
            }
            set {
                this.combField = value;
            }
        }
    }
}
