// Stand-in (not the real server) for SEFAZ's CT-e web services (SOAP 1.2, document/literal, bare,
// header cteCabecMsg), as the proxies in Services/WS/CTe call them:
// CteRecepcao (cteRecepcaoLote: enviCTe, and the enviNFe the code also sends through it),
// CteRetRecepcao (cteRetRecepcao), CteConsulta (cteConsultaCT), CteCancelamento
// (cteCancelamentoCT), CteInutilizacao (cteInutilizacaoCT) and CteStatusServico
// (cteStatusServicoCT). Answers are computed from the request and from what Sefaz remembers.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace Stubs.Web.SEFAZ.CTe
{
    /// <summary>
    /// Recepção do lote: 103 com recibo (nRec, dhRecbto, tMed) e cada documento já protocolado (100,
    /// 204 se a chave já consta, 206 se o número está inutilizado); 225 sem infRec se não é lote
    /// enviCTe/enviNFe com documentos identificados.
    /// </summary>
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "CteRecepcaoSoap12", Namespace = Ns)]
    public class CteRecepcao : ServicoSefaz
    {
        const string Ns = "http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcao";

        [WebMethod]
        [SoapHeader("Cabecalhos")]
        [SoapDocumentMethod(Ns + "/cteRecepcaoLote", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("cteRecepcaoLoteResult", Namespace = Ns)]
        public XmlNode cteRecepcaoLote([XmlElement(Namespace = Ns)] XmlNode cteDadosMsg)
        {
            XmlElement envi = Corpo(cteDadosMsg);
            bool nfe = envi != null && envi.LocalName == "enviNFe";
            string versao = Versao(envi);
            List<XmlElement> documentos = envi == null || (envi.LocalName != "enviCTe" && !nfe) ? new List<XmlElement>()
                : envi.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == (nfe ? "NFe" : "CTe")).ToList();
            List<XmlElement> infs = documentos.Select(d => Sefaz.ElementoFilho(d, nfe ? "infNFe" : "infCte")).ToList();
            // Before 103, only the batch wrapper and the shape of each Id (prefix plus 44 digits)
            // are checked. The real service validates the whole message against its XML schema.
            bool valido = infs.Count > 0 && infs.All(i => i != null && Regex.IsMatch(i.GetAttribute("Id"), "^(CTe|NFe)[0-9]{44}$"));
            string cUF = CUF(valido ? infs[0].GetAttribute("Id").Substring(3, 2) : null);
            string tpAmb = valido ? Sefaz.Filho(Sefaz.ElementoFilho(infs[0], "ide"), "tpAmb") ?? "2" : "2";

            XmlElement ret = Sefaz.Raiz("retEnviCte", Sefaz.NsCTe, versao);
            Sefaz.Add(ret, "tpAmb", tpAmb);
            Sefaz.Add(ret, "cUF", cUF);
            Sefaz.Add(ret, "verAplic", Sefaz.VerAplic);
            Sefaz.Add(ret, "cStat", valido ? "103" : "225");
            Sefaz.Add(ret, "xMotivo", Sefaz.Motivo(valido ? 103 : 225, nfe));
            if (!valido) return ret;

            Lote lote = new Lote { CUF = cUF };
            string dhRecbto = Sefaz.DataHora(versao);
            // Every document is judged and given its protocol here, at reception, so the receipt
            // already holds final results. The real SEFAZ processes the batch only after answering
            // 103, and a retorno asked too early gets 105 (batch in process), which this stub
            // never returns.
            lock (Sefaz.Trava)
            {
                lote.NRec = Sefaz.NovoRecibo(cUF);
                for (int i = 0; i < documentos.Count; i++)
                {
                    string chave = infs[i].GetAttribute("Id").Substring(3);
                    XmlNode digest = documentos[i].GetElementsByTagName("DigestValue", Sefaz.NsDsig).Cast<XmlNode>().FirstOrDefault();
                    Protocolo p = new Protocolo
                    {
                        Chave = chave, TpAmb = Sefaz.Filho(Sefaz.ElementoFilho(infs[i], "ide"), "tpAmb") ?? tpAmb,
                        DhRecbto = Sefaz.DataHora(versao), Versao = versao, NRec = lote.NRec
                    };
                    Protocolo anterior;
                    if (Sefaz.Autorizados.TryGetValue(chave, out anterior))
                    {
                        p.CStat = "204";
                        p.XMotivo = Sefaz.Motivo(204, nfe) + " [nRec:" + anterior.NRec + "]";
                    }
                    else if (Sefaz.Inutilizadas.Any(f => Sefaz.NaFaixa(chave, f)))
                    {
                        p.CStat = "206";
                        p.XMotivo = Sefaz.Motivo(206, nfe);
                    }
                    else
                    {
                        p.CStat = "100";
                        p.XMotivo = Sefaz.Motivo(100, nfe);
                        p.NProt = Sefaz.NovoProtocolo(cUF);
                        p.DigVal = digest == null ? null : digest.InnerText.Trim();
                        Sefaz.Autorizados[chave] = p;
                    }
                    lote.Protocolos.Add(p);
                }
                Sefaz.Lotes[lote.NRec] = lote;
            }
            XmlElement infRec = Sefaz.Add(ret, "infRec");
            Sefaz.Add(infRec, "nRec", lote.NRec);
            Sefaz.Add(infRec, "dhRecbto", dhRecbto);
            // tMed is fixed at one second, whereas the real service reports its measured mean
            // response time.
            Sefaz.Add(infRec, "tMed", "1");
            return ret;
        }
    }

    /// <summary>Retorno do lote: 104 com um protCTe por documento do lote do recibo; 106 se o recibo não consta.</summary>
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "CteRetRecepcaoSoap12", Namespace = Ns)]
    public class CteRetRecepcao : ServicoSefaz
    {
        const string Ns = "http://www.portalfiscal.inf.br/cte/wsdl/CteRetRecepcao";

        [WebMethod]
        [SoapHeader("Cabecalhos")]
        [SoapDocumentMethod(Ns + "/cteRetRecepcao", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("cteRetRecepcaoResult", Namespace = Ns)]
        public XmlNode cteRetRecepcao([XmlElement(Namespace = Ns)] XmlNode cteDadosMsg)
        {
            XmlElement cons = Corpo(cteDadosMsg);
            string versao = Versao(cons), nRec = Sefaz.Filho(cons, "nRec");
            Lote lote = null;
            lock (Sefaz.Trava)
                if (nRec != null) Sefaz.Lotes.TryGetValue(nRec, out lote);
            int cStat = cons == null || cons.LocalName != "consReciCTe" || string.IsNullOrEmpty(nRec) ? 215 : lote == null ? 106 : 104;

            XmlElement ret = Sefaz.Raiz("retConsReciCTe", Sefaz.NsCTe, versao);
            Sefaz.Add(ret, "tpAmb", Sefaz.Filho(cons, "tpAmb") ?? "2");
            Sefaz.Add(ret, "verAplic", Sefaz.VerAplic);
            Sefaz.AddSe(ret, "nRec", nRec);
            Sefaz.Add(ret, "cStat", cStat.ToString());
            Sefaz.Add(ret, "xMotivo", Sefaz.Motivo(cStat, false));
            Sefaz.Add(ret, "cUF", CUF(lote != null ? lote.CUF : nRec != null && nRec.Length > 2 ? nRec.Substring(0, 2) : null));
            if (lote != null)
                foreach (Protocolo p in lote.Protocolos)
                    Sefaz.AddProtocolo(ret, p, "protCTe");
            return ret;
        }
    }

    /// <summary>Consulta situação do CT-e: 100 com protCTe, 101 com retCancCTe, 217 se não consta.</summary>
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "CteConsultaSoap12", Namespace = Ns)]
    public class CteConsulta : ServicoSefaz
    {
        const string Ns = "http://www.portalfiscal.inf.br/cte/wsdl/CteConsulta";

        [WebMethod]
        [SoapHeader("Cabecalhos")]
        [SoapDocumentMethod(Ns + "/cteConsultaCT", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("cteConsultaCTResult", Namespace = Ns)]
        public XmlNode cteConsultaCT([XmlElement(Namespace = Ns)] XmlNode cteDadosMsg)
        {
            return Situacao(cteDadosMsg, false);
        }
    }

    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "CteCancelamentoSoap12", Namespace = Ns)]
    public class CteCancelamento : ServicoSefaz
    {
        const string Ns = "http://www.portalfiscal.inf.br/cte/wsdl/CteCancelamento";

        [WebMethod]
        [SoapHeader("Cabecalhos")]
        [SoapDocumentMethod(Ns + "/cteCancelamentoCT", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("cteCancelamentoCTResult", Namespace = Ns)]
        public XmlNode cteCancelamentoCT([XmlElement(Namespace = Ns)] XmlNode cteDadosMsg)
        {
            return Cancela(cteDadosMsg, false);
        }
    }

    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "CteInutilizacaoSoap12", Namespace = Ns)]
    public class CteInutilizacao : ServicoSefaz
    {
        const string Ns = "http://www.portalfiscal.inf.br/cte/wsdl/CteInutilizacao";

        [WebMethod]
        [SoapHeader("Cabecalhos")]
        [SoapDocumentMethod(Ns + "/cteInutilizacaoCT", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("cteInutilizacaoCTResult", Namespace = Ns)]
        public XmlNode cteInutilizacaoCT([XmlElement(Namespace = Ns)] XmlNode cteDadosMsg)
        {
            return Inutiliza(cteDadosMsg, false);
        }
    }

    /// <summary>Status do serviço: 107 com o cUF do cabeçalho, dhRecbto e tMed.</summary>
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "CteStatusServicoSoap12", Namespace = Ns)]
    public class CteStatusServico : ServicoSefaz
    {
        const string Ns = "http://www.portalfiscal.inf.br/cte/wsdl/CteStatusServico";

        [WebMethod]
        [SoapHeader("Cabecalhos")]
        [SoapDocumentMethod(Ns + "/cteStatusServicoCT", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("cteStatusServicoCTResult", Namespace = Ns)]
        public XmlNode cteStatusServicoCT([XmlElement(Namespace = Ns)] XmlNode cteDadosMsg)
        {
            XmlElement cons = Corpo(cteDadosMsg);
            string versao = Versao(cons);
            int cStat = cons != null && cons.LocalName == "consStatServCte" ? 107 : 215;
            XmlElement ret = Sefaz.Raiz("retConsStatServCte", Sefaz.NsCTe, versao);
            Sefaz.Add(ret, "tpAmb", Sefaz.Filho(cons, "tpAmb") ?? "2");
            Sefaz.Add(ret, "verAplic", Sefaz.VerAplic);
            Sefaz.Add(ret, "cStat", cStat.ToString());
            Sefaz.Add(ret, "xMotivo", Sefaz.Motivo(cStat, false));
            Sefaz.Add(ret, "cUF", CUF(null));
            Sefaz.Add(ret, "dhRecbto", Sefaz.DataHora(versao));
            // tMed is again fixed at one second, unlike the measured value of the real service.
            if (cStat == 107) Sefaz.Add(ret, "tMed", "1");
            return ret;
        }
    }
}
