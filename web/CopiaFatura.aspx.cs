/*
 * Generates an invoice PDF into the Temp folder and then redirects the browser to it. Page_Load
 * sets up the data layer, decrypts "q" to load the invoice and calls ConfigureCrystalReports,
 * which writes Temp/<q>.pdf. A boolean app setting picks the generation path. One path gets a byte
 * array from PDF.GerarPDF; the other loads the .rpt named by the invoice's NomeFormulario and
 * exports it through Crystal Reports. Failures on the first path are logged through
 * PDFHelper.GravarLogSistema before being rethrown.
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
using DrateVio.Virtual.Types;
using DrateVio.Virtual.Util;
using System.Xml;
using System.Security.Cryptography;
using Ionic.Zip;


public partial class CopiaFatura : System.Web.UI.Page
{
    /// <summary>
    /// Replaced in Page_Load before ConfigureCrystalReports runs; both generation paths read from
    /// it.
    /// </summary>
    DrateVio.Virtual.Types.Fatura fatura = new DrateVio.Virtual.Types.Fatura();

    private CrystalDecisions.CrystalReports.Engine.ReportDocument myReport;
    private CrystalDecisions.CrystalReports.Engine.ParameterFieldDefinitions parameterFieldDefinitions;

    protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
    protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }


    protected void Page_Load(object sender, EventArgs e)
    {
        Krypto objCriptografa = new Krypto();

        DALConnections.ConnectionString = objCriptografa.ConnectionStringDecrypt(System.Configuration.ConfigurationManager.ConnectionStrings["default"].ConnectionString);
        DALConnections.ProviderName = System.Configuration.ConfigurationManager.ConnectionStrings["default"].ProviderName;

        Serializacao.CaminhoExportacao = Server.MapPath("Xml/Envio/");
        Serializacao.CaminhoRetorno = Server.MapPath("Xml/Retorno/");
        Serializacao.CaminhoSchema = Server.MapPath("Schema/");

        // The decrypted value is the invoice lookup key, while the raw encrypted "q" is what names
        // the PDF file.
        string qs = objCriptografa.TextDecrypt(this.Page.Request.QueryString["q"]);

        DrateVio.Virtual.BLL.Fatura objFatura = new DrateVio.Virtual.BLL.Fatura();
        fatura = objFatura.SelectbyQueryString(qs);

        ConfigureCrystalReports();

        // Redirects to the same raw "q" name that CaminhoArquivoPdf used, so the target is the
        // file just written.
        Response.Redirect("Temp/" + this.Page.Request.QueryString["q"] + ".pdf");
    }

    private void ConfigureCrystalReports()
    {
        String guidTemp = Guid.NewGuid().ToString();

        string caminhoPdf = Server.MapPath("Temp/");

        //Cria diretorio 
        if (!Directory.Exists(caminhoPdf)) Directory.CreateDirectory(caminhoPdf);

        // A missing setting is treated as false (Convert.ToBoolean of null), which selects the
        // Crystal branch; non-boolean text throws FormatException.
        if (Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["DrateVioUtilizarRPTSistema"]))
        {
            PDF objPDF = new PDF();


            //o arquivo .rpt é obrigatório quando o tipo de pagamento 1
            if (fatura.TipoPagamento == (int)DrateVio.Virtual.Types.Enum.TipoPagamento.BoletoBancario && 
                string.IsNullOrEmpty(fatura.NomeFormulario))
            {
                // A boleto invoice without a form name is logged and rejected before any
                // generation is attempted.
                string Erro = string.Format("Não foi possível gerar o pdf rpt do bloqueto não configurado. fatura: {0}"
                            , fatura.Numero);

                PDFHelper.GravarLogSistema(this.ToString() + ".ConfigureCrystalReports", Erro, "UI");
                throw new Exception(Erro);
            }

            // The arguments are positional; the invoice object itself is passed as well.
            // CodigoUsuario.Value throws if the user code is null.
            byte[] arquivo = objPDF.GerarPDF((int)DrateVio.Virtual.Types.Enum.TipoFormulario.FormularioFatura
,fatura.Grupo
,fatura.Empresa
,fatura.Filial
,fatura.Unidade
,fatura.DiferenciadorNumero
,0
,fatura.Numero
,fatura.Numero
, ""

,fatura.CodigoUsuario.Value
,null   //DataInicial
,null	//DataFinal
,null   //TipoAcesso
,null	//Fatura
,null	//Filiais
,null	//Canal
,null	//TipoNota


,null	//StatusTitulo		
,null	//TipoProcesso
,null	//TipoFatura		
,null	//IdcCalculado	

,null
,null
,(int)DrateVio.Virtual.Types.Enum.TipoImpressaoAgrupado.Faturamento
,""
,0
, fatura.NomeFormulario
,0
, fatura
,0
,0
,false
);


            // A null result is logged and raised as an exception instead of writing an empty file.
            if (arquivo == null)
            {
                string Erro = string.Format("Não foi possível gerar o pdf: {0}"
                    , fatura.Numero);

                PDFHelper.GravarLogSistema(this.ToString() + ".ConfigureCrystalReports", Erro, "UI");
                throw new Exception(Erro);
            }

            try
            {
                // A failure here, including a rejection by CaminhoArquivoPdf, is logged with its
                // message, inner exception and stack trace, then rethrown.
                File.WriteAllBytes(CaminhoArquivoPdf(caminhoPdf), arquivo);
            }
            catch (Exception ex)
            {

                String message = (ex.Message == null ? "" : ex.Message.ToString());
                String innerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                String stackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());


                string Erro = string.Format("Message: {0}," + Environment.NewLine +
                            " InnerException: {1}," + Environment.NewLine +
                            " StackTrace: {2}", message, innerException, stackTrace);
                PDFHelper.GravarLogSistema(this.ToString() + ".ConfigureCrystalReports", Erro, "UI");


                throw ex;
            }
        }
        else
        {

            myReport = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            // The form name is mapped relative to the application, and its existence is checked so
            // that a missing file gives a clear message naming the path.
            string reportPath = Server.MapPath(fatura.NomeFormulario);

            if (!File.Exists(reportPath))
            {
                throw new Exception(string.Format("Erro ao exportar o relatório: Arquivo \"{0}\" não encotrado.", reportPath));
            }

            myReport.Load(reportPath);

            parameterFieldDefinitions = myReport.DataDefinition.ParameterFields;

            // Each of these five names must exist as a parameter in the loaded report.
            AddParameterValue("Grupo", fatura.Grupo);
            AddParameterValue("Empresa", fatura.Empresa);
            AddParameterValue("Filial", fatura.Filial);
            AddParameterValue("Unidade", fatura.Unidade);
            AddParameterValue("Sequencia", fatura.Sequencia);


            // The connection is set after the parameters and before the export, which is when the
            // report reads its data.
            CrystalHelper.SetOdbcConnection(myReport);

            myReport.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, CaminhoArquivoPdf(caminhoPdf));
            myReport.Close();
            myReport.Dispose();
        }

    }

    /// <summary>
    /// Resolves the PDF path and throws if a "q" value containing relative segments resolves
    /// outside the Temp folder; the trailing separator stops sibling folders from matching the
    /// prefix.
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
    /// If no report has been loaded yet, loads the one named by NomeFormulario. Returns the names
    /// of main-report parameters, those with an empty ReportName.
    /// </summary>
    private ArrayList GetParameters()
    {
        if (parameterFieldDefinitions == null)
        {
            myReport = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            string reportPath = Server.MapPath(fatura.NomeFormulario);
            myReport.Load(reportPath);
            parameterFieldDefinitions = myReport.DataDefinition.ParameterFields;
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
