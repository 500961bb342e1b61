// Stand-in (not the real server) for the maker's EDIWS service DrateVioVirtual2.asmx (SOAP 1.1,
// namespace "valsalio"), with the operations the proxy Services/EDIWS/DrateVioVirtual2.cs calls.
// Answers are made from the arguments and from what earlier calls recorded in memory (batches
// sent and their receipts, cancellations, voided ranges); an empty web-service key is refused. ConsultarDocumentoEletronicoTerceiro describes the access key's parts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.Xml;
using System.Xml.Serialization;

namespace Stubs.Web.EDIWS
{
    [WebService(Namespace = "valsalio")]
    [WebServiceBinding(Name = "DrateVioVirtual2Soap", Namespace = "valsalio")]
    public class DrateVioVirtual2 : WebService
    {
        const string SemChaveWS = "Chave de acesso do web service não informada.";

        class Lote { public string Descricao; }
        class Cancelamento { public int TipoDocumento, Serie, Numero; public string CnpjCpf, Descricao; public DateTime Data; }
        class Faixa { public string Chave; public int Serie, Inicial, Final, Ano; public DateTime Data; }

        static readonly object trava = new object();
        static readonly Dictionary<long, Lote> recibos = new Dictionary<long, Lote>();
        static readonly List<Cancelamento> cancelamentos = new List<Cancelamento>();
        static readonly List<Faixa> faixas = new List<Faixa>();
        static long ultimoRecibo;

        static string Gefu(int g, int e, int f, int u) { return string.Format("{0}.{1}.{2}.{3}", g, e, f, u); }

        static RetornoDrateVioVirtual2 Retorno(bool ok, string mensagem)
        {
            return new RetornoDrateVioVirtual2 { SituacaoProcessamento = ok ? SituacaoProcessamento.Processado : SituacaoProcessamento.Erro, Mensagem = mensagem };
        }

        static RetornoDrateVioVirtual2Simples Simples(bool ok, string descricao)
        {
            return new RetornoDrateVioVirtual2Simples { CodigoRetorno = ok, DescricaoRetorno = descricao };
        }

        static RetornoDrateVioVirtual2 RecebeLote(string pChaveAcessoWS, int pTipoDocumento, string descricao)
        {
            if (string.IsNullOrEmpty(pChaveAcessoWS))
                return Retorno(false, SemChaveWS);
            lock (trava)
            {
                ++ultimoRecibo;
                // Receipt of 15 digits: the document type, then a sequence.
                long recibo = long.Parse(string.Format("{0:D2}{1:D13}", Math.Abs(pTipoDocumento % 100), ultimoRecibo));
                recibos[recibo] = new Lote { Descricao = descricao };
                return Retorno(true, string.Format("Lote {0} recebido. Recibo: {1}", descricao, recibo));
            }
        }

        [WebMethod]
        public RetornoDrateVioVirtual2 EnviarLoteDocumentoEletronicoLote(string pChaveAcessoWS, int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote)
        {
            return RecebeLote(pChaveAcessoWS, pTipoDocumento, string.Format("{0} (tipo {1}, grupo {2}, empresa {3}, UF {4})", pNumeroLote, pTipoDocumento, pGrupo, pEmpresa, pUF));
        }

        [WebMethod]
        public RetornoDrateVioVirtual2 EnviarLoteDocumentoEletronicoLoteCodigoFilial(string pChaveAcessoWS, int pGrupo, int pEmpresa, int pFilial, int pTipoDocumento, long pNumeroLote)
        {
            return RecebeLote(pChaveAcessoWS, pTipoDocumento, string.Format("{0} (tipo {1}, grupo {2}, empresa {3}, filial {4})", pNumeroLote, pTipoDocumento, pGrupo, pEmpresa, pFilial));
        }

