/*
 * Builds a zip of the electronic document XMLs that belong to one invoice and sends it as the
 * response. The invoice is found from the encrypted "q" query value. Page_Load configures the
 * static data layer and serialization paths, then loads the invoice and merges the results of two
 * SelectByFatura queries (codes 6 and 10) into one list. It writes each document's XML into a
 * per-request temp folder using one of the two SalvarXmlDiretorio overloads, then zips that folder
 * into the response. The Crystal Reports members share myReport and parameterFieldDefinitions, and
 * AddParameterValue only works after a report has been loaded into those fields.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrateVio.Virtual.BLL;
using System.IO;
using System.Collections.Generic;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.Util;
using System.Xml;
using System.Security.Cryptography;
using Ionic.Zip;

using local;

public partial class CopiaCte : System.Web.UI.Page
{
    /// <summary>
    /// Key passed to the report's "chaveacessocte" parameter in ConfigureCrystalReports.
    /// </summary>
    string chaveAcesso;
    /// <summary>
    /// Set in Page_Load and read by RetornaXml, so RetornaXml depends on Page_Load having run
    /// first.
    /// </summary>
    string urlWebServiceDocumentoEletronico = string.Empty;

    private CrystalDecisions.CrystalReports.Engine.ReportDocument myReport;
    /// <summary>
    /// Filled from a loaded report and indexed by name in AddParameterValue, so it must be set
    /// before any parameter is applied.
    /// </summary>
    private CrystalDecisions.CrystalReports.Engine.ParameterFieldDefinitions parameterFieldDefinitions;

    /// <summary>
    /// Replaced in Page_Load by the invoice looked up from the query string; its keys drive the
    /// document queries, the zip file name and the report parameters.
    /// </summary>
    DrateVio.Virtual.Types.Fatura fatura = new DrateVio.Virtual.Types.Fatura();

    protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
    protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }


    protected void Page_Load(object sender, EventArgs e)
    {
        Krypto objCriptografa = new Krypto();

        // The configured connection string is stored encrypted and is decrypted here onto static
        // DALConnections; every BLL call below depends on this running first.
        DALConnections.ConnectionString = objCriptografa.ConnectionStringDecrypt(System.Configuration.ConfigurationManager.ConnectionStrings["default"].ConnectionString);
        DALConnections.ProviderName = System.Configuration.ConfigurationManager.ConnectionStrings["default"].ProviderName;

        Serializacao.CaminhoExportacao = Server.MapPath("Xml/Envio/");
        Serializacao.CaminhoRetorno = Server.MapPath("Xml/Retorno/");
        Serializacao.CaminhoSchema = Server.MapPath("Schema/");

        this.urlWebServiceDocumentoEletronico = System.Configuration.ConfigurationManager.AppSettings["DrateVioVirtual"];

        // With no "q" value, nothing below runs and no zip is produced.
        if (!string.IsNullOrEmpty(this.Page.Request.QueryString["q"]))
        {
            string qs = objCriptografa.TextDecrypt(this.Page.Request.QueryString["q"]);

            DrateVio.Virtual.BLL.ColdCTe objColdCTe = new DrateVio.Virtual.BLL.ColdCTe();
            DrateVio.Virtual.Types.ColdCTe coldCte = new DrateVio.Virtual.Types.ColdCTe();
            List<DrateVio.Virtual.Types.ColdCTe> listaColdCTe = new List<DrateVio.Virtual.Types.ColdCTe>();

            DrateVio.Virtual.BLL.Fatura objFatura = new DrateVio.Virtual.BLL.Fatura();
            fatura = objFatura.SelectbyQueryString(qs);

            // May return null; the merge below handles a null first list by creating it before
            // appending.
            listaColdCTe = objColdCTe.SelectByFatura(6, fatura.Grupo, fatura.Empresa, fatura.Filial, fatura.Unidade, fatura.Sequencia);

            // Entries from the second query are appended to the first list. If both queries return
            // null, the loop at the zip step throws, and the catch turns that into a 500 response.
            List<DrateVio.Virtual.Types.ColdCTe> listaNfse = objColdCTe.SelectByFatura(10, fatura.Grupo, fatura.Empresa, fatura.Filial, fatura.Unidade, fatura.Sequencia);
            if (listaNfse != null)
            {
                foreach (DrateVio.Virtual.Types.ColdCTe srv in listaNfse)
                {
                    if (listaColdCTe == null)
                    {
                        listaColdCTe = new List<DrateVio.Virtual.Types.ColdCTe>();
                    }

                    listaColdCTe.Add(srv);
                }
            }

            // Each request gets its own Temp\<guid>\ subfolder, so files from concurrent downloads
            // do not mix inside one archive.
            String caminhoTemp = Server.MapPath(@"Temp\");
            string guidTemp = Guid.NewGuid().ToString();
            caminhoTemp = string.Format(@"{0}{1}\", caminhoTemp, guidTemp);

            if (!Directory.Exists(caminhoTemp))
            {
                Directory.CreateDirectory(caminhoTemp);
            }

            // Headers are set before the try block, and the catch clears them again if building
            // the zip fails.
            Response.Clear();
            Response.ContentType = "application/zip";
            // For example, invoice Numero 123 produces the download name fatura_123.zip.
            Response.AddHeader("content-disposition", @"filename=fatura_" + fatura.Numero + ".zip");
            
            string caminhoXML;

            try
            {
                using (ZipFile zip = new ZipFile())
                {

                    foreach (DrateVio.Virtual.Types.ColdCTe conhecimento in listaColdCTe)
                    {
                        // Only these two document types produce a file; entries of any other type
                        // are skipped.
                        if (conhecimento.TipoDocumento == (int)DrateVio.Virtual.Types.Enum.TipoDocumentoCte.Cte)
                        {
                            // Static value set per document before its XML is fetched, so it
                            // always holds the issuer state of the current entry.
                            DrateVio.Virtual.Types.Unidade_Parametro.UFEmissor = conhecimento.UfEmissorDocumentoEletronico;

                            // Placeholder {1} (the folder) comes first, giving <tempfolder><access
                            // key>-sit.xml.
                            caminhoXML = string.Format(@"{1}{0}-sit.xml", conhecimento.ChaveAcessoCte, caminhoTemp);

                            SalvarXmlDiretorio(caminhoXML,
                                conhecimento.Grupo, conhecimento.Empresa, conhecimento.UfEmissorDocumentoEletronico,
                                conhecimento.TipoDocumento, conhecimento.NumeroLoteCte, conhecimento.ChaveAcessoCte);
                        }
                        else if (conhecimento.TipoDocumento == (int)DrateVio.Virtual.Types.Enum.TipoDocumento.Nfse)
                        {
                            // Nfse entries are named from the same ChaveAcessoCte field as Cte
                            // entries.
                            caminhoXML = string.Format(@"{1}{0}-sit.xml", conhecimento.ChaveAcessoCte, caminhoTemp);

                            SalvarXmlDiretorio(caminhoXML,
                                conhecimento.Grupo, conhecimento.Empresa, conhecimento.Filial,
                                conhecimento.Unidade, conhecimento.DiferenciadorNumero, conhecimento.Serie, conhecimento.Numero);
                        }
                    }

                    // The whole temp folder is added and streamed straight into the response; the
                    // folder is deleted only after Save returns.
                    zip.AddDirectory(caminhoTemp);
                    zip.Save(Response.OutputStream);
                    Directory.Delete(caminhoTemp, true);
                    zip.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The error goes to stderr, and the client gets a plain-text 500 instead of a
                // partial zip.
                Console.Error.WriteLine("Erro: " + ex.ToString());
                Response.ClearHeaders();
                Response.Clear();
                Response.StatusCode = 500;
                Response.ContentType = "text/plain";
                Response.Write("Erro ao gerar o arquivo zip.");
            }
            finally
            {
                // Ends the response on both the success and error paths, so no page markup is
                // appended after the zip bytes or the error text.
                Response.End();
                Response.Close();
            }
        }
    }

    /// <summary>
    /// Loads the stored lot record and parses its XmlEnvio text, then returns the root element's
    /// "versao" attribute. If the attribute is missing, the resulting NullReferenceException is
    /// rethrown as a plain Exception that keeps only the message.
    /// </summary>
    private string RetornaVersaoXml(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento
        , long pNumeroLote)
    {
        try
        {
            DrateVio.Virtual.Types.XmlDocumentoEletronicoLote xmlDocLote= new DrateVio.Virtual.Types.XmlDocumentoEletronicoLote();
            var odoctolote = new DrateVio.Virtual.BLL.XmlDocumentoEletronicoLote(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote);

            xmlDocLote = odoctolote.SelectXmlNode();

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(xmlDocLote.XmlEnvio);

            return xmldoc.DocumentElement.Attributes["versao"].Value;
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
    }

    /// <summary>
    /// Asks the document web service to export the XML for the given lot and access key in the
    /// given version, then parses the returned string. The parsed document is returned as an
    /// XmlNode.
    /// </summary>
    private XmlNode RetornaXml(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento
        , long pNumeroLote, string pChaveAcesso, string pVersao)
    {
        try
        {
            local.DrateVioVirtual objDrateVioVirtual = new local.DrateVioVirtual();
            objDrateVioVirtual.Url = this.urlWebServiceDocumentoEletronico;

            XmlDocument objDoc = new XmlDocument();

            string xml = objDrateVioVirtual.ExportarXmlDynamic(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, pChaveAcesso, pVersao);
            objDoc.LoadXml(xml);

            return objDoc;
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
    }

    /// <summary>
    /// The version must be fetched first because the export call needs it. The exported XML is
    /// written with indenting off and empty NewLineChars, and any existing file at the path is
    /// overwritten.
    /// </summary>
    private void SalvarXmlDiretorio(string pCaminhoArquivo, int pGrupo, int pEmpresa,
        string pUF, int pTipoDocumento, long pNumeroLote, string pChaveAcesso)
    {
        string versaoXml = RetornaVersaoXml(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote);
        XmlDocument xmlDoc = new XmlDocument();

        xmlDoc.LoadXml(RetornaXml(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, pChaveAcesso, versaoXml).OuterXml);

        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = false;
        settings.NewLineChars = string.Empty;

        using (XmlWriter writer = XmlWriter.Create(pCaminhoArquivo, settings))
        {
            xmlDoc.Save(writer);
        }
    }

    /// <summary>
    /// Builds the NFSe service address from the UrlEDIWS setting. The whole URL is upper-cased
    /// before the service file name is removed, so the match ignores the setting's case and the
    /// remaining prefix is stored upper-case. "NFSe.asmx" is then appended.
    /// </summary>
    private void SalvarXmlDiretorio(string pCaminhoArquivo, int pGrupo, int pEmpresa, int pFilial, int pUnidade,
        int pDiferenciadorNumero, int pSerie, int pNumeroSequencia)
    {
        WS.NFSe.NFSe objNFSe = new WS.NFSe.NFSe();
        string WSUrl = System.Configuration.ConfigurationManager.AppSettings["UrlEDIWS"].ToUpper().Replace("DRATEVIOVIRTUAL2.ASMX", "");
        objNFSe.Url = WSUrl + "NFSe.asmx";

        string xml = objNFSe.PegarXmlEnvioPrefeitura(pGrupo, pEmpresa, pFilial,
            pUnidade, pDiferenciadorNumero, pSerie, pNumeroSequencia);

        // The web service string is written unchanged, overwriting any earlier file.
        File.WriteAllText(pCaminhoArquivo, xml);
    }

    /// <summary>
    /// Loads the fixed CT-e report, applies the Grupo, Empresa and chaveacessocte parameters, and
    /// exports a PDF into Temp named after the raw "q" value.
    /// </summary>
    private void ConfigureCrystalReports()
    {
        String guidTemp = Guid.NewGuid().ToString();

        myReport = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
        string reportPath = Server.MapPath("~/Formularios/Privados/Imprime_CTE_Web.RPT");
        myReport.Load(reportPath);

        parameterFieldDefinitions = myReport.DataDefinition.ParameterFields;

        AddParameterValue("Grupo", fatura.Grupo);
        AddParameterValue("Empresa", fatura.Empresa);
        AddParameterValue("chaveacessocte", chaveAcesso);

        myReport.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, CaminhoArquivoPdf(Server.MapPath("Temp/")));
        myReport.Close();
        myReport.Dispose();
    }

    /// <summary>
    /// The folder is normalized to end with a separator, so a sibling such as "Temp2" cannot pass
    /// the prefix test. The file path is built from the raw "q" plus ".pdf" and fully resolved; if
    /// a "q" containing "..\" resolves outside the folder, an exception is thrown.
    /// </summary>
    private string CaminhoArquivoPdf(string caminhoPdf)
    {
        string pasta = Path.GetFullPath(caminhoPdf);
        if (!pasta.EndsWith(Path.DirectorySeparatorChar.ToString())) pasta += Path.DirectorySeparatorChar;

        string arquivo = Path.GetFullPath(Path.Combine(pasta, this.Page.Request.QueryString["q"] + ".pdf"));
        if (!arquivo.StartsWith(pasta, StringComparison.OrdinalIgnoreCase))
        {
            throw new Exception("Nome de arquivo inválido.");
        }
        return arquivo;
    }

    /// <summary>
    /// Wraps the value as a single discrete value and applies it as the named parameter's current
    /// value on the loaded report.
    /// </summary>
    private void AddParameterValue(string parameterName, object valor)
    {
        CrystalDecisions.Shared.ParameterValues values = new CrystalDecisions.Shared.ParameterValues();
        CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
        parameterDiscreteValue.Value = valor;
        values.Add(parameterDiscreteValue);
        CrystalDecisions.CrystalReports.Engine.ParameterFieldDefinition parameterField = parameterFieldDefinitions[parameterName];
        parameterField.ApplyCurrentValues(values);
    }

    /// <summary>
    /// If no report has been loaded, loads the fixed report to read its definitions. Returns the
    /// names of the parameters whose ReportName is empty, meaning those of the main report rather
    /// than a subreport.
    /// </summary>
    private ArrayList GetParameters()
    {
        if (parameterFieldDefinitions == null)
        {
            myReport = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            string reportPath = Server.MapPath("~/Formularios/Privados/Imprime_CTE_Web.RPT");
            myReport.Load(reportPath);
            parameterFieldDefinitions = myReport.DataDefinition.ParameterFields;
            myReport.Dispose();
            myReport.Close();
        }


        ArrayList parameters = new ArrayList();
        CrystalDecisions.CrystalReports.Engine.ParameterFieldDefinition paramDef;
        foreach (CrystalDecisions.CrystalReports.Engine.ParameterFieldDefinition tempLoopVar_paramDef in parameterFieldDefinitions)
        {
            paramDef = tempLoopVar_paramDef;
            if (paramDef.ReportName == "")
                parameters.Add(paramDef.Name);
        }
        return parameters;
    }
}
