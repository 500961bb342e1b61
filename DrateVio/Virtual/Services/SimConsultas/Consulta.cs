/*
 * Fetches invoice data from a SIM Consultas service reached through the EDIWS host, returning
 * either a short form as a string or a full form as an XmlNode. Both lookups derive the service
 * address from Configuracoes.UrlEDIWS by swapping its page name. They return null when that
 * setting is empty or when the service reports an error. Failures are logged through GravaMensagem
 * before being rethrown. Private helpers store or delete a retrieved XML through the BLL
 * XmlDocumentoEletronico class.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Net;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using DrateVio.Virtual.BLL.NFe.XML;
using System.Security.Cryptography.X509Certificates;
using DrateVio.Virtual.Util.Structs;
using DrateVio.Virtual.Util.Helpers;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.BLL;

namespace DrateVio.Virtual.Services.SimConsultas
{
    public class Consulta
    {
        private string urlWS;

        /// <summary>
        /// urlWS takes the urlSimConsulta app setting, or a built-in default address when the
        /// setting is missing or empty.
        /// </summary>
        public Consulta()
        {
            urlWS = ConfigurationManager.AppSettings["urlSimConsulta"];
            if (string.IsNullOrEmpty(urlWS))
                urlWS = "http://wsnfe.simconsultas.com.br/service.asmx";
        }

        /// <summary>
        /// Returns the short XML text for chaveAcesso as requested for grupo, empresa and filial.
        /// It returns null when EDIWS is not configured or the service sets erro.
        /// </summary>
        public string Resumida(string chaveSim, string chaveAcesso, int grupo, int empresa, int filial)
        {
            try
            {
                if (string.IsNullOrEmpty(DrateVio.Virtual.Util.Configuracoes.UrlEDIWS))
                    return null;

                using (global::Services.EDIWS.SimConsulta.SimConsulta simWS = new global::Services.EDIWS.SimConsulta.SimConsulta())
                {
                    // The EDIWS address is lowercased and its page name swapped, so
                    // ".../EDI/DrateVioVirtual2.asmx" becomes ".../edi/simconsulta.asmx". If that
                    // page name is absent, the address is used unchanged.
                    simWS.Url = DrateVio.Virtual.Util.Configuracoes.UrlEDIWS.ToLower().Replace("drateviovirtual2.asmx", "simconsulta.asmx");
                    global::Services.EDIWS.SimConsulta.RetornoWSSimConsulta ret = simWS.ConsultaSimNFeResumida(grupo, empresa, filial, chaveAcesso);

                    if (ret.erro)
                        return null;

                    return ret.conteudoxml;
                }
            }
            catch (Exception e)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(e.Message);
                // Only the message survives; the original exception type and stack trace are
                // dropped.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Full lookup that asks the service not to store the XML.
        /// </summary>
        public XmlNode Completa(string chaveSim, string chaveAcesso, int grupo, int empresa, int filial)
        {
            return Completa(chaveSim, chaveAcesso, false, grupo, empresa, filial);
        }

        /// <summary>
        /// gravarXmlTabela is forwarded to the service along with the keys, and the reply text is
        /// parsed into a new XmlDocument.
        /// </summary>
        public XmlNode Completa(string chaveSim, string chaveAcesso, bool gravarXmlTabela, int grupo, int empresa, int filial)
        {
            try
            {
                // Monta o XML que será retornado
                XmlDocument doc = new XmlDocument();

                if (string.IsNullOrEmpty(DrateVio.Virtual.Util.Configuracoes.UrlEDIWS))
                    return null;

                using (global::Services.EDIWS.SimConsulta.SimConsulta simWS = new global::Services.EDIWS.SimConsulta.SimConsulta())
                {
                    // Unlike in Resumida, the replacement text is mixed case, so
                    // ".../EDI/DrateVioVirtual2.asmx" becomes ".../edi/SimConsulta.asmx".
                    simWS.Url = DrateVio.Virtual.Util.Configuracoes.UrlEDIWS.ToLower().Replace("drateviovirtual2.asmx", "SimConsulta.asmx");
                    global::Services.EDIWS.SimConsulta.RetornoWSSimConsulta ret = simWS.ConsultaSimNFeCompleta(grupo, empresa, filial, chaveAcesso, gravarXmlTabela);

                    if (ret.erro)
                        return null;
                    else
                    {
                        // Malformed content throws XmlException, which the general catch logs and
                        // rethrows.
                        doc.LoadXml(ret.conteudoxml);
                    }
                }

                return doc;
            }
            catch (System.Net.WebException e)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(string.Format("Status: {0} - Error: {1}", e.Status, e.Message));

                // Connection failures and timeouts are wrapped in Portuguese messages that keep
                // the WebException as the inner exception; other statuses rethrow it.
                switch (e.Status)
                {
                    case WebExceptionStatus.ConnectFailure:
                        throw new Exception("Falha na conexao com o SIM Consultas.", e);
                    case WebExceptionStatus.Timeout:
                        throw new Exception("Sistema SIM Consultas nao pode realizar a pesquisa.", e);
                    default:
                        throw e;
                }
            }
            catch (Exception exc)
            {
                DrateVio.Virtual.BLL.Util.GravaMensagem(exc.Message);
                throw exc;
            }
        }

        /// <summary>
        /// Builds an XmlDocumentoEletronico record from raw XML and inserts it, pulling the layout
        /// version and the issuer's document number out of the text with regular expressions.
        /// </summary>
        private void SaveXml(string chaveAcesso, string conteudo, int pGrupo, int pEmpresa, int pFilial)
        {
            try
            {
                TNFe xmlNFE = new TNFe();

                System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex("versao=\"(?<valor>[0-9.]+)\"");
                // r1 takes the first versao attribute made of digits and dots. r2 takes the digits
                // of a CNPJ or CPF directly inside emit; because "." does not match newlines here,
                // the match succeeds only when emit and its closing tag are on one line. For
                // example, <emit><CNPJ>123</CNPJ><xNome>A</xNome></emit> yields 123, and no match
                // stores null.
                System.Text.RegularExpressions.Regex r2 = new System.Text.RegularExpressions.Regex("<emit><(CNPJ|CPF)>(?<valor>[0-9]+)</(CNPJ|CPF)>.*</emit>");

                string versao = (r1.IsMatch(conteudo) ? r1.Match(conteudo).Groups["valor"].Value : null);
                string cnpjcpf = (r2.IsMatch(conteudo) ? r2.Match(conteudo).Groups["valor"].Value : null);

                DrateVio.Virtual.Types.XmlDocumentoEletronico docXML = new DrateVio.Virtual.Types.XmlDocumentoEletronico();
                docXML.Grupo = pGrupo;
                docXML.Empresa = pEmpresa;
                docXML.Filial = pFilial;
                docXML.Dtinc = DateTime.Now;
                docXML.TipoDocumento = 12; // Consulta Base de Dados do SIM
                docXML.CnpjCpfCodigoEmissor = cnpjcpf;
                docXML.VersaoLayout = versao;
                docXML.ChaveAcesso = chaveAcesso;
                docXML.ConteudoXml = conteudo;
                docXML.TipoInclusao = 3;
                
                DrateVio.Virtual.BLL.XmlDocumentoEletronico xmlDoc = new DrateVio.Virtual.BLL.XmlDocumentoEletronico();
                xmlDoc.Insert(docXML);
            }
            catch (XmlException)
            {
                // An XmlException becomes a fixed message, while other exceptions pass through
                // with their stack trace intact.
                throw new Exception("Arquivo xml do SIM consultas esta inconsistente.");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes the stored XML for this access key within the given group, company and branch.
        /// </summary>
        private void ExcluirXml(int grupo, int empresa, int filial, string chaveAcesso)
        {
            DrateVio.Virtual.BLL.XmlDocumentoEletronico xmlDoc = new DrateVio.Virtual.BLL.XmlDocumentoEletronico();
            xmlDoc.Excluir(grupo, empresa, filial, chaveAcesso);
        }

    }
}
