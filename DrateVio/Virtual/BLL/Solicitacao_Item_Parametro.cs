/*
 * Business-layer read of the parameters belonging to a request item, forwarded to a fresh
 * DAL.Solicitacao_Item_Parametro object. DAL_Factory uses the shared transaction connection while
 * DALConnections.InTransaction is true and the plain connection string otherwise.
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
    public class Solicitacao_Item_Parametro
    {
        #region "DAL_Factory"
        /// <summary>
        /// A new DAL object per call, so nothing is kept between calls.
        /// </summary>
        private DAL.Solicitacao_Item_Parametro DAL_Factory()
        {
            if (!DALConnections.InTransaction)
            {
                return new DAL.Solicitacao_Item_Parametro(DALConnections.ConnectionString);
            }
            else
            {
                return new DAL.Solicitacao_Item_Parametro(DALConnections.TransactionConnection);
            }
        }
        #endregion

        #region "Métodos de Manipulação de Informações"
        #region "Cosulta Select por Id"
        /// <summary>
        /// Retorna uma Solicitacao_Item_Parametro 
        /// </summary>
        /// <param name="pIdSolicitacaoItem"></param>
        /// <returns></returns>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public List<Types.Solicitacao_Item_Parametro> Select(long pIdSolicitacaoItem)
        {
            try
            {
                // Keyed by the request item id and returns a List, so one item can have several
                // parameters.
                return DAL_Factory().Select(pIdSolicitacaoItem);
            }
            catch (System.Exception err)
            {
                Util.GravaMensagem(err.Message);
                // Logged through Util.GravaMensagem, then rethrown as a plain Exception with only
                // the message.
                throw new Exception(err.Message);
            }
        }
        #endregion

        #endregion
    }
}
