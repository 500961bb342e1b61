using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using DrateVio.Virtual.BLL;
using DrateVio.Virtual.BLL.NFe.XML;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.Util;
using DrateVio.Virtual.Util.Helpers;
using DrateVio.Virtual.Util.Structs;
using Services.EDIWS.DrateVioVirtual2;
using Services.WS.NFe.Inutilizacao;
using Unidade_Parametro = DrateVio.Virtual.Types.Unidade_Parametro;
using Estado_ParametroDocumentoEletronico = DrateVio.Virtual.Types.Estado_ParametroDocumentoEletronico;

namespace DrateVio.Virtual.Services.NFe.Inutilizacao
{
    /// <summary>
    /// Classe responsável para inutilizar a numeração 
    /// de um documento eletrônico
    /// </summary>
    public class InutilizacaoNFe
    {
        /// <summary>
        /// Construtor da classe InutilizacaoNFe
        /// </summary>
        public InutilizacaoNFe() { }

        /// <summary>
        /// Serve para configurar e executar o web service de inutilizar nota fiscal
        /// </summary>
        /// <param name="xmlNode">Node do xml a ser enviado</param>
        /// <param name="estadoParametroDocumentoEletronico">Estrutura para definir os parâmetros do documento eletrônico</param>
        /// <param name="pGrupo">Grupo <seealso cref="Types.Grupo"/></param>
        /// <param name="pEmpresa">Empresa <seealso cref="Types.Empresa"/></param>
        /// <returns>TRetInutNFe</returns>
        public TRetInutNFe WSInutilizaNFe(XmlNode xmlNode, Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico, int pGrupo = 1, int pEmpresa = 1)
        {
            // Any failure here surfaces to the caller as an exception. Nothing is turned into a
            // return value, so callers must catch.
            try
            {
                var assinaturaDigital = new AssinaturaDigital();

                // The company configuration for pGrupo and pEmpresa is loaded first, so the
                // certificate is looked up with that company's serial.
                BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                var certificado = assinaturaDigital.GetCertificado(Types.Empresa_Configuracao.NumeroSerialCertificadoDigital);

                var tRetInutNFe = new TRetInutNFe();

                //NOTA: Atribui o serviço
                using (var wsInutilizacaoNFe = new NfeInutilizacao2())
                {
                    #region Configurar web service

                    #region Configurar host do serviço
                    //aqui da para verificar que ambiente a nota esta sendo emitida
                    //Apartir dessa variável deverá ser verificada para definir qual host do serviço 
                    //deverá ser utilizado
                    wsInutilizacaoNFe.Url = Unidade_Parametro.Emitirdocumentoeletronico == 1 ? estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao : estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao;
                    #endregion
                    #region Configurar cabeçalho
                    // The SOAP header carries the state IBGE code and the layout version. These
                    // come from the same parameter structure that chose the URL, so the header and
                    // endpoint stay consistent.
                    wsInutilizacaoNFe.nfeCabecMsgValue = RetornaCabecalho(estadoParametroDocumentoEletronico.VersaoLayout, estadoParametroDocumentoEletronico.CodigoIBGEEstado);
                    #endregion
                    #region Configura o certificado digital
                    wsInutilizacaoNFe.ClientCertificates.Add(certificado);
                    #endregion
                    #region Validar o Xml antes de enviar 
                    // The schema path is a format string. The layout version is placed into it, so
                    // each layout version is validated against its own XSD.
                    var msgValidacao = new ValidaDocumento().XML(estadoParametroDocumentoEletronico.TipoDocumento, xmlNode, string.Format(estadoParametroDocumentoEletronico.SchemaXSD, estadoParametroDocumentoEletronico.VersaoLayout));
                    // An empty message means the XML passed validation. Any other text is logged
                    // and aborts the send, so the web service is never called with XML that fails
                    // the schema.
                    if (msgValidacao != string.Empty)
                    {
                        BLL.Util.GravaMensagem(msgValidacao);
                        throw new Exception(msgValidacao);
                    }
                    #endregion
                    #region Configurar proxy
                    // The proxy is built from the company configuration loaded just below. It must
                    // be assigned before the web service call is made.
                    var proxySettings = new ProxySettings();

                    //carregar dados da empresa
                    BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);

                    proxySettings.Endereco = Types.Empresa_Configuracao.EnderecoServidorProxy;
                    proxySettings.Porta = Types.Empresa_Configuracao.PortaServidorProxy;
                    proxySettings.Usuario = Types.Empresa_Configuracao.UsuarioServidorProxy;
                    proxySettings.Senha = Types.Empresa_Configuracao.SenhaServidorProxy;

                    // The proxy is set only after Empresa_Configuracao.Select has refreshed the
                    // static configuration for pGrupo and pEmpresa.
                    wsInutilizacaoNFe.Proxy = Network.CreateWebProxy(proxySettings);
                    #endregion
                    #endregion

                    var docRetInutNFe = new XmlDocument();
                    // The reply node is re-parsed into a fresh XmlDocument before deserialization.
                    docRetInutNFe.LoadXml(wsInutilizacaoNFe.nfeInutilizacaoNF2(xmlNode).OuterXml);
                    tRetInutNFe = GetRetorno(docRetInutNFe);
                }

                return tRetInutNFe;
            }
            #region Tratar Exception
            catch (System.Net.WebException webEx)
            {
                // Every WebException is logged with its status before being translated or
                // rethrown.
                BLL.Util.GravaMensagem(String.Format("Status: {0} - Error: {1}", webEx.Status, webEx.Message));
                // Only connection failures and timeouts get a friendly message. Any other status
                // is rethrown as received.
                switch (webEx.Status)
                {
                    case System.Net.WebExceptionStatus.ConnectFailure: throw new Exception("Falha na conexao com a SEFAZ.");
                    case System.Net.WebExceptionStatus.Timeout: throw new Exception("Conexao com a SEFAZ atingiu o tempo limite.");
                    // Using "throw webEx" instead of "throw;" resets the stack trace to this line.
                    default: throw webEx;
                }
            }
            catch (Exception)
            {
                throw;
            }
            #endregion
        }

