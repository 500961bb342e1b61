/*
 * Produces a document's file bytes by sending a report template, database connection details and
 * named parameters to the WebRPT SOAP service, whose address is derived from the UrlEDIWS setting.
 * GerarPDF takes the template either from a file under the DrateVioCaminhoSistema folder or from a
 * stored report revision, builds the parameters through parametroRelatorio, and names the output
 * from the document type. For document type 10 with electronic emission 1 it skips the template
 * and returns stored bytes or asks the NFSe service for them. parametroRelatorio either expands
 * stored parameter rows through parametroRelatorio_tipodocumentoPreencher, which replaces
 * placeholders such as {SERIE} with call values, or builds a fixed list per document type.
 * GerarPDF reports failures by throwing, while GerarPDF_Mensagem renders a fixed message report
 * and returns null on any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using DrateVio.Helpers;
using DrateVio.Virtual.BLL;
using System.IO;

/// <summary>
/// Holds no fields, so calls share no state through this class; each call creates its own service
/// proxies, business objects and connection details.
/// </summary>
public class PDF
{
    /// <summary>
    /// Returns the generated bytes for one document or a sequence range. Some inputs are needed
    /// only on certain paths. pDiferenciadorNumero must have a value on the type-10 electronic
    /// path. pFatura must be non-null for type 7 when pIdSolicitacao is not positive.
    /// pTipoImpressao must have a value when pIdSolicitacao is positive and the item lookup returns
    /// null. pEmissaoEletronica, pChaveAcesso, pTipodocumentoCCe and bEdiExportacao affect only
    /// path choice, form choice and the output file name.
    /// </summary>
    public byte[] GerarPDF(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int? pDiferenciadorNumero, int pSerie, long pNumeroSequenciaInicial, long pNumeroSequenciaFinal, string pCnpjCpfCodigoEmissor, int pCodigoUsuario, DateTime? pdtEmissao, DateTime? pdtHrEmissao, int? pTipoImpressao, string pLivre01, string pLivre02, string pLivre03, string pLivre04, string pLivre05, string pLivre06, string pLivre07, string pLivre08, string pLivre09, string pLivre10, int pEmissaoEletronica, string pChaveAcesso, int pTipodocumentoCCe, string pNomeFormulario, long? pIdRelatorio_Upload, DrateVio.Virtual.Types.Fatura pFatura, long pIdSolicitacao, long pIdSolicitacaoItem, bool bEdiExportacao)
    {
        try
        {
            // Created up front but called only at the end of the template path; the NFS-e branch
            // builds its own proxy from the same base URL.
            WS.PelvivioWebRPT.WebRPT ServicoWeb = new WS.PelvivioWebRPT.WebRPT();
            // The configured endpoint is upper-cased and its DRATEVIOVIRTUAL2.ASMX file name is
            // removed, leaving the folder the sibling services live in. A value ending in
            // ".../DratevioVirtual2.asmx" becomes ".../" and then ".../WebRPT.asmx". The replace
            // runs after ToUpper, so any casing of that file name in the setting matches.
            String strUrlEdiWs = System.Configuration.ConfigurationManager.AppSettings["UrlEDIWS"].ToUpper().Replace("DRATEVIOVIRTUAL2.ASMX", "");
            ServicoWeb.Url = strUrlEdiWs + "WebRPT.asmx";
            // Folder holding the template files read from disk when no upload id is given; the
            // form name is combined with it below.
            String strCaminhoSistema = System.Configuration.ConfigurationManager.AppSettings["DrateVioCaminhoSistema"];
            string strNomeRelatorio = "";

            // The unit-parameter lookup runs only when the caller gave neither a form name nor a
            // nonzero upload id. That is the same case in which the form name is later read from
            // DrateVio.Virtual.Types.Unidade_Parametro.
            try
            {
                if (String.IsNullOrEmpty(pNomeFormulario))
                {
                    if ((pIdRelatorio_Upload ?? 0) == 0)
                    {
                        DrateVio.Virtual.BLL.Unidade_Parametro.Select(pGrupo, pEmpresa, pFilial, pUnidade, pTipoDocumento);
                    }
                }
            }
            catch (Exception)
            {
                string strMensagem = "Parametros da unidade não definidos tipodocumento: {0}, G.E.F.U.: {1}.{2}.{3}.{4}";
                strMensagem = String.Format(strMensagem, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade);
                throw new Exception(strMensagem);
            }
            
            // NFS-e
            if ((pTipoDocumento == 10) && (pEmissaoEletronica == 1))
            {
                // This branch uses no report template. The stored copy is tried first, keyed by
                // the unit keys, differentiator, series and initial sequence number;
                // pNumeroSequenciaFinal plays no part here.
                DrateVio.Virtual.BLL.ColdCTe blColdCTe = new DrateVio.Virtual.BLL.ColdCTe();
                // .Value throws InvalidOperationException when pDiferenciadorNumero is null, so
                // this path requires it.
                byte[] pdf = blColdCTe.SelectPDF(pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero.Value, pSerie, pNumeroSequenciaInicial);
                if (pdf == null)
                {
                    // Used only when no stored copy exists. The NFSe service at the same base URL
                    // as WebRPT (base plus "NFSe.asmx") is asked to generate the document.
                    WS.NFSe.NFSe servico = new WS.NFSe.NFSe();
                    servico.Url = strUrlEdiWs + "NFSe.asmx";
                    // The differentiator and the long sequence number are narrowed to int to match
                    // this service's signature.
                    pdf = servico.GerarDANFSe(pGrupo, pEmpresa, pFilial, pUnidade, (int)pDiferenciadorNumero, pSerie, (int)pNumeroSequenciaInicial);
                }

                // When both sources give null, the method throws rather than returning null, so
                // callers of this path get either bytes or an exception.
                if (pdf != null)
                {
                    return pdf;
                }
                else
                {
                    string strMensagem = String.Format("Não foi possível obter o xml da NFS-e.");
                    throw new Exception(strMensagem);
                }
            }
            else
            {
                // Stays empty when the template comes from an uploaded revision; it is still sent
                // as caminhoRPT alongside the bytes.
                String strCaminhoRelatorio = "";
                // The template bytes are sent to the service on both paths, whether read from disk
                // or taken from the database.
                byte[] arquivoRPT = null;
                // A null upload id and a zero upload id both mean "use a form file from disk"; any
                // other value selects a stored report revision.
                if ((pIdRelatorio_Upload ?? 0) == 0)
                {
                    //nome formulario na chamada da NF-e, DACTE, CT-e, MDF-e, NFS-e, Carta de correção e documentoeletronico
                    if (!String.IsNullOrEmpty(pNomeFormulario))
                    {
                        // An explicit form name from the caller takes precedence over the unit
                        // parameters.
                        strNomeRelatorio = pNomeFormulario;
                    }
                    else                     
                    {
                        // Without a form name, type 59 uses the CCe form, pEmissaoEletronica 2
                        // uses NomeFormulario, and every other case uses
                        // NomeFormularioDocumentoEletronico. The type test comes first, so type 59
                        // with emission 2 still gets the CCe form.
                        if (pTipoDocumento == 59)
                        {
                            strNomeRelatorio = DrateVio.Virtual.Types.Unidade_Parametro.NomeFormularioCCe;
                        }
                        else
                            if (pEmissaoEletronica == 2)
                        {
                            strNomeRelatorio = DrateVio.Virtual.Types.Unidade_Parametro.NomeFormulario;
                        }
                        else
                        {
                            strNomeRelatorio = DrateVio.Virtual.Types.Unidade_Parametro.NomeFormularioDocumentoEletronico;
                        }
                    }

                    // An empty name can reach this check only from a null or empty unit parameter,
                    // because an empty pNomeFormulario already fell through to the unit
                    // parameters.
                    if (String.IsNullOrEmpty(strNomeRelatorio))
                    {
                        string strMensagemErro = String.Format("Formulário para impressão não definido nos parametros da unidade.");
                        throw new Exception(strMensagemErro);
                    }
                    // Path.Combine returns the form name unchanged when it is an absolute path;
                    // otherwise it appends the name to the system folder, so folder Sis and name
                    // X.rpt give Sis\X.rpt.
                    strCaminhoRelatorio = Path.Combine(strCaminhoSistema, strNomeRelatorio);
                    // File.ReadAllBytes throws when the file is missing or unreadable, and that
                    // exception reaches the caller.
                    arquivoRPT = File.ReadAllBytes(strCaminhoRelatorio);
                }
                else                
                {
                    // Uploaded-template path. The id selects a revision row that carries the file
                    // content. That row's IdRelatorio then selects the report whose name becomes
                    // the rpt name and appears in error messages.
                    DrateVio.Virtual.BLL.Relatorio_Upload blRelatorio_Upload = new DrateVio.Virtual.BLL.Relatorio_Upload();
                    DrateVio.Virtual.Types.Relatorio_Upload relatorio_revisao = blRelatorio_Upload.Select((long)pIdRelatorio_Upload);
                    // A revision with no content is handled exactly like a missing revision.
                    if (relatorio_revisao == null || relatorio_revisao.ConteudoArquivo == null)
                    {
                        string strMensagem = String.Format("Não foi possível identificarrevisão  de código: {0}.", (long)pIdRelatorio_Upload);
                        throw new Exception(strMensagem);
                    }

                    DrateVio.Virtual.BLL.Relatorio blRelatorio = new DrateVio.Virtual.BLL.Relatorio();
                    DrateVio.Virtual.Types.Relatorio relatorio = blRelatorio.Select(relatorio_revisao.IdRelatorio);
                    if (relatorio == null)
                    {
                        string strMensagem = String.Format("Não foi possível localizar o relatório de código: {0}.", relatorio_revisao.IdRelatorio);
                        throw new Exception(strMensagem);
                    }

                    // Only the name comes from the report row. The bytes come from the requested
                    // revision, so each revision of one report can be rendered by its own id.
                    strNomeRelatorio = relatorio.NomeRelatorio;
                    arquivoRPT = relatorio_revisao.ConteudoArquivo;
                }

                // The service gets its database details from this program's own data-access
                // connection string, parsed by hConnectionString: server, port as text, database,
                // user and password.
                WS.PelvivioWebRPT.ConexaoBD conexaoBD = new WS.PelvivioWebRPT.ConexaoBD();
                hConnectionString clConnect = new hConnectionString(DrateVio.Virtual.BLL.DALConnections.ProviderName, DrateVio.Virtual.BLL.DALConnections.ConnectionString);
                conexaoBD.servidor = clConnect.Servidor;
                conexaoBD.porta = Convert.ToString(clConnect.Porta);
                conexaoBD.banco = clConnect.NomeBanco;
                conexaoBD.usuario = clConnect.Usuario;
                conexaoBD.senha = clConnect.Senha;

                // The empty list is replaced by parametroRelatorio's result. That result is null
                // only when a request id is given, the item lookup returns null and no default
                // rows exist for the type and print type.
                List<WS.PelvivioWebRPT.Param> ListaParam = new List<WS.PelvivioWebRPT.Param>();
                ListaParam = parametroRelatorio(pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumeroSequenciaInicial, pNumeroSequenciaFinal, pCodigoUsuario, pCnpjCpfCodigoEmissor, pdtEmissao, pdtHrEmissao, pTipoImpressao, pLivre01, pLivre02, pLivre03, pLivre04, pLivre05, pLivre06, pLivre07, pLivre08, pLivre09, pLivre10, pNomeFormulario, pFatura, pIdSolicitacao, pIdSolicitacaoItem);
                // A null list aborts with an exception; an empty list is not rejected and is sent
                // as is.
                if (ListaParam == null)
                {
                    string strMensagem = String.Format("Não foi possível definir os parâmetros do relatório.");
                    throw new Exception(strMensagem);
                }

                List<WS.PelvivioWebRPT.ImpItem> ListaImpressao = new List<WS.PelvivioWebRPT.ImpItem>();
                string strNomeArquivoPDF = "";
                // The output name is built from a prefix chosen by document type, the initial
                // sequence number and, for the electronic types, the access key.
                if (pTipoDocumento == 59)
                {
                    // pTipodocumentoCCe picks the prefix: 12 gives NF-e and any other value gives
                    // CT-e. For example, sequence 1234 with 12 yields CCe_NF-e_1234- followed by
                    // pChaveAcesso.
                    strNomeArquivoPDF = String.Format("CCe_{0}_{1}-{2}", (pTipodocumentoCCe == 12 ? "NF-e" : "CT-e"), pNumeroSequenciaInicial, pChaveAcesso);
                }
                else
                    if (pTipoDocumento == 13)
                {
                    strNomeArquivoPDF = String.Format("CRT_{0}", pNumeroSequenciaInicial);
                }
                else
                        if (pTipoDocumento == 10)
                {
                    strNomeArquivoPDF = String.Format("NFS_{0}", pNumeroSequenciaInicial);
                }
                else
                            if (pTipoDocumento == 8)
                {
                    strNomeArquivoPDF = String.Format("Recibo_{0}", pNumeroSequenciaInicial);
                }
                else
                                if (pTipoDocumento == 7)
                {
                    strNomeArquivoPDF = String.Format("Fatura_{0}", pNumeroSequenciaInicial);
                }
                else
                                    if ((pTipoDocumento == 12) || (pTipoDocumento == 6) || (pTipoDocumento == 142))
                {
                    // Types 12, 6 and 142 map to NF-e, CT-e and MDF-e; for example, type 6 with
                    // sequence 77 gives CT-e_77- followed by the access key.
                    strNomeArquivoPDF = String.Format("{0}_{1}-{2}", (pTipoDocumento == 12 ? "NF-e" : (pTipoDocumento == 6 ? "CT-e" : "MDF-e")), pNumeroSequenciaInicial, pChaveAcesso);
                }
                else
                {
                    // Any other type uses its own number as the prefix, so type 3 with sequence 55
                    // gives 3_55.
                    strNomeArquivoPDF = String.Format("{0}_{1}", pTipoDocumento, pNumeroSequenciaInicial);
                }

                // EDI export changes only the extension, which still travels in nomePDF; for
                // example, Fatura_10.txt instead of Fatura_10.pdf.
                if (bEdiExportacao)
                {
                    strNomeArquivoPDF += ".txt";
                }
                else
                {
                    strNomeArquivoPDF += ".pdf";
                }

                // Only one print item is built, so each request renders a single output file.
                WS.PelvivioWebRPT.ImpItem impItem = new WS.PelvivioWebRPT.ImpItem();
                impItem.nomePDF = strNomeArquivoPDF;
                impItem.paramList = ListaParam.ToArray();
                ListaImpressao.Add(impItem);

                // The request nests one report entry holding the template, the connection and the
                // single print item.
                List<WS.PelvivioWebRPT.Rpt> ListaRPT = new List<WS.PelvivioWebRPT.Rpt>();
                WS.PelvivioWebRPT.Rpt rpt = new WS.PelvivioWebRPT.Rpt();
                // Path.GetFileName drops any folder part of the form name, so only the file name
                // is sent as the rpt name.
                rpt.nome = Path.GetFileName(strNomeRelatorio);
                rpt.arquivoRPT = arquivoRPT;
                // Empty on the uploaded-revision path.
                rpt.caminhoRPT = strCaminhoRelatorio;
                rpt.conexaoBD = conexaoBD;
                rpt.impList = ListaImpressao.ToArray();
                ListaRPT.Add(rpt);

                WS.PelvivioWebRPT.SolicImp solicitacaoImp = new WS.PelvivioWebRPT.SolicImp();
                // The request format version sent to the service is a fixed value.
                solicitacaoImp.versao = "1.00";
                solicitacaoImp.RPT = ListaRPT.ToArray();
                // Synchronous SOAP call; transport or service faults surface as exceptions from
                // the proxy.
                WS.PelvivioWebRPT.RetSolicImp Return = ServicoWeb.GerarPDF(solicitacaoImp);
                if (Return.situacaoProcessamento == WS.PelvivioWebRPT.Situacaoprocessamento.OK)
                {
                    // One print item was sent, so the first returned item holds the generated
                    // file.
                    return Return.retImpList[0].arquivoGerado;
                }
                else
                {
                    // A result other than OK becomes an exception carrying the template file name
                    // and the service's mensagemRespota text.
                    string strMensagem = String.Format("Erro ao gerar PDF a partir do RPT: {0}, Mensagem: {1}.", Path.GetFileName(strNomeRelatorio), Return.mensagemRespota);
                    throw new Exception(strMensagem);
                }
            }
        }
        catch (Exception emsg)
        {
            // Failures from every step above reach the caller as exceptions; this method does not
            // turn them into a null result.
            throw emsg;
        }
    }

    /// <summary>
    /// Renders a message report from five text values. Unlike GerarPDF, it returns null instead of
    /// throwing on every failure: a missing report, revision or content, a result other than OK, or
    /// any exception.
    /// </summary>
    public byte[] GerarPDF_Mensagem(String pTitulo, String pMensagem, String pDetalhe, String pDataHora, String pRelatorio)
    {
        try
        {
            WS.PelvivioWebRPT.WebRPT ServicoWeb = new WS.PelvivioWebRPT.WebRPT();
            // Same base URL derivation as in GerarPDF; a missing UrlEDIWS setting throws here and
            // ends in the null result below.
            String strUrlEdiWs = System.Configuration.ConfigurationManager.AppSettings["UrlEDIWS"].ToUpper().Replace("DRATEVIOVIRTUAL2.ASMX", "");
            ServicoWeb.Url = strUrlEdiWs + "WebRPT.asmx";
            String strCaminhoSistema = System.Configuration.ConfigurationManager.AppSettings["DrateVioCaminhoSistema"];
            
            DrateVio.Virtual.BLL.Relatorio blRelatorio = new DrateVio.Virtual.BLL.Relatorio();
            DrateVio.Virtual.BLL.Relatorio_Upload blRelatorio_Upload = new DrateVio.Virtual.BLL.Relatorio_Upload();

            // The message report is looked up by its fixed file name, with the second argument 1
            // passed as given; this method never reads a template from disk.
            DrateVio.Virtual.Types.Relatorio relatorio = blRelatorio.Select("DratevioI_MensagemErro.rpt", 1);
            if (relatorio == null)
            {
                return null;
            }

            // The active revision supplies the template bytes, whereas GerarPDF selects a revision
            // by explicit id.
            DrateVio.Virtual.Types.Relatorio_Upload relatorio_revisao = blRelatorio_Upload.SelectRevisaoAtiva(relatorio.Id);
            if (relatorio_revisao == null)
            {
                return null;
            }
            
            if (relatorio_revisao.ConteudoArquivo == null)
            {
                return null;
            }

            byte[] arquivoRPT = relatorio_revisao.ConteudoArquivo;

            // Connection details come from the same data-access connection string used in
            // GerarPDF.
            WS.PelvivioWebRPT.ConexaoBD conexaoBD = new WS.PelvivioWebRPT.ConexaoBD();
            hConnectionString clConnect = new hConnectionString(DrateVio.Virtual.BLL.DALConnections.ProviderName, DrateVio.Virtual.BLL.DALConnections.ConnectionString);
            conexaoBD.servidor = clConnect.Servidor;
            conexaoBD.porta = Convert.ToString(clConnect.Porta);
            conexaoBD.banco = clConnect.NomeBanco;
            conexaoBD.usuario = clConnect.Usuario;
            conexaoBD.senha = clConnect.Senha;

            // Five parameters are sent under fixed names; their values pass through unchanged,
            // null included.
            List<WS.PelvivioWebRPT.Param> ListaParam = new List<WS.PelvivioWebRPT.Param>();
            
            WS.PelvivioWebRPT.Param itemParam0 = new WS.PelvivioWebRPT.Param();
            itemParam0.nome = "titulo";
            itemParam0.value = pTitulo;
            ListaParam.Add(itemParam0);

            WS.PelvivioWebRPT.Param itemParam1 = new WS.PelvivioWebRPT.Param();
            itemParam1.nome = "mensagem";
            itemParam1.value = pMensagem;
            ListaParam.Add(itemParam1);

            WS.PelvivioWebRPT.Param itemParam2 = new WS.PelvivioWebRPT.Param();
            itemParam2.nome = "detalhe";
            itemParam2.value = pDetalhe;
            ListaParam.Add(itemParam2);

            WS.PelvivioWebRPT.Param itemParam3 = new WS.PelvivioWebRPT.Param();
            itemParam3.nome = "data";
            itemParam3.value = pDataHora;
            ListaParam.Add(itemParam3);

            WS.PelvivioWebRPT.Param itemParam4 = new WS.PelvivioWebRPT.Param();
            itemParam4.nome = "relatorio";
            itemParam4.value = pRelatorio;
            ListaParam.Add(itemParam4);

            List<WS.PelvivioWebRPT.ImpItem> ListaImpressao = new List<WS.PelvivioWebRPT.ImpItem>();

            WS.PelvivioWebRPT.ImpItem impItem = new WS.PelvivioWebRPT.ImpItem();
            // The output name is fixed, so every message render is named MensagemPDF.pdf.
            impItem.nomePDF = "MensagemPDF.pdf";
            impItem.paramList = ListaParam.ToArray();
            ListaImpressao.Add(impItem);

            List<WS.PelvivioWebRPT.Rpt> ListaRPT = new List<WS.PelvivioWebRPT.Rpt>();
            WS.PelvivioWebRPT.Rpt rpt = new WS.PelvivioWebRPT.Rpt();
            rpt.nome = "DratevioI_MensagemErro.rpt";
            rpt.arquivoRPT = arquivoRPT;
            // No disk path is given; the template travels only as bytes.
            rpt.caminhoRPT = "";
            rpt.conexaoBD = conexaoBD;
            rpt.impList = ListaImpressao.ToArray();
            ListaRPT.Add(rpt);

            WS.PelvivioWebRPT.SolicImp solicitacaoImp = new WS.PelvivioWebRPT.SolicImp();
            solicitacaoImp.versao = "1.00";
            solicitacaoImp.RPT = ListaRPT.ToArray();
            WS.PelvivioWebRPT.RetSolicImp Return = ServicoWeb.GerarPDF(solicitacaoImp);
            if (Return.situacaoProcessamento == WS.PelvivioWebRPT.Situacaoprocessamento.OK)
            {
                // Reads the first item of the single-item print list, as in GerarPDF.
                return Return.retImpList[0].arquivoGerado;
            }
            else
            {
                return null;
            }
        }
        catch (Exception ex)
        {
            // Every exception, including a failed service call, becomes a null result, so callers
            // must check for null.
            return null;
        }
    }

    /// <summary>
    /// Builds the named report parameters. A positive pIdSolicitacao selects stored rows: those for
    /// pIdSolicitacaoItem or, when that lookup returns null, the defaults for the document type and
    /// print type, each expanded by parametroRelatorio_tipodocumentoPreencher. Otherwise a
    /// hard-coded list is built per document type, and types other than 6, 7, 8, 10, 12 and 13 get
    /// an empty list. Returns null only when defaults are needed and none exist.
    /// </summary>
    private List<WS.PelvivioWebRPT.Param> parametroRelatorio(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int? pDiferenciadorNumero, int pSerie, long pNumeroSequenciaInicial, long pNumeroSequenciaFinal, int pCodigoUsuario, string pCnpjCpfCodigoEmissor, DateTime? dtEmissao, DateTime? dtHrEmissao, int? pTipoImpressao, string pLivre01, string pLivre02, string pLivre03, string pLivre04, string pLivre05, string pLivre06, string pLivre07, string pLivre08, string pLivre09, string pLivre10, string pNomeFormulario, DrateVio.Virtual.Types.Fatura pFatura, long pIdSolicitacao, long pIdSolicitacaoItem)
    {
        List<WS.PelvivioWebRPT.Param> ListaParam = new List<WS.PelvivioWebRPT.Param>();

        // The request id is only tested for being positive; the rows themselves are looked up by
        // the item id.
        if (pIdSolicitacao > 0)
        {
            DrateVio.Virtual.BLL.Solicitacao_Item_Parametro classe = new DrateVio.Virtual.BLL.Solicitacao_Item_Parametro();

            List<DrateVio.Virtual.Types.Solicitacao_Item_Parametro> listaItens = classe.Select(pIdSolicitacaoItem);
            // Null and empty differ here: an empty item list yields an empty parameter list
            // without falling back to the defaults.
            if (listaItens != null)
            {
                foreach (DrateVio.Virtual.Types.Solicitacao_Item_Parametro item in listaItens)
                {
                    // Row order is kept, so parameters reach the service in the order the lookup
                    // returned them.
                    ListaParam.Add(parametroRelatorio_tipodocumentoPreencher(item.NomeParametro, item.ValorParametro, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumeroSequenciaInicial, pNumeroSequenciaFinal, pCodigoUsuario, pCnpjCpfCodigoEmissor, dtEmissao, dtHrEmissao, pLivre01, pLivre02, pLivre03, pLivre04, pLivre05, pLivre06, pLivre07, pLivre08, pLivre09, pLivre10));
                }
            }
            else
            {
                DrateVio.Virtual.BLL.Solicitacao_Parametro_TipoDocumento classeTipoDocumento = new DrateVio.Virtual.BLL.Solicitacao_Parametro_TipoDocumento();
                List<DrateVio.Virtual.Types.Solicitacao_Parametro_TipoDocumento> listaPadrao = null;
                // Casting pTipoImpressao throws InvalidOperationException when it is null, so this
                // fallback needs a print type.
                listaPadrao = classeTipoDocumento.Select(pTipoDocumento, (int)pTipoImpressao);

                // A null here makes GerarPDF throw its parameter-definition error.
                if (listaPadrao == null)
                {
                    return null;
                }

                foreach (DrateVio.Virtual.Types.Solicitacao_Parametro_TipoDocumento item in listaPadrao)
                {
                    ListaParam.Add(parametroRelatorio_tipodocumentoPreencher(item.NomeParametro, item.ValorParametro, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumeroSequenciaInicial, pNumeroSequenciaFinal, pCodigoUsuario, pCnpjCpfCodigoEmissor, dtEmissao, dtHrEmissao, pLivre01, pLivre02, pLivre03, pLivre04, pLivre05, pLivre06, pLivre07, pLivre08, pLivre09, pLivre10));
                }
            }
        }
        else
        {
            // Twenty-one Param objects are created and each case fills only some of them. The
            // variable numbers are slots, not list positions, because the order of the Add calls
            // sets the order sent. No object is added twice within one case.
            WS.PelvivioWebRPT.Param itemParam0 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam1 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam2 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam3 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam4 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam5 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam6 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam7 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam8 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam9 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam10 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam11 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam12 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam13 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam14 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam15 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam16 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam17 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam18 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam19 = new WS.PelvivioWebRPT.Param();
            WS.PelvivioWebRPT.Param itemParam20 = new WS.PelvivioWebRPT.Param();

            // Parameter names differ in spelling and case between types (NumeroInicial,
            // Numeroinicial, Numero) and are sent exactly as written.
            switch (pTipoDocumento)
            {
                case 6: //ConhecimentoTransporteEletronico
                    itemParam0.nome = "Grupo";
                    itemParam0.value = Convert.ToString(pGrupo);
                    ListaParam.Add(itemParam0);

                    itemParam1.nome = "Empresa";
                    itemParam1.value = Convert.ToString(pEmpresa);
                    ListaParam.Add(itemParam1);

                    itemParam2.nome = "Filial";
                    itemParam2.value = Convert.ToString(pFilial);
                    ListaParam.Add(itemParam2);

                    itemParam3.nome = "Unidade";
                    itemParam3.value = Convert.ToString(pUnidade);
                    ListaParam.Add(itemParam3);

                    itemParam4.nome = "Diferenciador";
                    // Convert.ToString on a null int? resolves to the object overload and yields
                    // an empty string, not the "0" used in the type 7 case.
                    itemParam4.value = Convert.ToString(pDiferenciadorNumero);
                    ListaParam.Add(itemParam4);

                    itemParam5.nome = "Serie";
                    itemParam5.value = Convert.ToString(pSerie);
                    ListaParam.Add(itemParam5);

                    itemParam6.nome = "NumeroInicial";
                    itemParam6.value = Convert.ToString(pNumeroSequenciaInicial);
                    ListaParam.Add(itemParam6);

                    itemParam7.nome = "NumeroFinal";
                    itemParam7.value = Convert.ToString(pNumeroSequenciaFinal);
                    ListaParam.Add(itemParam7);

                    itemParam8.nome = "Usuario";
                    itemParam8.value = Convert.ToString(pCodigoUsuario);
                    ListaParam.Add(itemParam8);

                    // Fixed value; no input changes it.
                    itemParam9.nome = "DacteImpressa";
                    itemParam9.value = "Todos";
                    ListaParam.Add(itemParam9);

                    break;

                case 7: //Fatura
                    //pagamento
                    if (pFatura.TipoPagamento == 1)
                    {
                        // pFatura is dereferenced here, so type 7 needs a non-null invoice on this
                        // path. TipoPagamento 1 sends the long list below; any other value sends
                        // the shorter list in the else branch.
                        itemParam0.nome = "Grupo";
                        itemParam0.value = Convert.ToString(pGrupo);
                        ListaParam.Add(itemParam0);

                        itemParam1.nome = "Empresa";
                        itemParam1.value = Convert.ToString(pEmpresa);
                        ListaParam.Add(itemParam1);

                        itemParam2.nome = "Filial";
                        itemParam2.value = Convert.ToString(pFilial);
                        ListaParam.Add(itemParam2);

                        itemParam3.nome = "Unidade";
                        itemParam3.value = Convert.ToString(pUnidade);
                        ListaParam.Add(itemParam3);

                        // This branch names the range Faturainicio and Faturafim, while the other
                        // branch uses Faturainicial and Faturafinal.
                        itemParam6.nome = "Faturainicio";
                        itemParam6.value = Convert.ToString(pNumeroSequenciaInicial);
                        ListaParam.Add(itemParam6);

                        itemParam7.nome = "Faturafim";
                        itemParam7.value = Convert.ToString(pNumeroSequenciaFinal);
                        ListaParam.Add(itemParam7);

                        // PosicaoCNAB 3 sends "1"; any other value sends "2".
                        itemParam9.nome = "Reimpressao";
                        itemParam9.value = (pFatura.PosicaoCNAB == 3 ? "1" : "2");
                        ListaParam.Add(itemParam9);

                        itemParam11.nome = "Banco";
                        itemParam11.value = Convert.ToString(pFatura.Banco);
                        ListaParam.Add(itemParam11);

                        // Every origin-document field is sent as "0" except the differentiator,
                        // which becomes "0" only when null; differentiator 5 gives "5".
                        itemParam12.nome = "Tipodocumentoorigem";
                        itemParam12.value = "0";
                        ListaParam.Add(itemParam12);

                        itemParam13.nome = "Grupodocumentoorigem";
                        itemParam13.value = "0";
                        ListaParam.Add(itemParam13);

                        itemParam14.nome = "Empresadocumentoorigem";
                        itemParam14.value = "0";
                        ListaParam.Add(itemParam14);

                        itemParam15.nome = "Filialdocumentoorigem";
                        itemParam15.value = "0";
                        ListaParam.Add(itemParam15);

                        itemParam16.nome = "Unidadedocumentoorigem";
                        itemParam16.value = "0";
                        ListaParam.Add(itemParam16);

                        itemParam10.nome = "Cnpjcpfcodigoemissordocumentoorigem";
                        itemParam10.value = "0";
                        ListaParam.Add(itemParam10);

                        itemParam17.nome = "Diferenciadornumerodocumentoorigem";
                        itemParam17.value = (pDiferenciadorNumero == null ? "0" : Convert.ToString(pDiferenciadorNumero));
                        ListaParam.Add(itemParam17);

                        itemParam18.nome = "Seriedocumentoorigem";
                        itemParam18.value = "0";
                        ListaParam.Add(itemParam18);

                        itemParam19.nome = "Numerosequenciadocumentoorigeminicio";
                        itemParam19.value = "0";
                        ListaParam.Add(itemParam19);

                        itemParam20.nome = "Numerosequenciadocumentoorigemfim";
                        itemParam20.value = "0";
                        ListaParam.Add(itemParam20);
                    }
                    else //cobranca
                    {
                        itemParam0.nome = "Grupo";
                        itemParam0.value = Convert.ToString(pGrupo);
                        ListaParam.Add(itemParam0);

                        itemParam1.nome = "Empresa";
                        itemParam1.value = Convert.ToString(pEmpresa);
                        ListaParam.Add(itemParam1);

                        itemParam2.nome = "Filial";
                        itemParam2.value = Convert.ToString(pFilial);
                        ListaParam.Add(itemParam2);

                        itemParam3.nome = "Unidade";
                        itemParam3.value = Convert.ToString(pUnidade);
                        ListaParam.Add(itemParam3);

                        itemParam6.nome = "Faturainicial";
                        itemParam6.value = Convert.ToString(pNumeroSequenciaInicial);
                        ListaParam.Add(itemParam6);

                        itemParam7.nome = "Faturafinal";
                        itemParam7.value = Convert.ToString(pNumeroSequenciaFinal);
                        ListaParam.Add(itemParam7);

                        // Fixed value "4"; no input changes it.
                        itemParam9.nome = "TipoCobranca";
                        itemParam9.value = "4";
                        ListaParam.Add(itemParam9);

                        // Same null-to-"0" rule as the differentiator in the other branch, but
                        // added last here.
                        itemParam4.nome = "Diferenciadornumerodocumentoorigem";
                        itemParam4.value = (pDiferenciadorNumero == null ? "0" : Convert.ToString(pDiferenciadorNumero));
                        ListaParam.Add(itemParam4);
                    }
                    break;

                case 8: //Recibo
                    itemParam0.nome = "Grupo";
                    itemParam0.value = Convert.ToString(pGrupo);
                    ListaParam.Add(itemParam0);

                    itemParam1.nome = "Empresa";
                    itemParam1.value = Convert.ToString(pEmpresa);
                    ListaParam.Add(itemParam1);

                    itemParam2.nome = "Filial";
                    itemParam2.value = Convert.ToString(pFilial);
                    ListaParam.Add(itemParam2);

                    itemParam3.nome = "Unidade";
                    itemParam3.value = Convert.ToString(pUnidade);
                    ListaParam.Add(itemParam3);

                    // Types 8, 10 and 12 send the same kinds of keys in the same order under
                    // differing names; a null differentiator becomes an empty string in each.
                    itemParam4.nome = "Diferenciadornumero";
                    itemParam4.value = Convert.ToString(pDiferenciadorNumero);
                    ListaParam.Add(itemParam4);

                    itemParam5.nome = "Serie";
                    itemParam5.value = Convert.ToString(pSerie);
                    ListaParam.Add(itemParam5);

                    itemParam6.nome = "Numero";
                    itemParam6.value = Convert.ToString(pNumeroSequenciaInicial);
                    ListaParam.Add(itemParam6);

                    itemParam7.nome = "NumeroFinal";
                    itemParam7.value = Convert.ToString(pNumeroSequenciaFinal);
                    ListaParam.Add(itemParam7);

                    itemParam8.nome = "Usuario";
                    itemParam8.value = Convert.ToString(pCodigoUsuario);
                    ListaParam.Add(itemParam8);

                    break;

                case 10: //Nota de Serviço Eletronica
                    itemParam0.nome = "Grupo";
                    itemParam0.value = Convert.ToString(pGrupo);
                    ListaParam.Add(itemParam0);

                    itemParam1.nome = "Empresa";
                    itemParam1.value = Convert.ToString(pEmpresa);
                    ListaParam.Add(itemParam1);

                    itemParam2.nome = "Filial";
                    itemParam2.value = Convert.ToString(pFilial);
                    ListaParam.Add(itemParam2);

                    itemParam3.nome = "Unidade";
                    itemParam3.value = Convert.ToString(pUnidade);
                    ListaParam.Add(itemParam3);

                    itemParam4.nome = "Diferenciadornumero";
                    itemParam4.value = Convert.ToString(pDiferenciadorNumero);
                    ListaParam.Add(itemParam4);

                    itemParam5.nome = "Serie";
                    itemParam5.value = Convert.ToString(pSerie);
                    ListaParam.Add(itemParam5);

                    // Lower-case i in Numeroinicial and Numerofinal, unlike the NumeroInicial and
                    // NumeroFinal sent for types 6 and 12.
                    itemParam6.nome = "Numeroinicial";
                    itemParam6.value = Convert.ToString(pNumeroSequenciaInicial);
                    ListaParam.Add(itemParam6);

                    itemParam7.nome = "Numerofinal";
                    itemParam7.value = Convert.ToString(pNumeroSequenciaFinal);
                    ListaParam.Add(itemParam7);

                    itemParam8.nome = "Codigousuario";
                    itemParam8.value = Convert.ToString(pCodigoUsuario);
                    ListaParam.Add(itemParam8);

                    break;

                case 12: //NotaFiscalEletronica
                    itemParam0.nome = "Grupo";
                    itemParam0.value = Convert.ToString(pGrupo);
                    ListaParam.Add(itemParam0);

                    itemParam1.nome = "Empresa";
                    itemParam1.value = Convert.ToString(pEmpresa);
                    ListaParam.Add(itemParam1);

                    itemParam2.nome = "Filial";
                    itemParam2.value = Convert.ToString(pFilial);
                    ListaParam.Add(itemParam2);

                    itemParam3.nome = "Unidade";
                    itemParam3.value = Convert.ToString(pUnidade);
                    ListaParam.Add(itemParam3);

                    itemParam4.nome = "Diferenciadornumero";
                    itemParam4.value = Convert.ToString(pDiferenciadorNumero);
                    ListaParam.Add(itemParam4);

                    itemParam5.nome = "Serie";
                    itemParam5.value = Convert.ToString(pSerie);
                    ListaParam.Add(itemParam5);

                    itemParam6.nome = "NumeroInicial";
                    itemParam6.value = Convert.ToString(pNumeroSequenciaInicial);
                    ListaParam.Add(itemParam6);

                    itemParam7.nome = "NumeroFinal";
                    itemParam7.value = Convert.ToString(pNumeroSequenciaFinal);
                    ListaParam.Add(itemParam7);

                    itemParam8.nome = "Codigousuario";
                    itemParam8.value = Convert.ToString(pCodigoUsuario);
                    ListaParam.Add(itemParam8);

                    // Only type 12 sends the issuer code; a null pCnpjCpfCodigoEmissor stays null
                    // through Convert.ToString(string).
                    itemParam10.nome = "Cnpjcpfcodigoemissor";
                    itemParam10.value = Convert.ToString(pCnpjCpfCodigoEmissor);
                    ListaParam.Add(itemParam10);

                    break;

                // Type 13 sends only the initial sequence number, as Sequencia; pSerie and
                // pNumeroSequenciaFinal are not sent.
                case 13:
                    itemParam0.nome = "Grupo";
                    itemParam0.value = Convert.ToString(pGrupo);
                    ListaParam.Add(itemParam0);

                    itemParam1.nome = "Empresa";
                    itemParam1.value = Convert.ToString(pEmpresa);
                    ListaParam.Add(itemParam1);

                    itemParam2.nome = "Filial";
                    itemParam2.value = Convert.ToString(pFilial);
                    ListaParam.Add(itemParam2);

                    itemParam3.nome = "Unidade";
                    itemParam3.value = Convert.ToString(pUnidade);
                    ListaParam.Add(itemParam3);

                    itemParam4.nome = "DiferenciadorSequencia";
                    itemParam4.value = Convert.ToString(pDiferenciadorNumero);
                    ListaParam.Add(itemParam4);

                    itemParam6.nome = "Sequencia";
                    itemParam6.value = Convert.ToString(pNumeroSequenciaInicial);
                    ListaParam.Add(itemParam6);

                    // QuantidadeOriginal, QuantidadeCopia, QuantidadeVerso and Imprimir get the
                    // fixed values 1, 0, 0 and 2; no input changes them.
                    itemParam7.nome = "QuantidadeOriginal";
                    itemParam7.value = Convert.ToString(1);
                    ListaParam.Add(itemParam7);

                    itemParam8.nome = "QuantidadeCopia";
                    itemParam8.value = Convert.ToString(0);
                    ListaParam.Add(itemParam8);

                    itemParam10.nome = "QuantidadeVerso";
                    itemParam10.value = Convert.ToString(0);
                    ListaParam.Add(itemParam10);

                    itemParam18.nome = "Imprimir";
                    itemParam18.value = Convert.ToString(2);
                    ListaParam.Add(itemParam18);

                    break;
            }
        }

        // Types without a case reach here with an empty, non-null list, which GerarPDF passes on
        // without error.
        return ListaParam;
    }

    /// <summary>
    /// Builds one Param named pNomeParametro. Its value is the stored text unless that text is one
    /// of the brace placeholders, in which case the matching call value is substituted. Matching
    /// ignores case because the stored value is upper-cased first: "{serie}" with pSerie 2 gives
    /// "2", while "ABC" stays "ABC".
    /// </summary>
    private WS.PelvivioWebRPT.Param parametroRelatorio_tipodocumentoPreencher(String pNomeParametro, String pValorParametro, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int? pDiferenciadorNumero, int pSerie, long pNumeroSequencia, long pNumeroSequenciaFinal, int pCodigoUsuario, string pCnpjCpfCodigoEmissor, DateTime? pDtEmissao, DateTime? pDtHrEmissao, string pLivre01, string pLivre02, string pLivre03, string pLivre04, string pLivre05, string pLivre06, string pLivre07, string pLivre08, string pLivre09, string pLivre10)
    {
        WS.PelvivioWebRPT.Param itemParamOriginal = new WS.PelvivioWebRPT.Param();
        itemParamOriginal.nome = pNomeParametro;
        // A null pValorParametro throws NullReferenceException on ToUpper. Only whole-value
        // matches are replaced, so "x{SERIE}" is copied literally.
        switch (pValorParametro.ToUpper())
        {
            case "{GRUPO}":
                itemParamOriginal.value = Convert.ToString(pGrupo);
                break;

            case "{EMPRESA}":
                itemParamOriginal.value = Convert.ToString(pEmpresa);
                break;

            case "{FILIAL}":
                itemParamOriginal.value = Convert.ToString(pFilial);
                break;

            case "{UNIDADE}":
                itemParamOriginal.value = Convert.ToString(pUnidade);
                break;

            case "{DIFERENCIADORNUMERO}":
                // A null differentiator becomes an empty string here.
                itemParamOriginal.value = Convert.ToString(pDiferenciadorNumero);
                break;

            case "{SERIE}":
                itemParamOriginal.value = Convert.ToString(pSerie);
                break;

            case "{NUMEROSEQUENCIAINICIAL}":
                itemParamOriginal.value = Convert.ToString(pNumeroSequencia);
                break;

            case "{NUMEROSEQUENCIAFINAL}":
                itemParamOriginal.value = Convert.ToString(pNumeroSequenciaFinal);
                break;

            case "{CODIGOUSUARIO}":
                itemParamOriginal.value = Convert.ToString(pCodigoUsuario);
                break;

            // A null date leaves value unset, but the caller still adds the parameter with no
            // value.
            case "{DTEMISSAO}":
                if (pDtEmissao == null)
                {
                    break;
                }
                // The explicit year-month-day pattern sets the layout regardless of the pt-BR
                // culture passed.
                itemParamOriginal.value = ((DateTime)pDtEmissao).ToString("yyyy-MM-dd", new System.Globalization.CultureInfo("pt-BR"));
                break;

            case "{DTHREMISSAO}":
                if (pDtHrEmissao == null)
                {
                    break;
                }
                // Date plus 24-hour time, seconds included.
                itemParamOriginal.value = ((DateTime)pDtHrEmissao).ToString("yyyy-MM-dd HH:mm:ss", new System.Globalization.CultureInfo("pt-BR"));
                break;

            case "{CNPJCPFCODIGOEMISSOR}":
                itemParamOriginal.value = Convert.ToString(pCnpjCpfCodigoEmissor);
                break;

            // The ten free placeholders map one-to-one to pLivre01 through pLivre10.
            case "{LIVRE01}":
                itemParamOriginal.value = Convert.ToString(pLivre01);
                break;

            case "{LIVRE02}":
                itemParamOriginal.value = Convert.ToString(pLivre02);
                break;

            case "{LIVRE03}":
                itemParamOriginal.value = Convert.ToString(pLivre03);
                break;

            case "{LIVRE04}":
                itemParamOriginal.value = Convert.ToString(pLivre04);
                break;

            case "{LIVRE05}":
                itemParamOriginal.value = Convert.ToString(pLivre05);
                break;

            case "{LIVRE06}":
                itemParamOriginal.value = Convert.ToString(pLivre06);
                break;

            case "{LIVRE07}":
                itemParamOriginal.value = Convert.ToString(pLivre07);
                break;

            case "{LIVRE08}":
                itemParamOriginal.value = Convert.ToString(pLivre08);
                break;

            case "{LIVRE09}":
                itemParamOriginal.value = Convert.ToString(pLivre09);
                break;

            case "{LIVRE10}":
                itemParamOriginal.value = Convert.ToString(pLivre10);
                break;

            // Any other text, including an unrecognised placeholder, is sent literally.
            default:
                itemParamOriginal.value = Convert.ToString(pValorParametro);
                break;
        }

        return itemParamOriginal;
    }
}
