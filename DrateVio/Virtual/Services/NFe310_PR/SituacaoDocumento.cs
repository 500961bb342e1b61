/*
 * Queries the status of an NF-e by access key through the generated ConsultaNF310.PR NfeConsulta3
 * client and parses the reply into a TRetConsSitNFe. Each WSRetornaSituacaoNFe overload fills a
 * TConsSitNFe and serializes it. It then sets the header from RetornaCabecalho plus the address,
 * client certificate and proxy, calls nfeConsultaNF and passes the reply's OuterXml to
 * RetornaConsultaNFe. The overload that takes a serial picks SCAN or DPEC addresses from the key,
 * logs usage, and can still return a parsed reply after a later error; the other takes its
 * certificate serial from company configuration. Settings are loaded with
 * Empresa_Configuracao.Select and read from static members right after, while nfeCabecMsg and
 * SincronizarEDIWS are separate helpers.
 */
using DrateVio.Virtual.BLL;
using DrateVio.Virtual.BLL.Common.XML;
using DrateVio.Virtual.BLL.NFe.XML;
using DrateVio.Virtual.Services.NFe;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.Util;
using DrateVio.Virtual.Util.Helpers;
using DrateVio.Virtual.Util.Structs;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Estado_ParametroDocumentoEletronico = DrateVio.Virtual.Types.Estado_ParametroDocumentoEletronico;

namespace DrateVio.Virtual.Services.NFe310_PR
{
    /// <summary>
    /// verifica a situação de um documento eletrônico
    /// layout: 3.10
    /// uf: PR
    /// </summary>
    public class SituacaoDocumento
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public SituacaoDocumento()
        {
        }

