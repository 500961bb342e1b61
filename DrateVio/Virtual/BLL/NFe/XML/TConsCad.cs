/*
 * XmlSerializer classes for the ConsCad request in the fiscal portal namespace. TConsCad is the
 * root element, carrying infCons as a child and versao as an attribute. TConsCadInfCons holds the
 * service text, the UF and a single identifier. The element name of that identifier is chosen at
 * run time from ItemElementName rather than fixed by the property.
 */
namespace DrateVio.Virtual.BLL.NFe.XML {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.portalfiscal.inf.br/nfe")]
    [System.Xml.Serialization.XmlRootAttribute("ConsCad", Namespace="http://www.portalfiscal.inf.br/nfe", IsNullable=false)]
    public class TConsCad {
    
    private TConsCadInfCons infConsField;
    
    private string versaoField;
    
    /// <remarks/>
    public TConsCadInfCons infCons {
        get {
            return this.infConsField;
        }
        set {
            this.infConsField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
    public string versao {
        get {
            return this.versaoField;
        }
        set {
            this.versaoField = value;
        }
    }
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.portalfiscal.inf.br/nfe")]
public class TConsCadInfCons {
    
    private string xServField;
    
    private DrateVio.Virtual.BLL.Common.XML.TUfCons ufField;
    
    /// <summary>
    /// Holds only the identifier value. The element name it is written under comes from
    /// itemElementNameField.
    /// </summary>
    private string itemField;
    
    /// <summary>
    /// Chooses whether Item is written as IE, CNPJ or CPF, and is filled from the element name when
    /// reading. It never appears in the XML itself, and if left unset it holds the enum's zero
    /// value.
    /// </summary>
    private ItemChoiceType itemElementNameField;
    
    /// <summary>
    /// Presets xServ so a newly built object serializes with the service text without further
    /// setup. Assigning xServ replaces it.
    /// </summary>
    public TConsCadInfCons() {
        this.xServField = "CONS-CAD";
    }
    
    /// <remarks/>
    public string xServ {
        get {
            return this.xServField;
        }
        set {
            this.xServField = value;
        }
    }
    
    /// <remarks/>
    public DrateVio.Virtual.BLL.Common.XML.TUfCons UF {
        get {
            return this.ufField;
        }
        set {
            this.ufField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("IE", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("CNPJ", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("CPF", typeof(string))]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
    public string Item {
        get {
            return this.itemField;
        }
        set {
            this.itemField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemChoiceType ItemElementName {
        get {
            return this.itemElementNameField;
        }
        set {
            this.itemElementNameField = value;
        }
    }
}
}
