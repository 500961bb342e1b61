/*
 * Serves an invoice's electronic documents as a zip download. An encrypted "q" query value
 * identifies the invoice, whose keys select its type-6 and type-10 document records. Each record's
 * XML is written into a new per-request temp folder, which is zipped straight into the response
 * and then deleted. Type-6 XML needs a version lookup before a web-service export, while type-10
 * XML comes from a separate NFSe service. Page_Load stores the connection and serialization
 * settings in static members before any BLL call uses them, and a failure while zipping replaces
 * the output with a plain-text 500.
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
using System.Web.Profile;
using DrateVio.Virtual.BLL;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.Util;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Ionic.Zip;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;

public class CopiaCte : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {

    #region Propriedades

    protected HtmlForm form1;

    /// <summary>
    /// Starts empty and is replaced in Page_Load. Its group and company also feed the report
    /// parameters in ConfigureCrystalReports.
    /// </summary>
    private DrateVio.Virtual.Types.Fatura fatura = new DrateVio.Virtual.Types.Fatura();
    /// <summary>
    /// Passed to the report as its "chaveacessocte" parameter.
    /// </summary>
    string chaveAcesso;
    ReportDocument myReport;
    /// <summary>
    /// AddParameterValue indexes into this, so ConfigureCrystalReports or GetParameters must fill
    /// it first.
    /// </summary>
    ParameterFieldDefinitions parameterFieldDefinitions;

    /// <summary>
    /// Set in Page_Load and read by RetornaXml as the export service address.
    /// </summary>
    string urlWebServiceDocumentoEletronico = string.Empty;

    #endregion

    protected DefaultProfile Profile {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }

    #region Eventos

    protected void Page_Load(object sender, EventArgs e) {

        #region Setando ConnectionString, ProviderName
        
        Krypto krypto = new Krypto();

        // Stored in static members, so every later BLL call in this request uses this decrypted
        // connection.
        DrateVio.Virtual.BLL.DALConnections.ConnectionString = krypto.ConnectionStringDecrypt(ConfigurationManager.ConnectionStrings["default"].ConnectionString);
        DrateVio.Virtual.BLL.DALConnections.ProviderName = ConfigurationManager.ConnectionStrings["default"].ProviderName;

        // These mapped folders are kept in static members of Serializacao.
        Serializacao.CaminhoExportacao = Server.MapPath(@"Xml/Envio/");
        Serializacao.CaminhoRetorno = Server.MapPath(@"Xml/Retorno/");
        Serializacao.CaminhoSchema = Server.MapPath(@"Schema/");

        #endregion

        urlWebServiceDocumentoEletronico = ConfigurationManager.AppSettings["DrateVioVirtual"];

        string in_strQueryString = string.Empty;

        // Without "q" the method returns here, so no zip headers are written.
        if (!string.IsNullOrEmpty(Page.Request.QueryString["q"])) {

            #region Ler os parametros da string

            in_strQueryString = krypto.TextDecrypt(Page.Request.QueryString["q"]);

            #endregion

        }

        else {
            return;
        }

        DrateVio.Virtual.BLL.ColdCTe coldCte = new DrateVio.Virtual.BLL.ColdCTe();
        DrateVio.Virtual.Types.ColdCTe in_objColdcte = new DrateVio.Virtual.Types.ColdCTe();
        List<DrateVio.Virtual.Types.ColdCTe> listaCold = new List<DrateVio.Virtual.Types.ColdCTe>();
        
        DrateVio.Virtual.BLL.Fatura fat = new DrateVio.Virtual.BLL.Fatura();
        // The invoice row is resolved from the decrypted query text, and its key fields drive both
        // document lookups below.
        fatura = fat.SelectbyQueryString(in_strQueryString);

        // Type 6 and type 10 are fetched separately and merged, with type-10 rows appended after
        // type-6 ones. If the first lookup gave null, a new list is created for the type-10 rows.
        listaCold = coldCte.SelectByFatura(6, fatura.Grupo, fatura.Empresa, fatura.Filial, fatura.Unidade, fatura.Sequencia);
        List<DrateVio.Virtual.Types.ColdCTe> listaCold2 = coldCte.SelectByFatura(10, fatura.Grupo, fatura.Empresa, fatura.Filial, fatura.Unidade, fatura.Sequencia);

        if (listaCold2 != null) {
            foreach (DrateVio.Virtual.Types.ColdCTe cold in listaCold2) {
                if (listaCold == null) {
                    listaCold = new List<DrateVio.Virtual.Types.ColdCTe>();
                }

                listaCold.Add(cold);
            }
        }

        string caminho = Server.MapPath(@"Temp\");
        // A GUID folder per request keeps concurrent downloads from mixing files.
        string pasta = Guid.NewGuid().ToString();

        caminho = string.Format(@"{0}{1}\", caminho, pasta);

        if (!System.IO.Directory.Exists(caminho)) System.IO.Directory.CreateDirectory(caminho);

        Response.Clear();
        Response.ContentType = "application/zip";
        // For invoice number 1234 the download is named "fatura_1234.zip".
        Response.AddHeader("content-disposition", "filename=fatura_" + fatura.Numero + ".zip");
        try {
            using (ZipFile zip = new ZipFile()) {
                foreach (DrateVio.Virtual.Types.ColdCTe cte in listaCold) {
                    // The two document types need different keys: lot number and access key for
                    // type 6, and branch, unit, series and number for type 10.
                    if (cte.TipoDocumento == 6) {
                        // The issuing state is set in a static member before the type-6 export.
                        Unidade_Parametro.UFEmissor = cte.UfEmissorDocumentoEletronico;
                        // For a folder C:\site\Temp\abc\ and key K, this yields
                        // C:\site\Temp\abc\K-cte.xml.
                        string pathCte = string.Format(@"{1}{0}-cte.xml", cte.ChaveAcessoCte, caminho);
                        SalvarXmlDiretorio(pathCte, cte.Grupo, cte.Empresa, cte.UfEmissorDocumentoEletronico, cte.TipoDocumento, cte.NumeroLoteCte, cte.ChaveAcessoCte);
                    }
                    else if (cte.TipoDocumento == 10) {
                        string pathCte = string.Format(@"{1}{0}-cte.xml", cte.ChaveAcessoCte, caminho);
                        SalvarXmlDiretorio(pathCte, cte.Grupo, cte.Empresa, cte.Filial, cte.Unidade, cte.DiferenciadorNumero, cte.Serie, cte.Numero);
                    }
                }

                // Every file written above goes into the archive, which is written straight to the
                // response stream before the folder is removed.
                zip.AddDirectory(caminho);
                zip.Save(Response.OutputStream);

                Directory.Delete(caminho, true);
                zip.Dispose();

            }
        }
        catch (Exception ex) {
            // Any failure drops the headers and any partial zip bytes already buffered, then sends
            // a 500 with a short text message.
            Console.Error.WriteLine("Erro: " + ex);
            Response.ClearHeaders();
            Response.Clear();
            Response.StatusCode = 500;
            Response.ContentType = "text/plain";
            Response.Write("Erro ao gerar o arquivo.");
        }
        finally {
            // Ends the request so that no page markup follows the zip or the error text.
            Response.End();
            Response.Close();
        }
    }

    /// <summary>
    /// Loads the stored lot's sent XML and returns the "versao" attribute of its root element. Any
    /// failure, including a missing attribute, is rethrown as a plain Exception that keeps only the
    /// message.
    /// </summary>
    private string RetornaVersaoXml(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote) {
        try {

            DrateVio.Virtual.Types.XmlDocumentoEletronicoLote xmlDE = new DrateVio.Virtual.Types.XmlDocumentoEletronicoLote();
            DrateVio.Virtual.BLL.XmlDocumentoEletronicoLote objXMLDocumentoEletronico = new DrateVio.Virtual.BLL.XmlDocumentoEletronicoLote(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote);

            xmlDE = objXMLDocumentoEletronico.SelectXmlNode();

            XmlDocument doc = new XmlDocument();

            doc.LoadXml(xmlDE.XmlEnvio);

            return doc.DocumentElement.Attributes["versao"].Value;
        }
        catch (Exception ex) {
            throw new Exception(ex.Message);
        }
    }

    /// <summary>
    /// Asks the configured web service to export the document XML for the given lot, key and
    /// version, then parses the returned string. Errors are rethrown with only their message.
    /// </summary>
    private XmlNode RetornaXml(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, string pChaveAcesso, string pVersao) {
        try
        {
            local.DrateVioVirtual objDrateVioVirtual = new local.DrateVioVirtual();
            objDrateVioVirtual.Url = urlWebServiceDocumentoEletronico;

            XmlDocument doc = new XmlDocument();
            
            string strXml = objDrateVioVirtual.ExportarXmlDynamic(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, pChaveAcesso, pVersao);
            doc.LoadXml(strXml);

            return doc;

        }
        catch (Exception ex) {
            throw new Exception(ex.Message);
        }
    }

    /// <summary>
    /// Type-6 path: the version must be resolved first because the export call needs it. The result
    /// is then saved unindented and without newline characters.
    /// </summary>
    private void SalvarXmlDiretorio(string pCaminhoArquivo, int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, string pChaveAcesso) {
        string versao = RetornaVersaoXml(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote);

        XmlDocument doc = new XmlDocument();

        // The returned node is serialized and reparsed so that the writer below saves a standalone
        // document.
        doc.LoadXml(RetornaXml(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, pChaveAcesso, versao).OuterXml);

        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = false;
        settings.NewLineChars = string.Empty;
        using (XmlWriter writer = XmlWriter.Create(pCaminhoArquivo, settings)) {
            doc.Save(writer);
        }
    }

    /// <summary>
    /// Type-10 path: the text returned by the NFSe service is written to the file unchanged,
    /// without XML parsing.
    /// </summary>
    private void SalvarXmlDiretorio(string pCaminhoArquivo, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumeroSequencia) {
     
        WS.NFSe.NFSe nfse = new WS.NFSe.NFSe();

        // The NFSe endpoint sits beside the configured service. The setting is upper-cased, its
        // "DRATEVIOVIRTUAL2.ASMX" file name is removed, and "NFSe.asmx" is appended to the
        // remaining base path.
        string enderecoSite = ConfigurationManager.AppSettings["UrlEDIWS"].ToUpper().Replace("DRATEVIOVIRTUAL2.ASMX", "");

        nfse.Url = enderecoSite + "NFSe.asmx";

        string header = nfse.PegarXmlEnvioPrefeitura(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumeroSequencia);

        System.IO.File.WriteAllText(pCaminhoArquivo, header);
    }

    #endregion

    #region Métodos

    /// <summary>
    /// Loads the CTe report, sets group, company and access key, and exports a PDF to Temp named
    /// after the raw, still-encrypted "q" value.
    /// </summary>
    private void ConfigureCrystalReports() {
        string caminhoTemp = Guid.NewGuid().ToString();
        myReport = new ReportDocument();

        string fullPath = Server.MapPath("~/Formularios/Privados/Imprime_CTE_Web.RPT");

        myReport.Load(fullPath);

        parameterFieldDefinitions = myReport.DataDefinition.ParameterFields;

        AddParameterValue("Grupo", fatura.Grupo);
        AddParameterValue("Empresa", fatura.Empresa);
        AddParameterValue("chaveacessocte", chaveAcesso);

        //Exportar para o PDF
        myReport.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, Server.MapPath("Temp/" + Page.Request.QueryString["q"] + ".pdf"));

        //Fecha e libera o Relatório da memória
        myReport.Close();
        myReport.Dispose();
    }

    /// <summary>
    /// Wraps the value in a single discrete value and applies it as the current value of the named
    /// parameter. The name must exist in parameterFieldDefinitions.
    /// </summary>
    private void AddParameterValue(string parameterName, object valor) {
        ParameterValues parameterValues = new ParameterValues();
        ParameterDiscreteValue di = new ParameterDiscreteValue();
        di.Value = valor;
        parameterValues.Add(di);

        ParameterFieldDefinition definition = parameterFieldDefinitions[parameterName];
        definition.ApplyCurrentValues(parameterValues);
    }

    /// <summary>
    /// Returns the names of report parameters whose ReportName is empty.
    /// </summary>
    private ArrayList GetParameters() {
        // The report is loaded only when no definitions were captured earlier, such as by
        // ConfigureCrystalReports.
        if (parameterFieldDefinitions == null) {
            myReport = new ReportDocument();
            string fullPath = Server.MapPath("~/Formularios/Privados/Imprime_CTE_Web.RPT");

            myReport.Load(fullPath);
            parameterFieldDefinitions = myReport.DataDefinition.ParameterFields;
            myReport.Dispose();
            myReport.Close();
        }

        ArrayList parameters = new ArrayList();
        foreach (ParameterFieldDefinition paramField in parameterFieldDefinitions) {
            if (paramField.ReportName == "") {
                parameters.Add(paramField.Name);
            }
        }

        return parameters;
    }

    #endregion

    
}
