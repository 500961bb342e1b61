/*
 * Queries the availability of the CT-e status web service, either directly over SOAP with a client
 * certificate or through a separate EDI web service. WSConsultaStatusServico loads the company
 * configuration, finds the certificate by serial number, builds a TConsStatServ request and sends
 * it through CteStatusServico behind a configured proxy. It then saves the request and response
 * XML under a folder chosen by document type and state code, and deserializes the response through
 * RetornoConsultaStatusServico. The folder map and the serializer namespace collection are
 * instance fields reused on every call. StatusServicoEDIWS instead asks the remote EDI service and
 * copies its code and description into a Retorno.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Collections;
using System.Xml;
using Services.WS.CTe.StatusServico;
using DrateVio.Virtual.BLL.CTe.XML;
using DrateVio.Virtual.Util;

namespace DrateVio.Virtual.Services.CTe
{
    public class StatusServicoCTe
    {
        XmlSerializerNamespaces xmlSerializerNamespaces = new XmlSerializerNamespaces();
        /// <summary>
        /// Maps a document type code to a relative subfolder, for example 6 to "CTe\Rodo\". A code
        /// that is not a key yields null, which string concatenation treats as empty, so those
        /// files land directly under the state code folder.
        /// </summary>
        Hashtable tipoDocumentoHash = new Hashtable();

        public StatusServicoCTe()
        { }

        private void FillHashTipoDocumento()
        {
            // Clearing first is required because Hashtable.Add throws on a duplicate key, and this
            // runs on every query made by the same instance.
            tipoDocumentoHash.Clear();

            tipoDocumentoHash.Add(6, @"CTe\Rodo\");
            tipoDocumentoHash.Add(12, @"NFe\");
            tipoDocumentoHash.Add(97, @"CTe\Aereo\");

        }

        private X509Certificate2 GetCertificado(string serialNumber)
        {


            // Searches the LocalMachine TrustedPeople store; OpenExistingOnly makes Open throw if
            // that store does not exist.
            X509Store x509CertificateStore = new X509Store(StoreName.TrustedPeople, StoreLocation.LocalMachine);
            x509CertificateStore.Open(OpenFlags.OpenExistingOnly);

            // With validOnly set to false, certificates match regardless of validity, and when
            // several match the first one is returned.
            X509Certificate2Collection x509ColecaoCertificados = x509CertificateStore.Certificates.Find(
                X509FindType.FindBySerialNumber, serialNumber, false);

            if (x509ColecaoCertificados.Count == 0)
            {
                throw new Exception("Nenhum certificado digital foi encontrado ou certificado vencido ");
            }

            return x509ColecaoCertificados[0];
        }
        /// <summary>
        /// pTipoDocumento selects the archive subfolder, and pGrupo and pEmpresa select the company
        /// configuration. Any non-web exception is logged and swallowed, so the caller then
        /// receives the empty TRetConsStatServCTe created here.
        /// </summary>
        public DrateVio.Virtual.BLL.CTe.XML.TRetConsStatServCTe WSConsultaStatusServico(int pTipoDocumento, Types.Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico, int pGrupo = 1, int pEmpresa = 1)
        {
            DrateVio.Virtual.BLL.CTe.XML.TRetConsStatServCTe tRetConsStatServCTeRetorno = new BLL.CTe.XML.TRetConsStatServCTe();

            try
            {
                //Pega o certificado digital a ser usado                            
                FillHashTipoDocumento();
                // Select fills the static Types.Empresa_Configuracao, which the next line reads,
                // so it must run first.
                BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                X509Certificate2 x509Certificado = GetCertificado(DrateVio.Virtual.Types.Empresa_Configuracao.NumeroSerialCertificadoDigital);

                Serializacao serializar = new Serializacao();
                XmlNode CTedadosXML = null;
                string strRetorno = string.Empty;

                // One GUID names both the request and response files, so each saved pair can be
                // matched up.
                string Waleatorio = Guid.NewGuid().ToString();
                // For type 97 the path is CaminhoStatusServico + "CTe\Aereo\" + the state code +
                // "\". The state code here comes from Types.Unidade_Parametro, while the cUF
                // header uses estadoParametroDocumentoEletronico.
                string path = Serializacao.CaminhoStatusServico + tipoDocumentoHash[pTipoDocumento] + Types.Unidade_Parametro.CodigoIBGEEstado + "\\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                using (CteStatusServico CTeConsultaStatus = new CteStatusServico())
                {
                    BLL.CTe.XML.TConsStatServ ConsultaStatus = new BLL.CTe.XML.TConsStatServ();
                    // A value of 1 selects TAmb.Item1 here and the production URL below; any other
                    // value selects Item2 and the homologation URL, so both choices read the same
                    // flag.
                    ConsultaStatus.tpAmb = (Types.Unidade_Parametro.Emitirdocumentoeletronico == 1 ? Virtual.BLL.Common.XML.TAmb.Item1 : Virtual.BLL.Common.XML.TAmb.Item2);
                    ConsultaStatus.versao = estadoParametroDocumentoEletronico.VersaoLayout;
                    ConsultaStatus.xServ = "STATUS";

                    xmlSerializerNamespaces.Add(string.Empty, "http://www.portalfiscal.inf.br/cte");

                    cteCabecMsg cteCabecStatusServico = new cteCabecMsg();
                    CTeConsultaStatus.Url = (Types.Unidade_Parametro.Emitirdocumentoeletronico == 1 ? estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao : estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao);
                    cteCabecStatusServico.cUF = estadoParametroDocumentoEletronico.CodigoIBGEEstado.ToString();
                    cteCabecStatusServico.versaoDados = estadoParametroDocumentoEletronico.VersaoLayout;

                    // The certificate is attached to the client so it can be used for TLS client
                    // authentication.
                    CTeConsultaStatus.ClientCertificates.Add(x509Certificado);
                    CTeConsultaStatus.cteCabecMsgValue = cteCabecStatusServico;

                    DrateVio.Virtual.BLL.Util.GravaMensagem("Gerando xml para consulta de STATUS");
                    CTedadosXML = serializar.GetMemoryXML(typeof(BLL.CTe.XML.TConsStatServ), ConsultaStatus, xmlSerializerNamespaces);

                    #region Proxy

                    Util.Structs.ProxySettings proxySettings = new Util.Structs.ProxySettings();

                    // The proxy fields below are read from the configuration as reloaded by this
                    // Select for the same group and company.
                    BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);

                    proxySettings.Endereco = Types.Empresa_Configuracao.EnderecoServidorProxy;
                    proxySettings.Porta = Types.Empresa_Configuracao.PortaServidorProxy;
                    proxySettings.Usuario = Types.Empresa_Configuracao.UsuarioServidorProxy;
                    proxySettings.Senha = Types.Empresa_Configuracao.SenhaServidorProxy;

                    CTeConsultaStatus.Proxy = DrateVio.Virtual.Util.Helpers.Network.CreateWebProxy(proxySettings);

                    #endregion

                    DrateVio.Virtual.BLL.Util.GravaMensagem("Enviando XML para SEFAZ");
                    // The response node is turned into a string once, and that string is both
                    // archived and deserialized.
                    strRetorno = CTeConsultaStatus.cteStatusServicoCT(CTedadosXML).OuterXml;
                    DrateVio.Virtual.BLL.Util.GravaMensagem("Obtive o retorno da SEFAZ");

                    #region Salva XML envio
                    // Both files are written only after the SOAP call returns, so a failed call
                    // leaves nothing on disk.
                    string NomeArqEnvio = path + Waleatorio + "-envio.xml";

                    XmlDocument xmlArquivo = new XmlDocument();
                    xmlArquivo.LoadXml(CTedadosXML.OuterXml);
                    xmlArquivo.Save(NomeArqEnvio);
                    #endregion

                    #region Salva XML retorno
                    string NomeArqRetorno = path + Waleatorio + "-retorno.xml";

                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(strRetorno);
                    xmlDocument.Save(NomeArqRetorno);

                    #endregion
                }


                // Parsing runs after the web service client has been disposed, using only the
                // saved response string.
                tRetConsStatServCTeRetorno = RetornoConsultaStatusServico(strRetorno);

            }
            catch (WebException webEx)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(string.Format("Status: {0} - Error: {1}", webEx.Status, webEx.Message));

                // Connection failures and timeouts become exceptions with fixed messages, and
                // every other status is rethrown. Because these throws happen inside a catch
                // block, the general catch below does not handle them and they reach the caller.
                switch (webEx.Status)
                {
                    case WebExceptionStatus.ConnectFailure:
                        throw new Exception("Falha na conexao com a SEFAZ.");

                    case WebExceptionStatus.Timeout:
                        throw new Exception("Conexao com a SEFAZ atingiu o tempo limite.");


                    default:
                        throw webEx;
                }

            }
            catch (Exception ex)
            {
                // Any other exception, including those rethrown by RetornoConsultaStatusServico,
                // is only logged here.
                DrateVio.Virtual.BLL.Util.GravaMensagem(ex.Message);
            }
            return tRetConsStatServCTeRetorno;
        }

        /// <summary>
        /// Writes the response XML into a UTF-8 memory stream and deserializes TRetConsStatServCTe
        /// from it.
        /// </summary>
        private TRetConsStatServCTe RetornoConsultaStatusServico(string RetornoWS)
        {
            XmlDocument xmlRetorno = new XmlDocument();
            TRetConsStatServCTe retorno = new TRetConsStatServCTe();

            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlTextWriter xmlWriter = new XmlTextWriter(stream, Encoding.UTF8))
                {
                    xmlRetorno.LoadXml(RetornoWS);
                    xmlRetorno.WriteContentTo(xmlWriter);
                    xmlWriter.Flush();
                    stream.Flush();
                    // Rewinding is needed because the writer leaves the position at the end, and a
                    // reader starting there would see no data.
                    stream.Position = 0;

                    //Le o XML do stream
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        // The serializer maps the root element to TRetConsStatServCTe; a root or
                        // namespace that does not match raises InvalidOperationException.
                        XmlSerializer xmlSerializer = new XmlSerializer(typeof(TRetConsStatServCTe));

                        try
                        {
                            retorno = (TRetConsStatServCTe)xmlSerializer.Deserialize(sr);
                        }
                        catch (InvalidOperationException Ex)
                        {
                            // Both catch blocks log the error and throw a new Exception that
                            // carries only the message.
                            DrateVio.Virtual.BLL.Util.GravaMensagem(string.Format("{0}\t{1}\n", Ex.Message, Ex.InnerException, Ex.StackTrace));
                            throw new Exception(Ex.Message);
                        }
                        catch (Exception Ex)
                        {
                            DrateVio.Virtual.BLL.Util.GravaMensagem(string.Format("{0}\t{1}\n", Ex.Message, Ex.InnerException, Ex.StackTrace));
                            throw new Exception(Ex.Message);
                        }
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Returns CodigoRetorno false with an explanation when no EDI URL is configured, without
        /// making any remote call. Otherwise it passes every argument through to the remote
        /// service.
        /// </summary>
        public DrateVio.Virtual.Types.Retorno StatusServicoEDIWS(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            Types.Retorno pRetorno = new Types.Retorno();

            if (string.IsNullOrEmpty(DrateVio.Virtual.Util.Configuracoes.UrlEDIWS))
            {
                pRetorno.CodigoRetorno = false;
                pRetorno.DescricaoRetorno = "URL do EDIWS não foi configurada no Web.Config do DrateVioVirtual. Verifique.";
                return pRetorno;
            }

            global::Services.EDIWS.DrateVioVirtual2.DrateVioVirtual2 DrateVioVirtual2 = new global::Services.EDIWS.DrateVioVirtual2.DrateVioVirtual2();
            DrateVioVirtual2.Url = DrateVio.Virtual.Util.Configuracoes.UrlEDIWS;

            // Exceptions from this remote call are not caught here and propagate to the caller.
            global::Services.EDIWS.DrateVioVirtual2.RetornoDrateVioVirtual2Simples retornoSimples = DrateVioVirtual2.ConsultarStatusServico(pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade);

            pRetorno.CodigoRetorno = retornoSimples.CodigoRetorno;
            pRetorno.DescricaoRetorno = retornoSimples.DescricaoRetorno;

            return pRetorno;

        }

    }
}
