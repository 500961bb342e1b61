/*
 * Business-layer reads of uploaded report records, passed straight to a DAL.Relatorio_Upload
 * object. Each method gets a fresh DAL object from DAL_Factory, which uses the shared transaction
 * connection while DALConnections.InTransaction is true and the plain connection string otherwise.
 * Errors are logged with Util.GravaMensagem and rethrown as a plain Exception carrying only the
 * message.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
    [DataObject]
    public class Relatorio_Upload
    {
        #region "DAL_Factory"
        /// <summary>
        /// A new DAL object per call; the choice between connections is made again each time, never
        /// cached.
        /// </summary>
        private DAL.Relatorio_Upload DAL_Factory()
        {
            if (!DALConnections.InTransaction)
            {
                return new DAL.Relatorio_Upload(DALConnections.ConnectionString);
            }
            else
            {
                return new DAL.Relatorio_Upload(DALConnections.TransactionConnection);
            }
        }
        #endregion

        #region "Construtor"
        public Relatorio_Upload()
        {
        }
        #endregion

        #region "Métodos de Manipulação de Informações"
        #region "Cosulta Select por Id"
        /// <summary>
        /// Retorna um relatório upload
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public Types.Relatorio_Upload Select(long pId)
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
        #region "Consulta Revisão Ativa"
        /// <summary>
        /// Keyed by the report id, not by an upload id; the DAL decides which revision counts as
        /// active.
        /// </summary>
        public Types.Relatorio_Upload SelectRevisaoAtiva(long pIdRelatorio)
        {
            try
            {
                return DAL_Factory().SelectRevisaoAtiva(pIdRelatorio);
            }
            catch (System.Exception err)
            {
                Util.GravaMensagem(err.Message);
                // The rethrown Exception keeps the message text but not the original type or stack
                // trace.
                throw new Exception(err.Message);
            }
        }
        #endregion

        #endregion
    }
}
