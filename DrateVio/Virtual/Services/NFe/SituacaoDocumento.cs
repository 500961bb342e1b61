/*
 * Asks a remote NF-e consultation service for the status of one invoice, given its access key, and
 * returns the parsed reply. Both WSRetornaSituacaoNFe overloads follow the same path: pick a URL,
 * load a client certificate, serialize a TConsSitNFe request in the NF-e namespace, attach the
 * header from RetornaCabecalho and proxy settings, call nfeConsultaNF2, and hand the reply text to
 * RetornaConsultaNFe for deserialization. Proxy data comes from the static Empresa_Configuracao
 * fields, so Empresa_Configuracao.Select runs before they are read. Network failures are logged
 * and turned into plain exceptions with a short message. The two SincronizarEDIWS overloads
 * forward a synchronization request to a separate EDIWS service.
 */
using DrateVio.Virtual.BLL;
using DrateVio.Virtual.BLL.Common.XML;
using DrateVio.Virtual.BLL.NFe.XML;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.Util;
using DrateVio.Virtual.Util.Helpers;
using DrateVio.Virtual.Util.Structs;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Serialization;

namespace DrateVio.Virtual.Services.NFe
{
    public class SituacaoDocumento
    {
        public SituacaoDocumento()
        {}

        /// <summary>
        /// Consults the status using the certificate with the given serial. The endpoint depends on
        /// one digit of the key and on pAmbienteEmissaoDocumento, where 1 picks the production URL
        /// and any other value the homologation URL.
        /// </summary>
        public TRetConsSitNFe WSRetornaSituacaoNFe(string pChaveAcesso, int pAmbienteEmissaoDocumento, DrateVio.Virtual.Types.Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico, string serial)
        {
            // Reads the single character at index 34, the 35th of the key. A key shorter than 35
            // characters, or a non-digit there, throws before the try block, so that error is not
            // logged here. For example, a 3 at that spot selects the Scan URLs and a 4 the DPEC
            // ones, while any other digit uses the state's own URLs.
            int scanstatus = Convert.ToInt32(pChaveAcesso.Substring(34, 1));
            string UrlWS = "";
            if (scanstatus == 3)
                UrlWS = pAmbienteEmissaoDocumento == 1 ? Configuracoes.WebServiceScanProdNfeConsulta2 : Configuracoes.WebServiceScanHomNfeConsulta2;
            else if (scanstatus == 4)
                UrlWS = pAmbienteEmissaoDocumento == 1 ? Configuracoes.WebServiceDPECProdNfeConsulta2 : Configuracoes.WebServiceDPECHomNfeConsulta2;
            else
                UrlWS = pAmbienteEmissaoDocumento == 1 ? estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao : estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao;

            TConsSitNFe oTConsSitNFe = new TConsSitNFe();
            TRetConsSitNFe oTRetConsSitNFe = new TRetConsSitNFe();
            TConsDPEC oTConsDPEC = new TConsDPEC();
            Serializacao serializar = new Serializacao();
            // Any exception from loading the certificate is raised outside the try and therefore
            // bypasses the logging below.
            X509Certificate2 certificado = new AssinaturaDigital().GetCertificado(serial);

            oTConsSitNFe.chNFe = pChaveAcesso;
            // Environment 1 maps to TAmb.Item1, and every other value, including 0 or 3, maps to
            // TAmb.Item2.
            oTConsSitNFe.tpAmb = pAmbienteEmissaoDocumento == 1 ? TAmb.Item1 : TAmb.Item2;
            oTConsSitNFe.versao = estadoParametroDocumentoEletronico.VersaoLayout;
            oTConsSitNFe.xServ = "CONSULTAR";
            try
            {
                XmlNode xml = null;
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Binding the NF-e namespace to the empty prefix makes it the default namespace of
                // the serialized request instead of a generated prefix.
                ns.Add("", "http://www.portalfiscal.inf.br/nfe");

                // GetMemoryXML's result is cast to XmlNode, the form nfeConsultaNF2 accepts as its
                // argument.
                xml = (XmlNode)serializar.GetMemoryXML(oTConsSitNFe.GetType(), oTConsSitNFe, ns);

                // The client is disposed when the block ends, after the reply has already been
                // parsed.
                using (global::Services.WS.NFe.ConsultaNF.NfeConsulta2 ws = new global::Services.WS.NFe.ConsultaNF.NfeConsulta2())
                {
                    string retornoWS = string.Empty;
                    ws.nfeCabecMsgValue = RetornaCabecalho(estadoParametroDocumentoEletronico.VersaoLayout, estadoParametroDocumentoEletronico.CodigoIBGEEstado);
                    ws.Url = UrlWS;

                    ws.ClientCertificates.Add(certificado);

                    ProxySettings proxySettings = new ProxySettings();
                    // Loads the configuration of group 1, company 1; the proxy fields read next
                    // come from those shared static values.
                    DrateVio.Virtual.BLL.Empresa_Configuracao.Select(1, 1);
                    proxySettings.Endereco = DrateVio.Virtual.Types.Empresa_Configuracao.EnderecoServidorProxy;
                    proxySettings.Porta = DrateVio.Virtual.Types.Empresa_Configuracao.PortaServidorProxy;
                    proxySettings.Usuario = DrateVio.Virtual.Types.Empresa_Configuracao.UsuarioServidorProxy;
                    proxySettings.Senha = DrateVio.Virtual.Types.Empresa_Configuracao.SenhaServidorProxy;

                    ws.Proxy = Network.CreateWebProxy(proxySettings);

                    // OuterXml keeps the reply's root element itself, which RetornaConsultaNFe
                    // needs in order to deserialize a whole TRetConsSitNFe.
                    retornoWS = ws.nfeConsultaNF2(xml).OuterXml;

                    oTRetConsSitNFe = RetornaConsultaNFe(retornoWS);
                }
            }
            catch (System.Net.WebException e)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(string.Format("Status: {0} - Error: {1}", e.Status, e.Message));

                // Connection failures and timeouts become plain exceptions with a Portuguese
                // message and no inner exception, while any other status rethrows the
                // WebException. Exceptions thrown inside this catch are not caught by the sibling
                // catch below, so they are logged only once.
                switch (e.Status)
                {
                    case WebExceptionStatus.ConnectFailure:
                        throw new Exception("Falha na conexao com a SEFAZ.");
                    case WebExceptionStatus.Timeout:
                        throw new Exception("Conexao com a SEFAZ atingiu o tempo limite.");
                    default:
                        throw e;
                }
            }
            catch (Exception exc)
            {
                // Non-web failures are logged and reach the caller with only their message.
                DrateVio.Virtual.BLL.Util.GravaMensagem(exc.Message);
                throw new Exception(exc.Message);
            }
            return oTRetConsSitNFe;
        }