        [WebMethod]
        public RetornoDrateVioVirtual2 RetornoRecepcaoDocumentoEletronicoLote(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, long pNumeroRecibo)
        {
            if (string.IsNullOrEmpty(pChaveAcessoWS))
                return Retorno(false, SemChaveWS);
            Lote lote;
            lock (trava)
                recibos.TryGetValue(pNumeroRecibo, out lote);
            if (lote == null)
                return Retorno(false, string.Format("Recibo {0} não encontrado (tipo {1}, G.E.F.U. {2}).", pNumeroRecibo, pTipoDocumento, Gefu(pGrupo, pEmpresa, pFilial, pUnidade)));
            return Retorno(true, string.Format("Recibo {0}: lote {1} processado.", pNumeroRecibo, lote.Descricao));
        }

        [WebMethod]
        public RetornoDrateVioVirtual2Simples CancelamentoDocumentoEletronico(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa)
        {
            if (string.IsNullOrEmpty(pChaveAcessoWS))
                return Simples(false, SemChaveWS);
            string descricao = string.Format("tipo {0}, G.E.F.U. {1}, emissor {2}, diferenciador {3}, série {4}, número {5}", pTipoDocumento,
                                             Gefu(pGrupo, pEmpresa, pFilial, pUnidade), pCnpjCpfCodigoEmissorDocumento ?? "", pDiferenciadorNumero, pSerie, pNumero);
            lock (trava)
            {
                Cancelamento anterior = cancelamentos.FirstOrDefault(c => c.Descricao == descricao);
                if (anterior != null)
                    return Simples(false, string.Format("Documento ({0}) já cancelado em {1:dd/MM/yyyy HH:mm:ss}.", descricao, anterior.Data));
                cancelamentos.Add(new Cancelamento { TipoDocumento = pTipoDocumento, Serie = pSerie, Numero = pNumero, CnpjCpf = pCnpjCpfCodigoEmissorDocumento ?? "", Descricao = descricao, Data = DateTime.Now });
            }
            return Simples(true, string.Format("Cancelamento do documento ({0}) registrado pelo usuário {1}. Justificativa: {2}", descricao, pCodigoUsuario, pJustificativa));
        }

        [WebMethod]
        public RetornoDrateVioVirtual2Simples InutilizarFaixa(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSerie, int pCodigoUsuario, int pAno, int pNumeroInicial, int pNumeroFinal, string pJustificativa)
        {
            if (string.IsNullOrEmpty(pChaveAcessoWS))
                return Simples(false, SemChaveWS);
            if (pNumeroInicial > pNumeroFinal)
                return Simples(false, string.Format("Faixa inválida: número inicial {0} maior que o final {1}.", pNumeroInicial, pNumeroFinal));
            string chave = string.Format("{0}|{1}", pTipoDocumento, Gefu(pGrupo, pEmpresa, pFilial, pUnidade));
            lock (trava)
            {
                Faixa sobreposta = faixas.FirstOrDefault(x => x.Chave == chave && x.Serie == pSerie && x.Ano == pAno && x.Inicial <= pNumeroFinal && pNumeroInicial <= x.Final);
                if (sobreposta != null)
                    return Simples(false, string.Format("Faixa {0} a {1} da série {2} de {3} sobrepõe a faixa {4} a {5}, já inutilizada em {6:dd/MM/yyyy HH:mm:ss}.",
                                                        pNumeroInicial, pNumeroFinal, pSerie, pAno, sobreposta.Inicial, sobreposta.Final, sobreposta.Data));
                faixas.Add(new Faixa { Chave = chave, Serie = pSerie, Ano = pAno, Inicial = pNumeroInicial, Final = pNumeroFinal, Data = DateTime.Now });
            }
            return Simples(true, string.Format("Faixa {0} a {1} da série {2} de {3} inutilizada (tipo {4}, G.E.F.U. {5}, usuário {6}). Justificativa: {7}",
                                               pNumeroInicial, pNumeroFinal, pSerie, pAno, pTipoDocumento, Gefu(pGrupo, pEmpresa, pFilial, pUnidade), pCodigoUsuario, pJustificativa));
        }

