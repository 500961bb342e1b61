// Stand-in (not the real server) for the maker's SimConsulta.asmx (SOAP 1.1, namespace "valsalio"),
// the NF-e lookup the proxy Services/EDIWS/SimConsulta.cs calls. It holds no
// invoices: the summary and the nfeProc it answers are built from the parts of the 44-digit key it
// is given (see ChaveAcesso in DrateVioVirtual2.cs); any other key answers erro=true.
using System;
using System.Web.Services;
using System.Xml;
using System.Xml.Serialization;

namespace Stubs.Web.EDIWS
{
    [WebService(Namespace = "valsalio")]
    [WebServiceBinding(Name = "SimConsultaSoap", Namespace = "valsalio")]
    public class SimConsulta : WebService
    {
        const string NsNFe = "http://www.portalfiscal.inf.br/nfe";

        static XmlElement Campo(XmlElement pai, string nome, object valor)
        {
            XmlElement e = pai.OwnerDocument.CreateElement(nome, pai.NamespaceURI);
            e.InnerText = Convert.ToString(valor);
            pai.AppendChild(e);
            return e;
        }

        [WebMethod]
        public RetornoWSSimConsulta ConsultaSimNFeResumida(int grupo, int empresa, int filial, string chaveAcesso)
        {
            ChaveAcesso chave = ChaveAcesso.Ler(chaveAcesso);
            if (chave == null)
                return new RetornoWSSimConsulta { erro = true, conteudoxml = ChaveAcesso.Invalida(chaveAcesso) };
            var doc = new XmlDocument();
            XmlElement res = (XmlElement)doc.AppendChild(doc.CreateElement("resNFe"));
            res.SetAttribute("versao", "1.00");
            Campo(res, "chNFe", chave.Chave);
            Campo(res, "cUF", chave.CodigoUF);
            Campo(res, "UF", chave.UF);
            Campo(res, "AAMM", chave.Chave.Substring(2, 4));
            Campo(res, "CNPJ", chave.Cnpj);
            Campo(res, "mod", chave.Modelo);
            Campo(res, "serie", chave.Serie);
            Campo(res, "nNF", chave.Numero);
            Campo(res, "tpEmis", chave.TipoEmissao);
            return new RetornoWSSimConsulta { erro = false, conteudoxml = doc.OuterXml };
        }

        /// <summary>gravarXmlTabela is accepted and ignored: the stand-in keeps no table.</summary>
        [WebMethod]
        public RetornoWSSimConsulta ConsultaSimNFeCompleta(int grupo, int empresa, int filial, string chaveAcesso, bool gravarXmlTabela)
        {
            ChaveAcesso chave = ChaveAcesso.Ler(chaveAcesso);
            if (chave == null)
                return new RetornoWSSimConsulta { erro = true, conteudoxml = ChaveAcesso.Invalida(chaveAcesso) };
            var doc = new XmlDocument();
            XmlElement proc = (XmlElement)doc.AppendChild(doc.CreateElement("nfeProc", NsNFe));
            proc.SetAttribute("versao", "4.00");
            // This NFe holds only ide, emit and the key. A real nfeProc also carries the
            // signature, items, totals and a full infProt (nProt, cStat, dhRecbto), so readers of
            // those get nothing here.
            XmlElement inf = Campo(Campo(proc, "NFe", null), "infNFe", null);
            inf.SetAttribute("Id", "NFe" + chave.Chave);
            inf.SetAttribute("versao", "4.00");
            XmlElement ide = Campo(inf, "ide", null);
            Campo(ide, "cUF", chave.CodigoUF);
            Campo(ide, "cNF", chave.CodigoNumerico);
            Campo(ide, "mod", chave.Modelo);
            Campo(ide, "serie", chave.Serie);
            Campo(ide, "nNF", chave.Numero);
            Campo(ide, "tpEmis", chave.TipoEmissao);
            Campo(ide, "cDV", chave.Digito);
            Campo(Campo(inf, "emit", null), "CNPJ", chave.Cnpj);
            XmlElement prot = Campo(proc, "protNFe", null);
            prot.SetAttribute("versao", "4.00");
            Campo(Campo(prot, "infProt", null), "chNFe", chave.Chave);
            return new RetornoWSSimConsulta { erro = false, conteudoxml = doc.OuterXml };
        }
    }

    [XmlType(Namespace = "valsalio")]
    public class RetornoWSSimConsulta
    {
        public bool erro;
        public string conteudoxml;
    }
}
