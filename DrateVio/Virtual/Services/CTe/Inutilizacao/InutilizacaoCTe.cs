/*
 * Voids a range of CT-e numbers through the SEFAZ web service and turns the XML reply into typed
 * objects, or passes the same request to the EDIWS service instead. WSInutilizaCTe loads the
 * company configuration and takes the certificate, endpoint and proxy from shared static settings.
 * It validates the request against the state schema, posts it, and hands the reply node to
 * GetRetorno for deserialization. RetornaInutilizaCTe then extracts the infInut part of that
 * result. InutilizarFaixaEDIWS skips SEFAZ and forwards the range parameters to EDIWS.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using DrateVio.Virtual.Util;
using DrateVio.Virtual.Util.Helpers;
using DrateVio.Virtual.Util.Structs;
using DrateVio.Virtual.BLL;
using DrateVio.Virtual.BLL.Common.XML;
using DrateVio.Virtual.BLL.CTe.XML;
using Services.EDIWS.DrateVioVirtual2;
using DrateVio.Virtual.Types;
using Empresa_Configuracao = DrateVio.Virtual.Types.Empresa_Configuracao;
using Unidade_Parametro = DrateVio.Virtual.Types.Unidade_Parametro;
using Estado_ParametroDocumentoEletronico = DrateVio.Virtual.Types.Estado_ParametroDocumentoEletronico;

namespace DrateVio.Virtual.Services.CTe.Inutilizacao
{
    /// <summary>
    /// Has no fields, so each call depends only on its arguments and on the shared
    /// Empresa_Configuracao and Unidade_Parametro values.
    /// </summary>
    public class InutilizacaoCTe
    {
        public InutilizacaoCTe()
        {
        }

        /// <summary>
        /// Validates the voiding request against the state XSD and posts it with the company
        /// certificate and proxy. The schema type comes from
        /// estadoParametroDocumentoEletronico.TipoDocumento. Group and company default to 1 and
        /// select the certificate and the proxy.
        /// </summary>
        public TRetInutCTe WSInutilizaCTe(XmlNode xmlNode, Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico, int pGrupo = 1, int pEmpresa = 1)
        {
            try
            {
                //Pega o certificado digital
                BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                // Select runs first because the certificate serial number is then read from the
                // static Empresa_Configuracao values for that group and company.
                X509Certificate2 certificado = new AssinaturaDigital().GetCertificado(Empresa_Configuracao.NumeroSerialCertificadoDigital);
                TRetInutCTe retorno = new TRetInutCTe();                

                // The client is disposed when the block ends. Its URL is the production address
                // only when Unidade_Parametro.Emitirdocumentoeletronico is 1, and the homologation
                // address for any other value, such as 0 or 2.
                using (global::Services.WS.CTe.Inutilizacao.CteInutilizacao Embarcador = new global::Services.WS.CTe.Inutilizacao.CteInutilizacao())
                {
                    //Pega a URL do WebService
                    Embarcador.Url = Unidade_Parametro.Emitirdocumentoeletronico == 1 ? estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao : estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao;

                    //CABEÇALHO SOAP
                    global::Services.WS.CTe.Inutilizacao.cteCabecMsg cabec = new global::Services.WS.CTe.Inutilizacao.cteCabecMsg();
                    // The SOAP header carries the state's IBGE code as text and the layout
                    // version, which is the same version placed into the schema name below.
                    cabec.cUF = estadoParametroDocumentoEletronico.CodigoIBGEEstado.ToString();
                    cabec.versaoDados = estadoParametroDocumentoEletronico.VersaoLayout;

                    // The certificate has to be attached before cteInutilizacaoCT is called,
                    // because it is offered as the client certificate for the connection.
                    Embarcador.ClientCertificates.Add(certificado);
                    Embarcador.cteCabecMsgValue = cabec;


                    //Valida XSD
                    string Mensagem = new ValidaDocumento().XML(estadoParametroDocumentoEletronico.TipoDocumento, xmlNode, string.Format(estadoParametroDocumentoEletronico.SchemaXSD, estadoParametroDocumentoEletronico.VersaoLayout));
                    // Only an empty message counts as valid, and any {0} in SchemaXSD receives
                    // VersaoLayout. A non-empty message is logged and thrown, so an invalid
                    // request is never sent.
                    if (Mensagem != String.Empty)
                    {
                        BLL.Util.GravaMensagem(Mensagem);

                        throw new Exception(Mensagem);
                    }

                    #region Busca informações do proxy
                    ProxySettings proxySettings = new ProxySettings();
                    // Select is called again before the proxy fields are read, so they come from
                    // the same group and company as the certificate.
                    BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                    proxySettings.Endereco = Empresa_Configuracao.EnderecoServidorProxy;
                    proxySettings.Porta = Empresa_Configuracao.PortaServidorProxy;
                    proxySettings.Usuario = Empresa_Configuracao.UsuarioServidorProxy;
                    proxySettings.Senha = Empresa_Configuracao.SenhaServidorProxy;
                    #endregion

                    Embarcador.Proxy = (IWebProxy)Network.CreateWebProxy(proxySettings);

                    System.Xml.XmlNode nodeXML = Embarcador.cteInutilizacaoCT(xmlNode);

                    retorno = GetRetorno(nodeXML);

                }

                return retorno;
            }
            catch (WebException ex1)
            {
                // Connection failures and timeouts are logged with their status and replaced by
                // Portuguese messages. Any other status rethrows the original WebException.
                DrateVio.Virtual.BLL.Util.GravaMensagem(String.Format("Status: {0} - Error: {1}", ex1.Status, ex1.Message));

                switch (ex1.Status)
                {
                    case WebExceptionStatus.ConnectFailure:
                        throw new Exception("Falha na conexao com a SEFAZ.");
                    case WebExceptionStatus.Timeout:
                        throw new Exception("Conexao com a SEFAZ atingiu o tempo limite.");
                    default:
                        throw ex1;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Copies the reply into a new XmlDocument, writes it as UTF-8 into memory, and
        /// deserializes that stream into TRetInutCTe.
        /// </summary>
        public TRetInutCTe GetRetorno(XmlNode RetornoWS)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                XmlTextWriter xmlw = new XmlTextWriter(memoryStream, Encoding.UTF8);
                XmlDocument doc = new XmlDocument();

                doc.LoadXml(RetornoWS.OuterXml);
                doc.WriteContentTo(xmlw);

                xmlw.Flush();
                memoryStream.Flush();
                // Rewinding after the flush is required, because otherwise the reader would start
                // at the end of the stream and find nothing.
                memoryStream.Position = 0;

                using (StreamReader str = new StreamReader(memoryStream))
                {
                    XmlSerializer x = new XmlSerializer(typeof(TRetInutCTe));
                    return (TRetInutCTe)x.Deserialize(str);
                }
            }
        }

        /// <summary>
        /// Returns only the infInut part of a parsed reply. If the reply had no infInut element,
        /// the serializer leaves it null and null is returned.
        /// </summary>
        public TRetInutCTeInfInut RetornaInutilizaCTe(TRetInutCTe retInutCTe)
        {
            TRetInutCTeInfInut retorno = new TRetInutCTeInfInut();

            try
            {
                retorno = retInutCTe.infInut;
            }
            catch(InvalidOperationException ex1)
            {
                throw new Exception(ex1.InnerException.ToString());
            }
            catch (Exception ex2)
            {
                throw new Exception(ex2.InnerException.ToString());
            }

            return retorno;
        }

        public DrateVio.Virtual.Types.Retorno InutilizarFaixaEDIWS(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSerie, int pCodigoUsuario, int pAno, int pNumeroInicial, int pNumeroFinal, string pJustificativa)
        {
            DrateVio.Virtual.Types.Retorno retorno = new DrateVio.Virtual.Types.Retorno();

            // With no EDIWS URL configured, no remote call is made and a failed Retorno with an
            // explanatory message is returned.
            if (string.IsNullOrEmpty(Configuracoes.UrlEDIWS))
            {
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = "URL do EDIWS não foi configurada no Web.Config do DrateVioVirtual. Verifique.";
                return retorno;
            }

            DrateVioVirtual2 drateVioVirtual2 = new DrateVioVirtual2();
            drateVioVirtual2.Url = Configuracoes.UrlEDIWS;
            RetornoDrateVioVirtual2Simples retornoEDIWS = drateVioVirtual2.InutilizarFaixa(pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pSerie, pCodigoUsuario, pAno, pNumeroInicial, pNumeroFinal, pJustificativa);

            // The EDIWS success flag and description are copied unchanged into the local Retorno
            // type.
            retorno.CodigoRetorno = retornoEDIWS.CodigoRetorno;
            retorno.DescricaoRetorno = retornoEDIWS.DescricaoRetorno;

            return retorno;
        }
    }
}
