/*
 * XmlSerializer root for the consSitNFe element: environment, service name and invoice access key
 * go out as child elements and versao as a root attribute. Unlike cancNFe it has no inner body and
 * no Id.
 */
namespace DrateVio.Virtual.BLL.NFe.XML
{
  using System.Xml.Serialization;

  using DrateVio.Virtual.BLL.Common.XML;

  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/nfe")]
  [System.Xml.Serialization.XmlRootAttribute("consSitNFe", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
  public class TConsSitNFe
  {

    private TAmb tpAmbField;

    private string xServField;

    private string chNFeField;

    private string versaoField;

    /// <summary>
    /// xServ starts as CONSULTAR, so a new instance already names the service.
    /// </summary>
    public TConsSitNFe()
    {
      this.xServField = "CONSULTAR";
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
    /// Plain string with no DataType; length and digits are not checked here.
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
