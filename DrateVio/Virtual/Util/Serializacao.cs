/*
 * Builds, signs, size-checks and saves outgoing CT-e and NF-e batches, and builds and saves signed
 * cancellation requests. ExportaDocumento and CancelaDocumento choose a branch by document type
 * code: 6 and 97 take the CT-e path and 12 takes the NF-e path. Each branch adds the default
 * namespace to the instance-wide serializer namespaces and gets a business object from the BLL
 * layer. It then calls SerializaDocumento, which turns the object into an XmlDocument through
 * GetMemoryXML and signs it with the certificate whose serial is configured for the company.
 * Output folders come from static path properties that create their directories when set, so they
 * must be assigned before exporting or cancelling.
 */
namespace DrateVio.Virtual.Util
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    using System.Security.Cryptography.X509Certificates;

    using DrateVio.Virtual.BLL;
    using DrateVio.Virtual.BLL.CTe.XML;
    using DrateVio.Virtual.BLL.Common.XML;
    using DrateVio.Virtual.BLL.NFe.XML;
    using DrateVio.Virtual.Types;
    using System.Text;
    using Unidade_Parametro = DrateVio.Virtual.Types.Unidade_Parametro;
    using Empresa_Configuracao = DrateVio.Virtual.Types.Empresa_Configuracao;
    using Estado_ParametroDocumentoEletronico = DrateVio.Virtual.Types.Estado_ParametroDocumentoEletronico;

    public class Serializacao
    {
        /// <summary>
        /// Maps a document type code to the relative folder used under the export path.
        /// FillHashTipoDocumento fills it on demand.
        /// </summary>
        private Hashtable tipoDocumentoHash = new Hashtable();
        /// <summary>
        /// Gates SaveXmlSentAtFileSystem. When false, nothing is written and retorno still reports
        /// success.
        /// </summary>
        private bool gravarArquivo = true;
        /// <summary>
        /// Shared by every serialization this instance performs. ExportaDocumento and
        /// CancelaDocumento add the default namespace to it before serializing, and the
        /// three-argument GetMemoryXML replaces it outright. The namespaces used therefore depend
        /// on which of these ran earlier on the same instance.
        /// </summary>
        private XmlSerializerNamespaces xmlSerializerNamespaces = new XmlSerializerNamespaces();
        /// <summary>
        /// Outcome of the last save. It starts as a not-initialized failure (see constructor) and
        /// is then set by SaveXmlSentAtFileSystem.
        /// </summary>
        private Retorno retorno = new Retorno();

        /// <summary>
        /// These are static, so every instance shares them. The exporting and cancelling methods
        /// append subfolder names to them without inserting a separator, so each is expected to end
        /// in a backslash.
        /// </summary>
        private static string caminhoExportacao;
        private static string caminhoSchema;
        private static string caminhoRetorno;
        private static string caminhoCancelamento;
        private static string caminhoInutilizacao;
        private static string caminhoConsultaSituacao;
        private static string caminhoStatusServico;
        private static string mailHtmlFileCTe;
        private static string caminhoSimCompleta;
        private static string caminhoSimResumida;
        private static string caminhoConsultaRecibo;
        private static string caminhoRetornoConsultaRecibo;
        private static string mailHtmlFileNFe;
        private static string mailHtmlFileFatura;
        private static string mailImagePath;

        public static string MailHtmlFileCTe
        {
            get { return mailHtmlFileCTe; }
            set { mailHtmlFileCTe = value; }
        }

        public static string MailHtmlFileNFe
        {
            get { return mailHtmlFileNFe; }
            set { mailHtmlFileNFe = value; }
        }

        public static string MailHtmlFileFatura
        {
            get { return mailHtmlFileFatura; }
            set { mailHtmlFileFatura = value; }
        }
        
        /// <summary>
        /// Indexer assignment overwrites existing keys, so calling this before every save is
        /// repeatable without side effects. Codes 6 and 97 both take the CT-e path but land in
        /// different folders here, while cancellation always uses CTe\Rodo\.
        /// </summary>
        private void FillHashTipoDocumento()
        {
            tipoDocumentoHash[6] = @"CTe\Rodo\";
            tipoDocumentoHash[12] = @"NFe\";            
            tipoDocumentoHash[97] = @"CTe\Aereo\";
        }

        /// <summary>
        /// Setting the path creates the directory first, so if creation throws, the stored value
        /// stays unchanged. The same pattern repeats in the path setters below.
        /// </summary>
        public static string CaminhoExportacao
        {
            get { return caminhoExportacao; }
            set
            {
                if (!Directory.Exists(value))
                {
                    Directory.CreateDirectory(value);
                }
                caminhoExportacao = value;
            }
        }

        public static string CaminhoSchema
        {
            get { return caminhoSchema; }
            set
            {
                // Unlike the other path setters, this one stores the value before creating the
                // directory, so a failed creation still leaves the new path in place.
                caminhoSchema = value;
                if (!Directory.Exists(caminhoSchema))
                {
                    Directory.CreateDirectory(caminhoSchema);
                }
            }
        }

        public static string CaminhoRetorno
        {
            get { return caminhoRetorno; }
            set
            {
                if (!Directory.Exists(value))
                {
                    Directory.CreateDirectory(value);
                }
                caminhoRetorno = value;
            }
        }

        public static string CaminhoCancelamento
        {
            get { return caminhoCancelamento; }
            set
            {
                if (!Directory.Exists(value))
                {
                    Directory.CreateDirectory(value);
                }
                caminhoCancelamento = value;
            }
        }

        public static string CaminhoInutilizacao
        {
            get { return caminhoInutilizacao; }
            set
            {
                if (!Directory.Exists(value))
                {
                    Directory.CreateDirectory(value);
                }
                caminhoInutilizacao = value;
            }
        }

        public static string CaminhoConsultaSituacao
        {
            get { return caminhoConsultaSituacao; }
            set
            {
                if (!Directory.Exists(value))
                {
                    Directory.CreateDirectory(value);
                }
                caminhoConsultaSituacao = value;
            }
        }

        public static string CaminhoStatusServico
        {
            get { return caminhoStatusServico; }
            set
            {
                if (!Directory.Exists(value))
                {
                    Directory.CreateDirectory(value);
                }
                caminhoStatusServico = value;
            }
        }

        public static string CaminhoConsultaRecibo
        {
            get { return caminhoConsultaRecibo; }
            set
            {
                if (!Directory.Exists(value))
                {
                    Directory.CreateDirectory(value);
                }
                caminhoConsultaRecibo = value;
            }
        }

        public static string CaminhoRetornoConsultaRecibo
        {
            get { return caminhoRetornoConsultaRecibo; }
            set
            {
                if (!Directory.Exists(value))
                {
                    Directory.CreateDirectory(value);
                }
                caminhoRetornoConsultaRecibo = value;
            }
        }

        public static string MailImagePath
        {
            get { return mailImagePath; }
            set { mailImagePath = value; }
        }

        public static string CaminhoSimCompleta
        {
            get { return caminhoSimCompleta; }
            set
            {
                if (!Directory.Exists(value))
                {
                    Directory.CreateDirectory(value);
                }
                caminhoSimCompleta = value;
            }
        }

        public static string CaminhoSimResumida
        {
            get { return caminhoSimResumida; }
            set
            {
                if (!Directory.Exists(value))
                {
                    Directory.CreateDirectory(value);
                }
                caminhoSimResumida = value;
            }
        }

        /// <summary>
        /// A fresh instance reports failure until a save has run.
        /// </summary>
        public Serializacao()
        {
            retorno.CodigoRetorno = false;
            retorno.DescricaoRetorno = "Método não inicializado";
        }

        /// <summary>
        /// Monta XML a partir do objeto informado e o assina
        /// </summary>
        /// <param name="tipo"></param>
        /// <param name="objetoNegocios"></param>
        /// <param name="serialCertificadoDigital"></param>        
        /// <param name="URI"></param>
        /// <param name="tipoAssinatura"></param>
        /// <param name="namespaces"></param>
        /// <returns></returns>
        public XmlDocument SerializaDocumento(Type tipo, object objetoNegocios, string serialCertificadoDigital, string URI,
                                              TipoAssinatura tipoAssinatura, XmlSerializerNamespaces namespaces)
        {
            // Passing namespaces replaces the instance's namespace field, so later calls through
            // the five-argument overload reuse them.
            XmlDocument xmlDoc = GetMemoryXML(tipo, objetoNegocios, namespaces);

            AssinaturaDigital assinaturaDigital = new AssinaturaDigital();
            // The certificate is looked up by its serial. The URI string and signature type go to
            // AssinaDocumento unchanged: this class passes "CTe"/"NFe" with Enveloped and
            // "cancCTe"/"cancNFe" with Enveloping.
            X509Certificate2 x509Certificate2 = assinaturaDigital.GetCertificado(serialCertificadoDigital);

            return assinaturaDigital.AssinaDocumento(x509Certificate2, URI, xmlDoc, tipoAssinatura);
        }

        public XmlDocument SerializaDocumento(Type tipo, object objetoNegocios, string serialCertificadoDigital,
                                              string Uri,
                                              TipoAssinatura tipoAssinatura)
        {
            try
            {
                // Uses whatever namespaces the instance field holds at this moment, so callers add
                // theirs before calling.
                XmlDocument xmlDoc = GetMemoryXML(tipo, objetoNegocios);

                AssinaturaDigital assinaturaDigital = new AssinaturaDigital();
                X509Certificate2 x509Certificate2 = assinaturaDigital.GetCertificado(serialCertificadoDigital);

                return assinaturaDigital.AssinaDocumento(x509Certificate2, Uri, xmlDoc, tipoAssinatura);
            }
            catch(Exception ex)
            {
                // Logs only the message, then rethrows the same exception object to the caller.
                Util.GravaMensagem(string.Format("Method SerializaDocumento {0}", ex.Message));                
                throw ex;
            }
        }

        /// <summary>
        /// Exports one batch: it builds the CT-e or NF-e send object from the database, signs and
        /// size-checks it, and writes it to disk. It returns null when the batch yields no
        /// documents. Every failure, including a refused access check and an unknown type, reaches
        /// the caller as a new Exception whose message is the original message, a newline and the
        /// inner exception's text (empty when there is none). The one exception is
        /// InvalidCastException, which is rethrown with its message only.
        /// </summary>
        public XmlDocument ExportaDocumento(string pChaveAcessoWebService, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pTipoDocumento, long pNumeroLote, bool exportaXML, Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico, int pCodigoUsuario)
        {
            try
            {
                if (!Configuracoes.TestaEnvioDocumento(pGrupo, pEmpresa, pChaveAcessoWebService))
                {
                    throw new Exception("Documento não permite exportação");
                }

                // Used only on the empty-batch paths, to ask whether the batch was issued in
                // contingency.
                BLL.DocumentoEletronicoLote documentoEletronicoLote = new BLL.DocumentoEletronicoLote(DrateVio.Virtual.BLL.DALConnections.ConnectionString);

                ValidaDocumento validaXML = new ValidaDocumento();

                // Stays null when the send object has no documents, and that null is what gets
                // returned.
                XmlDocument xmlDoc = null;

                switch (pTipoDocumento)
                {
                    case 6:
                    case 97:
                        // Adds the default namespace with an empty prefix, so serialized elements
                        // carry the CT-e namespace unprefixed. The Add must run on the shared
                        // field before SerializaDocumento reads it.
                        xmlSerializerNamespaces.Add("", "http://www.portalfiscal.inf.br/cte");

                        TEnviCTe enviCTe = new DrateVio.Virtual.BLL.Conhecimento().ExportaConhecimentoXML(pGrupo,
                                                                                                         pEmpresa,
                                                                                                         pTipoDocumento,
                                                                                                         pNumeroLote,
                                                                                                         exportaXML,
                                                                                                         estadoParametroDocumentoEletronico,
                                                                                                         pCodigoUsuario);
                        if (enviCTe.CTe.Count > 0)
                        {
                            xmlDoc = SerializaDocumento(typeof(TEnviCTe), enviCTe, Empresa_Configuracao.NumeroSerialCertificadoDigital, "CTe", TipoAssinatura.Enveloped);

                            // When the state Sigla is MT, a plain text replace strips the
                            // namespace declaration from the rodo element. The match needs the
                            // exact text rodo xmlns="…cte", so any other spelling is left
                            // untouched.
                            if (estadoParametroDocumentoEletronico.Sigla == "MT")
                            {
                                xmlDoc.LoadXml(xmlDoc.OuterXml.Replace("rodo xmlns=\"http://www.portalfiscal.inf.br/cte\"", "rodo"));
                            }

                            // Adds the CT-e namespace to every CTe start tag that was written
                            // without attributes. Both replacements work on the OuterXml of the
                            // already signed document and reload the result through LoadXml.
                            xmlDoc.LoadXml(xmlDoc.OuterXml.Replace("<CTe>", "<CTe xmlns=\"http://www.portalfiscal.inf.br/cte\">"));

                            // Throws XmlException once the document text reaches 512000
                            // characters. The outer catch turns it into a plain Exception that
                            // carries the size message.
                            validaXML.Tamanho(pTipoDocumento, xmlDoc.InnerXml.Length, enviCTe.CTe.Count);
                            // The batch id is left-padded to nine digits, so idLote "123" becomes
                            // the file 000000123-env-lot.xml.
                            SaveXmlSentAtFileSystem(pGrupo, pEmpresa, pTipoDocumento, enviCTe.idLote.PadLeft(9, '0'), xmlDoc);
                        }
                        else
                        {
                            // For an empty send object, the batch is marked with status 215 and a
                            // schema-failure text unless it was issued in contingency.
                            if (!documentoEletronicoLote.LoteEmissaoContingencia(pGrupo, pEmpresa, estadoParametroDocumentoEletronico.Sigla, pTipoDocumento, pNumeroLote))
                            {
                                CancelaLote(pGrupo, pEmpresa, Unidade_Parametro.UFEmissor, pTipoDocumento, pNumeroLote, 215, "Falha no Schema do CT-e");
                            }
                        }
                        break;
                    case 12:
                        xmlSerializerNamespaces.Add("", "http://www.portalfiscal.inf.br/nfe");

                        TEnviNFe enviNFe = new DrateVio.Virtual.BLL.NotaFiscal().ExportaNotaFiscalXML(pGrupo,
                                                                                                     pEmpresa,
                                                                                                     pTipoDocumento,
                                                                                                     pNumeroLote,
                                                                                                     exportaXML,
                                                                                                     estadoParametroDocumentoEletronico,
                                                                                                     pCodigoUsuario);
                        if (enviNFe.NFe.Count > 0)
                        {
                            xmlDoc = SerializaDocumento(typeof(TEnviNFe), enviNFe, Empresa_Configuracao.NumeroSerialCertificadoDigital, "NFe", TipoAssinatura.Enveloped);

                            // NF-e skips the text replacements: the signed document is
                            // size-checked and saved exactly as serialized.
                            validaXML.Tamanho(pTipoDocumento, xmlDoc.InnerXml.Length, enviNFe.NFe.Count);
                            
                            SaveXmlSentAtFileSystem(pGrupo, pEmpresa, pTipoDocumento, enviNFe.idLote.PadLeft(9, '0'), xmlDoc);
                        }
                        else
                        {
                            if (!documentoEletronicoLote.LoteEmissaoContingencia(pGrupo, pEmpresa, estadoParametroDocumentoEletronico.Sigla, pTipoDocumento, pNumeroLote))
                            {
                                CancelaLote(pGrupo, pEmpresa, Unidade_Parametro.UFEmissor, pTipoDocumento, pNumeroLote, 215, "Falha no Schema da NF-e");
                            }
                        }
                        break;
                    default:
                        // Caught below and rethrown wrapped, so the caller sees this message
                        // followed by a newline.
                        throw new Exception(string.Format("Documento {0} não permite exportação", pTipoDocumento));
                }
                
                return xmlDoc;
            }
            catch (InvalidCastException ex)
            {
                // Rethrown as a new InvalidCastException carrying only the message, so callers can
                // still catch this type separately.
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception exception)
            {
                throw new Exception(string.Format("{0}\n{1}", exception.Message, exception.InnerException));
            }
        }

        /// <summary>
        /// Records a schema failure on the batch through UpdateErroSchema, passing
        /// Unidade_Parametro.UFEmissor as the state. Failures come back as a new Exception that
        /// carries only the message.
        /// </summary>
        private void CancelaLote(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, int pCodigoStatusEnvio, string pDescricaoErro)
        {
            try
            {
                BLL.DocumentoEletronicoLote documentoEletronicoLote = new BLL.DocumentoEletronicoLote(DrateVio.Virtual.BLL.DALConnections.ConnectionString);
                documentoEletronicoLote.UpdateErroSchema(pGrupo, pEmpresa, Unidade_Parametro.UFEmissor, pTipoDocumento, pNumeroLote, pCodigoStatusEnvio, pDescricaoErro);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }
        }

        private void InutilizaLote(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, string pJustificativa)
        {
                       
        }

        /// <summary>
        /// Writes the sent batch under &lt;export&gt;Grupo-&lt;g&gt;\Empresa-&lt;e&gt;\&lt;type
        /// folder&gt;&lt;state IBGE code&gt;\. A save failure is logged and retorno reports the
        /// failure.
        /// </summary>
        private void SaveXmlSentAtFileSystem(int pGrupo, int pEmpresa, int tipoDocumento, string fileName, XmlDocument xmlEnvio)
        {
            if (gravarArquivo)
            {
                try
                {
                    FillHashTipoDocumento();

                    // Looks up the type code in the hash. An unknown code yields null, which
                    // string.Format renders as empty, so the state code then follows the Empresa
                    // folder directly. For example, export path C:\Exp\, grupo 1, empresa 2 and
                    // type 12 give C:\Exp\Grupo-1\Empresa-2\NFe\ followed by the state's IBGE
                    // code.
                    string caminho = string.Format(@"{0}Grupo-{1}\Empresa-{2}\{3}{4}",
                                                    CaminhoExportacao, pGrupo, pEmpresa,
                                                    tipoDocumentoHash[tipoDocumento],Unidade_Parametro.CodigoIBGEEstado);

                    // CreateDirectory also creates any missing parent folders, so the Grupo and
                    // Empresa levels need not already exist.
                    if (!Directory.Exists(caminho))
                        Directory.CreateDirectory(caminho);

                    string caminhoNome = string.Format(@"{0}\{1}-env-lot.xml",
                                                        caminho, fileName);

                    Util.GravaMensagem(string.Format("Criando arquivo de envio de lote: {0}", caminhoNome));

                    // Save overwrites an existing file of the same name, so re-exporting a batch
                    // id replaces its earlier file.
                    xmlEnvio.Save(caminhoNome);
    
                }
                catch (Exception exception)
                {
                    retorno.CodigoRetorno = false;
                    retorno.DescricaoRetorno = "Falha ao Salvar arquivo " + exception.Message;                           
                    Util.GravaMensagem(string.Format("Falha ao Salvar arquivo {0} em {1}", exception.Message, exception.InnerException));
                    // Returns early so the success values below are not written. The exception is
                    // not propagated, so ExportaDocumento still returns the document.
                    return;
                }
            }
            // Also reached when gravarArquivo is false.
            retorno.CodigoRetorno = true;
            retorno.DescricaoRetorno = "Xml gerado com sucesso";
        }

        /// <summary>
        /// Loads the original document record and sets the global emission environment. It then
        /// builds a signed cancellation request for the CT-e or NF-e, saves it as &lt;access
        /// key&gt;-ped-can.xml and returns it. Unlike ExportaDocumento, it does not wrap
        /// exceptions.
        /// </summary>
        public XmlDocument CancelaDocumento(string pChaveAcessoWebService, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero, string pJustificativa, Estado_ParametroDocumentoEletronico estadoParametroDocumentoEletronico)
        {
            // The failure is logged and then thrown directly to the caller.
            if (!Configuracoes.TestaEnvioDocumento(pGrupo, pEmpresa, pChaveAcessoWebService))
            {
                Util.GravaMensagem("Documento não emitido eletronicamente");
                throw new Exception("Documento não emitido eletronicamente");
            }

            BLL.DocumentoEletronicoLote_Documento documentoEletronicoLote_Documento = new BLL.DocumentoEletronicoLote_Documento();

            Types.DocumentoEletronicoLote_Documento documento = new Types.DocumentoEletronicoLote_Documento();

            documento = documentoEletronicoLote_Documento.SelectDocumentoOrigem(pGrupo, pEmpresa, pFilial, pUnidade,
                                                                                pCnpjCpfCodigoEmissorDocumento,
                                                                                pDiferenciadorNumero, pSerie, pNumero,
                                                                                pTipoDocumento);

            // When Emitirdocumentoeletronico equals 1, the environment follows the one the
            // document was issued in: AmbienteEmissao 1 gives TAmb.Item1 and anything else gives
            // Item2. Any other setting forces Item2. For example, setting 0 yields 2 here, so
            // Item2 is used regardless of the document.
            byte ctePadraoSegundaVia = (Unidade_Parametro.Emitirdocumentoeletronico == 1 ? (byte)1 : (byte)2);
     
            if (ctePadraoSegundaVia == 1)
            {
                // Configuracoes.AmbienteEmissao is static, so this choice stays in effect for any
                // later code that reads it.
                Configuracoes.AmbienteEmissao = documento.AmbienteEmissao == 1 ? TAmb.Item1 : TAmb.Item2;
            }
            else
            {
                Configuracoes.AmbienteEmissao = TAmb.Item2;
            }

            Util.GravaMensagem(string.Format("Documento para cancelar {0} - Lote {1}", documento.ChaveAcesso, documento.NumeroLote));

            switch (pTipoDocumento)
            {
                case 6:
                case 97:
                    xmlSerializerNamespaces.Add("", "http://www.portalfiscal.inf.br/cte");

                    // The environment chosen above is passed into the cancellation builder
                    // together with the original document record.
                    TCancCTe cancelamentoCTe = new BLL.Conhecimento().ConhecimentoCancelamento(
                        Configuracoes.AmbienteEmissao, pJustificativa, Empresa_Configuracao.NumeroSerialCertificadoDigital,
                        documento, estadoParametroDocumentoEletronico);

                    // Uses an Enveloping signature here, whereas batches are signed Enveloped.
                    XmlDocument xmlCancelamentoCTe =
                        SerializaDocumento(typeof(TCancCTe), cancelamentoCTe,
                                           Empresa_Configuracao.NumeroSerialCertificadoDigital, "cancCTe",
                                           TipoAssinatura.Enveloping);

                    // Builds the folder from the static path without changing it, e.g. "C:\Can\"
                    // gives "C:\Can\CTe\Rodo\35" on every call. Type 97 is also saved under Rodo.
                    string caminhoCancelamentoCTe = string.Format("{0}{1}{2}", CaminhoCancelamento, "CTe\\Rodo\\", Unidade_Parametro.CodigoIBGEEstado);
                    if (!Directory.Exists(caminhoCancelamentoCTe))
                        Directory.CreateDirectory(caminhoCancelamentoCTe);
                    // The file name is the document's access key, so cancelling the same document
                    // again overwrites the earlier request.
                    xmlCancelamentoCTe.Save(string.Format("{0}\\{1}-ped-can.xml", caminhoCancelamentoCTe, documento.ChaveAcesso));
                    return xmlCancelamentoCTe;
                case 12:
                    xmlSerializerNamespaces.Add("", "http://www.portalfiscal.inf.br/nfe");
                    TCancNFe cancelamentoNFe = new BLL.NotaFiscal().NotaFiscalCancelamento(
                        Configuracoes.AmbienteEmissao, pJustificativa, Empresa_Configuracao.NumeroSerialCertificadoDigital,
                        documento, estadoParametroDocumentoEletronico);

                    XmlDocument xmlCancelamentoNFe =
                        SerializaDocumento(typeof(TCancNFe), cancelamentoNFe,
                                           Empresa_Configuracao.NumeroSerialCertificadoDigital, "cancNFe",
                                           TipoAssinatura.Enveloping);

                    // Follows the same layout as the CT-e branch: the cancellation path, then
                    // NFe\, then the state's IBGE code as a folder.
                    string caminhoCancelamentoNFe = string.Format("{0}{1}{2}", CaminhoCancelamento,
                                                        @"NFe\", Unidade_Parametro.CodigoIBGEEstado);
                    if (!Directory.Exists(caminhoCancelamentoNFe))
                        Directory.CreateDirectory(caminhoCancelamentoNFe);

                    xmlCancelamentoNFe.Save(string.Format("{0}\\{1}-ped-can.xml", caminhoCancelamentoNFe, documento.ChaveAcesso));
                    return xmlCancelamentoNFe;
                default:
                    break;
            }
            // Reached only through the default case, for type codes other than 6, 12 and 97.
            Util.GravaMensagem("Documento não especificado");
            throw new Exception("Documento não especificado");
        }

        /// <summary>
        /// Serializes with the instance's namespace field, indenting with one tab per level and
        /// writing UTF-8 without a byte-order mark. The writer is flushed and the stream rewound to
        /// position 0 before Load; without the rewind, Load would start at the end of the stream
        /// and find no content.
        /// </summary>
        public XmlDocument GetMemoryXML(Type type, object objetoXML)
        {
            XmlDocument xmlDocument = new XmlDocument();
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, new UTF8Encoding(false)))
                {
                    xmlTextWriter.Formatting = Formatting.Indented;
                    xmlTextWriter.IndentChar = char.Parse("\t");
                    xmlTextWriter.Indentation = 1;

                    XmlSerializer xml = new XmlSerializer(type);
                    xml.Serialize(xmlTextWriter, objetoXML, xmlSerializerNamespaces);

                    xmlTextWriter.Flush();
                    memoryStream.Flush();
                    memoryStream.Position = 0;

                    xmlDocument.Load(memoryStream);

                    xmlTextWriter.Close();
                }
            }
            return xmlDocument;
        }

        public XmlDocument GetMemoryXML(Type type, object objetoXML, XmlSerializerNamespaces pXmlSerializerNamespaces)
        {
            // Overwrites the field for this instance as a whole, not just for this call.
            xmlSerializerNamespaces = pXmlSerializerNamespaces;
            return GetMemoryXML(type, objetoXML);
        }
    }
}
