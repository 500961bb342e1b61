/*
 * Business-layer reads of request items plus a call that creates requests from a text argument,
 * each forwarded to a fresh DAL.Solicitacao_Item object. DAL_Factory binds to the shared
 * transaction connection while DALConnections.InTransaction is true and to the plain connection
 * string otherwise. Errors are logged with Util.GravaMensagem and rethrown as a plain Exception
 * carrying only the message.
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
    public class Solicitacao_Item
    {
        #region "DAL_Factory"
        /// <summary>
        /// Rebuilt on every call, so the connection choice always follows the current transaction
        /// state.
        /// </summary>
        private DAL.Solicitacao_Item DAL_Factory()
        {
            if (!DALConnections.InTransaction)
            {
                return new DAL.Solicitacao_Item(DALConnections.ConnectionString);
            }
            else
            {
                return new DAL.Solicitacao_Item(DALConnections.TransactionConnection);
            }
        }
        #endregion

        #region "Métodos de Manipulação de Informações"
        #region "Cosulta Select por Id"
        /// <summary>
        /// Retorna uma Solicitacao_Item 
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public List<Types.Solicitacao_Item> Select(long pId)
        {
            try
            {
                // Returns a List, so one pId can yield several items.
                return DAL_Factory().Select(pId);
            }
            catch (System.Exception err)
            {
                Util.GravaMensagem(err.Message);
                throw new Exception(err.Message);
            }
        }
        /// <summary>
        /// Takes a whole Solicitacao_Item as its filter and returns ColdCTe records, not items.
        /// </summary>
        public List<Types.ColdCTe> SelectDoc(Types.Solicitacao_Item solicItem)
        {
            try
            {
                return DAL_Factory().SelectDoc(solicItem);
            }
            catch (System.Exception err)
            {
                Util.GravaMensagem(err.Message);
                throw new Exception(err.Message);
            }
        }
        #endregion
        #region "FncSolicitacaoIncluir"
        /// <summary>
        /// Passes the request text unchanged and returns the DAL's fnc_solicitacao_incluir result
        /// as is.
        /// </summary>
        public Types.fnc_solicitacao_incluir FncSolicitacaoIncluir(string pRequisicao)
        {
            try
            {
                return DAL_Factory().FncSolicitacaoIncluir(pRequisicao);
            }
            catch (System.Exception err)
            {
                Util.GravaMensagem(err.Message);
                // The caller gets a plain Exception; the original exception type and stack trace
                // are not carried over.
                throw new Exception(err.Message);
            }
        }
        #endregion

        #endregion
    }
}
