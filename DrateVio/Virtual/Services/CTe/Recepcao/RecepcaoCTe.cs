/*
 * Sends a batch of CT-e documents to the SEFAZ reception web service, saves the reply on disk and
 * returns it as a TRetEnviCTe, or asks the EDIWS service to send a stored batch instead.
 * WSEnviaLoteCTe first validates the batch against the state schema. If the batch fails and is not
 * a contingency emission, the schema error is recorded on the batch before the method stops. A
 * valid batch goes through a client built from the shared company and unit settings.
 * GravaRetornoWebService then saves the reply and RetornaEnvioCTe deserializes it. The two
 * EnviarEDIWS overloads differ only in addressing the batch by pUF or by pFilial.
 */
using System;
using System.Text;
using System.Xml;
using System.Net;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using DrateVio.Virtual.Util;
using DrateVio.Virtual.Util.Helpers;
using DrateVio.Virtual.Util.Structs;
using DrateVio.Virtual.BLL;
using DrateVio.Virtual.BLL.Common.XML;
using DrateVio.Virtual.BLL.CTe.XML;
using Services.WS.CTe.Recepcao;
using Services.EDIWS.DrateVioVirtual2;
using DrateVio.Virtual.Types;
using System.Collections;
using Empresa_Configuracao = DrateVio.Virtual.Types.Empresa_Configuracao;
using Unidade_Parametro = DrateVio.Virtual.Types.Unidade_Parametro;
using Estado_ParametroDocumentoEletronico = DrateVio.Virtual.Types.Estado_ParametroDocumentoEletronico;
using DocumentoEletronicoLote = DrateVio.Virtual.BLL.DocumentoEletronicoLote;

namespace DrateVio.Virtual.Services.CTe.Recepcao
{
    public class RecepcaoCTe
    {
        /// <summary>
        /// Maps document type codes to the subfolder used for saved replies. FillHashTipoDocumento
        /// fills it before each save.
        /// </summary>
        Hashtable tipoDocumentoHash = new Hashtable();

        public RecepcaoCTe()
        {
        }

        /// <summary>
        /// Uses indexer assignment, so refilling on every save overwrites the same two keys instead
        /// of throwing on duplicates.
        /// </summary>
        void FillHashTipoDocumento()
        {
            tipoDocumentoHash[6] = "CTe\\Rodo\\";
            tipoDocumentoHash[97] = "CTe\\Aereo\\";
        }

        /// <summary>
        /// Saves the reply under CaminhoRetorno, then a group folder, a company folder, the type
        /// subfolder and finally the state code taken from Unidade_Parametro.CodigoIBGEEstado.
        /// </summary>
        void GravaRetornoWebService(XmlNode retornoWebService, int codigoIBGE, long pNumeroLote, int pGrupo, int pEmpresa, int pTipoDocumento)
        {
            FillHashTipoDocumento();
            XmlDocument doc = new XmlDocument();
            try
            {
                // For group 2, company 3, type 97 and state code 35 this gives
                // ...\Grupo-2\Empresa-3\CTe\Aereo\35. A type code with no mapping yields null,
                // which string.Format writes as nothing, so the state code then follows the
                // company folder directly.
                String caminhoRetorno = string.Format("{0}\\Grupo-{1}\\Empresa-{2}\\{3}{4}", Serializacao.CaminhoRetorno, pGrupo, pEmpresa, tipoDocumentoHash[pTipoDocumento], Unidade_Parametro.CodigoIBGEEstado);
                if (!Directory.Exists(caminhoRetorno))
                {
                    Directory.CreateDirectory(caminhoRetorno);
                }

                // The batch number is left-padded with zeros to nine digits, so batch 123 becomes
                // 000000123-rec.xml. Longer numbers are kept whole.
                BLL.Util.GravaMensagem(String.Format("Criando arquivo: {0}\\{1}-rec.xml", caminhoRetorno, pNumeroLote.ToString().PadLeft(9, '0')));
                doc.LoadXml(retornoWebService.OuterXml);
                doc.Save(String.Format("{0}\\{1}-rec.xml", caminhoRetorno, pNumeroLote.ToString().PadLeft(9, '0')));
            }
            catch (Exception ex1)
            {
                // Any IO or parse failure surfaces as a plain Exception carrying only the original
                // message.
                throw new Exception(ex1.Message);
            }
        }

