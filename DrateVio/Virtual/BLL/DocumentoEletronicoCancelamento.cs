/*
 * Business-layer wrapper over DAL.DocumentoEletronicoCancelamento for document cancellations. It
 * covers lookups, the prior-cancellation, integrity and authorization checks, the cancel call
 * itself, and inserts of cancellation records. The two InsertByWS methods turn a parsed CT-e or
 * NF-e infCanc reply, plus context from the caller, into a Types.DocumentoEletronicoCancelamento
 * and store it through Insert. Each method gets a new DAL object from dalFactory. Each catch logs
 * the message with Util.GravaMensagem and throws a new Exception carrying only that message.
 */
using DrateVio.Virtual.DAL;
using System;
using DocEletronicoCTe = DrateVio.Virtual.BLL.CTe.XML;
using DocEletronicoNFe = DrateVio.Virtual.BLL.NFe.XML;
using BLL = DrateVio.Virtual.BLL;
using System.ComponentModel;

namespace DrateVio.Virtual.BLL
{
    [DataObject]
    public class DocumentoEletronicoCancelamento
    {
        /// <summary>
        /// Binds the DAL to the shared transaction connection when DALConnections.InTransaction is
        /// true, so cancellation work joins the open transaction's connection. Otherwise the DAL
        /// gets the connection string.
        /// </summary>
        private DAL.DocumentoEletronicoCancelamento dalFactory()
        {
            return DALConnections.InTransaction ? new DAL.DocumentoEletronicoCancelamento(DALConnections.TransactionConnection) : new DAL.DocumentoEletronicoCancelamento(DALConnections.ConnectionString);
        }

