/*
 * Queries a CT-e's status at a state tax web service by access key, and forwards document queries
 * and syncs to an EDIWS service. Both WSRetornaSituacaoCTe overloads build a TConsSitCTe request
 * and serialize it into the CTe namespace. They send it through a CteConsulta client that carries
 * a client certificate, a header and a proxy, then parse the reply with RetornaConsultaCTe and
 * write usage log entries. Certificate and proxy values come from static fields of
 * Types.Empresa_Configuracao, read after Empresa_Configuracao.Select or
 * SelectByCertificadoDigital. WSRedirecionarEDIWS returns failures as an XML document, while the
 * SincronizarEDIWS overloads return a Retorno and let call errors propagate.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using DrateVio.Virtual.Util;

namespace DrateVio.Virtual.Services.CTe
{
    #region Classe SituacaoDocumento
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls; each method sets up its own
    /// clients and request objects.
    /// </summary>
    public class SituacaoDocumento
    {
        #region Construtor
        public SituacaoDocumento()
        {}
        #endregion

        #region Métodos

        /// <summary>
        /// Overload whose certificate is chosen by the caller's serial, while the proxy settings
        /// always come from the configuration of group 1 and company 1.
        /// </summary>
        public DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe WSRetornaSituacaoCTe(string pChaveAcesso, int pAmbienteEmissaoDocumento, DrateVio.Virtual.Types.Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico, string serial)
        {
            DrateVio.Virtual.BLL.CTe.XML.TConsSitCTe ConsSitCTe = new DrateVio.Virtual.BLL.CTe.XML.TConsSitCTe();
            // Placeholder result, replaced by the parsed reply once the call succeeds.
            DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe consSitCTe = new DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe();
            DrateVio.Virtual.Util.Serializacao serializacao = new Serializacao();
            // The certificate is fetched outside the try block, so a failure here skips the
            // GravaMensagem logging below.
            System.Security.Cryptography.X509Certificates.X509Certificate2 vCertificado =
                new AssinaturaDigital().GetCertificado(serial);

            ConsSitCTe.chCTe = pChaveAcesso;
            // Only an environment value of 1 selects TAmb.Item1; any other value, such as 2 or 0,
            // selects Item2. The URL choice below uses the same test.
            ConsSitCTe.tpAmb = (pAmbienteEmissaoDocumento == 1
                                    ? DrateVio.Virtual.BLL.Common.XML.TAmb.Item1
                                    : DrateVio.Virtual.BLL.Common.XML.TAmb.Item2);
            ConsSitCTe.versao = estadoParametroDocumentoEletronico.VersaoLayout;
            ConsSitCTe.xServ = "CONSULTAR";

            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the CTe namespace makes it the default namespace of
                // the serialized request, so no prefix is written on its elements.
                ns.Add("", "http://www.portalfiscal.inf.br/cte");
                XmlNode RetornoConsSitCTe = serializacao.GetMemoryXML(typeof(DrateVio.Virtual.BLL.CTe.XML.TConsSitCTe), ConsSitCTe, ns);

                using (global::Services.WS.CTe.ConsultaCT.CteConsulta WS = new global::Services.WS.CTe.ConsultaCT.CteConsulta())
                {
                    global::Services.WS.CTe.ConsultaCT.cteCabecMsg CabecMsg = new global::Services.WS.CTe.ConsultaCT.cteCabecMsg();
                    // The header carries the state's IBGE code as text, so a code of 43 is sent as
                    // "43".
                    CabecMsg.cUF = estadoParametroDocumentoEletronico.CodigoIBGEEstado.ToString();
                    CabecMsg.versaoDados = estadoParametroDocumentoEletronico.VersaoLayout;

                    // The same environment flag picks the production URL for 1 and the
                    // homologation URL otherwise, so the request's tpAmb and the endpoint stay
                    // matched.
                    WS.Url = (pAmbienteEmissaoDocumento == 1)
                                 ? estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao
                                 : estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao;
                    WS.ClientCertificates.Add(vCertificado);
                    WS.cteCabecMsgValue = CabecMsg;

                    //Proxy
                    DrateVio.Virtual.Util.Structs.ProxySettings proxysettings = new DrateVio.Virtual.Util.Structs.ProxySettings();
                    // This reloads the configuration for group 1 and company 1 before the proxy
                    // fields are read, whatever certificate was chosen above.
                    DrateVio.Virtual.BLL.Empresa_Configuracao.Select(1, 1);
                    proxysettings.Endereco = DrateVio.Virtual.Types.Empresa_Configuracao.EnderecoServidorProxy;
                    proxysettings.Porta = DrateVio.Virtual.Types.Empresa_Configuracao.PortaServidorProxy;
                    proxysettings.Usuario = DrateVio.Virtual.Types.Empresa_Configuracao.UsuarioServidorProxy;
                    proxysettings.Senha = DrateVio.Virtual.Types.Empresa_Configuracao.SenhaServidorProxy;
                    WS.Proxy = DrateVio.Virtual.Util.Helpers.Network.CreateWebProxy(proxysettings);
                    //Fim do proxy

                    XmlNode RetornoWS = WS.cteConsultaCT(RetornoConsSitCTe);
                    // The reply node is turned into a typed TRetConsSitCTe. A parse failure throws
                    // and reaches the catch below before any log entry is written.
                    consSitCTe = RetornaConsultaCTe(RetornoWS);

                    #region Grava Log Utilizacao Servidor
                    // StackFrame(2) skips this method and its direct caller, so the log names the
                    // method two levels up the call stack.
                    string Rotina = new System.Diagnostics.StackFrame(2).GetMethod().ToString();
                    string Mensagem = "";
                    int tipoMensagem = 1;
                    string documentoOrigem = "Consulta Documento";
                    Mensagem = String.Format("UF: {0} Tipo documento: {1} Chave acesso: {2}", estadoParametroDocumentoEletronico.Sigla, estadoParametroDocumentoEletronico.TipoDocumento, pChaveAcesso);
                    DrateVio.Virtual.BLL.LogSistema.LogUtilizacaoServicos(tipoMensagem, Rotina, Mensagem.ToString(), documentoOrigem);

                    // The second entry is written only when cStat equals 678 and the
                    // LogarUtilizacaoServicosSefaz setting is true. Convert.ToBoolean returns
                    // false for a missing setting and throws FormatException for text other than
                    // true or false.
                    if (consSitCTe.cStat.Equals(678) && Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["LogarUtilizacaoServicosSefaz"]))
                    {
                        // The message is replaced by what ConsultaLogSistema returns for the same
                        // origin label, and logged under a separate origin.
                        Mensagem = new DrateVio.Virtual.BLL.LogSistema().ConsultaLogSistema("Consulta Documento");
                        documentoOrigem = "Consulta Documento - Uso Indevido";
                        DrateVio.Virtual.BLL.LogSistema.LogUtilizacaoServicos(tipoMensagem, Rotina, Mensagem.ToString(), documentoOrigem);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged, then rethrown as a plain Exception with only the
                // message. Callers lose the original type, stack trace and inner exception.
                DrateVio.Virtual.BLL.Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }

            // Returned only when the call and parsing succeeded; otherwise the catch throws.
            return consSitCTe;
        }

        /// <summary>
        /// Same query, but the certificate and the proxy come from the configuration of the given
        /// group and company.
        /// </summary>
        public DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe WSRetornaSituacaoCTe(string pChaveAcesso, int pAmbienteEmissaoDocumento, DrateVio.Virtual.Types.Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico, int pGrupo = 1, int pEmpresa = 1)
        {
            DrateVio.Virtual.BLL.CTe.XML.TConsSitCTe ConsSitCTe = new DrateVio.Virtual.BLL.CTe.XML.TConsSitCTe();
            DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe consSitCTe = new DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe();
            DrateVio.Virtual.Util.Serializacao serializacao = new Serializacao();
            // The serial comes from the configuration of pGrupo and pEmpresa, which is loaded first.
            DrateVio.Virtual.BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
            System.Security.Cryptography.X509Certificates.X509Certificate2 vCertificado =
                new AssinaturaDigital().GetCertificado(DrateVio.Virtual.Types.Empresa_Configuracao.NumeroSerialCertificadoDigital);

            ConsSitCTe.chCTe = pChaveAcesso;
            ConsSitCTe.tpAmb = (pAmbienteEmissaoDocumento == 1
                                    ? DrateVio.Virtual.BLL.Common.XML.TAmb.Item1
                                    : DrateVio.Virtual.BLL.Common.XML.TAmb.Item2);
            ConsSitCTe.versao = estadoParametroDocumentoEletronico.VersaoLayout;
            ConsSitCTe.xServ = "CONSULTAR";

            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "http://www.portalfiscal.inf.br/cte");
                XmlNode RetornoConsSitCTe = serializacao.GetMemoryXML(typeof(DrateVio.Virtual.BLL.CTe.XML.TConsSitCTe), ConsSitCTe, ns);

                using (global::Services.WS.CTe.ConsultaCT.CteConsulta WS = new global::Services.WS.CTe.ConsultaCT.CteConsulta())
                {
                    global::Services.WS.CTe.ConsultaCT.cteCabecMsg CabecMsg = new global::Services.WS.CTe.ConsultaCT.cteCabecMsg();
                    CabecMsg.cUF = estadoParametroDocumentoEletronico.CodigoIBGEEstado.ToString();
                    CabecMsg.versaoDados = estadoParametroDocumentoEletronico.VersaoLayout;

                    WS.Url = (pAmbienteEmissaoDocumento == 1)
                                 ? estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao
                                 : estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao;
                    WS.ClientCertificates.Add(vCertificado);
                    WS.cteCabecMsgValue = CabecMsg;

                    //Proxy
                    DrateVio.Virtual.Util.Structs.ProxySettings proxysettings = new DrateVio.Virtual.Util.Structs.ProxySettings();
                    // Select runs again with the same group and company before the proxy fields
                    // are read, so these come from the same configuration as the certificate.
                    DrateVio.Virtual.BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                    proxysettings.Endereco = DrateVio.Virtual.Types.Empresa_Configuracao.EnderecoServidorProxy;
                    proxysettings.Porta = DrateVio.Virtual.Types.Empresa_Configuracao.PortaServidorProxy;
                    proxysettings.Usuario = DrateVio.Virtual.Types.Empresa_Configuracao.UsuarioServidorProxy;
                    proxysettings.Senha = DrateVio.Virtual.Types.Empresa_Configuracao.SenhaServidorProxy;
                    WS.Proxy = DrateVio.Virtual.Util.Helpers.Network.CreateWebProxy(proxysettings);
                    //Fim do proxy

                    XmlNode RetornoWS = WS.cteConsultaCT(RetornoConsSitCTe);
                    consSitCTe = RetornaConsultaCTe(RetornoWS);

                    #region Grava Log Utilizacao Servidor
                    string Rotina = new System.Diagnostics.StackFrame(2).GetMethod().ToString();
                    string Mensagem = "";
                    int tipoMensagem = 1;
                    // This origin label differs from the other overload's, so log entries from the
                    // two overloads can be told apart.
                    string documentoOrigem = "Consulta Situação Documento";
                    Mensagem = String.Format("UF: {0} Tipo documento: {1} Chave acesso: {2}", estadoParametroDocumentoEletronico.Sigla, estadoParametroDocumentoEletronico.TipoDocumento, pChaveAcesso);
                    DrateVio.Virtual.BLL.LogSistema.LogUtilizacaoServicos(tipoMensagem, Rotina, Mensagem.ToString(), documentoOrigem);

                    // Unlike the other overload, no app setting gates this second log entry; a
                    // cStat of 678 is enough.
                    if (consSitCTe.cStat.Equals(678))
                    {
                        Mensagem = new DrateVio.Virtual.BLL.LogSistema().ConsultaLogSistema("Consulta Situação Documento");
                        documentoOrigem = "Consulta Situação Documento - Uso Indevido";
                        DrateVio.Virtual.BLL.LogSistema.LogUtilizacaoServicos(tipoMensagem, Rotina, Mensagem.ToString(), documentoOrigem);
                    }
                    #endregion
                }
            }
            // foi tratada diferente tipo de exceçao
            catch (System.Net.WebException ex)
            {
                // WebException is caught first, so network failures are logged with their status
                // and never reach the general catch below.
                DrateVio.Virtual.BLL.Util.GravaMensagem(String.Format("Status: {0} - Error: {1}", ex.Status, ex.Message));
                switch (ex.Status)
                {
                    // Connection failures and timeouts become plain Exceptions with fixed
                    // Portuguese messages; the original exception is not attached.
                    case System.Net.WebExceptionStatus.ConnectFailure:
                        throw new Exception("Falha na conexao com a SEFAZ.");

                    case System.Net.WebExceptionStatus.Timeout:
                        throw new Exception("Conexao com a SEFAZ atingiu o tempo limite.");

                    default:
                        // Any other status rethrows the same WebException object. With throw ex,
                        // its stack trace restarts at this line.
                        throw ex;
                }
            }
            catch (Exception ex)
            {
                // Non-network failures are handled as in the other overload: logged, then rethrown
                // with only the message.
                DrateVio.Virtual.BLL.Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }

            return consSitCTe;
        }

        /// <summary>
        /// Turns the reply node into a TRetConsSitCTe by writing it to an in-memory UTF-8 stream
        /// and running XmlSerializer over that stream.
        /// </summary>
        private DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe RetornaConsultaCTe(XmlNode RetornoWS)
        {
            XmlDocument myXmlDocument = new XmlDocument();
            DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe consSitCTe = new DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe();

            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                using (XmlTextWriter myXmlWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                {
                    // The node's OuterXml is loaded into a fresh document, so the serializer sees
                    // the reply element as the document root.
                    myXmlDocument.LoadXml(RetornoWS.OuterXml);
                    // WriteContentTo writes the document's children, which here means the reply
                    // element and everything under it.
                    myXmlDocument.WriteContentTo(myXmlWriter);
                    myXmlWriter.Flush();
                    memoryStream.Flush();
                    // Writing left the position at the end of the stream, so it must go back to 0
                    // before the reader starts, or Deserialize would find no content.
                    memoryStream.Position = 0;

                    using (System.IO.StreamReader streamReader = new System.IO.StreamReader(memoryStream))
                    {
                        try
                        {
                            XmlSerializer serial = new XmlSerializer(typeof(DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe));
                            // XmlSerializer expects the root element's name and namespace to match
                            // the TRetConsSitCTe mapping; a mismatch raises
                            // InvalidOperationException.
                            consSitCTe = (DrateVio.Virtual.BLL.CTe.XML.TRetConsSitCTe)serial.Deserialize(streamReader);
                        }
                        catch (InvalidOperationException ex)
                        {
                            // Only the inner exception's text is carried into the new Exception;
                            // for XmlSerializer, the inner exception usually holds the detail of
                            // what failed to parse.
                            throw new Exception(ex.InnerException.ToString());
                        }
                        catch (Exception ex)
                        {
                            throw new Exception(ex.InnerException.ToString());
                        }
                    }
                }
            }
            return consSitCTe;
        }

        #region WSRedirecionarEDIWS
        /// <summary>
        /// Looks up a document by access key through the EDIWS service, using the configuration
        /// selected by certificate. Errors are returned as an XML document rather than thrown.
        /// </summary>
        public System.Xml.XmlDocument WSRedirecionarEDIWS(string pChaveAcesso)
        {
            System.Xml.XmlDocument xmlDdocument = new System.Xml.XmlDocument();
            try
            {
                // Loads the configuration whose access key, group and company are passed to the
                // service call below.
                DrateVio.Virtual.BLL.Empresa_Configuracao.SelectByCertificadoDigital();

                // No Url is assigned here, unlike in SincronizarEDIWS, so the client's own default
                // endpoint is used.
                using (global::Services.EDIWS.DrateVioVirtual2.DrateVioVirtual2 ws = new global::Services.EDIWS.DrateVioVirtual2.DrateVioVirtual2())
                {
                    System.Xml.XmlNode xmlNode = ws.ConsultarDocumentoEletronicoTerceiro(DrateVio.Virtual.Types.Empresa_Configuracao.ChaveAcessoWebServiceDocumentoEletronico, DrateVio.Virtual.Types.Empresa_Configuracao.Grupo, DrateVio.Virtual.Types.Empresa_Configuracao.Empresa, 1, 1, pChaveAcesso);
                    // On success the result is a copy of the service's reply node, loaded as a
                    // standalone document.
                    xmlDdocument.LoadXml(xmlNode.OuterXml);
                }
            }
            catch (System.Exception ex)
            {
                // Each part is checked for null, so a missing inner exception or stack trace
                // becomes an empty string in the report.
                string message = ex.Message == null ? "" : ex.Message.ToString();
                string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string error = String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", message, innerException, stackTrace);
                // SecurityElement.Escape replaces <, >, &, quotes and apostrophes, so any error
                // text becomes valid content of an ERRO root element. Callers can tell failure
                // from success by that root name.
                xmlDdocument.LoadXml(String.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?><ERRO>{0}</ERRO>", System.Security.SecurityElement.Escape(error)));
            }
            return xmlDdocument;
        }
        #endregion

        #region SincronizarEDIWS
        /// <summary>
        /// Asks the EDIWS service to sync one document by its access key. The result is mapped into
        /// a Retorno; errors from the service call are not caught here.
        /// </summary>
        public DrateVio.Virtual.Types.Retorno SincronizarEDIWS(string pChaveAcessoWS, string pChaveAcessoDocumento)
        {
            Types.Retorno retorno = new Types.Retorno();

            // A null or empty EDIWS URL returns CodigoRetorno false with an explanation, and no
            // client is created.
            if (String.IsNullOrEmpty(DrateVio.Virtual.Util.Configuracoes.UrlEDIWS))
            {
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = "URL do EDIWS não foi configurada no Web.Config do DrateVioVirtual. Verifique.";
                return retorno;
            }

            global::Services.EDIWS.DrateVioVirtual2.DrateVioVirtual2 ws = new global::Services.EDIWS.DrateVioVirtual2.DrateVioVirtual2();
            ws.Url = DrateVio.Virtual.Util.Configuracoes.UrlEDIWS;
            // The service's code and description are copied unchanged, so CodigoRetorno true here
            // means the remote service reported success.
            global::Services.EDIWS.DrateVioVirtual2.RetornoDrateVioVirtual2Simples sincronizarDocumentoEletronico = ws.SincronizarDocumentoEletronico(pChaveAcessoWS, pChaveAcessoDocumento);
            retorno.CodigoRetorno = sincronizarDocumentoEletronico.CodigoRetorno;
            retorno.DescricaoRetorno = sincronizarDocumentoEletronico.DescricaoRetorno;
            return retorno;
        }

        /// <summary>
        /// Same sync, but the document is named by its key fields, passed in this order, instead of
        /// by an access key.
        /// </summary>
        public DrateVio.Virtual.Types.Retorno SincronizarEDIWS(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            Types.Retorno retorno = new Types.Retorno();

            if (String.IsNullOrEmpty(DrateVio.Virtual.Util.Configuracoes.UrlEDIWS))
            {
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = "URL do EDIWS não foi configurada no Web.Config do DrateVioVirtual. Verifique.";
                return retorno;
            }

            global::Services.EDIWS.DrateVioVirtual2.DrateVioVirtual2 ws = new global::Services.EDIWS.DrateVioVirtual2.DrateVioVirtual2();
            ws.Url = DrateVio.Virtual.Util.Configuracoes.UrlEDIWS;
            // The URL check and result mapping match the other overload; only the remote operation
            // and its arguments differ.
            global::Services.EDIWS.DrateVioVirtual2.RetornoDrateVioVirtual2Simples sincronizarDocumentoEletronicoPKDoc = ws.SincronizarDocumentoEletronicoPKDoc(pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissor, pDiferenciadorNumero, pSerie, pNumero);
            retorno.CodigoRetorno = sincronizarDocumentoEletronicoPKDoc.CodigoRetorno;
            retorno.DescricaoRetorno = sincronizarDocumentoEletronicoPKDoc.DescricaoRetorno;
            return retorno;
        }
        #endregion
        #endregion
    }
    #endregion
}