        /// <summary>
        /// pTipoDocumento selects both the schema type and the folder of the saved reply. The
        /// endpoint is the production URL only when Emitirdocumentoeletronico is 1.
        /// </summary>
        public TRetEnviCTe WSEnviaLoteCTe(XmlNode xmlNode, long pNumeroLote, int pTipoDocumento, Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico, int pGrupo, int pEmpresa)
        {
            try
            {
                #region Atributos

                String mensagem = String.Empty;
                XmlDocument doc = new XmlDocument();
                // Select must run before the static certificate serial is read.
                BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                X509Certificate2 certificado = new AssinaturaDigital().GetCertificado(Empresa_Configuracao.NumeroSerialCertificadoDigital);
                XmlNode retornoRecepcao = null;

                CteRecepcao cteRecepcao = new CteRecepcao();
                
                //URL do webservice.
                cteRecepcao.Url = Unidade_Parametro.Emitirdocumentoeletronico == 1 ? estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao : estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao;

                cteCabecMsg cabec = new cteCabecMsg();
                cabec.cUF = estadoParametroDocumentoEletronico.CodigoIBGEEstado.ToString();
                cabec.versaoDados = estadoParametroDocumentoEletronico.VersaoLayout;
                cteRecepcao.ClientCertificates.Add(certificado);
                cteRecepcao.cteCabecMsgValue = cabec;

                #endregion

                #region Validar Schema

                try
                {
                    BLL.Util.GravaMensagem("Validacao do arquivo");
                    mensagem = new ValidaDocumento().XML(pTipoDocumento, xmlNode, string.Format(estadoParametroDocumentoEletronico.SchemaXSD, estadoParametroDocumentoEletronico.VersaoLayout));

                    // A non-empty message means the batch failed the schema. For a batch that is
                    // not a contingency emission, the batch row is updated with code 225 and the
                    // message first. In both cases an XmlException stops the send.
                    if (mensagem != String.Empty)
                    {
                        DocumentoEletronicoLote documentoEletronicoLote = new DocumentoEletronicoLote(DALConnections.ConnectionString);

                        if (!documentoEletronicoLote.LoteEmissaoContingencia(pGrupo, pEmpresa, estadoParametroDocumentoEletronico.Sigla, pTipoDocumento, pNumeroLote))
                        {
                            documentoEletronicoLote.UpdateErroSchema(pGrupo, pEmpresa, estadoParametroDocumentoEletronico.Sigla, pTipoDocumento, pNumeroLote, 225, mensagem);
                        }
                        throw new XmlException(mensagem);
                    }
                }
                catch (XmlException ex)
                {
                    // Schema errors are logged and rethrown as XmlException. Any other failure in
                    // this block is logged and rewrapped as a plain Exception with the same
                    // message.
                    BLL.Util.GravaMensagem(ex.Message);

                    throw ex;
                }
                catch (Exception ex)
                {
                    BLL.Util.GravaMensagem(ex.Message);
                    throw new Exception(ex.Message);
                }

                #endregion

                //Validar PR
                if (estadoParametroDocumentoEletronico.Sigla == "PR" && pTipoDocumento == 12)
                {
                    // For state PR with document type 12, only the node's inner XML is loaded,
                    // after the NFe portal namespace is added to each bare <NFe> tag. That inner
                    // content must have a single root element or LoadXml throws, and tags that
                    // already carry attributes are not matched by the replace.
                    doc.LoadXml(xmlNode.InnerXml.Replace("<NFe>", "<NFe xmlns='http://www.portalfiscal.inf.br/nfe'>"));
                }
                else
                {
                    // Every other case sends the node together with its own element.
                    doc.LoadXml(xmlNode.OuterXml);
                }

                #region Busca informações do proxy
                ProxySettings proxySettings = new ProxySettings();
                // Select is called again so the proxy fields come from the same group and company
                // as the certificate.
                BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                proxySettings.Endereco = Empresa_Configuracao.EnderecoServidorProxy;
                proxySettings.Porta = Empresa_Configuracao.PortaServidorProxy;
                proxySettings.Usuario = Empresa_Configuracao.UsuarioServidorProxy;
                proxySettings.Senha = Empresa_Configuracao.SenhaServidorProxy;
                #endregion

                cteRecepcao.Proxy = (IWebProxy)Network.CreateWebProxy(proxySettings);

                BLL.Util.GravaMensagem("Enviando xml para sefaz");
                // Connection errors from this call arrive as WebException and are handled below.
                retornoRecepcao = cteRecepcao.cteRecepcaoLote(doc);

                // The saved copy is filed under Unidade_Parametro's group and company rather than
                // pGrupo and pEmpresa. A failed save ends the method before the reply is parsed.
                GravaRetornoWebService(retornoRecepcao, estadoParametroDocumentoEletronico.CodigoIBGEEstado, pNumeroLote, Unidade_Parametro.Grupo, Unidade_Parametro.Empresa, pTipoDocumento);
                cteRecepcao.Dispose();

                return RetornaEnvioCTe(retornoRecepcao, pNumeroLote);
            }
            catch (WebException ex1)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(String.Format("Status: {0} - Error: {1}", ex1.Status, ex1.Message));

                // Connection failures and timeouts are logged and replaced by Portuguese messages.
                // Other statuses rethrow the original exception.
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
            catch (Exception ex2)
            {
                throw;
            }
        }

