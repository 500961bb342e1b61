/*
 * Queries SEFAZ by receipt number for the result of a CT-e batch sent earlier, saves both the
 * query and the reply in dated folders, and returns the reply as a TRetConsReciCTe.
 * WSRetornoReciboCTe builds and serializes the query, sets up the client from the shared company
 * and unit settings, and passes the reply node to RetornaReciboEnvioCTe.
 * RetornaDetalhesReciboEnvioCTe reduces a parsed reply to the protocol details of each document.
 * RetornoReciboEDIWS asks the EDIWS service to run the same check remotely.
 */
using System;
using System.Collections.Generic;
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
using Services.WS.CTe.RetRecepcao;
using Services.EDIWS.DrateVioVirtual2;
using DrateVio.Virtual.Types;
using System.Collections;
using Empresa_Configuracao = DrateVio.Virtual.Types.Empresa_Configuracao;
using Unidade_Parametro = DrateVio.Virtual.Types.Unidade_Parametro;
using Estado_ParametroDocumentoEletronico = DrateVio.Virtual.Types.Estado_ParametroDocumentoEletronico;

namespace DrateVio.Virtual.Services.CTe.RetornoRecepcao
{
    public class RetornoRecepcaoCTe
    {
        /// <summary>
        /// Maps document type codes to folder names written with forward slashes.
        /// </summary>
        Hashtable tipoDocumentoHash = new Hashtable();

        public RetornoRecepcaoCTe()
        {
        }

        /// <summary>
        /// Hashtable.Add throws on a key that already exists, so this can run only once per
        /// instance.
        /// </summary>
        void FillHashTipoDocumento()
        {
            tipoDocumentoHash.Add(6, "CTe/Rodo/");
            tipoDocumentoHash.Add(97, "CTe/Aereo/");
        }

        /// <summary>
        /// Builds a TConsReciCTe for the receipt, posts it with the company certificate and proxy,
        /// and returns the parsed TRetConsReciCTe. Group and company default to 1 and select
        /// the certificate and the proxy.
        /// </summary>
        public TRetConsReciCTe WSRetornoReciboCTe(string numeroRecibo, int pTipoDocumento, Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico, int pGrupo = 1, int pEmpresa = 1)
        {
            try
            {
                #region Atributos

                TConsReciCTe ServWS = new TConsReciCTe();
                TRetConsReciCTe Ret = new TRetConsReciCTe();
                AssinaturaDigital assinaturaDigital = new AssinaturaDigital();
                Serializacao serializacao = new Serializacao();
                cteCabecMsg cabecMsg = new cteCabecMsg();
                BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                X509Certificate2 certificado = assinaturaDigital.GetCertificado(Empresa_Configuracao.NumeroSerialCertificadoDigital);
                // The empty prefix makes the CTe namespace the default, so the query elements are
                // written without a prefix.
                XmlSerializerNamespaces xmlNameSpace = new XmlSerializerNamespaces();
                xmlNameSpace.Add("", "http://www.portalfiscal.inf.br/cte");//Coloca o namespace no xml do envio

                #endregion

                // Item1 is used when Emitirdocumentoeletronico is 1 and Item2 otherwise. The URL
                // below uses the same test, so the environment in the query matches the endpoint.
                ServWS.tpAmb = Unidade_Parametro.Emitirdocumentoeletronico == 1 ? TAmb.Item1 : TAmb.Item2;
                ServWS.versao = estadoParametroDocumentoEletronico.VersaoLayout;
                ServWS.nRec = numeroRecibo;

                // The serialized query is both sent and saved to disk.
                XmlNode doc = serializacao.GetMemoryXML(typeof(TConsReciCTe), ServWS, xmlNameSpace);

                using (CteRetRecepcao cteRetRecepcao = new CteRetRecepcao())
                {
                    //URL do webservice.
                    cteRetRecepcao.Url = Unidade_Parametro.Emitirdocumentoeletronico == 1 ? estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoProducao : estadoParametroDocumentoEletronico.UrlWebServiceDocumentoEletronicoHomologacao;

                    cabecMsg.cUF = estadoParametroDocumentoEletronico.CodigoIBGEEstado.ToString();
                    cabecMsg.versaoDados = estadoParametroDocumentoEletronico.VersaoLayout;

                    cteRetRecepcao.ClientCertificates.Add(certificado);
                    cteRetRecepcao.cteCabecMsgValue = cabecMsg;

                    #region Busca informações do proxy
                    ProxySettings proxySettings = new ProxySettings();
                    // Select runs again before the proxy fields are read, keeping them on the same
                    // group and company as the certificate.
                    BLL.Empresa_Configuracao.Select(pGrupo, pEmpresa);
                    proxySettings.Endereco = Empresa_Configuracao.EnderecoServidorProxy;
                    proxySettings.Porta = Empresa_Configuracao.PortaServidorProxy;
                    proxySettings.Usuario = Empresa_Configuracao.UsuarioServidorProxy;
                    proxySettings.Senha = Empresa_Configuracao.SenhaServidorProxy;
                    #endregion

                    cteRetRecepcao.Proxy = (IWebProxy)Network.CreateWebProxy(proxySettings);

                    //Faz a consulta do recibo no Sefaz
                    XmlNode retornoRecepcao = cteRetRecepcao.cteRetRecepcao(doc);


                    #region GravaRetorno
                    // Folders are dated from the local clock, so month 3 and day 7 become 03 and
                    // 07. The year already has four digits, so its padding changes nothing. The
                    // query and the reply share the date pattern but sit under different roots.
                    String caminhoConsulta = string.Format("{0}\\CTe\\{1}\\{2}\\{3}", Serializacao.CaminhoConsultaRecibo, DateTime.Now.Year.ToString().PadLeft(2, '0'), DateTime.Now.Month.ToString().PadLeft(2, '0'), DateTime.Now.Day.ToString().PadLeft(2, '0'));
                    if (!Directory.Exists(caminhoConsulta))
                    {
                        Directory.CreateDirectory(caminhoConsulta);
                    }
                    //Grava o xml de consulta do recibo
                    string fileNameConsulta = string.Format("{0}-cons.xml", numeroRecibo.ToString().PadLeft(9, '0'));
                    ((XmlDocument)doc).Save(Path.Combine(caminhoConsulta, fileNameConsulta));


                    // The receipt is padded to nine digits in both file names, so receipt 12345
                    // gives 000012345-cons.xml and 000012345-ret.xml. Saving the query casts the
                    // node to XmlDocument, which throws InvalidCastException if GetMemoryXML
                    // returned any other node type.
                    String caminhoRetorno = string.Format("{0}\\CTe\\{1}\\{2}\\{3}", Serializacao.CaminhoRetornoConsultaRecibo, DateTime.Now.Year.ToString().PadLeft(2, '0'), DateTime.Now.Month.ToString().PadLeft(2, '0'), DateTime.Now.Day.ToString().PadLeft(2, '0'));
                    if (!Directory.Exists(caminhoRetorno))
                    {
                        Directory.CreateDirectory(caminhoRetorno);
                    }
                    //Grava o retorno do recibo do SEFAZ
                    string fileNameRetorno = string.Format("{0}-ret.xml", numeroRecibo.ToString().PadLeft(9, '0'));

                    // The reply is written exactly as its OuterXml, in UTF-8 without a byte order
                    // mark and with no XML declaration added.
                    using (XmlTextWriter xmlTextWriter = new XmlTextWriter(Path.Combine(caminhoRetorno, fileNameRetorno), new UTF8Encoding(false)))
                    {
                        xmlTextWriter.WriteRaw(retornoRecepcao.OuterXml);
                        xmlTextWriter.Close();
                    }

                    #endregion

                    // Both files are written before parsing, so a reply that fails to deserialize
                    // is still on disk.
                    Ret = RetornaReciboEnvioCTe(retornoRecepcao);

                    return Ret;
                }
            }
            catch (WebException ex1)
            {
                // Connection failures and timeouts are logged and replaced by Portuguese messages.
                // Other statuses rethrow the original exception.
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
            catch (Exception ex2)
            {
                throw;
            }
        }

        //Retorna a multiplas notas
        public TRetConsReciCTe RetornaReciboEnvioCTe(XmlNode RetornoWS)
        {
            // Deserializes a UTF-8 memory copy of the node, rewound to 0 before reading. A failure
            // is rethrown as a new Exception carrying its inner exception's text.
            XmlDocument doc = new XmlDocument();

            TRetConsReciCTe retConsReciCTe = new TRetConsReciCTe();

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (XmlTextWriter xmlw = new XmlTextWriter(memoryStream, Encoding.UTF8))
                {
                    doc.LoadXml(RetornoWS.OuterXml);
                    doc.WriteContentTo(xmlw);

                    xmlw.Flush();
                    memoryStream.Flush();
                    memoryStream.Position = 0;

                    using (StreamReader str = new StreamReader(memoryStream))
                    {
                        try
                        {
                            XmlSerializer x = new XmlSerializer(typeof(TRetConsReciCTe));
                            retConsReciCTe = (TRetConsReciCTe)x.Deserialize(str);
                        }
                        catch (InvalidOperationException ex1)
                        {
                            throw new Exception(ex1.InnerException.ToString());
                        }
                        catch (Exception ex2)
                        {
                            throw new Exception(ex2.InnerException.ToString());
                        }
                    }
                }
            }

            return retConsReciCTe;
        }

