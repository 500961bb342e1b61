/*
 * Cancels a CT-e in one of two ways: directly against the state web service, or by forwarding the
 * request to the EDIWS service. WSCancelaCTe loads the company configuration, takes its
 * certificate and proxy, and builds the message header from the state parameters. It then
 * validates the request XML against the schema and sends it. The reply node goes to GetRetorno,
 * which deserializes it into TRetCancCTe, and RetornaCancelaCTe pulls out its infCanc part.
 * CancelarPorEvento skips all of this and passes the cancellation to EDIWS, returning only its
 * code and description.
 */
#region .NET
using System.Net;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;

#endregion
#region DrateVio Virtual


using DrateVio.Virtual.BLL;
using DrateVio.Virtual.BLL.Common.XML;
using DrateVio.Virtual.BLL.CTe.XML;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.Util;
using DrateVio.Virtual.Util.Helpers;
using DrateVio.Virtual.Util.Structs;
using Estado_ParametroDocumentoEletronico = DrateVio.Virtual.Types.Estado_ParametroDocumentoEletronico;
#endregion

namespace DrateVio.Virtual.Services.CTe.Cancelamento
{
    /// <summary>
    /// Holds no instance state; the methods read the shared static values in
    /// Types.Empresa_Configuracao, which BLL.Empresa_Configuracao.Select fills.
    /// </summary>
    public class CancelamentoCTe
    {
        #region Construtores
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public CancelamentoCTe()
        {
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Validates the request against the schema, then sends it through the configured proxy and
        /// parses the reply. pGrupo and pEmpresa default to 1 and select the company configuration,
        /// for the certificate and the proxy.
        /// </summary>
        public TRetCancCTe WSCancelaCTe(System.Xml.XmlNode xmlNode, TAmb pAmbienteEmissao, Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico, Int32 pGrupo = 1, Int32 pEmpresa = 1)
        {
            try
            {
                #region Certificado Digital

                // Must run before the next line, because the certificate serial number is read
                // from the static configuration this call loads for the given group and company.
                BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                X509Certificate2 ObjX509Certificate2 = new AssinaturaDigital().GetCertificado(Types.Empresa_Configuracao.NumeroSerialCertificadoDigital);

                #endregion

                #region WebService
                XmlNode noRetorno = null;
                // The client is disposed when this block ends, so the reply is kept in noRetorno,
                // declared outside, for parsing afterwards.
                using (global::Services.WS.CTe.Cancelamento.CteCancelamento objCteCancelamento
                    = new global::Services.WS.CTe.Cancelamento.CteCancelamento())
                {
                    #region cteCabecMsg

                    // The SOAP header carries the state's IBGE code as text and the layout version
                    // the data follows.
                    global::Services.WS.CTe.Cancelamento.cteCabecMsg cteCabecMsg = new global::Services.WS.CTe.Cancelamento.cteCabecMsg();
                    cteCabecMsg.cUF = estadoParametroDocumentoEletronico.CodigoIBGEEstado.ToString();
                    cteCabecMsg.versaoDados = estadoParametroDocumentoEletronico.VersaoLayout;

                    // The company certificate is attached as a client certificate for the TLS
                    // connection to the service.
                    objCteCancelamento.ClientCertificates.Add(ObjX509Certificate2);

                    objCteCancelamento.cteCabecMsgValue = cteCabecMsg;

                    // Only TAmb.Item1 selects the production URL; any other environment value
                    // falls through to the homologation URL.
                    objCteCancelamento.Url = pAmbienteEmissao == TAmb.Item1 ? estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao : estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao;

                    #endregion

                    #region XML Validation

                    BLL.Util.GravaMensagem("Valida xml pedido cancelamento");

                    // SchemaXSD is used as a format string whose {0} takes the layout version. For
                    // example, a pattern "x_v{0}.xsd" with version "2.00" names "x_v2.00.xsd". An
                    // empty result means the XML is valid.
                    var mensagemXML = new ValidaDocumento().XML(estadoParametroDocumentoEletronico.TipoDocumento, xmlNode, String.Format(estadoParametroDocumentoEletronico.SchemaXSD, estadoParametroDocumentoEletronico.VersaoLayout));

                    // A validation failure is logged and thrown before any proxy setup or network
                    // call, so invalid XML is never sent.
                    if (mensagemXML != String.Empty)
                    {
                        BLL.Util.GravaMensagem(mensagemXML);
                        throw new Exception(mensagemXML);
                    }
                    #endregion

                    #region Recupera dados do Proxy
                    var proxy = new ProxySettings();

                    // Reloads the configuration so the proxy fields below come from the same group
                    // and company.
                    BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);

                    //Joga os valores que serão configurados no Proxy
                    proxy.Endereco = Types.Empresa_Configuracao.EnderecoServidorProxy;
                    proxy.Porta = Types.Empresa_Configuracao.PortaServidorProxy;
                    proxy.Usuario = Types.Empresa_Configuracao.UsuarioServidorProxy;
                    proxy.Senha = Types.Empresa_Configuracao.SenhaServidorProxy;

                    objCteCancelamento.Proxy = Network.CreateWebProxy(proxy);

                    #endregion

                    BLL.Util.GravaMensagem("Enviando xml para sefaz");

                    // This synchronous call is where WebException can arise; it is handled in the
                    // catch below.
                    noRetorno = objCteCancelamento.cteCancelamentoCT(xmlNode);

                }
                #endregion

                // Runs after the client is disposed, working only on the returned node.
                return GetRetorno(noRetorno);


            }
            catch (WebException webEx)
            {
                BLL.Util.GravaMensagem(string.Format("Status: {0} - Error: {1}", webEx.Status, webEx.Message));
                // Only connection failures and timeouts are turned into Portuguese messages; every
                // other status is rethrown as the original WebException.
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
            catch (Exception)
            {
                // Any non-web exception, including the validation failure thrown above, goes to
                // the caller unchanged.
                throw;
            }

        }
        /// <summary>
        /// Copies the node's OuterXml into a new XmlDocument and writes its content as UTF-8 into a
        /// memory stream. XmlSerializer then reads the stream back as TRetCancCTe. If the root
        /// element does not match the type's serialization, Deserialize throws
        /// InvalidOperationException.
        /// </summary>
        public TRetCancCTe GetRetorno(XmlNode RetornoWS)
        {
            var dXML = new XmlDocument();
            var retConsCancCT = new TRetCancCTe();
            using (var oMemoryStream = new MemoryStream())
            {
                using (var oXMLTextWriter = new XmlTextWriter(oMemoryStream, Encoding.UTF8))
                {

                    dXML.LoadXml(RetornoWS.OuterXml);
                    dXML.WriteContentTo(oXMLTextWriter);
                    oXMLTextWriter.Flush();

                    //Retorna Objeto
                    oMemoryStream.Flush();
                    // The writer leaves the stream at its end; rewinding to zero lets the reader
                    // see the bytes just written.
                    oMemoryStream.Position = 0;
                    using (var oStreamReader = new StreamReader(oMemoryStream))
                    {

                        var oXMLSerializer = new XmlSerializer(typeof(TRetCancCTe));

                        retConsCancCT = (TRetCancCTe)oXMLSerializer.Deserialize(oStreamReader);
                    }
                }
            }

            return retConsCancCT;
        }
        /// <summary>
        /// Returns the infCanc part of an already parsed reply, which is null if the reply had
        /// none.
        /// </summary>
        public TRetCancCTeInfCanc RetornaCancelaCTe(TRetCancCTe retCancCTe)
        {
            TRetCancCTeInfCanc infCanScef = null;

            try
            {
                infCanScef = retCancCTe.infCanc;
            }
            catch (InvalidOperationException ex)
            {
                // Both handlers throw a new Exception holding only the inner exception's text.
                throw new Exception(ex.InnerException.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.InnerException.ToString());
            }

            return infCanScef;
        }

        /// <summary>
        /// Cancela CTe a partir do EdiWS
        /// </summary>
        /// <param name="pChaveAcessoWS"></param>
        /// <param name="pTipoDocumento"></param>
        /// <param name="pGrupo"></param>
        /// <param name="pEmpresa"></param>
        /// <param name="pFilial"></param>
        /// <param name="pUnidade"></param>
        /// <param name="pDiferenciadorNumero"></param>
        /// <param name="pSerie"></param>
        /// <param name="pNumero"></param>
        /// <param name="pCodigoUsuario">Código do Usuário logado</param>
        /// <param name="pJustificativa">Justificativa com mínimo de 15 caracteres</param>
        /// <returns></returns>
        public Retorno CancelarPorEvento(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa)
        {
            var retorno = new Retorno();

            // When no EDIWS URL is configured, this returns a failure Retorno with a message and
            // makes no service call.
            if (string.IsNullOrEmpty(Configuracoes.UrlEDIWS))
            {
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = "URL do EDIWS não foi configurada no Web.Config do DrateVioVirtual. Verifique.";
                return retorno;
            }

            global::Services.EDIWS.DrateVioVirtual2.DrateVioVirtual2 edi = new global::Services.EDIWS.DrateVioVirtual2.DrateVioVirtual2();
            edi.Url = Configuracoes.UrlEDIWS;

            // null is passed positionally as the seventh argument, between pUnidade and
            // pDiferenciadorNumero; the other arguments are forwarded as received.
            var retornoDrateVioVirtual2 = edi.CancelamentoDocumentoEletronico(pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, null, pDiferenciadorNumero, pSerie, pNumero, pCodigoUsuario, pJustificativa);

            // Only the result code and description are copied from the EDIWS reply into the local
            // Retorno type.
            retorno.CodigoRetorno = retornoDrateVioVirtual2.CodigoRetorno;
            retorno.DescricaoRetorno = retornoDrateVioVirtual2.DescricaoRetorno;

            return retorno;
        }
        #endregion

    }
}
