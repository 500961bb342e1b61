/*
 * Business-layer read of the request parameters set up for a document type, forwarded to a fresh
 * DAL.Solicitacao_Parametro_TipoDocumento object. DAL_Factory uses the shared transaction
 * connection while DALConnections.InTransaction is true and the plain connection string otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
    [DataObject]
    public class Solicitacao_Parametro_TipoDocumento
    {
        #region "DAL_Factory"
        /// <summary>
        /// Built again on each call, so the connection always matches the current transaction
        /// state.
        /// </summary>
        private DAL.Solicitacao_Parametro_TipoDocumento DAL_Factory()
        {
            if (!DALConnections.InTransaction)
            {
                return new DAL.Solicitacao_Parametro_TipoDocumento(DALConnections.ConnectionString);
            }
            else
            {
                return new DAL.Solicitacao_Parametro_TipoDocumento(DALConnections.TransactionConnection);
            }
        }
        #endregion

        #region "Métodos de Manipulação de Informações"
        #region "Cosulta Select por Id"
        /// <summary>
        /// Retorna os Solicitacao_Parametro_TipoDocumento de um tipo de documento
        /// </summary>
        /// <param name="pTipoDocumento"></param>
        /// <param name="pTipo"></param>
        /// <returns></returns>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public List<Types.Solicitacao_Parametro_TipoDocumento> Select(int pTipoDocumento, int pTipo)
        {
            try
            {
                // Both int keys go to the DAL in the same order, document type first and pTipo
                // second; swapping them would query a different pair.
                return DAL_Factory().Select(pTipoDocumento, pTipo);
            }
            catch (System.Exception err)
            {
                Util.GravaMensagem(err.Message);
                // The rethrown Exception keeps only the message, not the original type or stack
                // trace.
                throw new Exception(err.Message);
            }
        }
        #endregion

        #endregion
    }
}
