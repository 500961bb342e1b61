/*
 * Builds one PDF for the invoice identified by the encrypted "q" query-string value, then
 * redirects the browser to it. Page_Load sets static connection and path settings, decrypts q,
 * loads the invoice and, depending on the DrateVioUtilizarRPTSistema app setting, either gathers
 * document rows from four SelectByFatura queries or fetches a single access key.
 * ConfigureCrystalReports then either writes each document's stored or generated PDF to Temp and
 * merges them, or fills a Crystal Reports template and exports it. Both branches target
 * Temp/{q}.pdf. The fields fatura, lstDoc and chaveAcesso carry state from Page_Load to
 * ConfigureCrystalReports, so the loading steps must run first.
 */
using System;
using System.IO;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using DrateVio.Virtual.BLL;
using DrateVio.Virtual.Util;
using DrateVio.Virtual.Types;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Web;
public partial class CopiaCte : System.Web.UI.Page
{
    /// <summary>
    /// Replaced in Page_Load by the loaded invoice. Its Grupo, Empresa, Filial, Unidade and
    /// Sequencia values key every document query, and Grupo and Empresa also feed the report
    /// parameters.
    /// </summary>
    DrateVio.Virtual.Types.Fatura fatura = new DrateVio.Virtual.Types.Fatura();
    
    /// <summary>
    /// Set only when the setting is false. ConfigureCrystalReports exports the template only when
    /// this is non-empty.
    /// </summary>
    private string chaveAcesso;

    /// <summary>
    /// Stays null until one of the queries returns a list. ConfigureCrystalReports skips writing
    /// and merging when it is null.
    /// </summary>
    private List<DrateVio.Virtual.Types.ColdCTe> lstDoc;
    #region Declaração das Variaveis

    /// <summary>
    /// These two fields are shared by ConfigureCrystalReports, AddParameterValue and GetParameters.
    /// AddParameterValue needs parameterFieldDefinitions to be loaded first.
    /// </summary>
    private ReportDocument myReport;
    private ParameterFieldDefinitions parameterFieldDefinitions;

    #endregion Declaração das Variaveis

