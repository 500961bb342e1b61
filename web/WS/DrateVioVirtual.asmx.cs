/*
 * Exposes SOAP operations that issue, query, cancel and void CT-e and NF-e documents, export their
 * stored XML, e-mail invoice copies, manage certificates and read the log. Each request runs the
 * constructor, which fills static settings from web.config. Most operations then load the issuer
 * context into static types, pick the state's SEFAZ parameters through Estado, call the Services
 * classes and record the answer through the BLL classes. Operations with a try block log any
 * exception and return it as a false Retorno. A pTipoDocumento of 12 selects the NF-e branches and
 * service codes and any other value the CT-e ones, except in Situacao, which goes by the key's
 * model.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.Services;
using System.Xml;
using DrateVio.Virtual.BLL;
using DrateVio.Virtual.BLL.Common.XML;
using DrateVio.Virtual.BLL.CTe.XML;
using DrateVio.Virtual.BLL.NFe.XML;
using DrateVio.Virtual.Util;
using BLL = DrateVio.Virtual.BLL;
using Types = DrateVio.Virtual.Types;

/// <summary>
/// The back end's SOAP service (WS/DrateVioVirtual.asmx). Each operation loads the issuer context
/// (Configuracoes.GetParametros), checks the company's web-service key where the operation
/// carries one, and hands the work to the existing classes; where Configuracoes.UrlEDIWS is set
/// the Services' EDIWS twins carry it, else the direct SEFAZ calls. The static settings the code
/// reads are set from web.config when the service starts each request, as the pages do in
/// Page_Load.
/// </summary>
[WebService(Namespace = "valsalio", Name = "DrateVioVirtual")]
[WebServiceBinding(Name = "DrateVioVirtualSoap", ConformsTo = WsiProfiles.BasicProfile1_1)]
public class DrateVioVirtual : WebService
{
    /// <summary>País dos parâmetros por estado (estado_parametrodocumentoeletronico.pais).</summary>
    const string Pais = "BR";

    /// <summary>
    /// Códigos de servicodocumentoeletronico, na ordem dos web services da SEFAZ: os do CT-e; cada
    /// serviço da NF-e, com o seu próprio schema, vem seis códigos depois (ver Estado).
    /// </summary>
    const int ServicoRecepcao = 1, ServicoRetornoRecepcao = 2, ServicoCancelamento = 3, ServicoInutilizacao = 4,
              ServicoConsultaSituacao = 5, ServicoStatusServico = 6;

    /// <summary>
    /// ASMX creates a service object for each call, so these statics are rewritten on every
    /// request, and the log name is recomputed from the current date, giving one yyyyMMdd.log per
    /// day. The "default" connection string is decrypted here before any BLL call reads
    /// DALConnections. A missing GravarLog or ValidarDigValExportacaoXML setting converts to false.
    /// </summary>
    public DrateVioVirtual()
    {
        Krypto krypto = new Krypto();
        ConnectionStringSettings conexao = ConfigurationManager.ConnectionStrings["default"];
        DALConnections.ConnectionString = krypto.ConnectionStringDecrypt(conexao.ConnectionString);
        DALConnections.ProviderName = conexao.ProviderName;

        Serializacao.CaminhoExportacao = Caminho("Xml/Envio/");
        Serializacao.CaminhoRetorno = Caminho("Xml/Retorno/");
        Serializacao.CaminhoSchema = Caminho("Schema/");
        Serializacao.CaminhoCancelamento = Caminho("Xml/Cancelamento/");
        Serializacao.CaminhoInutilizacao = Caminho("Xml/Inutilizacao/");
        Serializacao.CaminhoConsultaSituacao = Caminho("Xml/ConsultaSituacao/");
        Serializacao.CaminhoStatusServico = Caminho("Xml/StatusServico/");
        Serializacao.CaminhoConsultaRecibo = Caminho("Xml/ConsultaRecibo/");
        Serializacao.CaminhoRetornoConsultaRecibo = Caminho("Xml/RetornoConsultaRecibo/");
        Serializacao.CaminhoSimCompleta = Caminho("Xml/SimCompleta/");
        Serializacao.CaminhoSimResumida = Caminho("Xml/SimResumida/");
        Serializacao.MailHtmlFileFatura = Caminho("Email/Fatura.html");
        Serializacao.MailImagePath = Caminho("Email/logo.png");

        Util.PathLog = Caminho("Log/");
        Util.NomeArquivo = string.Format("{0:yyyyMMdd}.log", DateTime.Now);
        Util.GravarLog = Convert.ToBoolean(ConfigurationManager.AppSettings["GravarLog"]);

        Configuracoes.UrlEDIWS = ConfigurationManager.AppSettings["UrlEDIWS"];
        Configuracoes.WebSiteConsulta = ConfigurationManager.AppSettings["WebSiteConsulta"];
        Configuracoes.WebSiteConsultaCTe = ConfigurationManager.AppSettings["WebSiteConsultaCTe"];
        Configuracoes.WebSiteConsultaXML = ConfigurationManager.AppSettings["WebSiteConsultaXML"];
        Configuracoes.EmailRetorno = ConfigurationManager.AppSettings["EmailRetorno"];
        Configuracoes.EmailCopia = ConfigurationManager.AppSettings["EmailCopia"];
        Configuracoes.ValidarDigValExportacaoXML = Convert.ToBoolean(ConfigurationManager.AppSettings["ValidarDigValExportacaoXML"]);
    }

    /// <summary>
    /// HostingEnvironment.MapPath returns null when the code runs outside ASP.NET hosting, and the
    /// path is then taken relative to the AppDomain's base directory.
    /// </summary>
    static string Caminho(string relativo)
    {
        return System.Web.Hosting.HostingEnvironment.MapPath("~/" + relativo)
               ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativo);
    }

    /// <summary>
    /// EDIWS routing is on whenever UrlEDIWS has any text; an empty or missing setting sends calls
    /// straight to SEFAZ.
    /// </summary>
    static bool UsaEDIWS
    {
        get { return !string.IsNullOrEmpty(Configuracoes.UrlEDIWS); }
    }

    static Types.Retorno Retorno(bool codigo, string descricao)
    {
        return new Types.Retorno { CodigoRetorno = codigo, DescricaoRetorno = descricao };
    }

    /// <summary>
    /// Reads the issuer UF from the static Types.Unidade_Parametro, and every caller here loads it
    /// first through Autoriza or Configuracoes.GetParametros.
    /// </summary>
    static Types.Estado_ParametroDocumentoEletronico Estado(int pTipoDocumento, int pServico)
    {
        return Estado(Types.Unidade_Parametro.UFEmissor, pTipoDocumento, pServico);
    }

    /// <summary>
    /// NF-e codes sit six places after the CT-e ones, so ConsultaSituacao 5 is looked up as 11 for
    /// type 12 and as 5 for any other type; the row is keyed by country, UF, document type and that
    /// code.
    /// </summary>
    static Types.Estado_ParametroDocumentoEletronico Estado(string pUF, int pTipoDocumento, int pServico)
    {
        return new BLL.Estado_ParametroDocumentoEletronico().Select(Pais, pUF, pTipoDocumento, pTipoDocumento == 12 ? pServico + 6 : pServico);
    }

    /// <summary>Loads the issuer context and checks the company's web-service key.</summary>
    static void Autoriza(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade)
    {
        // GetParametros runs before the key check and fills the static issuer context that the
        // rest of the request reads. A failed check throws, and callers with a catch turn the
        // message into a false Retorno and a log line.
        Configuracoes.GetParametros(pGrupo, pEmpresa, pFilial, pUnidade, pTipoDocumento);
        if (!Configuracoes.TestaEnvioDocumento(pGrupo, pEmpresa, pChaveAcesso))
            throw new Exception("Documento não permite envio");
    }

    /// <summary>
    /// Serializes a SEFAZ answer object with ns as the default namespace and returns its root
    /// element, which callers send back as an XmlNode or store as OuterXml.
    /// </summary>
    static XmlNode XmlDe(Type tipo, object objeto, string ns)
    {
        var namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
        namespaces.Add("", ns);
        return new Serializacao().GetMemoryXML(tipo, objeto, namespaces).DocumentElement;
    }

    /// <summary>
    /// Positions 20 and 21 of an access key hold the document model, so a key with 55 there is
    /// taken as NF-e and any other as CT-e; a key shorter than 22 characters makes Substring throw.
    /// </summary>
    static bool ModeloNFe(string pChaveAcesso)
    {
        return pChaveAcesso.Substring(20, 2) == "55";
    }

    #region Envio e retorno do lote

    [WebMethod]
    public Types.Retorno EnviarDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pCodigoUsuario, long pNumeroLote)
    {
        try
        {
            // Authorization runs first, so the EDIWS branch also needs a valid key and gets the
            // loaded issuer context.
            Autoriza(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade);
            if (UsaEDIWS)
                return new DrateVio.Virtual.Services.CTe.Recepcao.RecepcaoCTe().EnviarEDIWS(pChaveAcesso, pGrupo, pEmpresa, Types.Unidade_Parametro.UFEmissor, pTipoDocumento, pNumeroLote, pCodigoUsuario);

            Types.Estado_ParametroDocumentoEletronico estado = Estado(pTipoDocumento, ServicoRecepcao);
            // ExportaDocumento builds the batch XML for pNumeroLote; null means the batch has no
            // documents to send, and that is reported without contacting SEFAZ.
            XmlDocument xmlEnvio = new Serializacao().ExportaDocumento(pChaveAcesso, pGrupo, pEmpresa, pFilial, pUnidade, pTipoDocumento, pNumeroLote, true, estado, pCodigoUsuario);
            if (xmlEnvio == null)
                return Retorno(false, string.Format("Lote {0} sem documentos para envio", pNumeroLote));

            // The batch XML is stored before sending, so it stays recorded even if the SEFAZ call
            // below throws.
            new BLL.XmlDocumentoEletronicoLote().GravaXmlEnvio(pGrupo, pEmpresa, estado.Sigla, pTipoDocumento, pNumeroLote, xmlEnvio.OuterXml);

            TRetEnviCTe retEnvio = new DrateVio.Virtual.Services.CTe.Recepcao.RecepcaoCTe().WSEnviaLoteCTe(xmlEnvio, pNumeroLote, pTipoDocumento, estado, pGrupo, pEmpresa);
            // The batch row is updated with the answer whatever its status; only the return value
            // tells 103 apart. A 103 answer with receipt R is reported as "103 - xMotivo Recibo:
            // R".
            new BLL.DocumentoEletronicoLote(DALConnections.ConnectionString).Update(retEnvio, pGrupo, pEmpresa, estado.Sigla, pTipoDocumento, pNumeroLote);

            // 103: lote recebido com sucesso.
            return Retorno(retEnvio.cStat == "103", string.Format("{0} - {1}{2}", retEnvio.cStat, retEnvio.xMotivo,
                                                                retEnvio.infRec != null ? " Recibo: " + retEnvio.infRec.nRec : ""));
        }
        catch (Exception ex)
        {
            // Every failure, the key check included, is written to the day's log and returned as
            // the description with CodigoRetorno false; the other catch blocks here do the same.
            Util.GravaMensagem(ex.Message);
            return Retorno(false, ex.Message);
        }
    }

    /// <summary>
    /// Checks no caller key. It loads the context, passes the company's own stored web-service key
    /// to ExportaDocumento and uses the caller's UF instead of the issuer's. It only stores the
    /// batch XML and sends nothing to SEFAZ. Exceptions are not caught, so they reach the client as
    /// SOAP faults.
    /// </summary>
    [WebMethod]
    public bool GerarXmlEnvio(int pGrupo, int pEmpresa, int pTipoDocumento, int pFilial, int pUnidade, string pUF, int pCodigoUsuario, long pNumeroLote)
    {
        Configuracoes.GetParametros(pGrupo, pEmpresa, pFilial, pUnidade, pTipoDocumento);
        Types.Estado_ParametroDocumentoEletronico estado = Estado(pUF, pTipoDocumento, ServicoRecepcao);
        XmlDocument xmlEnvio = new Serializacao().ExportaDocumento(Types.Empresa_Configuracao.ChaveAcessoWebServiceDocumentoEletronico, pGrupo, pEmpresa, pFilial, pUnidade,
                                                                   pTipoDocumento, pNumeroLote, true, estado, pCodigoUsuario);
        if (xmlEnvio == null)
            return false;
        new BLL.XmlDocumentoEletronicoLote().GravaXmlEnvio(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, xmlEnvio.OuterXml);
        return true;
    }

    [WebMethod]
    public Types.Retorno RetornoRecepcaoDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pNumeroRecibo)
    {
        try
        {
            Autoriza(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade);
            if (UsaEDIWS)
                return new DrateVio.Virtual.Services.CTe.RetornoRecepcao.RetornoRecepcaoCTe().RetornoReciboEDIWS(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pNumeroRecibo);

            Types.Estado_ParametroDocumentoEletronico estado = Estado(pTipoDocumento, ServicoRetornoRecepcao);
            var retornoRecepcao = new DrateVio.Virtual.Services.CTe.RetornoRecepcao.RetornoRecepcaoCTe();
            // Asks SEFAZ for the processing result of the receipt before anything local is read.
            TRetConsReciCTe retorno = retornoRecepcao.WSRetornoReciboCTe(pNumeroRecibo, pTipoDocumento, estado, pGrupo, pEmpresa);

            // This parse comes after the SEFAZ query; a receipt that is not a number throws here
            // and ends in the catch with a false Retorno.
            long recibo = long.Parse(pNumeroRecibo);
            var lote = new BLL.DocumentoEletronicoLote(DALConnections.ConnectionString);
            // The batch number is found from the receipt number, and the batch status is then set
            // to the answer's cStat and xMotivo.
            long numeroLote = lote.SelectNumeroLote(pGrupo, pEmpresa, estado.Sigla, pTipoDocumento, recibo, Types.Unidade_Parametro.Emitirdocumentoeletronico);
            lote.UpdateStatus(pGrupo, pEmpresa, pTipoDocumento, recibo, int.Parse(retorno.cStat), retorno.xMotivo, DateTime.Now);
            string xmlRetorno = XmlDe(typeof(TRetConsReciCTe), retorno, "http://www.portalfiscal.inf.br/cte").OuterXml;
            // The NF-e batch comes back through the CT-e service; it is kept as the retConsReciNFe that ExportXML reads.
            if (pTipoDocumento == 12)
                xmlRetorno = xmlRetorno.Replace("portalfiscal.inf.br/cte", "portalfiscal.inf.br/nfe").Replace("ReciCTe", "ReciNFe").Replace("protCTe", "protNFe").Replace("chCTe", "chNFe");
            // The answer XML is stored whatever cStat says; for type 12 it has been renamed first,
            // so retConsReciCTe becomes retConsReciNFe and protCTe becomes protNFe.
            new BLL.XmlDocumentoEletronicoLote().UpdateRetornoProcessamento(pGrupo, pEmpresa, estado.Sigla, pTipoDocumento, numeroLote, xmlRetorno);

            // 104: lote processado; each protocol carries the document's own answer.
            if (retorno.protCTe != null)
                foreach (TProtCTeInfProt infProt in retornoRecepcao.RetornaDetalhesReciboEnvioCTe(retorno))
                    new BLL.DocumentoEletronicoLote_Documento().Update(pGrupo, pEmpresa, pTipoDocumento, infProt.chCTe,
                                                                       string.IsNullOrEmpty(infProt.nProt) ? 0 : long.Parse(infProt.nProt),
                                                                       int.Parse(infProt.cStat), DateTime.Parse(infProt.dhRecbto), infProt.xMotivo);

            // Success means 104 only. The protocols above were written whatever the batch status:
            // an empty nProt is stored as 0, and cStat, nProt and dhRecbto are parsed from text,
            // so an unparsable value throws into the catch after the earlier rows were already
            // updated.
            return Retorno(retorno.cStat == "104", string.Format("{0} - {1}", retorno.cStat, retorno.xMotivo));
        }
        catch (Exception ex)
        {
            Util.GravaMensagem(ex.Message);
            return Retorno(false, ex.Message);
        }
    }

    #endregion

    #region Consultas

    [WebMethod]
    public XmlNode ConsultarSituacaoDocumento(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero)
    {
        // There is no catch here, so a failed key check or any other exception reaches the client
        // as a SOAP fault instead of a Retorno.
        Autoriza(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade);
        // The document is found by issuer, differentiator, series and number, and its stored key
        // is the one queried; pChaveAcesso here is only the web-service key.
        Types.DocumentoEletronicoLote_Documento documento = new BLL.DocumentoEletronicoLote_Documento().Select(pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissor, pDiferenciadorNumero, pSerie, pNumero);
        if (UsaEDIWS)
            return new DrateVio.Virtual.Services.CTe.SituacaoDocumento().WSRedirecionarEDIWS(documento.ChaveAcesso).DocumentElement;
        return Situacao(documento.ChaveAcesso, pTipoDocumento);
    }

    [WebMethod]
    public XmlNode ConsultaDocumento(string pChaveAcesso)
    {
        // On the EDIWS path there is no key check and no context load; the document key goes
        // straight to the redirect.
        if (UsaEDIWS)
            return new DrateVio.Virtual.Services.CTe.SituacaoDocumento().WSRedirecionarEDIWS(pChaveAcesso).DocumentElement;

        Types.DocumentoEletronicoLote_Documento documento = new BLL.DocumentoEletronicoLote_Documento().Select(pChaveAcesso);
        // Loads the context from the stored document's own grupo, empresa, filial, unidade and
        // type, so Situacao reads that issuer's UF and environment.
        Configuracoes.GetParametros(documento.Grupo, documento.Empresa, documento.FilialDocumento, documento.UnidadeDocumento, documento.TipoDocumento);
        return Situacao(pChaveAcesso, documento.TipoDocumento);
    }

    /// <summary>Queries SEFAZ for the key's situation, NF-e (model 55) or CT-e.</summary>
    XmlNode Situacao(string pChaveAcesso, int pTipoDocumento)
    {
        Types.Estado_ParametroDocumentoEletronico estado = Estado(pTipoDocumento, ServicoConsultaSituacao);
        // The unit's Emitirdocumentoeletronico value is passed as the environment of the query.
        int ambiente = Types.Unidade_Parametro.Emitirdocumentoeletronico;
        // A model 55 key gets the NF-e answer serialized in the NF-e namespace, and any other
        // model gets the CT-e answer.
        if (ModeloNFe(pChaveAcesso))
        {
            TRetConsSitNFe retNFe = new DrateVio.Virtual.Services.NFe.SituacaoDocumento().WSRetornaSituacaoNFe(pChaveAcesso, ambiente, estado, Types.Empresa_Configuracao.Grupo, Types.Empresa_Configuracao.Empresa);
            return XmlDe(typeof(TRetConsSitNFe), retNFe, "http://www.portalfiscal.inf.br/nfe");
        }
        TRetConsSitCTe retCTe = new DrateVio.Virtual.Services.CTe.SituacaoDocumento().WSRetornaSituacaoCTe(pChaveAcesso, ambiente, estado, Types.Empresa_Configuracao.Grupo, Types.Empresa_Configuracao.Empresa);
        return XmlDe(typeof(TRetConsSitCTe), retCTe, "http://www.portalfiscal.inf.br/cte");
    }

    [WebMethod]
    public Types.Retorno ConsultarStatusServico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade)
    {
        try
        {
            Autoriza(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade);
            // The EDIWS branch goes through the CT-e status class for both document types and
            // passes pTipoDocumento on.
            var statusServico = new DrateVio.Virtual.Services.CTe.StatusServicoCTe();
            if (UsaEDIWS)
                return statusServico.StatusServicoEDIWS(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade);

            // Estado maps the status service to code 6, or to 12 for type 12; success is 107 only.
            TRetConsStatServCTe status = statusServico.WSConsultaStatusServico(pTipoDocumento, Estado(pTipoDocumento, ServicoStatusServico), pGrupo, pEmpresa);
            // 107: serviço em operação.
            return Retorno(status.cStat == "107", string.Format("{0} - {1}", status.cStat, status.xMotivo));
        }
        catch (Exception ex)
        {
            Util.GravaMensagem(ex.Message);
            return Retorno(false, ex.Message);
        }
    }

    /// <summary>
    /// Returns the stored row for the key with no key check and no context load.
    /// </summary>
    [WebMethod]
    public Types.DocumentoEletronicoLote_Documento SelectDocumentoByChaveAcesso(string pChaveAcesso)
    {
        return new BLL.DocumentoEletronicoLote_Documento().Select(pChaveAcesso);
    }

    [WebMethod]
    public bool DocumentoPossuiXML(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote)
    {
        return new BLL.XmlDocumentoEletronicoLote().PossuiXML(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, true);
    }

    #endregion

    #region Cancelamento e inutilização

    [WebMethod]
    public Types.Retorno CancelamentoDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa)
    {
        try
        {
            Autoriza(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade);
            // With EDIWS set, cancellation goes through the NF-e or CT-e event class, and the CT-e
            // call takes no issuer CNPJ.
            if (UsaEDIWS)
                return pTipoDocumento == 12
                           ? new DrateVio.Virtual.Services.NFe.Cancelamento.CancelamentoNFe().CancelarPorEvento(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissorDocumento, pDiferenciadorNumero, pSerie, pNumero, pCodigoUsuario, pJustificativa)
                           : new DrateVio.Virtual.Services.CTe.Cancelamento.CancelamentoCTe().CancelarPorEvento(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pCodigoUsuario, pJustificativa);

            var cancelamento = new BLL.DocumentoEletronicoCancelamento();
            // The local checks run before anything is sent, and an unauthorized or already
            // cancelled document is refused with a fixed message.
            if (!cancelamento.DocumentoEletronicoAutorizado(pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissorDocumento, pDiferenciadorNumero, pSerie, pNumero))
                return Retorno(false, "Documento não autorizado");
            // A CT-e's cancellation row holds no CNPJ (InsertByWSCTe), so only an NF-e's is matched on it.
            if (cancelamento.VerificaCancelamentoAnterior(pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pTipoDocumento == 12 ? pCnpjCpfCodigoEmissorDocumento : string.Empty, pDiferenciadorNumero, pSerie, pNumero))
                return Retorno(false, "Documento já cancelado");

            Types.Estado_ParametroDocumentoEletronico estado = Estado(pTipoDocumento, ServicoCancelamento);
            // CancelaDocumento builds the request XML. The origin document is read now because its
            // key and emission date are needed after a 101.
            XmlDocument xmlEnvio = new Serializacao().CancelaDocumento(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissorDocumento, pDiferenciadorNumero, pSerie, pNumero, pJustificativa, estado);
            Types.DocumentoEletronicoLote_Documento documento = new BLL.DocumentoEletronicoLote_Documento().SelectDocumentoOrigem(pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissorDocumento, pDiferenciadorNumero, pSerie, pNumero, pTipoDocumento);

            string cStat, xMotivo, xmlRetorno;
            long nProt;
            DateTime dhRecbto;
            if (pTipoDocumento == 12)
            {
                var servico = new DrateVio.Virtual.Services.NFe.Cancelamento.CancelamentoNFe();
                // The answer's infCanc is stored through InsertByWSNFe before the status is
                // checked, so a rejected cancellation is recorded as well.
                TRetCancNFe retCanc = servico.WSCancelaNFe(xmlEnvio, estado, pGrupo, pEmpresa);
                TRetCancNFeInfCanc infCanc = servico.RetornaCancelaNFe(retCanc);
                xmlRetorno = XmlDe(typeof(TRetCancNFe), retCanc, "http://www.portalfiscal.inf.br/nfe").OuterXml;
                cancelamento.InsertByWSNFe(infCanc, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissorDocumento, pDiferenciadorNumero, pSerie, pNumero, pCodigoUsuario, pJustificativa, xmlEnvio.OuterXml, xmlRetorno);
                // An empty nProt becomes 0; any other value must parse as long, or the catch
                // reports it.
                cStat = infCanc.cStat; xMotivo = infCanc.xMotivo; nProt = string.IsNullOrEmpty(infCanc.nProt) ? 0 : long.Parse(infCanc.nProt); dhRecbto = infCanc.dhRecbto;
            }
            else
            {
                var servico = new DrateVio.Virtual.Services.CTe.Cancelamento.CancelamentoCTe();
                // The CT-e call also takes Configuracoes.AmbienteEmissao, and as in the NF-e
                // branch the row is stored before the status check.
                TRetCancCTe retCanc = servico.WSCancelaCTe(xmlEnvio, Configuracoes.AmbienteEmissao, estado, pGrupo, pEmpresa);
                TRetCancCTeInfCanc infCanc = servico.RetornaCancelaCTe(retCanc);
                xmlRetorno = XmlDe(typeof(TRetCancCTe), retCanc, "http://www.portalfiscal.inf.br/cte").OuterXml;
                cancelamento.InsertByWSCTe(infCanc, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pCodigoUsuario, pJustificativa, xmlEnvio.OuterXml, xmlRetorno);
                cStat = infCanc.cStat; xMotivo = infCanc.xMotivo; nProt = string.IsNullOrEmpty(infCanc.nProt) ? 0 : long.Parse(infCanc.nProt); dhRecbto = infCanc.dhRecbto;
            }

            // 101: cancelamento homologado.
            if (cStat != "101")
                return Retorno(false, string.Format("{0} - {1}", cStat, xMotivo));

            // Only a 101 gets here. The request and answer are archived under the origin
            // document's key and protocol, and the document is then marked cancelled with its
            // original emission date.
            new BLL.XmlDocumentoEletronicoCancelamento().Insert(pGrupo, pEmpresa, estado.Sigla, pTipoDocumento, dhRecbto, xmlEnvio.OuterXml, xmlRetorno, documento.ChaveAcesso, nProt);
            cancelamento.CancelaDocumento(pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissorDocumento, pDiferenciadorNumero, pSerie, pNumero, pCodigoUsuario, pJustificativa, documento.DtEmissaoDocumento);
            return Retorno(true, string.Format("{0} - {1}", cStat, xMotivo));
        }
        catch (Exception ex)
        {
            Util.GravaMensagem(ex.Message);
            return Retorno(false, ex.Message);
        }
    }

    [WebMethod]
    public Types.Retorno InutilizarDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pSerie, int pNumeroInicial, int pNumeroFinal, string pAno, int pCodigoUsuario, string pJustificativa)
    {
        try
        {
            Autoriza(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade);
            // Voiding always calls SEFAZ directly, whatever UsaEDIWS is;
            // InutilizarFaixaDocumentoEletronico is the operation that routes through EDIWS.
            Types.Estado_ParametroDocumentoEletronico estado = Estado(pTipoDocumento, ServicoInutilizacao);
            XmlDocument xmlEnvio = new Inutilizacao().InutilizaDocumento(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pSerie, pNumeroInicial, pNumeroFinal, pAno, pJustificativa, estado);

            var inutilizacao = new BLL.DocumentoEletronicoInutilizacao();
            // The series arrives as text: Convert.ToInt32 gives 0 for null and throws on
            // non-numeric text, and by then the request XML has already been built.
            int serie = Convert.ToInt32(pSerie);
            string cStat, xMotivo, xmlRetorno;
            if (pTipoDocumento == 12)
            {
                TRetInutNFe ret = new DrateVio.Virtual.Services.NFe.Inutilizacao.InutilizacaoNFe().WSInutilizaNFe(xmlEnvio, estado, pGrupo, pEmpresa);
                xmlRetorno = XmlDe(typeof(TRetInutNFe), ret, "http://www.portalfiscal.inf.br/nfe").OuterXml;
                cStat = ret.infInut.cStat; xMotivo = ret.infInut.xMotivo;
                // Only a 102 stores the voided range, under the unit's CNPJ and default
                // differentiator from the loaded context rather than from caller arguments; the
                // CT-e branch does the same through RetornaInutilizaCTe.
                if (cStat == "102")
                    inutilizacao.InsertByWSNFe(ret.infInut, pTipoDocumento, pGrupo, pEmpresa, Types.Unidade_Parametro.CnpjEmitente, pFilial, pUnidade, Types.Unidade_Parametro.DiferenciadorNumeroPadrao, serie, pNumeroInicial, pNumeroFinal, pCodigoUsuario, pJustificativa, xmlEnvio.OuterXml, xmlRetorno);
            }
            else
            {
                var servico = new DrateVio.Virtual.Services.CTe.Inutilizacao.InutilizacaoCTe();
                TRetInutCTe ret = servico.WSInutilizaCTe(xmlEnvio, estado, pGrupo, pEmpresa);
                TRetInutCTeInfInut infInut = servico.RetornaInutilizaCTe(ret);
                xmlRetorno = XmlDe(typeof(TRetInutCTe), ret, "http://www.portalfiscal.inf.br/cte").OuterXml;
                cStat = infInut.cStat; xMotivo = infInut.xMotivo;
                if (cStat == "102")
                    inutilizacao.InsertByWSCTe(infInut, pTipoDocumento, pGrupo, pEmpresa, Types.Unidade_Parametro.CnpjEmitente, pFilial, pUnidade, Types.Unidade_Parametro.DiferenciadorNumeroPadrao, serie, pNumeroInicial, pNumeroFinal, pCodigoUsuario, pJustificativa, xmlEnvio.OuterXml, xmlRetorno);
            }

            // 102: inutilização de número homologado.
            if (cStat == "102")
                new BLL.XmlDocumentoEletronicoInutilizacao().Insert(pGrupo, pEmpresa, estado.Sigla, pTipoDocumento, DateTime.Now, xmlEnvio.OuterXml, xmlRetorno);
            // The XML archive written above on a 102 is dated DateTime.Now; any other status
            // returns false with SEFAZ's code and reason.
            return Retorno(cStat == "102", string.Format("{0} - {1}", cStat, xMotivo));
        }
        catch (Exception ex)
        {
            Util.GravaMensagem(ex.Message);
            return Retorno(false, ex.Message);
        }
    }

    [WebMethod]
    public Types.Retorno InutilizarFaixaDocumentoEletronico(string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pSerie, int pNumeroInicial, int pNumeroFinal, string pAno, int pCodigoUsuario, string pJustificativa)
    {
        try
        {
            // Without EDIWS the whole call goes to InutilizarDocumentoEletronico, which does its
            // own key check and error handling. With EDIWS the key is checked here, and series and
            // year are converted to int, throwing into the catch if they are not numbers.
            if (!UsaEDIWS)
                return InutilizarDocumentoEletronico(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pSerie, pNumeroInicial, pNumeroFinal, pAno, pCodigoUsuario, pJustificativa);

            Autoriza(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade);
            return pTipoDocumento == 12
                       ? new DrateVio.Virtual.Services.NFe.Inutilizacao.InutilizacaoNFe().InutilizarFaixaEDIWS(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, Convert.ToInt32(pSerie), pCodigoUsuario, Convert.ToInt32(pAno), pNumeroInicial, pNumeroFinal, pJustificativa)
                       : new DrateVio.Virtual.Services.CTe.Inutilizacao.InutilizacaoCTe().InutilizarFaixaEDIWS(pChaveAcesso, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, Convert.ToInt32(pSerie), pCodigoUsuario, Convert.ToInt32(pAno), pNumeroInicial, pNumeroFinal, pJustificativa);
        }
        catch (Exception ex)
        {
            Util.GravaMensagem(ex.Message);
            return Retorno(false, ex.Message);
        }
    }

    #endregion

    #region XML processado

    [WebMethod]
    public string ExportarXmlDynamic(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, string pChaveAcessoDocumentoEletronico, string versao)
    {
        var exportXml = new DrateVio.ExportXML(DALConnections.ConnectionString, UrlServico());
        // A key with a stored cancellation request gets the cancellation XML instead of the
        // document, and the batch arguments are then not used.
        if (!string.IsNullOrEmpty(new BLL.XmlDocumentoEletronicoCancelamento().SelectByChaveAcesso(pChaveAcessoDocumentoEletronico).XmlEnvio))
            return exportXml.GetXmlCancelamentoChaveAcesso(pTipoDocumento, pChaveAcessoDocumentoEletronico).OuterXml;
        return exportXml.GetXmlChaveAcesso(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, pChaveAcessoDocumentoEletronico).OuterXml;
    }

    [WebMethod]
    public string ExportXML(string ChaveAcesso)
    {
        // The batch fields for GetXmlChaveAcesso come from the stored document row, so the caller
        // gives only the key; no cancellation check is made here.
        Types.DocumentoEletronicoLote_Documento lote = new BLL.DocumentoEletronicoLote_Documento().Select(ChaveAcesso);
        return new DrateVio.ExportXML(DALConnections.ConnectionString, UrlServico())
            .GetXmlChaveAcesso(lote.Grupo, lote.Empresa, lote.UF, lote.TipoDocumento, lote.NumeroLote, ChaveAcesso).OuterXml;
    }

    /// <summary>This service's own URL, which ExportXML calls back for ConsultaDocumento.</summary>
    string UrlServico()
    {
        // Inside a request this is the request URL without its query string; outside one it is the
        // local.DrateVioVirtual app setting.
        return HttpContext.Current != null ? HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Path) : ConfigurationManager.AppSettings["local.DrateVioVirtual"];
    }

    #endregion

    #region Fatura

    [WebMethod]
    public Types.Retorno CopiaEletronicaFatura(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia)
    {
        try
        {
            var bllFatura = new BLL.Fatura();
            // The invoice's cliente, TipoContato and TipoContatoCategoria choose the recipients
            // below.
            Types.Fatura fatura = bllFatura.Select(pGrupo, pEmpresa, pFilial, pUnidade, pSequencia);

            Krypto krypto = new Krypto();
            // The tokens are the invoice key joined by '|': grupo 9201, empresa, filial and
            // unidade 1 and sequencia 5 give "FATURA|9201|1|1|1|5" and "CTE|9201|1|1|1|5".
            string chave = string.Format("{0}|{1}|{2}|{3}|{4}", pGrupo, pEmpresa, pFilial, pUnidade, pSequencia);
            string queryStringFatura = "FATURA|" + chave, queryStringCTe = "CTE|" + chave;
            // The plain tokens are saved on the invoice before the recipients are checked, so they
            // are written even when the client has no e-mail contact; the CT-e token is passed
            // before the invoice token.
            bllFatura.Update(pGrupo, pEmpresa, pFilial, pUnidade, pSequencia, queryStringCTe, queryStringFatura);

            // Contacts without an e-mail are dropped, and each one left becomes a recipient named
            // after the contact; a malformed address makes MailAddress throw into the catch.
            List<MailAddress> destinatarios = new BLL.Contato().Select(pGrupo, pEmpresa, fatura.Cliente, fatura.TipoContato, fatura.TipoContatoCategoria)
                .Where(c => !string.IsNullOrEmpty(c.Email)).Select(c => new MailAddress(c.Email, c.Nome)).ToList();
            if (destinatarios.Count == 0)
                return Retorno(false, "Cliente sem contato de e-mail para fatura");

            // Loads the unit into the static Types.Unidade, whose description, e-mail and SMTP
            // settings are read by the macros and the SMTP client below.
            BLL.Unidade.Select(pGrupo, pEmpresa, pFilial, pUnidade, 7);
            // The links carry each token encrypted and then URL-encoded, so a reader must
            // URL-decode before decrypting.
            string q = HttpUtility.UrlEncode(krypto.TextEncrypt(queryStringFatura)), qCTe = HttpUtility.UrlEncode(krypto.TextEncrypt(queryStringCTe));
            // {site} carries the invoice token, while {sitecte} and {sitexml} both carry the CT-e
            // token.
            var macros = new Dictionary<string, string>
            {
                { "{Empresa}", Types.Unidade.Descricao },
                { "{Numero}", fatura.Numero.ToString() },
                { "{Vencimento}", fatura.DtVencimento.ToString("dd/MM/yyyy") },
                { "{EmailContato}", Types.Unidade.EmailEmpresa },
                { "{site}", Configuracoes.WebSiteConsulta + "?q=" + q },
                { "{sitecte}", Configuracoes.WebSiteConsultaCTe + "?q=" + qCTe },
                { "{sitexml}", Configuracoes.WebSiteConsultaXML + "?q=" + qCTe }
            };
            string titulo = EmailHelper.FormataTitulo(Serializacao.MailHtmlFileFatura, macros);
            // A blank EmailCopia gives null; otherwise the copy list holds that one address.
            List<MailAddress> copias = string.IsNullOrEmpty(Configuracoes.EmailCopia) ? null : new List<MailAddress> { new MailAddress(Configuracoes.EmailCopia) };
            using (MailMessage mensagem = EmailHelper.FormatarEmail(new MailAddress(Types.Unidade.EmailEmpresa), destinatarios, copias, titulo,
                                                                    Serializacao.MailHtmlFileFatura, Serializacao.MailImagePath, macros))
            {
                // Sends through the unit's SMTP host, account, SSL flag and port; if sending
                // throws, no log row is written.
                EmailHelper.ConfigurarClienteSmtp(Types.Unidade.HostSMTP, Types.Unidade.EmailName, Types.Unidade.EmailPassword, Types.Unidade.EnableSSL, Types.Unidade.HostSMTPPort).Send(mensagem);
                // The log text below reads the first alternate view from the start, and with no
                // alternate view the logged text is empty.
                if (mensagem.AlternateViews.Count > 0)
                    mensagem.AlternateViews[0].ContentStream.Position = 0; // Send read the body to its end

                // The row joins every recipient address with commas, stores EmailCopia as
                // EmailsCopiaOculta and is written only after a successful send.
                new BLL.LogEmailEnviado().Insert(new Types.LogEmailEnviado
                {
                    DataInclusao = DateTime.Now,
                    DataEnvio = DateTime.Now,
                    Grupo = pGrupo,
                    Empresa = pEmpresa,
                    Cnpjcpfcodigo = fatura.Cliente,
                    EmailDestinatario = string.Join(",", destinatarios.Select(d => d.Address)),
                    EmailRetorno = Configuracoes.EmailRetorno,
                    EmailsCopiaOculta = Configuracoes.EmailCopia,
                    Titulo = titulo,
                    Texto = mensagem.AlternateViews.Count > 0 ? new StreamReader(mensagem.AlternateViews[0].ContentStream).ReadToEnd() : ""
                });
            }
            // The description lists the addresses separated by a comma and a space.
            return Retorno(true, string.Format("Cópia da fatura {0} enviada para {1}", fatura.Numero, string.Join(", ", destinatarios.Select(d => d.Address))));
        }
        catch (Exception ex)
        {
            Util.GravaMensagem(ex.Message);
            return Retorno(false, ex.Message);
        }
    }

    #endregion

    #region Certificados e banco

    [WebMethod]
    public Types.CertificadoDigital[] Certificados()
    {
        return new BLL.Certificado().Lista().ToArray();
    }

    [WebMethod]
    public bool CertificadoDigitalAtualiza(int Grupo, int Empresa, string NumeroSerial)
    {
        // An unknown serial returns false before anything is written, so the company's stored
        // serial stays as it was.
        if (!new BLL.Certificado().IsValid(NumeroSerial))
            return false;
        // The serial and the certificate's ValidTo are written together for Grupo and Empresa, and
        // the returned boolean is the result of that update.
        return BLL.Empresa_Configuracao.UpdateCertificadoDigital(Grupo, Empresa, NumeroSerial, new AssinaturaDigital().Certificado(NumeroSerial).ValidTo);
    }

    [WebMethod]
    public Types.Retorno TestarConexaoBanco(string connectionString)
    {
        try
        {
            // Text that Krypto.IsBase64Encoded accepts is taken as an encrypted connection string
            // and decrypted; anything else is used as given.
            string conexao = Krypto.IsBase64Encoded(connectionString) ? new Krypto().ConnectionStringDecrypt(connectionString) : connectionString;
            // The string is rebuilt with the configured provider name, and the connection is
            // closed right after a successful open.
            var banco = new Devart.Data.PostgreSql.PgSqlConnection(new ConnectionString(DALConnections.ProviderName, conexao).ToString());
            banco.Open();
            banco.Close();
            return Retorno(true, "Conexão com o banco de dados realizada com sucesso");
        }
        catch (Exception ex)
        {
            // The failure is returned but not written to the log, unlike the catch blocks of the
            // other operations.
            return Retorno(false, ex.Message);
        }
    }

    #endregion

    #region SIM Consultas

    [WebMethod]
    public XmlNode ConsultaSimNFeCompleta(string chaveSim, string chaveAcesso)
    {
        // Chooses the company configuration by certificate and loads it into the static
        // Types.Empresa_Configuracao, whose Grupo and Empresa the lookup then uses; chaveSim and
        // chaveAcesso are passed on unchanged.
        BLL.Empresa_Configuracao.SelectByCertificadoDigital();
        return new DrateVio.Virtual.Services.SimConsultas.Consulta().Completa(chaveSim, chaveAcesso, Types.Empresa_Configuracao.Grupo, Types.Empresa_Configuracao.Empresa, 1);
    }

    [WebMethod]
    public string ConsultaSimNFeResumida(string chaveSim, string chaveAcesso)
    {
        // Loads the same certificate-chosen configuration as the full lookup and returns the
        // summary as a string.
        BLL.Empresa_Configuracao.SelectByCertificadoDigital();
        return new DrateVio.Virtual.Services.SimConsultas.Consulta().Resumida(chaveSim, chaveAcesso, Types.Empresa_Configuracao.Grupo, Types.Empresa_Configuracao.Empresa, 1);
    }

    #endregion

    #region Log

    [WebMethod]
    public string[] ListarArquivosLog(int pMethodTyped, DateTime pDataSelecionada)
    {
        // A missing log folder gives an empty list instead of an exception.
        if (!Directory.Exists(Util.PathLog))
            return new string[0];
        // Files are matched by last write date, not by name, and returned sorted by name, so a
        // file last written after midnight is listed under the new day.
        return new DirectoryInfo(Util.PathLog).GetFiles()
            .Where(f => f.LastWriteTime.Date == pDataSelecionada.Date)
            .Select(f => f.Name).OrderBy(n => n).ToArray();
    }

    [WebMethod]
    public string RetornaConteudoLog(string pLog)
    {
        // Path.GetFileName keeps only the name part of pLog, so "a/b.log" reads b.log from
        // Util.PathLog; a missing file makes ReadAllText throw, and the client gets that as a SOAP
        // fault.
        return File.ReadAllText(Path.Combine(Util.PathLog, Path.GetFileName(pLog)));
    }

    #endregion
}