        /// <summary>
        /// Collects each protocol's infProt in reply order, and an empty list gives an empty
        /// result. protCTe must not be null, because iterating a null list throws
        /// NullReferenceException.
        /// </summary>
        public List<TProtCTeInfProt> RetornaDetalhesReciboEnvioCTe(TRetConsReciCTe retConsReciCTe)
        {
            List<TProtCTe> ArrP = retConsReciCTe.protCTe;
            List<TProtCTeInfProt> ArrRetorno = new List<TProtCTeInfProt>();

            foreach (TProtCTe p in ArrP)
            {
                ArrRetorno.Add(p.infProt);
            }

            return ArrRetorno;
        }

        public DrateVio.Virtual.Types.Retorno RetornoReciboEDIWS(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pNumeroRecibo)
        {
            DrateVio.Virtual.Types.Retorno retorno = new DrateVio.Virtual.Types.Retorno();

            // With no EDIWS URL configured, a failed Retorno is returned without any remote call.
            if (string.IsNullOrEmpty(Configuracoes.UrlEDIWS))
            {
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = "URL do EDIWS não foi configurada no Web.Config do DrateVioVirtual. Verifique.";
                return retorno;
            }

            DrateVioVirtual2 drateVioVirtual2 = new DrateVioVirtual2();
            drateVioVirtual2.Url = Configuracoes.UrlEDIWS;
            // The receipt must parse as a long, so "000012345" becomes 12345. Null, non-digit or
            // out-of-range text throws before the service is called.
            RetornoDrateVioVirtual2 retornoEDIWS = drateVioVirtual2.RetornoRecepcaoDocumentoEletronicoLote(pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, long.Parse(pNumeroRecibo));

            // Success means any SituacaoProcessamento other than Item2.
            retorno.CodigoRetorno = (retornoEDIWS.SituacaoProcessamento != SituacaoProcessamento.Item2);
            retorno.DescricaoRetorno = retornoEDIWS.Mensagem;

            return retorno;
        }
    }
}