    protected void Page_Load(object sender, EventArgs e)
    {
        //Configura as variaveis Estaticas para buscarem as informações no arquivo de configuração "Web.Config"
        Krypto objKrypto = new Krypto();
        // These are static settings, so every request reassigns them before any DAL or
        // serialization call.
        DALConnections.ConnectionString = objKrypto.ConnectionStringDecrypt(ConfigurationManager.ConnectionStrings["default"].ConnectionString);
        DALConnections.ProviderName = ConfigurationManager.ConnectionStrings["default"].ProviderName;
        Serializacao.CaminhoExportacao = Server.MapPath("Xml/Envio/");
        Serializacao.CaminhoRetorno = Server.MapPath("Xml/Retorno/");
        Serializacao.CaminhoSchema = Server.MapPath("Schema/");
        // The decrypted value selects the invoice. The raw, still-encrypted value later names the
        // output PDF.
        string arrayStringNoDecripit = objKrypto.TextDecrypt(Page.Request.QueryString["q"]);
        DrateVio.Virtual.BLL.ColdCTe cCte = new DrateVio.Virtual.BLL.ColdCTe();
        DrateVio.Virtual.BLL.Fatura fatBLL = new DrateVio.Virtual.BLL.Fatura();
        fatura = fatBLL.SelectbyQueryString(arrayStringNoDecripit);
        // Convert.ToBoolean gives false for a missing (null) setting and throws FormatException
        // for text other than true or false.
        if (Convert.ToBoolean(ConfigurationManager.AppSettings["DrateVioUtilizarRPTSistema"]))
        {
       
            // The lists from codes 6, 8, 10 and 13 are appended in that order.
            // ConfigureCrystalReports re-sorts them, so this order does not set the page order.
            lstDoc = cCte.SelectByFatura(6, fatura.Grupo, fatura.Empresa, fatura.Filial, fatura.Unidade, fatura.Sequencia);
            List<DrateVio.Virtual.Types.ColdCTe> lstComp = cCte.SelectByFatura(8, fatura.Grupo, fatura.Empresa, fatura.Filial, fatura.Unidade, fatura.Sequencia);
            if (lstComp != null)
            {
                foreach (DrateVio.Virtual.Types.ColdCTe cte in lstComp)
                {
                    // lstDoc may still be null here if the first query returned null, so the list
                    // is created lazily.
                    if (lstDoc == null)
                        lstDoc = new List<DrateVio.Virtual.Types.ColdCTe>();
                    lstDoc.Add(cte);
                }
            }
            List<DrateVio.Virtual.Types.ColdCTe> lstCCeCancela = cCte.SelectByFatura(10, fatura.Grupo, fatura.Empresa, fatura.Filial, fatura.Unidade, fatura.Sequencia);
            if (lstCCeCancela != null)
            {
                foreach (DrateVio.Virtual.Types.ColdCTe cte in lstCCeCancela)
                {
                    if (lstDoc == null)
                        lstDoc = new List<DrateVio.Virtual.Types.ColdCTe>();
                    lstDoc.Add(cte);
                }
            }
            List<DrateVio.Virtual.Types.ColdCTe> lstCanc = cCte.SelectByFatura(13, fatura.Grupo, fatura.Empresa, fatura.Filial, fatura.Unidade, fatura.Sequencia);
            if (lstCanc != null)
            {
                foreach (DrateVio.Virtual.Types.ColdCTe cte in lstCanc)
                {
                    if (lstDoc == null)
                        lstDoc = new List<DrateVio.Virtual.Types.ColdCTe>();
                    lstDoc.Add(cte);
                }
            }
        }
        else
        {
            // This overload, without the numeric first argument, returns a single access key
            // string rather than a list.
            chaveAcesso = cCte.SelectByFatura(fatura.Grupo, fatura.Empresa, fatura.Filial, fatura.Unidade, fatura.Sequencia);
        }

        //Configurações iniciais do Relatorio
        ConfigureCrystalReports();
        // The redirect is reached only if ConfigureCrystalReports returns without throwing.
        Response.Redirect("Temp/" + Page.Request.QueryString["q"] + ".pdf");
    }

    #region Funções

