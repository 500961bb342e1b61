// Stand-in (not the real server) for the maker's NFSe.asmx (SOAP 1.1, namespace "valsalio") that
// the proxy WS/NFSe.cs calls. It keeps no service invoices: GerarDANFSe makes a
// one-page PDF naming the NFS-e.
using System.Web.Services;

namespace Stubs.Web.EDIWS
{
    [WebService(Namespace = "valsalio")]
    [WebServiceBinding(Name = "NFSeSoap", Namespace = "valsalio")]
    public class NFSe : WebService
    {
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