        /// <summary>
        /// verifica a situação de um documento eletrônico
        /// </summary>
        /// <param name="pChaveAcesso">chave de acesso</param>
        /// <param name="pAmbienteEmissaoDocumento">Identifica o Ambiente (1-Produção; 2-Homologação)</param>
        /// <param name="estadoParametroDocumentoEletronico">estado do parâmetro em que deseja efetuar a consulta</param>
        /// <param name="serial">Número serial do certificado digital</param>
        /// <returns>retorna o xml do documento</returns>        
        public DrateVio.Virtual.BLL.NFe.XML.TRetConsSitNFe WSRetornaSituacaoNFe(string pChaveAcesso, int pAmbienteEmissaoDocumento, Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico, string serial)
        {
            // Index 34 is the 35th character of the key, read as one digit: '3' chooses the SCAN
            // addresses, '4' the DPEC ones, and any other digit the state parameter's. Too short a
            // key or a non-digit there throws before the try, without a GravaMensagem record.
            int numeroModelo = Convert.ToInt32(pChaveAcesso.Substring(34, 1));
            string url = "";
            // In every branch, environment 1 means production; any other number, not only 2, means
            // homologation.
            if (numeroModelo == 3) //SCAN
            {
                url = pAmbienteEmissaoDocumento == 01 ? Configuracoes.WebServiceScanProdNfeConsulta2 : Configuracoes.WebServiceScanHomNfeConsulta2;
            }
            else if (numeroModelo == 4)
            {
                url = pAmbienteEmissaoDocumento == 01 ? Configuracoes.WebServiceDPECProdNfeConsulta2 : Configuracoes.WebServiceDPECHomNfeConsulta2;               
            }
            else
            {
                url = pAmbienteEmissaoDocumento == 01 ? estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao : estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao;
            }            
           
            DrateVio.Virtual.BLL.NFe.XML.TConsSitNFe rConsS = new TConsSitNFe();
            DrateVio.Virtual.BLL.NFe.XML.TRetConsSitNFe rConRet = new TRetConsSitNFe();
            DrateVio.Virtual.BLL.NFe.XML.TConsDPEC tDPEC = new TConsDPEC();
            Serializacao objNFeSerializacao = new Serializacao();
            //recupera os dados do certificado digital através do serial
            X509Certificate2 x509 = new DrateVio.Virtual.Util.AssinaturaDigital().GetCertificado(serial);
            rConsS.chNFe = pChaveAcesso;
            // The environment code follows the same rule: Item1 for 1, Item2 otherwise.
            rConsS.tpAmb = pAmbienteEmissaoDocumento == 01 ? TAmb.Item1 : TAmb.Item2;
            rConsS.versao = estadoParametroDocumentoEletronico.VersaoLayout;
            rConsS.xServ = "CONSULTAR";
            try
            {
                XmlNode xmlnfe = null;
                XmlSerializerNamespaces nfeXmlns = new XmlSerializerNamespaces();
                // An empty prefix makes the NF-e namespace the default namespace of the serialized
                // request.
                nfeXmlns.Add("", "http://www.portalfiscal.inf.br/nfe");

                xmlnfe = objNFeSerializacao.GetMemoryXML(typeof(DrateVio.Virtual.BLL.NFe.XML.TConsSitNFe), rConsS, nfeXmlns);

                // NfeConsulta3 is disposed at the end of the block, whether or not the call
                // succeeds.
                using (global::Services.WS.NFe.ConsultaNF310.PR.NfeConsulta3 objNfeConsulta = new global::Services.WS.NFe.ConsultaNF310.PR.NfeConsulta3())
                {
                    string retornoWS = string.Empty;
                    // Header values come from the state parameter: the IBGE code as cUF and the
                    // layout version as versaoDados.
                    objNfeConsulta.nfeCabecMsgValue = RetornaCabecalho(estadoParametroDocumentoEletronico.VersaoLayout, estadoParametroDocumentoEletronico.CodigoIBGEEstado);
                    objNfeConsulta.Url = url;
                    objNfeConsulta.ClientCertificates.Add(x509);

                    ProxySettings ps = new ProxySettings();
                    // Proxy data here is always that of group 1, company 1, read from the static
                    // Types.Empresa_Configuracao fields just after Select.
                    DrateVio.Virtual.BLL.Empresa_Configuracao.Select(1, 1);
                    ps.Endereco = DrateVio.Virtual.Types.Empresa_Configuracao.EnderecoServidorProxy;
                    ps.Porta = DrateVio.Virtual.Types.Empresa_Configuracao.PortaServidorProxy;
                    ps.Usuario = DrateVio.Virtual.Types.Empresa_Configuracao.UsuarioServidorProxy;
                    ps.Senha = DrateVio.Virtual.Types.Empresa_Configuracao.SenhaServidorProxy;
                    objNfeConsulta.Proxy = Network.CreateWebProxy(ps);
                    // OuterXml turns the returned node into text for RetornaConsultaNFe.
                    retornoWS = objNfeConsulta.nfeConsultaNF(xmlnfe).OuterXml;

                    rConRet = RetornaConsultaNFe(retornoWS);

                    // StackFrame(2) skips this method and its direct caller, so the logged method
                    // is the one that called the caller.
                    var langMethod = new StackFrame(2).GetMethod().ToString();
                    int tipoDocumento = (int)Enumerador.TipoDocumentoSistema.DocumentoEltronico;
                    string msg;
                    string operacao = "Consulta Documento";
                    // The key in the log text is chNFe from the parsed reply, which is why logging
                    // waits until parsing is done.
                    msg = string.Format("UF: {0} Tipo documento: {1} Chave acesso: {2}", estadoParametroDocumentoEletronico.Sigla,estadoParametroDocumentoEletronico.TipoDocumento, rConRet.chNFe);
                    LogSistema.LogUtilizacaoServicos(tipoDocumento, langMethod, msg, operacao);

                    // The misuse entry is added only when cStat equals 678 and
                    // LogarUtilizacaoServicosSefaz reads as true. With the setting absent
                    // Convert.ToBoolean gives false, and with an unrecognised value it throws into
                    // the general catch.
                    if (rConRet.cStat.Equals(678))
                    {
                        if (Convert.ToBoolean(ConfigurationManager.AppSettings["LogarUtilizacaoServicosSefaz"]))
                        {
                            // Its text is the result of ConsultaLogSistema for 'Consulta
                            // Documento', replacing msg.
                            msg = new LogSistema().ConsultaLogSistema("Consulta Documento"); //Consultar
                            operacao = "Consulta Documento - Uso Indevido";
                            LogSistema.LogUtilizacaoServicos(tipoDocumento, langMethod, msg.ToString(), operacao);
                        }
                    }
                }
            }
            catch (WebException wex)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(string.Format("Status: {0} - Error: {1}", wex.Status, wex.Message));

                // Only ConnectFailure and Timeout are translated into Portuguese messages; other
                // statuses rethrow the caught WebException. These throws leave the method
                // directly, not through the general catch below.
                switch (wex.Status)
                {
                    case WebExceptionStatus.ConnectFailure:
                        throw new Exception("Falha na conexao com a SEFAZ.");
                    case WebExceptionStatus.Timeout:
                        throw new Exception("Conexao com a SEFAZ atingiu o tempo limite.");
                    default:
                        throw wex;
                }
            }
            catch (Exception err)
            {
                // Any other error is recorded. One that came before parsing is rethrown; one that
                // came during logging leaves the caller the parsed response in rConRet.
                DrateVio.Virtual.BLL.Util.GravaMensagem(err.Message);
                // The rethrown Exception keeps err's message only.
                if (rConRet.cStat == null)
                    throw new Exception(err.Message);
                return rConRet;
            }