        /// <summary>
        /// Same consultation, but the URL always comes from the state parameters and the
        /// certificate serial from the configuration of pGrupo and pEmpresa. After a successful
        /// reply, a usage log entry is written.
        /// </summary>
        public TRetConsSitNFe WSRetornaSituacaoNFe(string pChaveAcesso, int pAmbienteEmissaoDocumento, DrateVio.Virtual.Types.Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico, int pGrupo = 1, int pEmpresa = 1)
        {
            TConsSitNFe oTConsSitNFe = new TConsSitNFe();
            TRetConsSitNFe oTRetConsSitNFe = new TRetConsSitNFe();
            Serializacao serializar = new Serializacao();
            // Takes the certificate serial from the configuration of pGrupo and pEmpresa, which
            // is loaded first.
            DrateVio.Virtual.BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
            X509Certificate2 certificado = new AssinaturaDigital().GetCertificado(DrateVio.Virtual.Types.Empresa_Configuracao.NumeroSerialCertificadoDigital);

            oTConsSitNFe.chNFe = pChaveAcesso;
            oTConsSitNFe.tpAmb = pAmbienteEmissaoDocumento == 1 ? TAmb.Item1 : TAmb.Item2;
            oTConsSitNFe.versao = estadoParametroDocumentoEletronico.VersaoLayout;
            oTConsSitNFe.xServ = "CONSULTAR";
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "http://www.portalfiscal.inf.br/nfe");

