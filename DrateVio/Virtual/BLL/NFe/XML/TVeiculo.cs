/*
 * XmlSerializer class for a vehicle in the fiscal portal namespace. It carries the plate, the UF
 * and the RNTC as child elements, written in the order they are declared.
 */
namespace DrateVio.Virtual.BLL.NFe.XML {
    using System.Xml.Serialization;

            using System.Xml.Serialization;
/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/nfe")]
public class TVeiculo {
    
    private string placaField;
    
    /// <summary>
    /// UF is an enum without a matching Specified flag, so it is always written, as the zero value
    /// when unset.
    /// </summary>
    private DrateVio.Virtual.BLL.Common.XML.TUf ufField;

    /// <summary>
    /// placa and RNTC are strings, so a null value leaves that element out of the XML.
    /// </summary>
    private string rNTCField;

    /// <remarks/>
    public string placa {
        get {
            return this.placaField;
        }
        set {
            this.placaField = value;
        }
    }
    
    /// <remarks/>
    public DrateVio.Virtual.BLL.Common.XML.TUf UF {
        get {
            return this.ufField;
        }
        set {
            this.ufField = value;
        }
    }

    /// <remarks/>
    public string RNTC {
        get {
            return this.rNTCField;
        }
        set {
            this.rNTCField = value;
        }
    }
}
}
