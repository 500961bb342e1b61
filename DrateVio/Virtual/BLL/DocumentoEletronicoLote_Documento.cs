/*
 * Gives four entry points to the batch-document data: a lookup by access key, a lookup by
 * composite key, a lookup of the origin document, and a write of the authority's answer. Each
 * builds its own DAL object at call time, so all four follow the current transaction state, and
 * all log then rethrow failures the same way.
 */
using System;
using System.Collections.Generic;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// Reads the documents of the electronic batches through DAL.DocumentoEletronicoLote_Documento,
    /// following the transaction connection rule.
    /// </summary>
    public class DocumentoEletronicoLote_Documento
    {
        public DocumentoEletronicoLote_Documento()
        {
        }

        private DAL.DocumentoEletronicoLote_Documento DAL_DocumentoEletronicoLote_DocumentoFactory()
        {
            // A new DAL object is made for every call, so no connection or state is kept between
            // Select and Update.
            return DALConnections.InTransaction ? new DAL.DocumentoEletronicoLote_Documento(DALConnections.TransactionConnection) : new DAL.DocumentoEletronicoLote_Documento(DALConnections.ConnectionString);
        }

        /// <summary>
        /// The access key alone identifies the document here, unlike the composite-key overloads
        /// below.
        /// </summary>
        public Types.DocumentoEletronicoLote_Documento Select(string pChaveAcesso)
        {
            try
            {
                return DAL_DocumentoEletronicoLote_DocumentoFactory().Select(pChaveAcesso);
            }
            catch (Exception e)
            {
                Util.GravaMensagem(e.Message);
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// pTipoDocumento comes first here but last in SelectDocumentoOrigem, although both take
        /// the same nine values, so callers must not swap argument lists between the two.
        /// </summary>
        public Types.DocumentoEletronicoLote_Documento Select(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            try
            {
                return DAL_DocumentoEletronicoLote_DocumentoFactory().Select(pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissorDocumento, pDiferenciadorNumero, pSerie, pNumero);
            }
            catch (Exception e)
            {
                Util.GravaMensagem(e.Message);
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Stores the authority's answer (protocol, status, time and text) for the document of the
        /// access key.
        /// </summary>
        public void Update(int pGrupo, int pEmpresa, int pTipoDocumento, string pChaveAcesso, long pNumeroProtocolo, int pCodigoStatusResposta, DateTime pDataProcessamento, string pDescricaoStatusResposta)
        {
            try
            {
                // Inside a transaction this write is committed or rolled back with the rest of
                // that transaction's work; outside one, the DAL runs on the connection string
                // alone.
                DAL_DocumentoEletronicoLote_DocumentoFactory().Update(pGrupo, pEmpresa, pTipoDocumento, pChaveAcesso, pNumeroProtocolo, pCodigoStatusResposta, pDataProcessamento, pDescricaoStatusResposta);
            }
            catch (Exception e)
            {
                Util.GravaMensagem(e.Message);
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// This takes the same key parts as the composite Select, but in a different order, and
        /// calls a separate DAL query.
        /// </summary>
        public Types.DocumentoEletronicoLote_Documento SelectDocumentoOrigem(int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissorDocumento, int pDiferenciadorNumero, int pSerie, int pNumero, int pTipoDocumento)
        {
            try
            {
                return DAL_DocumentoEletronicoLote_DocumentoFactory().SelectDocumentoOrigem(pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissorDocumento, pDiferenciadorNumero, pSerie, pNumero, pTipoDocumento);
            }
            catch (Exception e)
            {
                // Like every method here, it logs and then throws a plain Exception holding only
                // the message.
                Util.GravaMensagem(e.Message);
                throw new Exception(e.Message);
            }
        }
    }
}
