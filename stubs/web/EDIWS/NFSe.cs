// Stand-in (not the real server) for the maker's NFSe.asmx (SOAP 1.1, namespace "valsalio") that
// the proxy 001_part/src/WS/NFSe.cs calls. It keeps no service invoices: PegarXmlEnvioPrefeitura
// builds a plain RPS document from the arguments, and GerarDANFSe a one-page PDF naming the NFS-e.
using System.Web.Services;
using System.Xml;

namespace Stubs.Web.EDIWS
{
    [WebService(Namespace = "valsalio")]
    [WebServiceBinding(Name = "NFSeSoap", Namespace = "valsalio")]
    public class NFSe : WebService
    {
        [WebMethod]
        public string PegarXmlEnvioPrefeitura(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumeroSequencia)
        {
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement inf = (XmlElement)doc.AppendChild(doc.CreateElement("Rps")).AppendChild(doc.CreateElement("InfRps"));
            inf.SetAttribute("Id", string.Format("RPS{0}.{1}.{2}.{3}-{4}-{5}-{6}", pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumeroSequencia));
            XmlElement id = (XmlElement)inf.AppendChild(doc.CreateElement("IdentificacaoRps"));
            id.AppendChild(doc.CreateElement("Numero")).InnerText = pNumeroSequencia.ToString();
            id.AppendChild(doc.CreateElement("Serie")).InnerText = pSerie.ToString();
            id.AppendChild(doc.CreateElement("Tipo")).InnerText = "1";
            XmlElement prestador = (XmlElement)inf.AppendChild(doc.CreateElement("Prestador"));
            prestador.AppendChild(doc.CreateElement("Grupo")).InnerText = pGrupo.ToString();
            prestador.AppendChild(doc.CreateElement("Empresa")).InnerText = pEmpresa.ToString();
            prestador.AppendChild(doc.CreateElement("Filial")).InnerText = pFilial.ToString();
            prestador.AppendChild(doc.CreateElement("Unidade")).InnerText = pUnidade.ToString();
            inf.AppendChild(doc.CreateElement("DiferenciadorNumero")).InnerText = pDiferenciadorNumero.ToString();
            return doc.OuterXml;
        }

        [WebMethod]
        public byte[] GerarDANFSe(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumeroSequenciaInicial)
        {
            return PdfSimples.Pagina(new[] {
                "DANFSe - Documento Auxiliar da Nota Fiscal de Serviços Eletrônica",
                "",
                string.Format("NFS-e (RPS) número {0}, série {1}, diferenciador {2}", pNumeroSequenciaInicial, pSerie, pDiferenciadorNumero),
                string.Format("Prestador: grupo {0}, empresa {1}, filial {2}, unidade {3}", pGrupo, pEmpresa, pFilial, pUnidade)
            });
        }
    }
}
