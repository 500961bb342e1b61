// Stand-in (not the real server) for the SEFAZ web services of CT-e and NF-e: what the services in
// SEFAZ/CTe and SEFAZ/NFe share. Sefaz keeps in memory (static, per process) the batches received,
// the protocols given, the cancellations and the voided ranges, so that later calls answer in
// step with earlier ones; ServicoSefaz is their base (the header cteCabecMsg/nfeCabecMsg is read
// as an unknown header, the body is the first element in a portalfiscal namespace). Codes and
// texts are those of the contributor's manuals (MOC CT-e 1.04, NF-e 4.01); signatures and the
// client certificate are not checked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace Stubs.Web.SEFAZ
{
    /// <summary>Protocolo de autorização (ou rejeição) de um documento de um lote.</summary>
    internal class Protocolo
    {
        public string Chave, TpAmb, DhRecbto, NProt, DigVal, CStat, XMotivo, Versao, NRec;
    }

    /// <summary>Cancelamento homologado de uma chave.</summary>
    internal class Cancelamento
    {
        public string TpAmb, CUF, DhRecbto, NProt, Versao;
    }

    internal class Lote
    {
        public string NRec, CUF;
        public List<Protocolo> Protocolos = new List<Protocolo>();
    }

    internal class Faixa
    {
        public string CNPJ, Mod, Serie;
        public long Inicial, Final;
    }

    internal static class Sefaz
    {
        public const string NsCTe = "http://www.portalfiscal.inf.br/cte", NsNFe = "http://www.portalfiscal.inf.br/nfe",
                            NsDsig = "http://www.w3.org/2000/09/xmldsig#", VerAplic = "SEFAZ-STANDIN_1.00";

        public static readonly object Trava = new object();
        public static readonly Dictionary<string, Lote> Lotes = new Dictionary<string, Lote>();
        /// <summary>Chaves autorizadas (cStat 100), com o protocolo dado.</summary>
        public static readonly Dictionary<string, Protocolo> Autorizados = new Dictionary<string, Protocolo>();
        public static readonly Dictionary<string, Cancelamento> Cancelados = new Dictionary<string, Cancelamento>();
        public static readonly List<Faixa> Inutilizadas = new List<Faixa>();

        /// <summary>Sequência de recibos e protocolos, começando pela hora em que o processo subiu.</summary>
        static long sequencia = long.Parse(DateTime.Now.ToString("MMddHHmmss")) * 100;

        /// <summary>Recibo de lote: cUF, tipo de autorizador (1 = SEFAZ) e 12 dígitos sequenciais.</summary>
        public static string NovoRecibo(string cUF)
        {
            return cUF + "1" + (++sequencia % 1000000000000L).ToString("D12");
        }

        /// <summary>Protocolo: tipo de autorizador, cUF, ano e 10 dígitos sequenciais.</summary>
        public static string NovoProtocolo(string cUF)
        {
            return "1" + cUF + DateTime.Now.ToString("yy") + (++sequencia % 10000000000L).ToString("D10");
        }

        /// <summary>Data e hora de recebimento (AAAA-MM-DDTHH:MM:SS; com fuso a partir dos leiautes 3.xx).</summary>
        public static string DataHora(string versao)
        {
            return DateTime.Now.ToString(versao != null && versao.StartsWith("3") ? "yyyy-MM-ddTHH:mm:sszzz" : "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static string Modelo(bool nfe) { return nfe ? "NF-e" : "CT-e"; }

        /// <summary>Texto do manual para cada código de retorno (do CT-e ou da NF-e).</summary>
        public static string Motivo(int cStat, bool nfe)
        {
            string d = Modelo(nfe);
            switch (cStat)
            {
                case 100: return nfe ? "Autorizado o uso da NF-e" : "Autorizado o uso do CT-e";
                case 101: return "Cancelamento de " + d + " homologado";
                case 102: return "Inutilização de número homologado";
                case 103: return "Lote recebido com sucesso";
                case 104: return "Lote processado";
                case 106: return "Lote não localizado";
                case 107: return "Serviço em Operação";
                case 204: return "Rejeição: Duplicidade de " + d;
                case 206: return nfe ? "Rejeição: NF-e já está inutilizada na Base de dados da SEFAZ" : "Rejeição: Número de CT-e já está inutilizado na Base de dados da SEFAZ";
                case 215: return "Rejeição: Falha no schema XML";
                case 217: return "Rejeição: " + d + " não consta na base de dados da SEFAZ";
                case 218: return nfe ? "Rejeição: NF-e já está cancelada na base de dados da SEFAZ" : "Rejeição: CT-e já está cancelado na base de dados da SEFAZ";
                case 222: return "Rejeição: Protocolo de Autorização de Uso difere do cadastrado";
                case 224: return "Rejeição: A faixa inicial é maior que a faixa final";
                case 225: return nfe ? "Rejeição: Falha no Schema XML da NFe" : "Rejeição: Falha no Schema XML do CT-e";
                case 241: return "Rejeição: Um número da faixa já foi utilizado";
                case 256: return nfe ? "Rejeição: Uma NF-e da faixa já está inutilizada na Base de dados da SEFAZ" : "Rejeição: Um CT-e da faixa já está inutilizado na Base de dados da SEFAZ";
            }
            throw new ArgumentException("cStat " + cStat);
        }

        /// <summary>Partes da chave de acesso: cUF(2) AAMM(4) CNPJ(14) mod(2) serie(3) número(9) tpEmis(1) código(8) DV(1).</summary>
        public static bool NaFaixa(string chave, Faixa faixa)
        {
            return chave.Substring(6, 14) == faixa.CNPJ && chave.Substring(20, 2) == faixa.Mod && int.Parse(chave.Substring(22, 3)) == int.Parse(faixa.Serie)
                   && long.Parse(chave.Substring(25, 9)) >= faixa.Inicial && long.Parse(chave.Substring(25, 9)) <= faixa.Final;
        }

        /// <summary>Texto do primeiro filho de nome dado (em qualquer namespace), ou null.</summary>
        public static string Filho(XmlNode pai, string nome)
        {
            if (pai == null) return null;
            XmlNode no = pai.ChildNodes.Cast<XmlNode>().FirstOrDefault(n => n.NodeType == XmlNodeType.Element && n.LocalName == nome);
            return no == null ? null : no.InnerText.Trim();
        }

        public static XmlElement ElementoFilho(XmlNode pai, string nome)
        {
            return pai == null ? null : pai.ChildNodes.OfType<XmlElement>().FirstOrDefault(n => n.LocalName == nome);
        }

        /// <summary>Acrescenta &lt;nome&gt;valor&lt;/nome&gt; no namespace do pai (nada quando valor é null).</summary>
        public static XmlElement Add(XmlElement pai, string nome, string valor = null)
        {
            XmlElement e = pai.OwnerDocument.CreateElement(nome, pai.NamespaceURI);
            if (valor != null) e.InnerText = valor;
            pai.AppendChild(e);
            return e;
        }

        public static void AddSe(XmlElement pai, string nome, string valor)
        {
            if (!string.IsNullOrEmpty(valor)) Add(pai, nome, valor);
        }

        /// <summary>Novo documento de resposta com raiz &lt;nome versao="..."&gt; no namespace dado.</summary>
        public static XmlElement Raiz(string nome, string ns, string versao)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement raiz = doc.CreateElement(nome, ns);
            if (!string.IsNullOrEmpty(versao)) raiz.SetAttribute("versao", versao);
            doc.AppendChild(raiz);
            return raiz;
        }

        /// <summary>protCTe / protNFe de um protocolo (infProt na ordem do schema).</summary>
        public static XmlElement AddProtocolo(XmlElement pai, Protocolo p, string nome)
        {
            XmlElement prot = Add(pai, nome);
            prot.SetAttribute("versao", p.Versao);
            XmlElement inf = Add(prot, "infProt");
            if (p.NProt != null) inf.SetAttribute("Id", (nome == "protNFe" ? "ID" : "CTe") + p.NProt);
            Add(inf, "tpAmb", p.TpAmb);
            Add(inf, "verAplic", VerAplic);
            Add(inf, nome == "protNFe" ? "chNFe" : "chCTe", p.Chave);
            Add(inf, "dhRecbto", p.DhRecbto);
            AddSe(inf, "nProt", p.NProt);
            AddSe(inf, "digVal", p.DigVal);
            Add(inf, "cStat", p.CStat);
            Add(inf, "xMotivo", p.XMotivo);
            return prot;
        }

        /// <summary>retCancCTe / retCancNFe: infCanc com tpAmb, verAplic, cStat, xMotivo, cUF, chave, dhRecbto, nProt.</summary>
        public static XmlElement AddRetCancelamento(XmlElement pai, string ns, string versao, string tpAmb, int cStat, string cUF, string chave, Cancelamento c, bool nfe)
        {
            XmlElement ret = pai == null ? Raiz(nfe ? "retCancNFe" : "retCancCTe", ns, versao) : Add(pai, nfe ? "retCancNFe" : "retCancCTe");
            if (pai != null) ret.SetAttribute("versao", versao);
            XmlElement inf = Add(ret, "infCanc");
            if (c != null) inf.SetAttribute("Id", "ID" + c.NProt);
            Add(inf, "tpAmb", tpAmb);
            Add(inf, "verAplic", VerAplic);
            Add(inf, "cStat", cStat.ToString());
            Add(inf, "xMotivo", Motivo(cStat, nfe));
            Add(inf, "cUF", cUF);
            AddSe(inf, nfe ? "chNFe" : "chCTe", chave);
            if (c != null)
            {
                Add(inf, "dhRecbto", c.DhRecbto);
                Add(inf, "nProt", c.NProt);
            }
            return ret;
        }
    }

    /// <summary>
    /// Base dos serviços: lê o cabeçalho (cUF, versaoDados) e o corpo da mensagem (cteDadosMsg /
    /// nfeDadosMsg), e monta as respostas de cancelamento, inutilização e consulta comuns a CT-e e NF-e.
    /// </summary>
    public abstract class ServicoSefaz : WebService
    {
        public SoapUnknownHeader[] Cabecalhos;

        protected string CabecalhoCampo(string nome)
        {
            if (Cabecalhos == null) return null;
            foreach (SoapUnknownHeader h in Cabecalhos)
                if (h.Element != null && (h.Element.LocalName == "cteCabecMsg" || h.Element.LocalName == "nfeCabecMsg"))
                    return Sefaz.Filho(h.Element, nome);
            return null;
        }

        /// <summary>cUF do cabeçalho; sem ele, o do corpo ou o da chave.</summary>
        protected string CUF(string alternativa)
        {
            string cUF = CabecalhoCampo("cUF");
            return string.IsNullOrEmpty(cUF) ? alternativa : cUF;
        }

        /// <summary>O elemento de dados: o primeiro elemento num namespace portalfiscal de dados (não o do wsdl).</summary>
        protected static XmlElement Corpo(XmlNode no)
        {
            if (no is XmlDocument) no = ((XmlDocument)no).DocumentElement;
            XmlElement e = no as XmlElement;
            if (e == null) return null;
            if (e.NamespaceURI == Sefaz.NsCTe || e.NamespaceURI == Sefaz.NsNFe) return e;
            foreach (XmlElement filho in e.ChildNodes.OfType<XmlElement>())
            {
                XmlElement achado = Corpo(filho);
                if (achado != null) return achado;
            }
            return null;
        }

        protected string Versao(XmlElement corpo)
        {
            string versao = corpo == null ? null : corpo.GetAttribute("versao");
            return string.IsNullOrEmpty(versao) ? CabecalhoCampo("versaoDados") : versao;
        }

        static string TpAmb(XmlElement dados)
        {
            return Sefaz.Filho(dados, "tpAmb") ?? "2";
        }

        static bool Chave(string chave)
        {
            return chave != null && chave.Length == 44 && chave.All(char.IsDigit);
        }

        /// <summary>Situação da chave: 100 com o protocolo, 101 com o cancelamento, 217 se não consta.</summary>
        protected XmlNode Situacao(XmlNode dadosMsg, bool nfe)
        {
            string ns = nfe ? Sefaz.NsNFe : Sefaz.NsCTe;
            XmlElement cons = Corpo(dadosMsg);
            string versao = Versao(cons);
            string chave = Sefaz.Filho(cons, nfe ? "chNFe" : "chCTe");
            XmlElement ret = Sefaz.Raiz(nfe ? "retConsSitNFe" : "retConsSitCTe", ns, versao);
            bool valida = cons != null && cons.LocalName == (nfe ? "consSitNFe" : "consSitCTe") && Chave(chave);
            string cUF = CUF(valida ? chave.Substring(0, 2) : null);
            Protocolo prot = null;
            Cancelamento canc = null;
            lock (Sefaz.Trava)
            {
                if (valida)
                {
                    Sefaz.Autorizados.TryGetValue(chave, out prot);
                    Sefaz.Cancelados.TryGetValue(chave, out canc);
                }
            }
            int cStat = !valida ? 215 : canc != null ? 101 : prot != null ? 100 : 217;
            Sefaz.Add(ret, "tpAmb", TpAmb(cons));
            Sefaz.Add(ret, "verAplic", Sefaz.VerAplic);
            Sefaz.Add(ret, "cStat", cStat.ToString());
            Sefaz.Add(ret, "xMotivo", cStat == 100 ? prot.XMotivo : Sefaz.Motivo(cStat, nfe));
            Sefaz.Add(ret, "cUF", cUF);
            if (nfe && versao != null && versao.StartsWith("3")) Sefaz.Add(ret, "dhRecbto", Sefaz.DataHora(versao));
            if (nfe) Sefaz.AddSe(ret, "chNFe", chave);
            // NF-e: protNFe e, se cancelada, retCancNFe; CT-e: um só (protCTe ou retCancCTe).
            if (prot != null && (nfe || canc == null)) Sefaz.AddProtocolo(ret, prot, nfe ? "protNFe" : "protCTe");
            if (canc != null) Sefaz.AddRetCancelamento(ret, ns, canc.Versao, canc.TpAmb, 101, canc.CUF, chave, canc, nfe);
            return ret.OwnerDocument.DocumentElement;
        }

        /// <summary>Cancelamento: 101 para chave autorizada com o mesmo nProt; 217, 218 ou 222 em caso contrário.</summary>
        protected XmlNode Cancela(XmlNode dadosMsg, bool nfe)
        {
            string ns = nfe ? Sefaz.NsNFe : Sefaz.NsCTe;
            XmlElement canc = Corpo(dadosMsg);
            string versao = Versao(canc);
            XmlElement inf = Sefaz.ElementoFilho(canc, "infCanc");
            string chave = Sefaz.Filho(inf, nfe ? "chNFe" : "chCTe"), nProt = Sefaz.Filho(inf, "nProt"), tpAmb = TpAmb(inf);
            bool valida = canc != null && canc.LocalName == (nfe ? "cancNFe" : "cancCTe") && Chave(chave) && !string.IsNullOrEmpty(nProt);
            string cUF = CUF(valida ? chave.Substring(0, 2) : null);
            Cancelamento novo = null;
            int cStat;
            lock (Sefaz.Trava)
            {
                Protocolo prot;
                if (!valida) cStat = 215;
                else if (Sefaz.Cancelados.ContainsKey(chave)) cStat = 218;
                else if (!Sefaz.Autorizados.TryGetValue(chave, out prot)) cStat = 217;
                else if (prot.NProt != nProt) cStat = 222;
                else
                {
                    cStat = 101;
                    novo = new Cancelamento { TpAmb = tpAmb, CUF = cUF, DhRecbto = Sefaz.DataHora(versao), NProt = Sefaz.NovoProtocolo(cUF), Versao = versao };
                    Sefaz.Cancelados[chave] = novo;
                }
            }
            return Sefaz.AddRetCancelamento(null, ns, versao, tpAmb, cStat, cUF, valida ? chave : null, novo, nfe);
        }

        /// <summary>
        /// Inutilização: 102 com a faixa ecoada e novo nProt; 224 se início &gt; fim, 256 se a faixa toca
        /// outra já inutilizada, 241 se contém número autorizado.
        /// </summary>
        protected XmlNode Inutiliza(XmlNode dadosMsg, bool nfe)
        {
            string ns = nfe ? Sefaz.NsNFe : Sefaz.NsCTe, n = nfe ? "nNF" : "nCT";
            XmlElement inut = Corpo(dadosMsg);
            string versao = Versao(inut);
            XmlElement inf = Sefaz.ElementoFilho(inut, "infInut");
            string cUF = CUF(Sefaz.Filho(inf, "cUF")), ano = Sefaz.Filho(inf, "ano"), cnpj = Sefaz.Filho(inf, "CNPJ"), mod = Sefaz.Filho(inf, "mod"),
                   serie = Sefaz.Filho(inf, "serie"), ini = Sefaz.Filho(inf, n + "Ini"), fin = Sefaz.Filho(inf, n + "Fin");
            long inicial = 0, final = 0;
            int numSerie = 0;
            bool valida = inut != null && inut.LocalName == (nfe ? "inutNFe" : "inutCTe") && cnpj != null && mod != null
                          && int.TryParse(serie, out numSerie) && long.TryParse(ini, out inicial) && long.TryParse(fin, out final);
            string nProt = null, dhRecbto = Sefaz.DataHora(versao);
            int cStat;
            lock (Sefaz.Trava)
            {
                Faixa faixa = new Faixa { CNPJ = cnpj, Mod = mod, Serie = serie, Inicial = inicial, Final = final };
                if (!valida) cStat = 215;
                else if (inicial > final) cStat = 224;
                else if (Sefaz.Inutilizadas.Any(f => f.CNPJ == cnpj && f.Mod == mod && int.Parse(f.Serie) == numSerie && f.Inicial <= final && inicial <= f.Final)) cStat = 256;
                else if (Sefaz.Autorizados.Keys.Any(c => Sefaz.NaFaixa(c, faixa))) cStat = 241;
                else
                {
                    cStat = 102;
                    nProt = Sefaz.NovoProtocolo(cUF);
                    Sefaz.Inutilizadas.Add(faixa);
                }
            }
            XmlElement ret = Sefaz.Raiz(nfe ? "retInutNFe" : "retInutCTe", ns, versao);
            XmlElement infRet = Sefaz.Add(ret, "infInut");
            if (nProt != null) infRet.SetAttribute("Id", "ID" + nProt);
            Sefaz.Add(infRet, "tpAmb", TpAmb(inf));
            Sefaz.Add(infRet, "verAplic", Sefaz.VerAplic);
            Sefaz.Add(infRet, "cStat", cStat.ToString());
            Sefaz.Add(infRet, "xMotivo", Sefaz.Motivo(cStat, nfe));
            Sefaz.Add(infRet, "cUF", cUF);
            Sefaz.AddSe(infRet, "ano", ano);
            Sefaz.AddSe(infRet, "CNPJ", cnpj);
            Sefaz.AddSe(infRet, "mod", mod);
            Sefaz.AddSe(infRet, "serie", serie);
            Sefaz.AddSe(infRet, n + "Ini", ini);
            Sefaz.AddSe(infRet, n + "Fin", fin);
            Sefaz.Add(infRet, "dhRecbto", dhRecbto);
            Sefaz.AddSe(infRet, "nProt", nProt);
            return ret.OwnerDocument.DocumentElement;
        }
    }
}