        public DocumentoEletronicoCancelamento()
        {
        }

        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public Types.DocumentoEletronicoCancelamento SelectCTe(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa)
        {
            try
            {                
                var documentoEletronicoCancelamento = dalFactory();
                var docCancelamento = documentoEletronicoCancelamento.Select(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pCodigoUsuario, pJustificativa);
                return docCancelamento;
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public bool VerificaCancelamentoAnterior(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            try
            {
                var documentoEletronicoCancelamento = dalFactory();
                var numProtocolo = documentoEletronicoCancelamento.VerificaCancelamentoAnterior(pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissorDocumento, pDiferenciadorNumero, pSerie, pNumero);
                return numProtocolo;
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public string VerificaIntegridadeCancelarDeletarAlterar(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpf, DateTime pEmissao, int pAcao, int pDiferenciador, int pSerie, int pNumero, int pUsuario)
        {
            try
            {
                var documentoEletronicoCancelamento = dalFactory();
                return documentoEletronicoCancelamento.VerificaIntegridadeCancelarDeletarAlterar(pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpf, pEmissao, pAcao, pDiferenciador, pSerie, pNumero, pUsuario, pTipoDocumento == 12 ? "NotaFiscalSaida" : "Conhecimento");
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public void CancelaDocumento(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa, DateTime pDataEmissao)
        {
            try
            {
                Util.GravaMensagem(string.Format("Param: TipoDocumento:{0} - Grupo:{1} - Empresa:{2} - Filial:{3} - Unidade:{4} - CnpjCpfCodigoEmissor:{5} - Diferenciador:{6} - Serie:{7} - Numero:{8} - Usuario:{9} - Justificativa:{10}",
                    pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissorDocumento, pDiferenciadorNumero, pSerie, pNumero, pCodigoUsuario, pJustificativa));

                var documentoEletronicoCancelamento = dalFactory();
                documentoEletronicoCancelamento.CancelaDocumento(pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissorDocumento, pDiferenciadorNumero, pSerie, pNumero, pCodigoUsuario, pJustificativa, pDataEmissao);
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public bool DocumentoEletronicoAutorizado(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            try
            {
                var documentoEletronicoCancelamento = dalFactory();
                return documentoEletronicoCancelamento.DocumentoEletronicoAutorizado(pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissor, pDiferenciadorNumero, pSerie, pNumero);
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        [DataObjectMethod(DataObjectMethodType.Insert, true)]
        public void Insert(Types.DocumentoEletronicoCancelamento documentoEletronicoCancelamento)
        {
            try
            {
                var dalDocumentoEletronicoCancelamento = dalFactory();
                dalDocumentoEletronicoCancelamento.Insert(documentoEletronicoCancelamento);
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }

        }

        public void InsertByWSCTe(DocEletronicoCTe.TRetCancCTeInfCanc retCancCteInfCanc, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa, string xmlEnvio, string xmlRetornoProcessamento)
        {
            try
            {
                var drateVioDocumentoEletronicoCancelamento = new Types.DocumentoEletronicoCancelamento();
                drateVioDocumentoEletronicoCancelamento.Grupo = pGrupo;
                drateVioDocumentoEletronicoCancelamento.Empresa = pEmpresa;
                // UF comes from the static Unidade_Parametro.UFEmissor, not from the reply or a
                // parameter.
                drateVioDocumentoEletronicoCancelamento.UF = Types.Unidade_Parametro.UFEmissor;
                drateVioDocumentoEletronicoCancelamento.TipoDocumento = pTipoDocumento;
                // Both dates come from the single receipt time. When the reply has no dhRecbto,
                // both keep the default they have on a new record.
                if (retCancCteInfCanc.dhRecbtoSpecified == true)
                {
                    drateVioDocumentoEletronicoCancelamento.DtEnvio = retCancCteInfCanc.dhRecbto;
                    drateVioDocumentoEletronicoCancelamento.DtProcessamento = retCancCteInfCanc.dhRecbto;
                }
                // TAmb.Item2 maps to 2, and any other value maps to 1.
                drateVioDocumentoEletronicoCancelamento.AmbienteEmissao = (retCancCteInfCanc.tpAmb == Common.XML.TAmb.Item2) ? 2 : 1;
                drateVioDocumentoEletronicoCancelamento.Usuario = pCodigoUsuario;
                drateVioDocumentoEletronicoCancelamento.FilialDocumento = pFilial;
                drateVioDocumentoEletronicoCancelamento.UnidadeDocumento = pUnidade;
                drateVioDocumentoEletronicoCancelamento.DiferenciadorNumeroDocumento = pDiferenciadorNumero;
                drateVioDocumentoEletronicoCancelamento.SerieDocumento = pSerie;
                drateVioDocumentoEletronicoCancelamento.NumeroSequenciaDocumento = pNumero;
                drateVioDocumentoEletronicoCancelamento.Justificativa = pJustificativa;
                // int.Parse throws on a null or non-numeric cStat, which stops the method before
                // Insert, so no record is stored. A cStat of "101" is stored as 101.
                drateVioDocumentoEletronicoCancelamento.CodigoStatusResposta = int.Parse(retCancCteInfCanc.cStat);
                drateVioDocumentoEletronicoCancelamento.DescricaoStatusResposta = retCancCteInfCanc.xMotivo;
                // A reply with a null or empty nProt stores 0. A value such as "123456789012345"
                // goes through long.Parse, which throws if the text is not a valid number.
                drateVioDocumentoEletronicoCancelamento.NumeroProtocolo = string.IsNullOrEmpty(retCancCteInfCanc.nProt) ? 0 : long.Parse(retCancCteInfCanc.nProt);
                drateVioDocumentoEletronicoCancelamento.XmlEnvio = xmlEnvio;
                drateVioDocumentoEletronicoCancelamento.XmlRetornoProcessamento = xmlRetornoProcessamento;

                // Insert has its own try/catch, so a DAL failure is logged and wrapped twice
                // before it reaches the caller.
                Insert(drateVioDocumentoEletronicoCancelamento);
                
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public void InsertByWSNFe(DocEletronicoNFe.TRetCancNFeInfCanc retCancNFeInfCanc, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade,string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero, int pCodigoUsuario, string pJustificativa, string xmlEnvio, string xmlRetornoProcessamento)
        {
            try
            {
                var drateVioDocumentoEletronicoCancelamento = new Types.DocumentoEletronicoCancelamento();
                drateVioDocumentoEletronicoCancelamento.Grupo = pGrupo;
                drateVioDocumentoEletronicoCancelamento.Empresa = pEmpresa;
                drateVioDocumentoEletronicoCancelamento.UF = Types.Unidade_Parametro.UFEmissor;
                drateVioDocumentoEletronicoCancelamento.TipoDocumento = pTipoDocumento;
                if (retCancNFeInfCanc.dhRecbtoSpecified == true)
                {
                    drateVioDocumentoEletronicoCancelamento.DtEnvio = retCancNFeInfCanc.dhRecbto;
                    drateVioDocumentoEletronicoCancelamento.DtProcessamento = retCancNFeInfCanc.dhRecbto;
                }
                drateVioDocumentoEletronicoCancelamento.AmbienteEmissao = (retCancNFeInfCanc.tpAmb == Common.XML.TAmb.Item2) ? 2 : 1;
                drateVioDocumentoEletronicoCancelamento.Usuario = pCodigoUsuario;
                drateVioDocumentoEletronicoCancelamento.FilialDocumento = pFilial;
                drateVioDocumentoEletronicoCancelamento.UnidadeDocumento = pUnidade;                
                drateVioDocumentoEletronicoCancelamento.CnpjCPFCodigoEmissorDocumento = pCnpjCpfCodigoEmissorDocumento;
                drateVioDocumentoEletronicoCancelamento.DiferenciadorNumeroDocumento = pDiferenciadorNumero;
                drateVioDocumentoEletronicoCancelamento.SerieDocumento = pSerie;
                drateVioDocumentoEletronicoCancelamento.NumeroSequenciaDocumento = pNumero;
                drateVioDocumentoEletronicoCancelamento.Justificativa = pJustificativa;
                // As in the CT-e variant, a missing or non-numeric cStat throws here and nothing
                // is inserted.
                drateVioDocumentoEletronicoCancelamento.CodigoStatusResposta = int.Parse(retCancNFeInfCanc.cStat);
                drateVioDocumentoEletronicoCancelamento.DescricaoStatusResposta = retCancNFeInfCanc.xMotivo;
                drateVioDocumentoEletronicoCancelamento.NumeroProtocolo = string.IsNullOrEmpty(retCancNFeInfCanc.nProt) ? 0 : long.Parse(retCancNFeInfCanc.nProt);
                drateVioDocumentoEletronicoCancelamento.XmlEnvio = xmlEnvio;
                drateVioDocumentoEletronicoCancelamento.XmlRetornoProcessamento = xmlRetornoProcessamento;

                Insert(drateVioDocumentoEletronicoCancelamento);

            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }



        public DrateVio.Virtual.Types.DocumentoEletronicoCancelamento SelectByChaveAcesso(string pChaveAcesso)
        {
            try
            {
                var documentoEletronicoCancelamento = dalFactory();
                var docCancelamento = documentoEletronicoCancelamento.SelectByChaveAcesso(pChaveAcesso);
                return docCancelamento;
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }
    }
}