                XmlNode xml = (XmlNode)serializar.GetMemoryXML(oTConsSitNFe.GetType(), oTConsSitNFe, ns);
                // When CodigoIBGEEstado is 29 the request goes through the first branch, otherwise
                // through the else branch. Each branch sets the header, URL, certificate and proxy
                // before calling nfeConsultaNF2.
                if (estadoParametroDocumentoEletronico.CodigoIBGEEstado == 29)
                    using (global::Services.WS.NFe.ConsultaNF.NfeConsulta2 ws = new global::Services.WS.NFe.ConsultaNF.NfeConsulta2())
                    {
                        string retornoWS = string.Empty;
                        ws.nfeCabecMsgValue = RetornaCabecalho(estadoParametroDocumentoEletronico.VersaoLayout, estadoParametroDocumentoEletronico.CodigoIBGEEstado);
                        ws.Url = pAmbienteEmissaoDocumento == 1 ? estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao : estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao;

                        ws.ClientCertificates.Add(certificado);

                        ProxySettings proxySettings = new ProxySettings();
                        // Select runs again here, so the proxy values read next are those of
                        // pGrupo and pEmpresa even if the shared static fields were reloaded after
                        // the certificate lookup.
                        DrateVio.Virtual.BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                        proxySettings.Endereco = DrateVio.Virtual.Types.Empresa_Configuracao.EnderecoServidorProxy;
                        proxySettings.Porta = DrateVio.Virtual.Types.Empresa_Configuracao.PortaServidorProxy;
                        proxySettings.Usuario = DrateVio.Virtual.Types.Empresa_Configuracao.UsuarioServidorProxy;
                        proxySettings.Senha = DrateVio.Virtual.Types.Empresa_Configuracao.SenhaServidorProxy;

                        ws.Proxy = Network.CreateWebProxy(proxySettings);

                        retornoWS = ws.nfeConsultaNF2(xml).OuterXml;

                        oTRetConsSitNFe = RetornaConsultaNFe(retornoWS);
                    }
                else
                {
                    using (global::Services.WS.NFe.ConsultaNF.NfeConsulta2 ws = new global::Services.WS.NFe.ConsultaNF.NfeConsulta2())
                    {
                        string retornoWS = string.Empty;
                        ws.nfeCabecMsgValue = RetornaCabecalho(estadoParametroDocumentoEletronico.VersaoLayout, estadoParametroDocumentoEletronico.CodigoIBGEEstado);
                        ws.Url = pAmbienteEmissaoDocumento == 1 ? estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao : estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao;

                        ws.ClientCertificates.Add(certificado);

                        ProxySettings proxySettings = new ProxySettings();
                        DrateVio.Virtual.BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                        proxySettings.Endereco = DrateVio.Virtual.Types.Empresa_Configuracao.EnderecoServidorProxy;
                        proxySettings.Porta = DrateVio.Virtual.Types.Empresa_Configuracao.PortaServidorProxy;
                        proxySettings.Usuario = DrateVio.Virtual.Types.Empresa_Configuracao.UsuarioServidorProxy;
                        proxySettings.Senha = DrateVio.Virtual.Types.Empresa_Configuracao.SenhaServidorProxy;

                        ws.Proxy = Network.CreateWebProxy(proxySettings);

                        retornoWS = ws.nfeConsultaNF2(xml).OuterXml;


                        oTRetConsSitNFe = RetornaConsultaNFe(retornoWS);
                    }
                }

        #region LOG DE UTILIZAÇÃO
                // StackFrame(2) skips this method and its direct caller, so the log records the
                // method that called the caller.
                string ClasseMetodoAtual = (new System.Diagnostics.StackFrame(2)).GetMethod().ToString();
                int TipoEvento = 1;
                string DescricaoEvento = "Consulta Situação Documento";
                string ObsEvento = string.Format("UF: {0} Tipo documento: {1} Chave acesso: {2}", estadoParametroDocumentoEletronico.Sigla, estadoParametroDocumentoEletronico.TipoDocumento, pChaveAcesso);

                // Logging runs inside the try, so a failure here is logged and rethrown as a plain
                // exception even though the consultation itself succeeded.
                LogSistema.LogUtilizacaoServicos(TipoEvento, ClasseMetodoAtual, ObsEvento, DescricaoEvento);

