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
using Services.WS.NFe.Cancelamento;
using Unidade_Parametro = DrateVio.Virtual.Types.Unidade_Parametro;
using Estado_ParametroDocumentoEletronico = DrateVio.Virtual.Types.Estado_ParametroDocumentoEletronico;

namespace DrateVio.Virtual.Services.NFe.Cancelamento
{
    /// <summary>
    /// Classe responsável para cancelamento 
    /// de um documento eletrônico
    /// </summary>
    public class CancelamentoNFe
    {
        /// <summary>
        /// Construtor da classe CancelamentoNFe
        /// </summary>
        public CancelamentoNFe() { }

        /// <summary>
        /// Serve para configurar e executar o web serviceo 
        /// para cancelar nota fiscal
        /// </summary>
        /// <param name="xmlNode">Node do xml a ser enviado</param>
        /// <param name="estadoParametroDocumentoEletronico">Estrutura para definir os parâmetros do documento eletrônico</param>
        /// <param name="pGrupo">Grupo <seealso cref="Types.Grupo"/></param>
        /// <param name="pEmpresa">Empresa <seealso cref="Types.Empresa"/></param>
        /// <returns>TRetCancNFE</returns>
        public TRetCancNFe WSCancelaNFe(XmlNode xmlNode, Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico, int pGrupo = 1, int pEmpresa = 1)
        {
            // This follows the same flow as inutilization, with two differences: the XML is not
            // validated against a schema before sending, and the raw reply is kept as a string.
            try
            {
                var assinaturaDigital = new AssinaturaDigital();

                // The configuration for pGrupo and pEmpresa is loaded first, so the certificate
                // serial belongs to that company.
                BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                var certificado = assinaturaDigital.GetCertificado(Types.Empresa_Configuracao.NumeroSerialCertificadoDigital);

                var xmlRetorno = string.Empty;
                //NOTA: Atribui o serviço
                using (var wsCancelamentoNFe = new NfeCancelamento2())
                {
                    #region Configurar web service

                    #region Configurar host do serviço
                    //aqui da para verificar que ambiente a nota esta sendo emitida
                    //Apartir dessa variável deverá ser verificada para definir qual host do serviço 
                    //deverá ser utilizado
                    wsCancelamentoNFe.Url = Unidade_Parametro.Emitirdocumentoeletronico == 1 ? estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao : estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao;
                    #endregion

                    #region Configura o certificado digital
                    wsCancelamentoNFe.ClientCertificates.Add(certificado);
                    #endregion

                    #region Configurar cabeçalho
                    // The SOAP header uses the state IBGE code and the layout version, matching
                    // the endpoint chosen above.
                    wsCancelamentoNFe.nfeCabecMsgValue = RetornaCabecalho(estadoParametroDocumentoEletronico.VersaoLayout, estadoParametroDocumentoEletronico.CodigoIBGEEstado);

                    // This cabecMsg text is built but never sent. The request carries only
                    // nfeCabecMsgValue.
                    var cabecMsg = nfeCabecMsg(estadoParametroDocumentoEletronico.VersaoLayout).InnerXml;
                    #endregion

                    

                    #region Configurar proxy
                    var proxySettings = new ProxySettings();

                    //carregar dados da empresa
                    BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);

                    proxySettings.Endereco = Types.Empresa_Configuracao.EnderecoServidorProxy;
                    proxySettings.Porta = Types.Empresa_Configuracao.PortaServidorProxy;
                    proxySettings.Usuario = Types.Empresa_Configuracao.UsuarioServidorProxy;
                    proxySettings.Senha = Types.Empresa_Configuracao.SenhaServidorProxy;

                    // The proxy uses the configuration just reloaded for pGrupo and pEmpresa.
                    wsCancelamentoNFe.Proxy = Network.CreateWebProxy(proxySettings);
                    #endregion
                    #endregion

                    BLL.Util.GravaMensagem("Enviando xml para sefaz");
                    // The reply OuterXml is captured inside the using block. Parsing happens after
                    // the client is disposed, so only a plain string leaves the block.
                    xmlRetorno = wsCancelamentoNFe.nfeCancelamentoNF2(xmlNode).OuterXml;
                }
                return GetRetorno(xmlRetorno);
            }
            #region Tratar Exception
            catch (System.Net.WebException webEx)
            {
                BLL.Util.GravaMensagem(String.Format("Status: {0} - Error: {1}", webEx.Status, webEx.Message));
                // Connection failures and timeouts become friendly messages. Any other status is
                // rethrown after being logged.
                switch (webEx.Status)
                {
                    case System.Net.WebExceptionStatus.ConnectFailure: throw new Exception("Falha na conexao com a SEFAZ.");
                    case System.Net.WebExceptionStatus.Timeout: throw new Exception("Conexao com a SEFAZ atingiu o tempo limite.");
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
        /// Desserializa o xml de retorno do cancelamento para a classe TRetCancNFe
        /// </summary>
        /// <param name="RetornoWS">Xml de retorno do web service</param>
        /// <returns></returns>
        public TRetCancNFe GetRetorno(string RetornoWS)
        {
            // Unlike the inutilization version, deserialization errors here are not caught. A
            // malformed reply reaches the caller as XmlException or InvalidOperationException.
            var tRetCancNFe = new TRetCancNFe();

            using (var memoryStream = new MemoryStream())
            {
                var xTW = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
                var xDoc = new XmlDocument();
                xDoc.LoadXml(RetornoWS);
                xDoc.WriteContentTo(xTW);
                xTW.Flush();
                memoryStream.Flush();
                // The stream is rewound so the serializer reads the reply written just above from
                // its start.
                memoryStream.Position = 0;
                using (var xmlTextReader = new StreamReader(memoryStream))
                {
                    var xmlSerializer = new XmlSerializer(typeof(TRetCancNFe));
                    //Carrega o xml de retorno do Node através da classe gerada do XSD
                    tRetCancNFe = (TRetCancNFe)xmlSerializer.Deserialize(xmlTextReader);
                }
            }
            return tRetCancNFe;
        }
        /// <summary>
        /// Método para retornar classe do OBJETO XML -> ANTIGA 
        /// </summary>
        /// <param name="retCancNFe"></param>
        /// <returns></returns>
        public TRetCancNFeInfCanc RetornaCancelaNFe(TRetCancNFe retCancNFe)
        {
            // Reading a property only fails with NullReferenceException when retCancNFe is null.
            // In that case InnerException is null, and the catch throws again while building its
            // message.
            TRetCancNFeInfCanc retInfCancNFe = null;
            try
            {
                retInfCancNFe = retCancNFe.infCanc;
            }
            catch (InvalidOperationException invalidOperationException)
            {
                throw new Exception(invalidOperationException.InnerException.ToString());
            }
            catch (Exception exception)
            {
                throw new Exception(exception.InnerException.ToString());
            }
            return retInfCancNFe;
        }

        #region Cabeçalho 
        /// <summary>
        /// Metodo para amontar o cabeçalho do XML
        /// </summary>
        /// <param name="versaoLayout"></param>
        /// <returns></returns>
        public XmlNode nfeCabecMsg(string versaoLayout)
        {
            var nameSpace = new XmlSerializerNamespaces();
            nameSpace.Add("", "http://www.portalfiscal.inf.br/nfe");

            var cabecMsg = new cabecMsg();
            cabecMsg.versaoDados = versaoLayout;
            cabecMsg.versao = "1.02";

            var serialiazer = new XmlSerializer(typeof(cabecMsg));
            // The document is created outside the using block, so it stays valid after the stream
            // is disposed.
            var doc = new XmlDocument();
            using (var memoryStream = new MemoryStream())
            {
                var xml = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
                xml.Formatting = Formatting.Indented;
                xml.IndentChar = char.Parse("\t");
                xml.Indentation = 1;
                serialiazer.Serialize(xml, cabecMsg, nameSpace);
                xml.Flush();
                memoryStream.Flush();
                memoryStream.Position = 0;
                doc.Load(memoryStream);
                xml.Close();
            }
            return doc;
        }
        #endregion

        #endregion

        #region EDIWS

        /// <summary>
        /// Executa o serviço de cancelar por evento através do EDIWS
        /// </summary>
        /// <param name="pChaveAcesso">Chave de acesso do Documento eletrônico</param>
        /// <param name="pTipoDocumento"><seealso cref="TipoDocumento"/></param>
        /// <param name="pGrupo">TAG de controle, utilizado para definir a série no momento do cancelamento</param>
        /// <param name="pEmpresa">TAG de controle, utilizado para definir a série no momento do cancelamento</param>
        /// <param name="pFilial">TAG de controle, utilizado para definir a série no momento do cancelamento</param>
        /// <param name="pUnidade">TAG de controle, utilizado para definir a série no momento do cancelamento</param>
        /// <param name="pCnpjCpfCodigoEmissorDocumento">Cnpj ou Cpf do Emissor do Documento Eletrônico</param>
        /// <param name="pDiferenciadorNumero">Utilizado para ser diferenciado o numerador de Nota. <see cref="Types.Enum.CodigoNumerador"/></param>
        /// <param name="pSerie">TAG de controle, utilizado para definir a série no momento do cancelamento</param>
        /// <param name="pNumero">Numero do documento eletrônico</param>
        /// <param name="pCodigoUsuario">Código do Usuário que esta executando o cancelamento</param>
        /// <param name="pJustificativa">O motivo/justificativa pelo qual esta cancelando o documento eletrônico <see cref="Util.Constantes.JUSTIFICATIVA_CANCELAMENTONFE"/></param>
        /// <returns></returns>
        public Retorno CancelarPorEvento(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa)
        {
            var retorno = new Retorno();

            // When EDIWS is not configured, failure is returned in Retorno and no call is made.
            if (string.IsNullOrEmpty(Configuracoes.UrlEDIWS))
            {
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = "URL do EDIWS não foi configurada no Web.Config do DrateVioVirtual. Verifique.";
                return retorno;
            }

            var wsCancelamento = new DrateVioVirtual2() {Url = Configuracoes.UrlEDIWS};
            // This overload forwards the issuer's CNPJ or CPF to EDIWS along with the document key
            // and number.
            var retWs = wsCancelamento.CancelamentoDocumentoEletronico(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissorDocumento, pDiferenciadorNumero, pSerie, pNumero, pCodigoUsuario, pJustificativa);

            retorno.CodigoRetorno = retWs.CodigoRetorno;
            retorno.DescricaoRetorno = retWs.DescricaoRetorno;

            return retorno;
        }

        /// <summary>
        /// Executa o serviço de cancelar por evento através do EDIWS
        /// </summary>
        /// <param name="pChaveAcessoWS">A chave de acesso do WS do cliente obitida pelo método ObterChaveAcessoWS(pGrupo, pEmpresa, 1, "1", "ServicoEmail", "1")</param>
        /// <param name="pTipoDocumento"><seealso cref="TipoDocumento"/></param>
        /// <param name="pGrupo">TAG de controle, utilizado para definir a série no momento do cancelamento</param>
        /// <param name="pEmpresa">TAG de controle, utilizado para definir a série no momento do cancelamento</param>
        /// <param name="pFilial">TAG de controle, utilizado para definir a série no momento do cancelamento</param>
        /// <param name="pUnidade">TAG de controle, utilizado para definir a série no momento do cancelamento</param>
        /// <param name="pDiferenciadorNumero">Utilizado para ser diferenciado o numerador de Nota. <see cref="Types.Enum.CodigoNumerador"/></param>
        /// <param name="pSerie">TAG de controle, utilizado para definir a série no momento do cancelamento</param>
        /// <param name="pNumero">Numero do documento eletrônico</param>
        /// <param name="pCodigoUsuario">Código do Usuário que esta executando o cancelamento</param>
        /// <param name="pJustificativa">O motivo/justificativa pelo qual esta cancelando o documento eletrônico <see cref="Util.Constantes.JUSTIFICATIVA_CANCELAMENTONFE"/></param>
        /// <returns></returns>
        public Retorno CancelarPorEvento(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa)
        {
            // This overload sends null in place of the issuer CNPJ/CPF. Everything else is the
            // same as the overload above.
            var retorno = new Retorno();

            if (string.IsNullOrEmpty(Configuracoes.UrlEDIWS))
            {
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = "URL do EDIWS não foi configurada no Web.Config do DrateVioVirtual. Verifique.";
                return retorno;
            }

            var wsCancelamento = new DrateVioVirtual2() { Url = Configuracoes.UrlEDIWS };
            // The null argument sits where the other overload passes
            // pCnpjCpfCodigoEmissorDocumento.
            var retWs = wsCancelamento.CancelamentoDocumentoEletronico(pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, null, pDiferenciadorNumero, pSerie, pNumero, pCodigoUsuario, pJustificativa);

            retorno.CodigoRetorno = retWs.CodigoRetorno;
            retorno.DescricaoRetorno = retWs.DescricaoRetorno;

            return retorno;
        }
   
        #endregion
    }
}
