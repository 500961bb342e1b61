/*
 * Stores and reads cancellation XML records. Insert copies its parameters into a
 * Types.XmlDocumentoEletronicoCancelamento and hands it to the DAL, and SelectByChaveAcesso looks
 * a record up by access key. Both get their DAL object from a factory that always uses the plain
 * connection string.
 */
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;
using System;
using System.ComponentModel;

namespace DrateVio.Virtual.BLL
{
    [DataObject]
    public class XmlDocumentoEletronicoCancelamento
    {
        public XmlDocumentoEletronicoCancelamento()
        {
        }

        /// <summary>
        /// Unlike the other BLL factories here, this one ignores DALConnections.InTransaction, so
        /// these calls run on their own connection instead of the open transaction's connection.
        /// </summary>
        private DrateVio.Virtual.DAL.XmlDocumentoEletronicoCancelamento DAL_XmlDocumentoEletronicoCancelamentoFactory()
        {
            return new DAL.XmlDocumentoEletronicoCancelamento(DALConnections.ConnectionString);
        }

        [DataObjectMethod(DataObjectMethodType.Insert, true)]
        public void Insert(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, DateTime pDtCancelamento, string pXmlEnvio, string pXmlRetorno, string pChaveAcesso, long pNumeroProtocolo)
        {
            try
            {
                var xmlDocumentoEletronicoCancelamento = new DrateVio.Virtual.Types.XmlDocumentoEletronicoCancelamento();
                xmlDocumentoEletronicoCancelamento.Grupo = pGrupo;
                xmlDocumentoEletronicoCancelamento.Empresa = pEmpresa;
                xmlDocumentoEletronicoCancelamento.UF = pUF;
                xmlDocumentoEletronicoCancelamento.TipoDocumento = pTipoDocumento;
                xmlDocumentoEletronicoCancelamento.DtCancelamento = pDtCancelamento;
                xmlDocumentoEletronicoCancelamento.XmlEnvio = pXmlEnvio;
                xmlDocumentoEletronicoCancelamento.XmlRetorno = pXmlRetorno;
                xmlDocumentoEletronicoCancelamento.ChaveAcesso = pChaveAcesso;
                xmlDocumentoEletronicoCancelamento.NumeroProtocolo = pNumeroProtocolo;
                var xmlDocumentoEletronicoCancelamentoDAL = this.DAL_XmlDocumentoEletronicoCancelamentoFactory();

                xmlDocumentoEletronicoCancelamentoDAL.Insert(xmlDocumentoEletronicoCancelamento);
            }
            catch (Exception ex)
            {
                Util.GravaMensagem(ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public Types.XmlDocumentoEletronicoCancelamento SelectByChaveAcesso(string pChaveAcesso)
        {
            return DAL_XmlDocumentoEletronicoCancelamentoFactory().SelectByChaveAcesso(pChaveAcesso);
        }
    }
}