    private void ConfigureCrystalReports()
    {

        // Collects every per-document temp path of the request, so the finally block can delete
        // them even when the loop throws partway.
        List <string> files = null;
        string caminhoMatricial;
        Guid g = Guid.NewGuid();
        g.ToString();
        //Matricial
        myReport = new ReportDocument();
        caminhoMatricial = Server.MapPath("~/Formularios/Privados/Imprime_CTE_Web.RPT");
        Server.MapPath("~/Formularios/Privados/Imprime_NFSE_Web.RPT");
        try
        {
            if (Convert.ToBoolean(ConfigurationManager.AppSettings["DrateVioUtilizarRPTSistema"]))
            {
                List<string> files1 = null;

                // One GUID per request, shared by every document file written in this call.
                string docPrefix = Guid.NewGuid().ToString();
                string outFile = Page.Request.QueryString["q"] + ".pdf";
                string directoryTemp = Server.MapPath("Temp/");

                if (!Directory.Exists(directoryTemp))
                {
                    Directory.CreateDirectory(directoryTemp);
                }

                if (lstDoc != null)
                {

                    // The sort fixes the page order of the merged PDF: document type first, then
                    // the key fields, with series and number last.
                    foreach (DrateVio.Virtual.Types.ColdCTe itemCte in lstDoc.OrderBy(x => x.TipoDocumento).ThenBy(x => x.Grupo).ThenBy(x => x.Empresa).ThenBy(x => x.Filial).ThenBy(x => x.Unidade).ThenBy(x => x.DiferenciadorNumero).ThenBy(x => x.Serie).ThenBy(x => x.Numero))
                    {

                        // The GUID suffix keeps per-document file names unique across concurrent
                        // requests for the same access key, so one request's cleanup cannot delete
                        // another's file; type, series and number part the documents without a key.
                        String filePath = string.Format("{0}_{1}_{2}_{3}_{4}_{5}.pdf", "DOC", itemCte.ChaveAcessoCte, itemCte.TipoDocumento, itemCte.Serie, itemCte.Numero, docPrefix);
                        DrateVio.Virtual.BLL.ColdCTe cCte = new DrateVio.Virtual.BLL.ColdCTe();

                        // A stored PDF is tried first, and GerarPDF builds one only when none
                        // comes back. The .Value calls on CodigoUsuario and EmissaoEletronica
                        // throw InvalidOperationException if those are null.
                        byte[] pdf = cCte.SelectPDF(itemCte.TipoDocumento, itemCte.Grupo, itemCte.Empresa, itemCte.Filial, itemCte.Unidade, itemCte.DiferenciadorNumero, itemCte.Serie, itemCte.Numero, null);
                        PDF myPdf = new PDF();
                        if (pdf == null)
                        {
                            pdf = myPdf.GerarPDF(itemCte.TipoDocumento, itemCte.Grupo, itemCte.Empresa, itemCte.Filial, itemCte.Unidade, itemCte.DiferenciadorNumero, itemCte.Serie, itemCte.Numero, itemCte.Numero, "", itemCte.CodigoUsuario.Value, null, null, null, null, null, null, null, null, null, null, null, null, null, itemCte.EmissaoEletronica.Value, itemCte.ChaveAcessoCte, 0, "", 0, null, 0, 0, false);
                        }
                        // If neither source yields bytes, the whole merge is aborted. Files
                        // already written are still removed in the finally block.
                        if (pdf == null)
                        {
                            string msg = string.Format("Não foi possível gerar o pdf: {0}", itemCte.ChaveAcessoCte);
                            PDFHelper.GravarLogSistema(this.ToString() + ".ConfigureCrystalReports", msg, "UI");
                            throw new Exception(msg);
                        }

                        try
                        {
                            File.WriteAllBytes(System.IO.Path.Combine(directoryTemp, filePath), pdf);
                        }
                        catch (Exception ioEx)
                        {
                            string message = ioEx.Message == null ? "" : ioEx.Message.ToString();
                            string inner = ioEx.InnerException == null ? "" : ioEx.InnerException.ToString();
                            string stackTrace = ioEx.StackTrace == null ? "" : ioEx.StackTrace.ToString();
                            string msg = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", message, inner, stackTrace);
                            PDFHelper.GravarLogSistema(this.ToString() + ".ConfigureCrystalReports", msg, "UI");
                            // The outer catch logs this exception a second time before rethrowing
                            // it.
                            throw ioEx;
                        }
                        // files1 and files receive the same paths. files1 is the merge input and
                        // files is the cleanup list.
                        if (files1 == null)
                            files1 = new List<string>();
                        files1.Add(System.IO.Path.Combine(directoryTemp, filePath));
                        if (files == null)
                            files = new List<string>();
                        files.Add(System.IO.Path.Combine(directoryTemp, filePath));
                    }

                    // The merged output is not added to files, so it survives the finally block
                    // and the redirect can serve it.
                    PDFHelper.Merge(files1, CaminhoTemp(directoryTemp, outFile));
                }
            }
            else if (!string.IsNullOrEmpty(chaveAcesso))
            {
                // The template must exist on disk before Load, otherwise a descriptive exception
                // is raised instead.
                if (!File.Exists(caminhoMatricial))
                    throw new Exception(string.Format("Erro ao exportar o relatório: Arquivo \"{0}\" não encotrado.", caminhoMatricial));

                //Configurações iniciais do Relatorio
                myReport.Load(caminhoMatricial);

                //Obtenção dos parametros do relatorio
                parameterFieldDefinitions = myReport.DataDefinition.ParameterFields;
                //Adição de valores Default para os parametros

                AddParameterValue("Grupo", fatura.Grupo);
                // The parameter names must match the parameter names defined in the template.
                AddParameterValue("Empresa", fatura.Empresa);
                AddParameterValue("chaveacessocte", chaveAcesso);
                CrystalHelper.SetOdbcConnection(myReport);
                // Uses the same Temp/{q}.pdf path as the merge branch, so Page_Load's redirect
                // works for either branch.
                myReport.ExportToDisk(ExportFormatType.PortableDocFormat, CaminhoTemp(Server.MapPath("Temp/"), Page.Request.QueryString["q"] + ".pdf"));

                //Garantia que o relatório esteja fechado.
                myReport.Close();
                // Close and Dispose run only on the success path. A failed export leaves myReport
                // open.
                myReport.Dispose();
            }

        }
        catch (Exception ex)
        {
            string message = ex.Message == null ? "" : ex.Message.ToString();
            string inner = ex.InnerException == null ? "" : ex.InnerException.ToString();
            string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
            // The message, inner exception and stack trace are combined into one log text, with
            // empty strings standing in for null parts.
            string msg = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", message, inner, stackTrace);
            PDFHelper.GravarLogSistema(this.ToString() + ".ConfigureCrystalReports", msg, "UI");
            // throw ex restarts the stack trace, but the logged text keeps the original one.
            throw ex;
        }
        finally
        {

            // Deletes only the per-document files. It runs after both success and failure.
            if (files != null)
                foreach (string file in files)
                    File.Delete(file);
        }
    }

