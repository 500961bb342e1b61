/*
 * Business-layer operations on request records: insert from raw bytes, lookup by id, delete,
 * storing an error message and running a per-request action. Each public method gets a fresh
 * DAL.Solicitacao object from DAL_Factory and forwards its arguments unchanged. DAL_Factory picks
 * the shared transaction connection when DALConnections.InTransaction is true and the plain
 * connection string otherwise. The class declares no constructor, so the compiler's parameterless
 * one is used.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
    [DataObject]
    public class Solicitacao
    {
        #region "DAL_Factory"
        /// <summary>
        /// A new DAL object on each call; no connection or state is kept in this class.
        /// </summary>
        private DAL.Solicitacao DAL_Factory()
        {
            if (!DALConnections.InTransaction)
            {
                return new DAL.Solicitacao(DALConnections.ConnectionString);
            }
            else
            {
                return new DAL.Solicitacao(DALConnections.TransactionConnection);
            }
        }
        #endregion

        #region "Métodos de Manipulação de Informações"
        #region "Inserir Solicitação"
        /// <summary>
        /// The byte array goes to the DAL unchanged, and nothing such as a new id is returned to
        /// the caller.
        /// </summary>
        public void Insert(byte[] arq)
        {
            try
            {
                DAL_Factory().Insert(arq);
            }
            catch (System.Exception err)
            {
                Util.GravaMensagem(err.Message);
                // Logged, then rethrown as a plain Exception with only the message; the original
                // type and stack trace are not kept.
                throw new Exception(err.Message);
            }
        }
        #endregion

        #region "Cosulta Select por Id"
        /// <summary>
        /// Retorna uma solicitacao 
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public Types.Solicitacao Select(long pId)
        {
            try
            {
                return DAL_Factory().Select(pId);
            }
            catch (System.Exception err)
            {
                Util.GravaMensagem(err.Message);
                throw new Exception(err.Message);
            }
        }
        #endregion
        #region "Excluir Solicitação"
        /// <summary>
        /// Removes the request with id pId; how related rows are handled is left to the DAL.
        /// </summary>
        public void Delete(long pId)
        {
            try
            {
                DAL_Factory().Delete(pId);
            }
            catch (System.Exception err)
            {
                Util.GravaMensagem(err.Message);
                throw new Exception(err.Message);
            }
        }
        #endregion
        #region "Atualizar Erro solicitação"
        /// <summary>
        /// Stores the text cMensagem against request pId; the text is passed as given.
        /// </summary>
        public void AtualizarMensagemErro(long pId, String cMensagem)
        {
            try
            {
                DAL_Factory().AtualizarMensagemErro(pId, cMensagem);
            }
            catch (System.Exception err)
            {
                Util.GravaMensagem(err.Message);
                throw new Exception(err.Message);
            }
        }
        #endregion

        #region "Solicitacao Acao"
        /// <summary>
        /// Only the request id is passed; what the action does is decided in the DAL.
        /// </summary>
        public void Solicitacao_Acao(long pId)
        {
            try
            {
                DAL_Factory().Solicitacao_Acao(pId);
            }
            catch (System.Exception err)
            {
                Util.GravaMensagem(err.Message);
                throw new Exception(err.Message);
            }
        }
        #endregion
        #endregion
    }
}
