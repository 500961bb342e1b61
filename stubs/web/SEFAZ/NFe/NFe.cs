// Stand-in (not the real server) for SEFAZ's NF-e web services (SOAP 1.2, document/literal, bare,
// header nfeCabecMsg), as the proxies in Services/WS/NFe call them:
// NfeCancelamento2 (nfeCancelamentoNF2), NfeInutilizacao2 (nfeInutilizacaoNF2), NfeConsulta2
// (nfeConsultaNF2, layout 2.00), NfeConsulta (nfeConsultaNF, 3.10 as BA serves it) and NfeConsulta3
// (nfeConsultaNF, 3.10 as PR serves it). NF-e batches reach the stand-in through CteRecepcao (see
// SEFAZ/CTe/CTe.cs); the keys it authorised are those these services answer for.
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace Stubs.Web.SEFAZ.NFe
{
    /// <summary>Cancelamento da NF-e: 101 com novo nProt para chave autorizada com o mesmo nProt; 217, 218 ou 222.</summary>
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "NfeCancelamento2Soap12", Namespace = Ns)]
    public class NfeCancelamento2 : ServicoSefaz
    {
        const string Ns = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeCancelamento2";

        [WebMethod]
        [SoapHeader("Cabecalhos")]
        [SoapDocumentMethod(Ns + "/nfeCancelamentoNF2", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeCancelamentoNF2Result", Namespace = Ns)]
        public XmlNode nfeCancelamentoNF2([XmlElement(Namespace = Ns)] XmlNode nfeDadosMsg)
        {
            return Cancela(nfeDadosMsg, true);
        }
    }

    /// <summary>Inutilização de NF-e: 102 com a faixa ecoada; 224, 256 ou 241.</summary>
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "NfeInutilizacao2Soap12", Namespace = Ns)]
    public class NfeInutilizacao2 : ServicoSefaz
    {
        const string Ns = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeInutilizacao2";

        [WebMethod]
        [SoapHeader("Cabecalhos")]
        [SoapDocumentMethod(Ns + "/nfeInutilizacaoNF2", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeInutilizacaoNF2Result", Namespace = Ns)]
        public XmlNode nfeInutilizacaoNF2([XmlElement(Namespace = Ns)] XmlNode nfeDadosMsg)
        {
            return Inutiliza(nfeDadosMsg, true);
        }
    }

    /// <summary>Consulta situação da NF-e: 100 com protNFe, 101 com protNFe e retCancNFe, 217 se não consta.</summary>
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "NfeConsulta2Soap12", Namespace = Ns)]
    public class NfeConsulta2 : ServicoSefaz
    {
        const string Ns = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeConsulta2";

        [WebMethod]
        [SoapHeader("Cabecalhos")]
        [SoapDocumentMethod(Ns + "/nfeConsultaNF2", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeConsultaNF2Result", Namespace = Ns)]
        public XmlNode nfeConsultaNF2([XmlElement(Namespace = Ns)] XmlNode nfeDadosMsg)
        {
            return Situacao(nfeDadosMsg, true);
        }
    }

    /// <summary>Consulta situação da NF-e 3.10 (BA).</summary>
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "NfeConsultaSoap12", Namespace = Ns)]
    public class NfeConsulta : ServicoSefaz
    {
        const string Ns = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeConsulta";

        [WebMethod]
        [SoapHeader("Cabecalhos")]
        [SoapDocumentMethod(Ns + "/nfeConsultaNF", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeConsultaNFResult", Namespace = Ns)]
        public XmlNode nfeConsultaNF([XmlElement(Namespace = Ns)] XmlNode nfeDadosMsg)
        {
            return Situacao(nfeDadosMsg, true);
        }
    }

    /// <summary>Consulta situação da NF-e 3.10 (PR).</summary>
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "NfeConsulta3Soap12", Namespace = Ns)]
    public class NfeConsulta3 : ServicoSefaz
    {
        const string Ns = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeConsulta3";

        [WebMethod]
        [SoapHeader("Cabecalhos")]
        [SoapDocumentMethod(Ns + "/nfeConsultaNF", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeConsultaNFResult", Namespace = Ns)]
        public XmlNode nfeConsultaNF([XmlElement(Namespace = Ns)] XmlNode nfeDadosMsg)
        {
            return Situacao(nfeDadosMsg, true);
        }
    }
}