        #region Configura o cabeçalho

        /// <summary>
        /// Método que configura os dados do cabeçalho do xml a ser envido
        /// </summary>
        /// <param name="pVersaoLayout">Versão do layout do xml a ser enviado</param>
        /// <param name="pUFIBGE">Código do Estado no IBGE</param>
        private nfeCabecMsg RetornaCabecalho(string pVersaoLayout, int pUFIBGE)
        {
            return new nfeCabecMsg
                       {
                           cUF = pUFIBGE.ToString(),
                           versaoDados = pVersaoLayout
                       };
        }

        /// <summary>
        /// Método que retorna resposta do web service ( retorno da sefaz)
        /// </summary>
        /// <returns></returns>
        public TRetInutNFe GetRetorno(XmlNode RetornoWS)
        {
            // The reply is written to a UTF-8 stream and rewound to position 0. The XmlSerializer
            // then reads it from the start. Without the reset, deserialization would read an empty
            // stream.
            using (var memoryStream = new MemoryStream())
            {
                var xTW = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
                var xDoc = new XmlDocument();
                xDoc.LoadXml(RetornoWS.OuterXml);
                xDoc.WriteContentTo(xTW);
                xTW.Flush();
                memoryStream.Flush();
                memoryStream.Position = 0;
                using (var xmlTextReader = new StreamReader(memoryStream))
                {
                    var xmlSerializer = new XmlSerializer(typeof(TRetInutNFe));
                    var tRetInutNFe = new TRetInutNFe();

                    //Carrega o xml de retorno do Node através da classe gerada do XSD
                    try
                    {
                        tRetInutNFe = (TRetInutNFe)xmlSerializer.Deserialize(xmlTextReader);
                    }
                    catch (InvalidOperationException invalidOperationException)
                    {
                        // XmlSerializer wraps parse errors in InvalidOperationException. Only the
                        // inner exception text is kept in the new exception.
                        throw new Exception(invalidOperationException.InnerException.ToString());
                    }
                    catch (Exception exception)
                    {
                        // If the caught exception has no InnerException, the ToString call itself
                        // throws a NullReferenceException.
                        throw new Exception(exception.InnerException.ToString());
                    }

                    return tRetInutNFe;
                }
            }
        }

