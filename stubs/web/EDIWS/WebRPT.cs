// Stand-in (not the real server) for the maker's report server WebRPT.asmx (SOAP 1.1, namespace
// "valsalio") that the proxy WS/PelvivioWebRPT.cs calls from PDF.cs. It cannot run a
// Crystal .rpt: for each print item it renders a one-page PDF (iTextSharp) naming the report, the
// .rpt it was sent (file name and size), the parameters and values, and the database it was told
// to use (never the password); an item whose name ends in ".txt" gets the same lines as text.
// Situacaoprocessamento has only OK, so a request without a report is refused with a SOAP fault.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Stubs.Web.EDIWS
{
    [WebService(Namespace = "valsalio")]
    [WebServiceBinding(Name = "WebRPTSoap", Namespace = "valsalio")]
    public class WebRPT : WebService
    {
        [WebMethod]
        public RetSolicImp GerarPDF(SolicImp solicitacaoImp)
        {
            if (solicitacaoImp == null || solicitacaoImp.RPT == null || solicitacaoImp.RPT.Length == 0)
                throw new SoapException("Solicitação de impressão sem relatório (RPT).", SoapException.ClientFaultCode);

            var retornos = new List<RetImp>();
            foreach (Rpt rpt in solicitacaoImp.RPT)
            {
                if (rpt == null || rpt.arquivoRPT == null || rpt.arquivoRPT.Length == 0)
                    throw new SoapException(string.Format("Relatório '{0}' sem arquivo RPT.", rpt == null ? "" : rpt.nome), SoapException.ClientFaultCode);
                if (rpt.impList == null || rpt.impList.Length == 0)
                    throw new SoapException(string.Format("Relatório '{0}' sem itens de impressão.", rpt.nome), SoapException.ClientFaultCode);

                foreach (ImpItem item in rpt.impList)
                {
                    var linhas = new List<string>();
                    linhas.Add("Relatório: " + rpt.nome);
                    // The path may come from Windows: both separators end a folder name.
                    string caminho = rpt.caminhoRPT ?? "";
                    linhas.Add(string.Format("Arquivo RPT: {0} ({1} bytes)", caminho == "" ? rpt.nome : caminho.Split('/', '\\').Last(), rpt.arquivoRPT.Length));
                    linhas.Add("Arquivo gerado: " + item.nomePDF);
                    linhas.Add("Versão da solicitação: " + solicitacaoImp.versao);
                    linhas.Add("");
                    linhas.Add("Parâmetros:");
                    if (item.paramList == null || item.paramList.Length == 0)
                        linhas.Add("  (nenhum)");
                    else
                        linhas.AddRange(item.paramList.Select(p => string.Format("  {0} = {1}", p.nome, p.value)));
                    linhas.Add("");
                    ConexaoBD bd = rpt.conexaoBD ?? new ConexaoBD();
                    linhas.Add(string.Format("Banco de dados: servidor {0}, porta {1}, banco {2}, usuário {3}", bd.servidor, bd.porta, bd.banco, bd.usuario));

                    bool texto = (item.nomePDF ?? "").EndsWith(".txt", StringComparison.OrdinalIgnoreCase);
                    retornos.Add(new RetImp { arquivoGerado = texto ? Encoding.UTF8.GetBytes(string.Join("\r\n", linhas) + "\r\n") : PdfSimples.Pagina(linhas) });
                }
            }
            return new RetSolicImp { situacaoProcessamento = Situacaoprocessamento.OK, mensagemRespota = string.Format("{0} arquivo(s) gerado(s).", retornos.Count), retImpList = retornos.ToArray() };
        }
    }

    /// <summary>One A4 page with one paragraph per line (also used by NFSe.cs).</summary>
    public static class PdfSimples
    {
        public static byte[] Pagina(IEnumerable<string> linhas)
        {
            using (var stream = new MemoryStream())
            {
                var document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, stream);
                document.Open();
                foreach (string linha in linhas)
                    document.Add(new Paragraph(linha == "" ? " " : linha));
                document.Close();
                return stream.ToArray();
            }
        }
    }

    [XmlType(Namespace = "valsalio")]
    public class SolicImp
    {
        public string versao;
        public Rpt[] RPT;
    }

    [XmlType(Namespace = "valsalio")]
    public class Rpt
    {
        public string nome;
        [XmlElement(DataType = "base64Binary")] public byte[] arquivoRPT;
        public string caminhoRPT;
        public ConexaoBD conexaoBD;
        public ImpItem[] impList;
    }

    [XmlType(Namespace = "valsalio")]
    public class ConexaoBD
    {
        public string servidor, porta, banco, usuario, senha;
    }

    [XmlType(Namespace = "valsalio")]
    public class ImpItem
    {
        public string nomePDF;
        public Param[] paramList;
    }

    [XmlType(Namespace = "valsalio")]
    public class Param
    {
        public string nome, value;
    }

    [XmlType(Namespace = "valsalio")]
    public class RetSolicImp
    {
        public Situacaoprocessamento situacaoProcessamento;
        public string mensagemRespota;
        public RetImp[] retImpList;
    }

    [XmlType(Namespace = "valsalio")]
    public class RetImp
    {
        [XmlElement(DataType = "base64Binary")] public byte[] arquivoGerado;
    }

    [XmlType(Namespace = "valsalio")]
    public enum Situacaoprocessamento
    {
        OK,
    }
}