        /// <summary>
        /// Copies the node into an XmlDocument, writes it as UTF-8 into memory, rewinds to 0 and
        /// deserializes it into TRetEnviCTe. A deserialization failure is rethrown as a new
        /// Exception carrying the text of its inner exception.
        /// </summary>
        public TRetEnviCTe RetornaEnvioCTe(XmlNode RetornoWS, long pNumeroLote)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                XmlDocument doc = new XmlDocument();
                XmlTextWriter xmlw = new XmlTextWriter(memoryStream, Encoding.UTF8);

                doc.LoadXml(RetornoWS.OuterXml);
                doc.WriteContentTo(xmlw);

                xmlw.Flush();
                memoryStream.Flush();
                memoryStream.Position = 0;

                using (StreamReader str = new StreamReader(memoryStream))
                {
                    XmlSerializer x = new XmlSerializer(typeof(TRetEnviCTe));
                    TRetEnviCTe retEnviNFe = new TRetEnviCTe();

                    try
                    {
                        retEnviNFe = (TRetEnviCTe)x.Deserialize(str);
                    }
                    catch (InvalidOperationException ex1)
                    {
                        throw new Exception(ex1.InnerException.ToString());
                    }
                    catch (Exception ex2)
                    {
                        throw new Exception(ex2.InnerException.ToString());
                    }
                    return retEnviNFe;
                }
            }
        }

        public DrateVio.Virtual.Types.Retorno EnviarEDIWS(string pChaveAcessoWS, int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, int pCodigoUsuario)
        {
            DrateVio.Virtual.Types.Retorno retorno = new DrateVio.Virtual.Types.Retorno();

            if (string.IsNullOrEmpty(Configuracoes.UrlEDIWS))
            {
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = "URL do EDIWS não foi configurada no Web.Config do DrateVioVirtual. Verifique.";
                return retorno;
            }

            DrateVioVirtual2 drateVioVirtual2 = new DrateVioVirtual2();
            drateVioVirtual2.Url = Configuracoes.UrlEDIWS;
            RetornoDrateVioVirtual2 retornoEDIWS = drateVioVirtual2.EnviarLoteDocumentoEletronicoLote(pChaveAcessoWS, pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote);

            // CodigoRetorno is true for every SituacaoProcessamento except Item2, and the service
            // message is passed through.
            retorno.CodigoRetorno = (retornoEDIWS.SituacaoProcessamento != SituacaoProcessamento.Item2);
            retorno.DescricaoRetorno = retornoEDIWS.Mensagem;

            return retorno;
        }

        /// <summary>
        /// Works like the overload above but addresses the batch by pFilial instead of pUF. The
        /// type of the fourth argument decides which overload runs.
        /// </summary>
        public DrateVio.Virtual.Types.Retorno EnviarEDIWS(string pChaveAcessoWS, int pGrupo, int pEmpresa, int pFilial, int pTipoDocumento, long pNumeroLote, int pCodigoUsuario)
        {
            DrateVio.Virtual.Types.Retorno retorno = new DrateVio.Virtual.Types.Retorno();

            if (string.IsNullOrEmpty(Configuracoes.UrlEDIWS))
            {
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = "URL do EDIWS não foi configurada no Web.Config do DrateVioVirtual. Verifique.";
                return retorno;
            }

            DrateVioVirtual2 drateVioVirtual2 = new DrateVioVirtual2();
            drateVioVirtual2.Url = Configuracoes.UrlEDIWS;
            RetornoDrateVioVirtual2 retornoEDIWS = drateVioVirtual2.EnviarLoteDocumentoEletronicoLoteCodigoFilial(pChaveAcessoWS, pGrupo, pEmpresa, pFilial, pTipoDocumento, pNumeroLote);

            retorno.CodigoRetorno = (retornoEDIWS.SituacaoProcessamento != SituacaoProcessamento.Item2);
            retorno.DescricaoRetorno = retornoEDIWS.Mensagem;

            return retorno;
        }
    }
}
