/*
 * Body of the cancNFe request: environment, service name, invoice access key, protocol number and
 * justification go out as child elements, with Id as an attribute. It is written inline under its
 * parent, as an anonymous type.
 */
namespace DrateVio.Virtual.BLL.NFe.XML
{
  using System.Xml.Serialization;

  using DrateVio.Virtual.BLL.Common.XML;

  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
  public class TCancNFeInfCanc
  {
    private TAmb tpAmbField;

    private string xServField;

    private string chNFeField;

    private string nProtField;

    private string xJustField;

    private string idField;

    /// <summary>
    /// xServ starts as CANCELAR, so callers need not set the service name.
    /// </summary>
    public TCancNFeInfCanc()
    {
      this.xServField = "CANCELAR";
    }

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

    public string xServ
    {
      get
      {
        return this.xServField;
      }
      set
      {
        this.xServField = value;
      }
    }

    /// <summary>
    /// chNFe, nProt and xJust carry no DataType, so they are written as plain strings, unlike the
    /// token-typed fields of TInutCTeInfInut.
    /// </summary>
    public string chNFe
    {
      get
      {
        return this.chNFeField;
      }
      set
      {
        this.chNFeField = value;
      }
    }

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

    public string xJust
    {
      get
      {
        return this.xJustField;
      }
      set
      {
        this.xJustField = value;
      }
    }

    /// <summary>
    /// Typed xs:ID, so the value must be a valid XML name.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
    public string Id
    {
      get
      {
        return this.idField;
      }
      set
      {
        this.idField = value;
      }
    }
  }
}