    /// <summary>
    /// Monta o caminho completo de um arquivo dentro da pasta temporária
    /// </summary>
    private string CaminhoTemp(string directoryTemp, string fileName)
    {
        // Normalizes the directory and ends it with a separator, so that a sibling such as Temp2
        // cannot pass the prefix test for Temp.
        string baseFull = System.IO.Path.GetFullPath(directoryTemp);
        if (!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            baseFull += System.IO.Path.DirectorySeparatorChar;
        string full = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseFull, fileName));
        // For example, Temp\ with abc.pdf resolves inside the folder and is returned, while
        // ..\web.config resolves to the parent folder, fails StartsWith and throws.
        if (!full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            throw new Exception(string.Format("Caminho de arquivo inválido: {0}", fileName));
        return full;
    }

    /// <summary>
    /// Define os parametros dos relatórios
    /// </summary>
    /// <param name="parameterName">Nome do parametro</param>
    /// <param name="valor">Valor do parametro</param>
    private void AddParameterValue(string parameterName, object valor)
    {
        ParameterValues parameterValues = new ParameterValues();
        ParameterDiscreteValue parameterDiscreteValue = new ParameterDiscreteValue();
        // Wraps the value as a single discrete value, so each call sets exactly one value for the
        // named parameter.
        parameterDiscreteValue.Value = valor;
        parameterValues.Add(parameterDiscreteValue);

        ParameterFieldDefinition parameterFieldDefinition = parameterFieldDefinitions[parameterName];
        // ApplyCurrentValues replaces the parameter's current values with this one-item
        // collection.
        parameterFieldDefinition.ApplyCurrentValues(parameterValues);
    }

    private ArrayList GetParameters()
    {

        // Loads the template itself when no definitions are cached. It reuses myReport, replacing
        // any report held there.
        if (parameterFieldDefinitions == null)
        {
            myReport = new ReportDocument();
            String caminhoMatricial = Server.MapPath("~/Formularios/Privados/Imprime_CTE_Web.RPT");
            myReport.Load(caminhoMatricial);
            parameterFieldDefinitions = myReport.DataDefinition.ParameterFields;
        }
        ArrayList arrayList = new ArrayList();
        foreach (ParameterFieldDefinition param in parameterFieldDefinitions)
        {
            // Only parameters whose ReportName is empty are listed by name.
            if (param.ReportName == @"")
                arrayList.Add(param.Name);
        }
        return arrayList;
    }
    #endregion Funções
}