        #region Cabeçalho 
        /// <summary>
        /// This builds a standalone cabecMsg document in the portal fiscal namespace with an empty
        /// prefix. The layout version comes from the parameters, and the header version is fixed at
        /// 1.02.
        /// </summary>
        public XmlNode nfeCabecMsg(Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico)
        {
            var nameSpace = new XmlSerializerNamespaces();
            nameSpace.Add("", "http://www.portalfiscal.inf.br/nfe");
            var cabecMsg = new cabecMsg();
            cabecMsg.versaoDados = estadoParametroDocumentoEletronico.VersaoLayout;
            cabecMsg.versao = "1.02";
            var serialiazer = new XmlSerializer(typeof(cabecMsg));
            using (var memoryStream = new MemoryStream())
            {
                var xml = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
                xml.Formatting = Formatting.Indented;
                xml.IndentChar = char.Parse("\t");
                xml.Indentation = 1;
                serialiazer.Serialize(xml, cabecMsg, nameSpace);
                xml.Flush();
                memoryStream.Flush();
                // The stream is rewound after serialization so that XmlDocument.Load reads what
                // was just written.
                memoryStream.Position = 0;
                var doc = new XmlDocument();
                doc.Load(memoryStream);
                xml.Close();
                return doc;
            }
        }
        #endregion

        #endregion

        #region EDIWS

        /// <summary>
        /// Executa o serviço de inutilização do numero do Documento Eletrônico através do EDIWS
        /// </summary>
        /// <param name="pChaveAcessoWS">A chave de acesso do WS do cliente obitida pelo método ObterChaveAcessoWS(int pGrupo, int pEmpresa, int pUsuario, string pSenha, string pSistema, string pAssinatura)</param>
        /// <param name="pTipoDocumento"><seealso cref="TipoDocumento"/> - Tipo do documento que quer ser inutilizado</param>
        /// <param name="pGrupo"><seealso cref="Grupo,Empresa,Filial,Unidade,Serie"/>  - TAG de controle, utilizado para definir a série no momento da inutilização</param>
        /// <param name="pEmpresa"><seealso cref="Grupo,Empresa,Filial,Unidade,Serie"/>  - TAG de controle, utilizado para definir a série no momento da inutilização</param>
        /// <param name="pFilial"><seealso cref="Grupo,Empresa,Filial,Unidade,Serie"/>  - TAG de controle, utilizado para definir a série no momento da inutilização</param>
        /// <param name="pUnidade"><seealso cref="Grupo,Empresa,Filial,Unidade,Serie"/>  - TAG de controle, utilizado para definir a série no momento da inutilização</param>
        /// <param name="pSerie"><seealso cref="Grupo,Empresa,Filial,Unidade,Serie"/>  - TAG de controle, utilizado para definir a série no momento da inutilização</param>
        /// <param name="pCodigoUsuario"><seealso cref="Grupo,Empresa,Filial,Unidade,Serie"/> - Codigo do Usuário que esta executando a operação</param>
        /// <param name="pAno">Ano que se deseja inutilizar da série relacionada</param>
        /// <param name="pNumeroInicial">Número inicial do Documento Eletrônico a ser inutilizado</param>
        /// <param name="pNumeroFinal">Número final do Documento Eletrônico a ser inutilizado</param>
        /// <param name="pJustificativa">O motivo pelo qual esta inutilizando o documento eletrônico</param>
        /// <returns></returns>
        public Retorno InutilizarFaixaEDIWS(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSerie, int pCodigoUsuario, int pAno, int pNumeroInicial, int pNumeroFinal, string pJustificativa)
        {
            var retorno = new Retorno();

            // A missing EDIWS URL is reported through Retorno with CodigoRetorno false. No
            // exception is thrown and no call is made.
            if (string.IsNullOrEmpty(Configuracoes.UrlEDIWS))
            {
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = "URL do EDIWS não foi configurada no Web.Config do DrateVioVirtual. Verifique.";
                return retorno;
            }

            var wsInutilizacaoNFe = new DrateVioVirtual2() {Url = Configuracoes.UrlEDIWS};
            // The range from pNumeroInicial to pNumeroFinal and the justification are passed
            // through to EDIWS without checks. Any validation is left to the remote service.
            var retornoWS = wsInutilizacaoNFe.InutilizarFaixa(pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pSerie, pCodigoUsuario, pAno, pNumeroInicial, pNumeroFinal, pJustificativa);

            // Only the code and description are copied from the EDIWS reply into the local Retorno
            // type.
            retorno.CodigoRetorno = retornoWS.CodigoRetorno;
            retorno.DescricaoRetorno = retornoWS.DescricaoRetorno;
            return retorno;
        }

        #endregion
    }
}