                // cStat is compared with 678 through Equals. On a match, the text returned by
                // ConsultaLogSistema for this event description becomes the observation of a
                // second entry, described as improper use.
                if (oTRetConsSitNFe.cStat.Equals(678))
                {
                    ObsEvento = new LogSistema().ConsultaLogSistema("Consulta Situação Documento");

                    DescricaoEvento = "Consulta Situação Documento - Uso Indevido";

                    LogSistema.LogUtilizacaoServicos(TipoEvento, ClasseMetodoAtual, ObsEvento.ToString(), DescricaoEvento);
                }
        #endregion LOG DE UTILIZAÇÃO
            }
            catch (System.Net.WebException e)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(string.Format("Status: {0} - Error: {1}", e.Status, e.Message));

                switch (e.Status)
                {
                    case WebExceptionStatus.ConnectFailure:
                        throw new Exception("Falha na conexao com a SEFAZ.");
                    case WebExceptionStatus.Timeout:
                        throw new Exception("Conexao com a SEFAZ atingiu o tempo limite.");
                    default:
                        throw e;
                }
            }
            catch (Exception exc)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(exc.Message);
                throw new Exception(exc.Message);
            }
            return oTRetConsSitNFe;
        }

        /// <summary>
        /// Builds the SOAP header: cUF holds the IBGE state code as a decimal string, so 12 becomes
        /// "12", and versaoDados holds the layout version.
        /// </summary>
        private global::Services.WS.NFe.ConsultaNF.nfeCabecMsg RetornaCabecalho(string pVersaoLayout, int pUFIBGE)
        {
            global::Services.WS.NFe.ConsultaNF.nfeCabecMsg cabecMsgWS = new global::Services.WS.NFe.ConsultaNF.nfeCabecMsg();
            cabecMsgWS.cUF = pUFIBGE.ToString();
            cabecMsgWS.versaoDados = pVersaoLayout;
            return cabecMsgWS;
        }

        /// <summary>
        /// The DPEC header carries only versaoDados; pUFIBGE is accepted but not written to it.
        /// </summary>
        private global::Services.WS.NFe.DPEC.ConsultaNF.sceCabecMsg RetornaCabecalhoDPEC(string pVersaoLayout, int pUFIBGE)
        {
            global::Services.WS.NFe.DPEC.ConsultaNF.sceCabecMsg sceCabecMsgWS = new global::Services.WS.NFe.DPEC.ConsultaNF.sceCabecMsg();
            sceCabecMsgWS.versaoDados = pVersaoLayout;
            return sceCabecMsgWS;
        }

        /// <summary>
        /// Parses the service reply text into TRetConsSitNFe. It loads the text into an
        /// XmlDocument, writes it as UTF-8 into a memory stream, and deserializes from that stream.
        /// </summary>
        private TRetConsSitNFe RetornaConsultaNFe(string RetornoWS)
        {
            XmlDocument docRetorno = new XmlDocument();
            TRetConsSitNFe retConsSitNfe = new TRetConsSitNFe();

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (XmlTextWriter xtwRetorno = new XmlTextWriter((System.IO.Stream)ms, System.Text.Encoding.UTF8))
                {
                    // Malformed reply text throws XmlException here, outside the inner try, so it
                    // reaches the caller's general catch unchanged.
                    docRetorno.LoadXml(RetornoWS);
                    docRetorno.WriteContentTo(xtwRetorno);

                    xtwRetorno.Flush();
                    ms.Flush();
                    // Rewinding to position 0 is required; otherwise the reader would start after
                    // the written bytes and the serializer would see no document.
                    ms.Position = 0;
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(ms))
                    {
                        try
                        {
                            XmlSerializer oSerializer = new XmlSerializer(typeof(TRetConsSitNFe));
                            retConsSitNfe = (TRetConsSitNFe)oSerializer.Deserialize(sr);
                        }
                        catch (InvalidOperationException exc)
                        {
                            // XmlSerializer wraps parse problems in InvalidOperationException; the
                            // inner exception's text, which describes the actual problem, becomes
                            // the new message.
                            throw new Exception(exc.InnerException.ToString());
                        }
                        catch (Exception ex)
                        {
                            throw new Exception(ex.InnerException.ToString());
                        }
                    }
                }
            }
            return retConsSitNfe;
        }

        /// <summary>
        /// Produces a standalone cabecMsg header document. It fixes versao at 1.02, takes
        /// versaoDados from the state parameters, serializes indented with tabs in the NF-e default
        /// namespace, then reloads the bytes as an XmlDocument.
        /// </summary>
        public XmlNode nfeCabecMsg(DrateVio.Virtual.Types.Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico)
        {
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "http://www.portalfiscal.inf.br/nfe");

            cabecMsg cabecMsg = new cabecMsg();
            cabecMsg.versaoDados = estadoParametroDocumentoEletronico.VersaoLayout;
            cabecMsg.versao = "1.02";
            XmlSerializer serializer = new XmlSerializer(cabecMsg.GetType());
            XmlDocument docRetorno = new XmlDocument();

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                XmlTextWriter xtwRetorno = new XmlTextWriter(ms, System.Text.Encoding.UTF8);
                xtwRetorno.Formatting = Formatting.Indented;
                xtwRetorno.IndentChar = char.Parse("\t");
                xtwRetorno.Indentation = 1;

                serializer.Serialize(xtwRetorno, cabecMsg, ns);

                xtwRetorno.Flush();
                ms.Flush();

                // The stream is rewound so that docRetorno.Load reads the serialized header from
                // its start.
                ms.Position = 0;

                docRetorno.Load(ms);

                xtwRetorno.Close();
            }

            return docRetorno;
        }

        /// <summary>
        /// Passes both keys to the EDIWS SincronizarDocumentoEletronico call. When UrlEDIWS is null
        /// or empty, it returns CodigoRetorno false with a message and makes no call. Exceptions
        /// from the call are not caught here.
        /// </summary>
        public Retorno SincronizarEDIWS(string pChaveAcessoWS, string pChaveAcessoDocumento)
        {
            Retorno retorno = new Retorno();

            if (string.IsNullOrEmpty(DrateVio.Virtual.Util.Configuracoes.UrlEDIWS))
            {
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = "URL do EDIWS não foi configurada no Web.Config do DrateVioVirtual. Verifique.";
                return retorno;
            }

            // A new client is created for each call with its Url taken from configuration, and
            // only CodigoRetorno and DescricaoRetorno are copied back.
            global::Services.EDIWS.DrateVioVirtual2.RetornoDrateVioVirtual2Simples retornoDrateVioVirtual2 = new global::Services.EDIWS.DrateVioVirtual2.DrateVioVirtual2() { Url = DrateVio.Virtual.Util.Configuracoes.UrlEDIWS }.SincronizarDocumentoEletronico(pChaveAcessoWS, pChaveAcessoDocumento);
            retorno.CodigoRetorno = retornoDrateVioVirtual2.CodigoRetorno;
            retorno.DescricaoRetorno = retornoDrateVioVirtual2.DescricaoRetorno;
            return retorno;
        }

        /// <summary>
        /// Same synchronization, but the document is identified by its composite key fields instead
        /// of an access key, through SincronizarDocumentoEletronicoPKDoc.
        /// </summary>
        public Retorno SincronizarEDIWS(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            Retorno retorno = new Retorno();

            if (string.IsNullOrEmpty(DrateVio.Virtual.Util.Configuracoes.UrlEDIWS))
            {
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = "URL do EDIWS não foi configurada no Web.Config do DrateVioVirtual. Verifique.";
                return retorno;
            }

            global::Services.EDIWS.DrateVioVirtual2.RetornoDrateVioVirtual2Simples retornoDrateVioVirtual2 = new global::Services.EDIWS.DrateVioVirtual2.DrateVioVirtual2() { Url = DrateVio.Virtual.Util.Configuracoes.UrlEDIWS }.SincronizarDocumentoEletronicoPKDoc(pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissor, pDiferenciadorNumero, pSerie, pNumero);
            retorno.CodigoRetorno = retornoDrateVioVirtual2.CodigoRetorno;
            retorno.DescricaoRetorno = retornoDrateVioVirtual2.DescricaoRetorno;
            return retorno;
        }
    }
}
