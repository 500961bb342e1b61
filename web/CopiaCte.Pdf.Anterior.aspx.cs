/*
 * Builds a PDF copy of a freight document for the invoice whose key arrives encrypted in the "q"
 * query string, then redirects the browser to that PDF. Page_Load sets up the data layer, loads
 * the invoice and its access key into fields, and only then calls ConfigureCrystalReports, which
 * reads those fields. That method loads a Crystal report, fills its parameters through
 * AddParameterValue, and exports it to Temp under the raw "q" value, the same name the redirect
 * then points to.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.BLL;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.IO;
using DrateVio.Virtual.Util;

public partial class CopiaCte : System.Web.UI.Page
{
    /// <summary>
    /// Access key fetched for the invoice; it reaches the report as the "chaveacessocte" parameter,
    /// so it must be set before ConfigureCrystalReports runs.
    /// </summary>
    private string chaveAcesso;

    private ReportDocument myReport;
    /// <summary>
    /// Parameter collection of the loaded report; AddParameterValue indexes into it, so it must be
    /// assigned before any parameter is added.
    /// </summary>
    private ParameterFieldDefinitions parameterFieldDefinitions;

    protected void Page_Load(object sender, EventArgs e)
    {
        Krypto k = new Krypto();

        DALConnections.ConnectionString = k.ConnectionStringDecrypt(ConfigurationManager.ConnectionStrings["default"].ConnectionString);
        DALConnections.ProviderName = ConfigurationManager.ConnectionStrings["default"].ProviderName;

        Serializacao.CaminhoExportacao = Server.MapPath("Xml/Envio/");
        Serializacao.CaminhoRetorno = Server.MapPath("Xml/Retorno/");
        Serializacao.CaminhoSchema = Server.MapPath("Schema/");

        // The decrypted text is the invoice key handed to SelectbyQueryString.
        string idFatura = k.TextDecrypt(Page.Request.QueryString["q"]);

        DrateVio.Virtual.BLL.ColdCTe objBll = new DrateVio.Virtual.BLL.ColdCTe();
        DrateVio.Virtual.BLL.Fatura objFatura = new DrateVio.Virtual.BLL.Fatura();

        fatura = objFatura.SelectbyQueryString(idFatura);

        //Pegar a chave de acesso para montar o barcode no crystal report
        chaveAcesso = objBll.SelectByFatura(fatura.Grupo, fatura.Empresa, fatura.Filial, fatura.Unidade, fatura.Sequencia);

        ConfigureCrystalReports();

        // Uses the raw, still encrypted "q", matching the file name ConfigureCrystalReports
        // exported into Temp.
        Response.Redirect("Temp/" + Page.Request.QueryString["q"] + ".pdf");

    }

    private DrateVio.Virtual.Types.Fatura fatura = new DrateVio.Virtual.Types.Fatura();

    private void ConfigureCrystalReports()
    {
        myReport = new ReportDocument();

        //setup the report's filename
        string sReportFile = Server.MapPath("~/Formularios/Privados/Imprime_CTE_Web.RPT");
        if (!File.Exists(sReportFile))
        {
            throw new Exception(string.Format("Erro ao exportar o relatório: Arquivo \"{0}\" não encotrado.", sReportFile));
        }


        myReport.Load(sReportFile);


        //setup the parameters for the report in a custom method
        parameterFieldDefinitions = myReport.DataDefinition.ParameterFields;



        AddParameterValue("Grupo", fatura.Grupo);
        AddParameterValue("Empresa", fatura.Empresa);
        AddParameterValue("chaveacessocte", chaveAcesso);

        // The helper's returned document replaces myReport, so the export below uses the
        // connection it set up.
        myReport = CrystalHelper.SetOdbcConnection(myReport);

        myReport.ExportToDisk(ExportFormatType.PortableDocFormat, CaminhoNaPasta(Server.MapPath("Temp/"), Page.Request.QueryString["q"] + ".pdf"));
        myReport.Close();
        myReport.Dispose();

    }

    /// <summary>
    /// Resolves a file name inside a folder and throws if the result falls outside it. The
    /// separator is appended so that "C:\site\Temp2\x" cannot pass a prefix check against
    /// "C:\site\Temp". Example: "abc.pdf" gives "C:\site\Temp\abc.pdf", while "..\web.config"
    /// resolves to "C:\site\web.config" and throws.
    /// </summary>
    private static string CaminhoNaPasta(string pasta, string nomeArquivo)
    {
        string baseDir = Path.GetFullPath(pasta);
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            baseDir += Path.DirectorySeparatorChar;
        }
        string caminho = Path.GetFullPath(Path.Combine(baseDir, nomeArquivo));
        if (!caminho.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
        {
            throw new Exception(string.Format("Nome de arquivo inválido: \"{0}\".", nomeArquivo));
        }
        return caminho;
    }

    /// <summary>
    /// Wraps the value in a single discrete value and applies it as the current value of the named
    /// parameter.
    /// </summary>
    private void AddParameterValue(string parameterName, object valor)
    {
        global::CrystalDecisions.Shared.ParameterValues myParameterValues = new global::CrystalDecisions.Shared.ParameterValues();
        global::CrystalDecisions.Shared.ParameterDiscreteValue myParameterValue = new global::CrystalDecisions.Shared.ParameterDiscreteValue();
        myParameterValue.Value = valor;
        myParameterValues.Add(myParameterValue);

        ParameterFieldDefinition noneParameterFieldDefinition = parameterFieldDefinitions[parameterName];
        noneParameterFieldDefinition.ApplyCurrentValues(myParameterValues);
    }

    /// <summary>
    /// Loads the report if no parameters are loaded yet, then lists the names of the parameters
    /// whose ReportName is empty, which in Crystal Reports marks main-report parameters as opposed
    /// to subreport ones.
    /// </summary>
    private ArrayList GetParameters()
    {
        if (parameterFieldDefinitions == null)
        {
            myReport = new ReportDocument();

            //setup the report's filename
            string sReportFile = Server.MapPath("~/Formularios/Privados/Imprime_CTE_Web.RPT");
            myReport.Load(sReportFile);

            //setup the parameters for the report in a custom method
            parameterFieldDefinitions = myReport.DataDefinition.ParameterFields;
        }

        ArrayList result = new ArrayList();
        foreach (ParameterFieldDefinition def in parameterFieldDefinitions)
            if (def.ReportName == "")
                result.Add(def.Name);

        return result;
    }
}