            return rConRet;
        }

        /// <summary>
        /// This overload takes the address only from the state parameter, with no SCAN or DPEC
        /// choice, writes no usage log and rethrows every error.
        /// </summary>
        public DrateVio.Virtual.BLL.NFe.XML.TRetConsSitNFe WSRetornaSituacaoNFe(string pChaveAcesso, int pAmbienteEmissaoDocumento, Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico, int pGrupo = 1, int pEmpresa = 1)
        {
            DrateVio.Virtual.BLL.NFe.XML.TConsSitNFe rConsS = new TConsSitNFe();
            DrateVio.Virtual.BLL.NFe.XML.TRetConsSitNFe rConRet = new TRetConsSitNFe();
            Serializacao objNFeSerializacao = new Serializacao();
            //recupera os dados do certificado digital através do serial
            DrateVio.Virtual.BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
            // The serial comes from the company configuration loaded for pGrupo and pEmpresa, both
            // 1 when omitted. A call without a fourth argument binds to this overload, because the
            // other needs a string serial.
            X509Certificate2 x509 = new DrateVio.Virtual.Util.AssinaturaDigital().GetCertificado(DrateVio.Virtual.Types.Empresa_Configuracao.NumeroSerialCertificadoDigital);
            rConsS.chNFe = pChaveAcesso;
            rConsS.tpAmb = pAmbienteEmissaoDocumento == 01 ? TAmb.Item1 : TAmb.Item2;
            rConsS.versao = estadoParametroDocumentoEletronico.VersaoLayout;
            rConsS.xServ = "CONSULTAR";
            try
            {
                XmlSerializerNamespaces nfeXmlns = new XmlSerializerNamespaces();
                nfeXmlns.Add("", "http://www.portalfiscal.inf.br/nfe");
                XmlNode xmlnfe = objNFeSerializacao.GetMemoryXML(typeof(DrateVio.Virtual.BLL.NFe.XML.TConsSitNFe), rConsS, nfeXmlns);
                using (global::Services.WS.NFe.ConsultaNF310.PR.NfeConsulta3 objNfeConsulta = new global::Services.WS.NFe.ConsultaNF310.PR.NfeConsulta3())
                {
                    string retornoWS = string.Empty;
                    objNfeConsulta.nfeCabecMsgValue = RetornaCabecalho(estadoParametroDocumentoEletronico.VersaoLayout, estadoParametroDocumentoEletronico.CodigoIBGEEstado);
                    // The production address is used only for environment 1; any other value gets
                    // the homologation address.
                    objNfeConsulta.Url = pAmbienteEmissaoDocumento == 01 ? estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao : estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao;
                    objNfeConsulta.ClientCertificates.Add(x509);

                    ProxySettings ps = new ProxySettings();
                    // Select is called again with the same group and company before the proxy
                    // fields are read, so the proxy follows the caller's company.
                    DrateVio.Virtual.BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                    ps.Endereco = DrateVio.Virtual.Types.Empresa_Configuracao.EnderecoServidorProxy;
                    ps.Porta = DrateVio.Virtual.Types.Empresa_Configuracao.PortaServidorProxy;
                    ps.Usuario = DrateVio.Virtual.Types.Empresa_Configuracao.UsuarioServidorProxy;
                    ps.Senha = DrateVio.Virtual.Types.Empresa_Configuracao.SenhaServidorProxy;
                    objNfeConsulta.Proxy = Network.CreateWebProxy(ps);
                    retornoWS = objNfeConsulta.nfeConsultaNF(xmlnfe).OuterXml;
                    rConRet = RetornaConsultaNFe(retornoWS);
                }
            }
            catch (WebException wex)
            {
                // ConnectFailure and Timeout are replaced by plain Exceptions; other statuses are
                // rethrown as they are.
                DrateVio.Virtual.BLL.Util.GravaMensagem(string.Format("Status: {0} - Error: {1}", wex.Status, wex.Message));

                switch (wex.Status)
                {
                    case WebExceptionStatus.ConnectFailure:
                        throw new Exception("Falha na conexao com a SEFAZ.");
                    case WebExceptionStatus.Timeout:
                        throw new Exception("Conexao com a SEFAZ atingiu o tempo limite.");
                    default:
                        throw wex;
                }
            }
            catch (Exception err)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(err.Message);
                // Every other failure, even after a reply was parsed, becomes a new Exception
                // holding only the message.
                throw new Exception(err.Message); 
            }

            return rConRet;
        }

        /// <summary>
        /// retorna o cabeçalho da mensagem
        /// </summary>
        /// <param name="pVersaoLayout">versao do layout</param>
        /// <param name="pUFIBGE">codigo da UF do emitente do documento</param>
        /// <returns>cabecalho da mensagem</returns>
        private global::Services.WS.NFe.ConsultaNF310.PR.nfeCabecMsg RetornaCabecalho(string pVersaoLayout, int pUFIBGE)
        {
            global::Services.WS.NFe.ConsultaNF310.PR.nfeCabecMsg cabec = new global::Services.WS.NFe.ConsultaNF310.PR.nfeCabecMsg();

            // cUF is the plain decimal text of the code; for example, 41 gives "41".
            cabec.cUF = pUFIBGE.ToString();
            cabec.versaoDados = pVersaoLayout;

            return cabec;
        }

        /// <summary>
        /// Builds the DPEC header with versaoDados only; pUFIBGE is not read.
        /// </summary>
        private global::Services.WS.NFe.DPEC.ConsultaNF.sceCabecMsg RetornaCabecalhoDPEC(string pVersaoLayout, int pUFIBGE)
        {
            global::Services.WS.NFe.DPEC.ConsultaNF.sceCabecMsg cabec = new global::Services.WS.NFe.DPEC.ConsultaNF.sceCabecMsg();

            cabec.versaoDados = pVersaoLayout;

            return cabec;
        }

        /// <summary>
        /// recupera os dados da consulta
        /// </summary>
        /// <param name="RetornoWS">xml recuperado do webservice</param>
        /// <returns></returns>
        private DrateVio.Virtual.BLL.NFe.XML.TRetConsSitNFe RetornaConsultaNFe(string RetornoWS)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities in the reply are not fetched.
            doc.XmlResolver = null;
            DrateVio.Virtual.BLL.NFe.XML.TRetConsSitNFe rConRet = new TRetConsSitNFe();
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlTextWriter xmlWriter = new XmlTextWriter(stream, System.Text.Encoding.UTF8))
                {
                    // LoadXml is outside the try, so unparsable reply text surfaces as the
                    // XmlException itself.
                    doc.LoadXml(RetornoWS);
                    doc.WriteContentTo(xmlWriter);
                    // Flush moves buffered output into the stream, and the rewind lets the reader
                    // start at the first byte so Deserialize sees the whole reply.
                    xmlWriter.Flush();
                    stream.Flush();
                    stream.Position = 0;
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        try
                        {
                            XmlSerializer xmldes = new XmlSerializer(typeof(DrateVio.Virtual.BLL.NFe.XML.TRetConsSitNFe));

                            rConRet = (DrateVio.Virtual.BLL.NFe.XML.TRetConsSitNFe)xmldes.Deserialize(sr);
                        }
                        catch (InvalidOperationException ex)
                        {
                            // An InvalidOperationException from Deserialize carries the cause in
                            // InnerException, and the new Exception's message is that inner
                            // exception's full ToString text.
                            throw new Exception(ex.InnerException.ToString());
                        }
                        catch (Exception err)
                        {
                            // Any other exception is wrapped the same way, from its
                            // InnerException.
                            throw new Exception(err.InnerException.ToString());
                        }

                    }
                }
            }

            return rConRet;
        }

        /// <summary>
        /// Cria o cabecalho e Serializa
        /// </summary>
        /// <returns></returns>
        public XmlNode nfeCabecMsg(Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico)
        {
            // Builds a cabecMsg with versao fixed at 1.02 and versaoDados from the state
            // parameter, serializes it and returns the loaded XmlDocument as the XmlNode. No
            // method of this class calls it.
            XmlSerializerNamespaces s = new XmlSerializerNamespaces();
            s.Add("", "http://www.portalfiscal.inf.br/nfe");
            cabecMsg cab = new cabecMsg();
            cab.versaoDados = estadoParametroDocumentoEletronico.VersaoLayout;
            cab.versao = "1.02";
            XmlSerializer x = new XmlSerializer(typeof(cabecMsg));
            XmlDocument xd = new XmlDocument();

            using (MemoryStream stream = new MemoryStream())
            {
                XmlTextWriter xmlWriter = new XmlTextWriter(stream, System.Text.Encoding.UTF8);
                xmlWriter.Formatting = Formatting.Indented;
                // Indentation is one tab per nesting level.
                xmlWriter.IndentChar = Char.Parse(@"	");
                xmlWriter.Indentation = 1;
                x.Serialize(xmlWriter, cab, s);
                xmlWriter.Flush();
                stream.Flush();
                // Rewinding after the flush lets XmlDocument.Load read the serialized header from
                // its start.
                stream.Position = 0;
                xd.Load(stream);
                xmlWriter.Close();
            }

            return xd;
        }

        /// <summary>
        /// Sincronizar com o Servidor do EDI WebService os documentos eletronicos para os
        /// processos que não foram notificados corretamente
        /// </summary>
        /// <param name="pChaveAcessoWS">Chave de acesso para efetuar o login do serviço</param>
        /// <param name="pChaveAcessoDocumento">Chave de acesso do documento que deseja sincronizar</param>
        /// <returns></returns>
        public DrateVio.Virtual.Types.Retorno SincronizarEDIWS(string pChaveAcessoWS, string pChaveAcessoDocumento)
        {
            DrateVio.Virtual.Types.Retorno retorno = new DrateVio.Virtual.Types.Retorno();
            // Without a configured UrlEDIWS no call is made; the result carries false and a
            // message asking to check the configuration.
            if (string.IsNullOrEmpty(Configuracoes.UrlEDIWS))
            {
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = "URL do EDIWS não foi configurada no Web.Config do DrateVioVirtual. Verifique.";
                return retorno;
            }

            global::Services.EDIWS.DrateVioVirtual2.DrateVioVirtual2 objEDIWS = new global::Services.EDIWS.DrateVioVirtual2.DrateVioVirtual2();
            objEDIWS.Url = Configuracoes.UrlEDIWS;

            // Errors from the remote call are not caught here; on success CodigoRetorno and
            // DescricaoRetorno are copied as returned.
            global::Services.EDIWS.DrateVioVirtual2.RetornoDrateVioVirtual2Simples objRetornoWS = objEDIWS.SincronizarDocumentoEletronico(pChaveAcessoWS, pChaveAcessoDocumento);
            retorno.CodigoRetorno = objRetornoWS.CodigoRetorno;
            retorno.DescricaoRetorno = objRetornoWS.DescricaoRetorno;

            return retorno;
        }        
    }
}
