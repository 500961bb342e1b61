/*
 * Business-layer access to the parameters of an uploaded report revision: read, insert and delete,
 * each handed to a new DAL.Relatorio_Upload_Parametro object. DAL_Factory puts every call on the
 * shared transaction connection while DALConnections.InTransaction is true and on the plain
 * connection string otherwise, so an insert or delete made inside an open transaction runs on that
 * transaction's connection. Each failure is logged through Util.GravaMensagem and rethrown as a
 * plain Exception holding only the message.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
    [DataObject]
    public class Relatorio_Upload_Parametro
    {
        #region "DAL_Factory"
        /// <summary>
        /// Chosen afresh for each call, so one method can run outside a transaction and the next
        /// inside it.
        /// </summary>
        private DAL.Relatorio_Upload_Parametro DAL_Factory()
        {
            if (!DALConnections.InTransaction)
            {
                return new DAL.Relatorio_Upload_Parametro(DALConnections.ConnectionString);
            }
            else
            {
                return new DAL.Relatorio_Upload_Parametro(DALConnections.TransactionConnection);
            }
        }
        #endregion

        #region "Construtor"
        public Relatorio_Upload_Parametro()
        {
        }
        #endregion

        #region "Métodos de Manipulação de Informações"
        #region "Cosulta Select por Id"
        /// <summary>
        /// Select de Parâmetros de um Relatório Upload
        /// </summary>
        /// <param name="pIdRevisao"></param>
        /// <returns></returns>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public Types.Relatorio_Upload_Parametro Select(long pIdRevisao)
        {
            try
            {
                // The key is the revision id, the same key Delete takes, not an id of a single
                // parameter row.
                return DAL_Factory().Select(pIdRevisao);
            }
            catch (System.Exception err)
            {
                Util.GravaMensagem(err.Message);
                throw new Exception(err.Message);
            }
        }
        #endregion
        #region "Insert"
        /// <summary>
        /// Marked as the default insert method for data-source designers; the whole parameter
        /// object goes to the DAL as given.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert, true)]
        public void Insert(Types.Relatorio_Upload_Parametro pRelatorio_UploadParametro)
        {
            try
            {
                DAL_Factory().Insert(pRelatorio_UploadParametro);
            }
            catch (System.Exception err)
            {
                Util.GravaMensagem(err.Message);
                // A failed insert is logged first and still reaches the caller, which then sees a
                // plain Exception.
                throw new Exception(err.Message);
            }
        }
        #endregion
        #region "Delete"
        /// <summary>
        /// Keyed by revision id, so what is removed matches what Select(pIdRevisao) reads for that
        /// revision.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete, true)]
        public void Delete(Int64 pIdRevisao)
        {
            try
            {
                DAL_Factory().Delete(pIdRevisao);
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
