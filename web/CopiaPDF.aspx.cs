/*
 * Serves a file produced for a stored request, whose number is taken from the encrypted "q" query
 * string or created from it on the spot. Page_Load decodes "q" into a request number and calls
 * ConfigureCrystalReports. For each document of the request's items, that method fetches a stored
 * PDF or generates one into Temp, optionally merges the results, or instead imports report
 * parameters. It returns the name of the file to serve. Any failure there is turned into an
 * error-message PDF. Page_Load then streams the file inline, streams it as an attachment, or
 * redirects to it, as chosen by nAcaoLink. ConfigureCrystalReports sets nAcaoLink from the
 * request.
 */
using System;
using System.Collections.Generic;
using System.Data;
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

public partial class CopiaPDF : System.Web.UI.Page
{
    /// <summary>
    /// Request header and items, loaded by ConfigureCrystalReports from the request number.
    /// </summary>
    private DrateVio.Virtual.Types.Solicitacao solic;
    private List<DrateVio.Virtual.Types.Solicitacao_Item> lstSolicItem;

    /// <summary>
    /// Keeps its default of 1 when ConfigureCrystalReports fails before reading the request, so an
    /// error PDF is then shown inline.
    /// </summary>
    private int nAcaoLink = 1;  // 1-Abrir, 2-Baixar, 3-Redirecionar
    /// <summary>
    /// Starts with Erro false so that, when no request number is found, ConfigureCrystalReports
    /// only uses its message if FncSolicitacaoIncluir actually reported an error.
    /// </summary>
    private fnc_solicitacao_incluir retornoFncSolic;

    protected void Page_Load(object sender, EventArgs e)
    {
        Krypto k = new Krypto();
        DALConnections.ConnectionString = k.ConnectionStringDecrypt(ConfigurationManager.ConnectionStrings["default"].ConnectionString);
        DALConnections.ProviderName = ConfigurationManager.ConnectionStrings["default"].ProviderName;

        // Stays 0 when "q" is missing or matches neither pattern below; ConfigureCrystalReports
        // treats 0 as an error.
        long? iQueryStringValue = 0;
        string queryStringValue = Page.Request.QueryString["q"];

        string dir = "Temp";
        string fileName = "";

        #region criptografa
        retornoFncSolic = new fnc_solicitacao_incluir();
        retornoFncSolic.Erro = false;

        if (!String.IsNullOrEmpty(queryStringValue))
        {
            queryStringValue = k.TextDecrypt(queryStringValue);

            long iTemp = 0;

            // Example: decrypted "solicitacao_123" becomes "SOLICITACAO_123", then "123", then
            // 123. A non-numeric remainder such as "ABC" leaves the number at 0.
            if (queryStringValue.ToUpper().IndexOf("SOLICITACAO_") >= 0)
            {
                queryStringValue = queryStringValue.ToUpper().Replace("SOLICITACAO_", "");

                iQueryStringValue = long.TryParse(queryStringValue, out iTemp) ? (long?)iTemp : null;

                if (!iQueryStringValue.HasValue)
                {
                    iQueryStringValue = 0;
                }
            }
            else if (queryStringValue.ToUpper().IndexOf("NOMERELATORIO") > 0)
            {
                //Nome do relatório (vinda pelo source code)
                DrateVio.Virtual.BLL.Solicitacao_Item objSolicItem = new DrateVio.Virtual.BLL.Solicitacao_Item();
                // Reached only when "NOMERELATORIO" appears after the first character. The whole
                // decrypted text is passed on, and the id of the request it creates becomes the
                // number.
                retornoFncSolic = objSolicItem.FncSolicitacaoIncluir(queryStringValue);
                iQueryStringValue = retornoFncSolic.IdSolicitacao;
            }
        }
        #endregion criptografa

        #region gerar
        // Returns the generated file name, or the error PDF's name when generation failed.
        fileName = ConfigureCrystalReports(iQueryStringValue.Value);
        #endregion gerar

        #region ação
        // The inline and attachment branches differ only in the Content-Disposition header.
        if (nAcaoLink == 1)
        {
            Response.Clear();
            Response.ContentType = "application/pdf";
            Response.AddHeader("Content-Disposition", String.Format("inline; filename=\"{0}\"", fileName));
            Response.AddHeader("Content-Type", Response.ContentType);
            // The name comes from request data, so it is resolved through CaminhoNaPasta to keep
            // the read inside Temp.
            Response.WriteFile(CaminhoNaPasta(Server.MapPath(String.Format("~/{0}/", dir)), fileName));
            Response.End();
        }
        else if (nAcaoLink == 2)
        {
            Response.Clear();
            Response.ContentType = "application/pdf";
            Response.AddHeader("Content-Disposition", String.Format("attachment; filename=\"{0}\"", fileName));
            Response.AddHeader("Content-Type", Response.ContentType);
            Response.WriteFile(CaminhoNaPasta(Server.MapPath(String.Format("~/{0}/", dir)), fileName));
            Response.End();
        }
        else
        {
            Response.Redirect("Temp/" + fileName);
        }
        #endregion ação
    }

