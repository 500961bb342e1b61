/*
 * Builds the CT-e status request for one access key and writes it to disk as tab-indented UTF-8
 * XML. The file name comes from the key. SerializaCTe fills a TConsSitCTe from the database
 * record, serializes it under the CT-e default namespace, then reloads the written file into an
 * XmlDocument. RetornoConsultaSituacaoCTe turns a reply string back into a TRetConsSitCTe. On
 * failure it rethrows only the text of the serializer's inner exception.
 */
using System;
using System.Text;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace DrateVio.Virtual.BLL.Serializa
{
  public class ConsultaSituacaoDocumento
  {

    public ConsultaSituacaoDocumento()
    {

    }


    public void SerializaCTe(Types.ConsultaSituacaoDocumento serializaCTe)
    {

      if (!System.IO.Directory.Exists(@"C:\VALSALIO\Virtual\CTe\ConsultaCTe"))
      {
        System.IO.Directory.CreateDirectory(@"C:\VALSALIO\Virtual\CTe\ConsultaCTe");
      }

      DrateVio.Virtual.BLL.CTe.XML.TConsSitCTe consultaCTe = new DrateVio.Virtual.BLL.CTe.XML.TConsSitCTe();
      // Parses the environment by its string form. Enum.Parse accepts names and numeric strings,
      // so a TipoAmbiente of 1 yields the TAmb value 1, and an unknown name throws
      // ArgumentException.
      consultaCTe.tpAmb = (Common.XML.TAmb)Enum.Parse(typeof(Common.XML.TAmb), serializaCTe.TipoAmbiente.ToString());
      consultaCTe.versao = "1.01";
      consultaCTe.xServ = "CONSULTAR";
      consultaCTe.chCTe = serializaCTe.ChaveAcesso;

      XmlSerializer serializer = new XmlSerializer(typeof(DrateVio.Virtual.BLL.CTe.XML.TConsSitCTe));

      // The file is named "<ChaveAcesso>-ped-sit.xml". XmlTextWriter creates it or overwrites an
      // existing one.
      XmlTextWriter textWriter = new XmlTextWriter(@"C:\VALSALIO\Virtual\CTe\ConsultaCTe\" + serializaCTe.ChaveAcesso + "-ped-sit.xml", System.Text.Encoding.UTF8);
      textWriter.Formatting = Formatting.Indented;

      // Each nesting level is indented by one tab.
      textWriter.IndentChar = char.Parse("\t");
      textWriter.Indentation = 1;

      XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
      ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      // The empty prefix makes the CT-e namespace the default, so elements are written without a
      // prefix, and the xsi prefix is declared on the root.
      ns.Add("", "http://www.portalfiscal.inf.br/cte");


      serializer.Serialize(textWriter, consultaCTe, ns);
      // Close flushes and releases the file handle, which the Load below needs to open the same
      // path.
      textWriter.Close();

      XmlDocument xmlDoc = new XmlDocument();
      // With no resolver, external DTDs or entities referenced by the file are not fetched while
      // loading.
      xmlDoc.XmlResolver = null;
      xmlDoc.Load(@"C:\VALSALIO\Virtual\CTe\ConsultaCTe\" + serializaCTe.ChaveAcesso + "-ped-sit.xml");

      XmlDocument doc1 = new XmlDocument();

      doc1.Save(@"C:\VALSALIO\Virtual\CTe\ConsultaCTe\" + serializaCTe.ChaveAcesso + "-sit.xml");

     DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe retornoConsulta = RetornoConsultaSituacaoCTe(doc1.InnerXml);

    }

    public DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe RetornoConsultaSituacaoCTe(String retornoXML)
    {

      // The reply is read from the retornoXML argument.
      StringReader reader = new StringReader(retornoXML);

      XmlSerializer serializer = new XmlSerializer(typeof(DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe));

      DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe retornoSituacaoCTe = new DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe();

      try
      {
        retornoSituacaoCTe = (DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe)serializer.Deserialize(reader);

      }
      catch (System.InvalidOperationException Soap)
      {
        // Deserialize reports malformed XML as InvalidOperationException with the real cause
        // inside. Only that cause's text is kept.
        throw new Exception(Soap.InnerException.ToString());
      }
      catch (System.Exception Ex)
      {
        throw new Exception(Ex.InnerException.ToString());
      }
      finally
      {
        // Runs on success or failure so the reader is released either way.
        reader.Close();
        reader.Dispose();
      }

      return retornoSituacaoCTe;

    }

  }
}