        [WebMethod]
        public RetornoDrateVioVirtual2Simples ConsultarStatusServico(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            if (string.IsNullOrEmpty(pChaveAcessoWS))
                return Simples(false, SemChaveWS);
            return Simples(true, string.Format("Serviço em operação para o tipo de documento {0} (G.E.F.U. {1}).", pTipoDocumento, Gefu(pGrupo, pEmpresa, pFilial, pUnidade)));
        }

        /// <summary>What earlier calls recorded about a document: cancelled, or inside a voided range.</summary>
        static string Situacao(string pCnpjCpf, int? pTipoDocumento, int pSerie, int pNumero)
        {
            lock (trava)
            {
                Cancelamento c = cancelamentos.LastOrDefault(x => x.Serie == pSerie && x.Numero == pNumero && (pTipoDocumento == null || x.TipoDocumento == pTipoDocumento)
                                                                  && (x.CnpjCpf == "" || string.IsNullOrEmpty(pCnpjCpf) || x.CnpjCpf == pCnpjCpf));
                if (c != null)
                    return string.Format(" Cancelado em {0:dd/MM/yyyy HH:mm:ss}.", c.Data);
                Faixa f = faixas.LastOrDefault(x => x.Serie == pSerie && x.Inicial <= pNumero && pNumero <= x.Final);
                if (f != null)
                    return string.Format(" Número inutilizado na faixa {0} a {1} de {2}.", f.Inicial, f.Final, f.Ano);
            }
            return "";
        }

        [WebMethod]
        public RetornoDrateVioVirtual2Simples SincronizarDocumentoEletronico(string pChaveAcessoWS, string pChaveAcessoDocumento)
        {
            if (string.IsNullOrEmpty(pChaveAcessoWS))
                return Simples(false, SemChaveWS);
            ChaveAcesso chave = ChaveAcesso.Ler(pChaveAcessoDocumento);
            if (chave == null)
                return Simples(false, ChaveAcesso.Invalida(pChaveAcessoDocumento));
            return Simples(true, string.Format("Documento {0} (modelo {1}, emitente {2}, série {3}, número {4}) sincronizado.{5}",
                                               chave.Chave, chave.Modelo, chave.Cnpj, chave.Serie, chave.Numero, Situacao(chave.Cnpj, null, chave.Serie, chave.Numero)));
        }

        [WebMethod]
        public RetornoDrateVioVirtual2Simples SincronizarDocumentoEletronicoPKDoc(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            if (string.IsNullOrEmpty(pChaveAcessoWS))
                return Simples(false, SemChaveWS);
            return Simples(true, string.Format("Documento tipo {0}, G.E.F.U. {1}, emissor {2}, diferenciador {3}, série {4}, número {5} sincronizado.{6}",
                                               pTipoDocumento, Gefu(pGrupo, pEmpresa, pFilial, pUnidade), pCnpjCpfCodigoEmissor, pDiferenciadorNumero, pSerie, pNumero,
                                               Situacao(pCnpjCpfCodigoEmissor, pTipoDocumento, pSerie, pNumero)));
        }

        [WebMethod]
        public XmlNode ConsultarDocumentoEletronicoTerceiro(string pChaveAcessoWS, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pChaveAcesso)
        {
            var doc = new XmlDocument();
            ChaveAcesso chave = ChaveAcesso.Ler(pChaveAcesso);
            if (string.IsNullOrEmpty(pChaveAcessoWS) || chave == null)
            {
                XmlElement erro = doc.CreateElement("ERRO");
                erro.InnerText = string.IsNullOrEmpty(pChaveAcessoWS) ? SemChaveWS : ChaveAcesso.Invalida(pChaveAcesso);
                doc.AppendChild(erro);
                return doc.DocumentElement;
            }
            XmlElement raiz = doc.CreateElement("DocumentoEletronicoTerceiro");
            doc.AppendChild(raiz);
            Action<string, object> campo = (nome, valor) => raiz.AppendChild(doc.CreateElement(nome)).InnerText = Convert.ToString(valor);
            campo("chaveAcesso", chave.Chave);
            campo("modelo", chave.Modelo);
            campo("cUF", chave.CodigoUF);
            campo("UF", chave.UF);
            campo("ano", chave.Ano);
            campo("mes", chave.Mes.ToString("D2"));
            campo("CNPJ", chave.Cnpj);
            campo("serie", chave.Serie);
            campo("numero", chave.Numero);
            campo("tpEmis", chave.TipoEmissao);
            campo("cNumerico", chave.CodigoNumerico);
            campo("cDV", chave.Digito);
            campo("grupo", pGrupo);
            campo("empresa", pEmpresa);
            campo("filial", pFilial);
            campo("unidade", pUnidade);
            string situacao = Situacao(chave.Cnpj, null, chave.Serie, chave.Numero);
            if (situacao != "")
                campo("situacao", situacao.Trim());
            return doc.DocumentElement;
        }
    }