    /// <summary>
    /// Resolves a file name inside a folder and throws if the result escapes it. The trailing
    /// separator prevents a sibling folder with the same prefix from passing the check.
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
            throw new Exception(String.Format("Nome de arquivo inválido: \"{0}\".", nomeArquivo));
        }
        return caminho;
    }

    /// <summary>
    /// Loads the request and its items and writes the output file into Temp. Only the first item
    /// flagged ImportarParametro is handled, and it ends processing at once. Every other item is
    /// expanded into documents, each written as its own PDF. With EdiExportacao 1, one document is
    /// written under the final name. With EdiExportacao 2, the documents are merged into it. Any
    /// exception is logged and replaced by an error PDF named after "q", so a name is returned
    /// unless that fallback also fails.
    /// </summary>
    private string ConfigureCrystalReports(long pSequencia)
    {
        DrateVio.Virtual.BLL.Solicitacao objSol;
        DrateVio.Virtual.BLL.Solicitacao_Item objSolItem;
        List<string> lstPdf = null;
        List<string> lstPdfDeletar = null;
        string dir;
        string fileName = "";

        try
        {
            objSol = new DrateVio.Virtual.BLL.Solicitacao();
            objSolItem = new DrateVio.Virtual.BLL.Solicitacao_Item();

            if (pSequencia == 0)
            {
                string sMsg = "";
                if (retornoFncSolic.Erro && !String.IsNullOrEmpty(retornoFncSolic.Mensagem))
                {
                    sMsg = retornoFncSolic.Mensagem;
                }
                else
                {
                    sMsg = String.Format("Não foi possível definir a sequência da solicitação.");
                }

                PDFHelper.GravarLogSistema(this.ToString() + ".ConfigureCrystalReports", sMsg, "UI");
                // Caught by the handler below, which logs again and produces the error PDF.
                throw new Exception(sMsg);
            }

            solic = objSol.Select(pSequencia);
            lstSolicItem = objSolItem.Select(pSequencia);

            if (solic == null)
            {
                string sMsg = String.Format("Não foi possível localizar a solicitação de número: {0}.", pSequencia);
                PDFHelper.GravarLogSistema(this.ToString() + ".ConfigureCrystalReports", sMsg, "UI");
                throw new Exception(sMsg);
            }

            if (lstSolicItem == null)
            {
                string sMsg = String.Format("Não foi possível localizar os itens da solicitação de número: {0}.", pSequencia);
                PDFHelper.GravarLogSistema(this.ToString() + ".ConfigureCrystalReports", sMsg, "UI");
                throw new Exception(sMsg);
            }

            string sGUID = Guid.NewGuid().ToString();

            // Fallback name taken from the raw "q", cut to 10 characters. Example: "abcdefghijklm"
            // with extension ".xml" gives "abcdefghij.xml", because every dot is stripped from the
            // extension before one is added back.
            string nomeBase = Page.Request.QueryString["q"];
            if (nomeBase.Length > 10)
            {
                nomeBase = nomeBase.Substring(0, 10);
            }

            if (!String.IsNullOrEmpty(solic.NomeArquivo) && !String.IsNullOrEmpty(solic.ExtensaoArquivo))
            {
                fileName = solic.NomeArquivo + "." + solic.ExtensaoArquivo.Replace(".", ""); ;
            }
            else if (!String.IsNullOrEmpty(solic.ExtensaoArquivo))
            {
                fileName = nomeBase + "." + solic.ExtensaoArquivo.Replace(".", ""); ;
            }
            else
            {
                fileName = nomeBase + ".pdf";
            }

            // Type 3 requests always redirect, whatever AcaoLink says.
            if (solic.Tipo == 3)
            {
                nAcaoLink = 3;
            }
            else
            {
                nAcaoLink = solic.AcaoLink;
            }

            dir = Server.MapPath("Temp/");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            if (lstSolicItem != null)
            {
                int iCountSeq = 0;

                foreach (DrateVio.Virtual.Types.Solicitacao_Item Item in lstSolicItem)
                {
                    // Returning here skips the remaining items, the merge and Solicitacao_Acao;
                    // the finally block still runs.
                    if (Item.ImportarParametro == 1)
                    {
                        //Importar os parâmetros de um relatório
                        return ImportarParametroRelatorio(Item);
                    }
                    else
                    {
                        List<DrateVio.Virtual.Types.ColdCTe> lstDocs = objSolItem.SelectDoc(Item);

                        if (lstDocs != null)
                        {
                            foreach (DrateVio.Virtual.Types.ColdCTe doc in lstDocs)
                            {
                                iCountSeq++;

                                // iCountSeq counts documents across all items, so a single-file
                                // export fails as soon as a second document appears anywhere in
                                // the request.
                                if (solic.EdiExportacao == 1 && iCountSeq > 1)
                                {
                                    string sMsg = String.Format("Arquivo de exportação só pode possuir um item na solicitação.");
                                    throw new Exception(sMsg);
                                }

                                string fName = "";
                                // For a single-file export, the document is written directly under
                                // the name Page_Load will serve.
                                if (solic.EdiExportacao == 1)
                                {
                                    fName = fileName;
                                }
                                else
                                {
                                    // The GUID keeps documents from separate requests with the
                                    // same number from clashing in Temp, the sequence those of one request.
                                    fName = String.Format("{0}_{1}_{2}_{3}.pdf", "DOC", doc.Numero, iCountSeq, sGUID);
                                }

                                byte[] pdfData = null;

                                #region Gerar PDF
                                // A stored PDF is looked up only for types other than 999, and
                                // only when the document's number equals a non-null
                                // NumeroSequenciaFinal. Otherwise it is generated below.
                                if (doc.TipoDocumento != 999)
                                {
                                    if (doc.Numero == doc.NumeroSequenciaFinal && doc.NumeroSequenciaFinal != null)
                                    {
                                        DrateVio.Virtual.BLL.ColdCTe objColdCTe = new DrateVio.Virtual.BLL.ColdCTe();
                                        pdfData = objColdCTe.SelectPDF(doc.TipoDocumento, doc.Grupo, doc.Empresa, doc.Filial, doc.Unidade, doc.DiferenciadorNumero, doc.Serie, doc.Numero, null);
                                    }
                                }

                                PDF objPdf = new PDF();

                                if (pdfData == null)
                                {
                                    // Falls back to generating the document when no stored PDF was
                                    // found.
                                    pdfData = objPdf.GerarPDF(doc.TipoDocumento, doc.Grupo, doc.Empresa, doc.Filial, doc.Unidade, doc.DiferenciadorNumero, doc.Serie, doc.Numero, doc.NumeroSequenciaFinal.Value, doc.CnpjCpfCodigoRemetente, doc.CodigoUsuario.Value, doc.DtEmissao, doc.DtHrEmissao, doc.TipoImpressao, doc.Livre01, doc.Livre02, doc.Livre03, doc.Livre04, doc.Livre05, doc.Livre06, doc.Livre07, doc.Livre08, doc.Livre09, doc.Livre10, doc.EmissaoEletronica.Value, doc.ChaveAcessoCte, 0, doc.NomeRelatorio, doc.IdRelatorio_Upload, null, Item.IdSolicitacao, Item.Id, solic.EdiExportacao == 1);
                                }

                                if (pdfData == null)
                                {
                                    string sMsg = String.Format("Não foi possível gerar o pdf: {0}", doc.Numero);
                                    throw new Exception(sMsg);
                                }
                                #endregion

                                //Cria o arquivo de PDF e escreve na pasta "Temp"
                                try
                                {
                                    // Written through CaminhoNaPasta so the file stays inside
                                    // Temp.
                                    File.WriteAllBytes(CaminhoNaPasta(dir, fName), pdfData);
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }

                                // For merge exports, each part is queued both for the merge and
                                // for deletion in the finally block, so only the merged file
                                // remains afterwards.
                                if (solic.EdiExportacao == 2)
                                {
                                    if (lstPdf == null)
                                    {
                                        lstPdf = new List<string>();
                                    }

                                    lstPdf.Add(Path.Combine(dir, fName));

                                    if (lstPdfDeletar == null)
                                    {
                                        lstPdfDeletar = new List<string>();
                                    }

                                    lstPdfDeletar.Add(Path.Combine(dir, fName));
                                }
                            }
                        }
                    }
                }

                // The merged result is written under fileName, the name returned to Page_Load.
                if (solic.EdiExportacao == 2)
                {
                    //Faz o merge dos PDFs gerados
                    PDFHelper.Merge(lstPdf, CaminhoNaPasta(dir, fileName));
                }

                // Runs only after every item was processed without error.
                objSol.Solicitacao_Acao(pSequencia);
            }
        }
        catch (Exception ex)
        {
            string msg = ex.Message == null ? "" : ex.Message.ToString();
            string innerEx = ex.InnerException == null ? "" : ex.InnerException.ToString();
            string stackT = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
            string _log = String.Format(@"Message: {0},{1} InnerException: {2},{3} StackTrace: {4}", msg, Environment.NewLine, innerEx, Environment.NewLine, stackT);

            PDFHelper.GravarLogSistema(this.ToString() + ".ConfigureCrystalReports", _log, "UI");

            PDF objPdf = new PDF();

            //Cria um pdf que informa a mensagem de erro na tela
            byte[] pdfData = objPdf.GerarPDF_Mensagem(String.Empty, msg, stackT, DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss"), "");

            if (pdfData == null)
            {
                // When no error PDF could be produced, the original exception propagates to
                // Page_Load.
                throw ex;
            }
            else
            {
                try
                {
                    // The error PDF is named after the raw "q", or a new GUID when "q" is empty.
                    // Replacing fileName makes Page_Load serve the error PDF.
                    string fName = Page.Request.QueryString["q"];
                    if (String.IsNullOrEmpty(fName))
                    {
                        fName = Guid.NewGuid().ToString();
                    }
                    fName += ".pdf";

                    dir = Server.MapPath("Temp/");
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }

                    File.WriteAllBytes(CaminhoNaPasta(dir, fName), pdfData);

                    fileName = fName;
                }
                catch
                {
                    //Gera o erro principal
                    throw ex;
                }
            }
        }
        finally
        {
            // Removes the merge inputs on success and failure alike.
            if (lstPdfDeletar != null)
            {
                foreach (string pdfDelete in lstPdfDeletar)
                    File.Delete(pdfDelete);
            }
        }

        return fileName;
    }

    /// <summary>
    /// Writes the uploaded report's bytes to a GUID-named .rpt in Temp and loads it with Crystal.
    /// It then rebuilds the stored parameter list for that upload from the report's main-report
    /// parameters. Finally it writes a confirmation PDF named after "q" and returns that name. The
    /// temporary .rpt is removed in the finally block.
    /// </summary>
    private string ImportarParametroRelatorio(DrateVio.Virtual.Types.Solicitacao_Item pSolicItem)
    {
        string dir = Server.MapPath("Temp/");

        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }

        string sGUID = Guid.NewGuid().ToString();
        string sFileName = sGUID + ".rpt";

        string retorno = "Parâmetros do relatório incluidos com sucesso:";

        try
        {
            string nomeArquivoPDF = "";

            DrateVio.Virtual.BLL.Relatorio_Upload_Parametro objRelUploadParam = new DrateVio.Virtual.BLL.Relatorio_Upload_Parametro();
            DrateVio.Virtual.BLL.Relatorio_Upload objRelUpload = new DrateVio.Virtual.BLL.Relatorio_Upload();

            DrateVio.Virtual.Types.Relatorio_Upload vwRelatorio = objRelUpload.Select(pSolicItem.IdRelatorio_Upload);

            File.WriteAllBytes(Path.Combine(dir, sFileName), vwRelatorio.ConteudoArquivo);

            ReportDocument rep = new ReportDocument();
            rep.Load(Path.Combine(dir, sFileName));
            ParameterFieldDefinitions parameterFieldDefinitions = rep.DataDefinition.ParameterFields;

            int iCount = 0;
            // Existing parameters are deleted first so a re-import replaces the list instead of
            // adding duplicates.
            objRelUploadParam.Delete(vwRelatorio.Id);
            foreach (ParameterFieldDefinition pfd in parameterFieldDefinitions)
            {
                if (String.IsNullOrEmpty(pfd.ReportName))
                {
                    iCount++;
                    DrateVio.Virtual.Types.Relatorio_Upload_Parametro objParam = new DrateVio.Virtual.Types.Relatorio_Upload_Parametro();
                    objParam.idRelatorioUpload = vwRelatorio.Id;
                    // Sequence numbers follow the report's parameter order, starting at 1, and
                    // count only main-report parameters.
                    objParam.Sequencia = iCount;
                    objParam.NomeParametro = pfd.Name;
                    objParam.TipoParametro = (int)pfd.ParameterValueKind;
                    objParam.PromptText = pfd.PromptText;
                    string sOpcoes = "";
                    // Default values are joined with "|". Example: defaults "A", "B", "C" give
                    // "A|B|C", and no defaults give an empty string.
                    foreach (ParameterDiscreteValue opcao in (ArrayList)pfd.DefaultValues)
                    {
                        if (!String.IsNullOrEmpty(sOpcoes))
                        {
                            sOpcoes += "|";
                        }
                        sOpcoes += (opcao.Value).ToString();
                    }
                    objParam.ValorDefault = "";
                    objParam.Opcoes = sOpcoes;
                    objRelUploadParam.Insert(objParam);

                    retorno += Environment.NewLine + "Parâmetro " + objParam.Sequencia + ": " + objParam.NomeParametro;
                }
            }

            PDF objPdf = new PDF();

            byte[] pdfData = objPdf.GerarPDF_Mensagem("Operação realizada com sucesso", retorno, "", DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss"), "");

            nomeArquivoPDF = Page.Request.QueryString["q"] + ".pdf";

            // The file is written only when the confirmation PDF was produced.
            if (pdfData != null)
            {
                File.WriteAllBytes(CaminhoNaPasta(dir, nomeArquivoPDF), pdfData);
            }

            return nomeArquivoPDF;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            // Deletes the temporary report copy whether the import succeeded or failed.
            if (File.Exists(Path.Combine(dir, sFileName)))
            {
                File.Delete(Path.Combine(dir, sFileName));
            }
        }
    }
}