    /// <summary>The parts of a 44-digit access key (NF-e, CT-e, MDF-e): cUF, AAMM, CNPJ, model,
    /// series, number, emission type, numeric code, check digit.</summary>
    public class ChaveAcesso
    {
        static readonly Dictionary<string, string> ufs = new Dictionary<string, string> {
            {"11","RO"},{"12","AC"},{"13","AM"},{"14","RR"},{"15","PA"},{"16","AP"},{"17","TO"},{"21","MA"},{"22","PI"},
            {"23","CE"},{"24","RN"},{"25","PB"},{"26","PE"},{"27","AL"},{"28","SE"},{"29","BA"},{"31","MG"},{"32","ES"},
            {"33","RJ"},{"35","SP"},{"41","PR"},{"42","SC"},{"43","RS"},{"50","MS"},{"51","MT"},{"52","GO"},{"53","DF"}};

        public string Chave, CodigoUF, UF, Cnpj, Modelo, CodigoNumerico;
        public int Ano, Mes, Serie, Numero, TipoEmissao, Digito;

        /// <summary>Null unless the text is exactly 44 digits.</summary>
        public static ChaveAcesso Ler(string chave)
        {
            // Only length and digits are checked. The last digit is read as the check digit but
            // never verified against the other 43, and the month is not range-checked, so a key
            // with a wrong digit or a month such as 00 still parses.
            if (chave == null || chave.Length != 44 || !chave.All(char.IsDigit))
                return null;
            string uf;
            ufs.TryGetValue(chave.Substring(0, 2), out uf);
            return new ChaveAcesso {
                Chave = chave, CodigoUF = chave.Substring(0, 2), UF = uf ?? "",
                Ano = 2000 + int.Parse(chave.Substring(2, 2)), Mes = int.Parse(chave.Substring(4, 2)),
                Cnpj = chave.Substring(6, 14), Modelo = chave.Substring(20, 2),
                Serie = int.Parse(chave.Substring(22, 3)), Numero = int.Parse(chave.Substring(25, 9)),
                TipoEmissao = int.Parse(chave.Substring(34, 1)), CodigoNumerico = chave.Substring(35, 8), Digito = int.Parse(chave.Substring(43, 1))
            };
        }

        public static string Invalida(string chave)
        {
            return string.Format("Chave de acesso inválida: '{0}' ({1} caracteres); a chave tem 44 dígitos.", chave, chave == null ? 0 : chave.Length);
        }
    }

    [XmlType(Namespace = "valsalio")]
    public class RetornoDrateVioVirtual2
    {
        public SituacaoProcessamento SituacaoProcessamento;
        public string Mensagem;
    }

    /// <summary>"1" processed, "2" error: the callers treat every value but "2" as success.</summary>
    [XmlType(Namespace = "valsalio")]
    public enum SituacaoProcessamento
    {
        [XmlEnum("1")] Processado,
        [XmlEnum("2")] Erro,
    }

    [XmlType(Namespace = "valsalio")]
    public class RetornoDrateVioVirtual2Simples
    {
        public bool CodigoRetorno;
        public string DescricaoRetorno;
    }
}
