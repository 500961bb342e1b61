/*
 * Business-layer lookups of report records, each handed straight to a DAL.Relatorio object. Every
 * public method first gets a new DAL object from DAL_Factory, then returns its result unchanged.
 * Failures are written through Util.GravaMensagem and rethrown as a plain Exception.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// DataObject, with DataObjectMethod on Select(long), lets ASP.NET data-source designers list
    /// this class and pick that Select as its default query.
    /// </summary>
    [DataObject]
    public class Relatorio
    {
        #region "DAL_Factory"
        /// <summary>
        /// Builds a new DAL object on every call, so this class holds no connection state between
        /// calls.
        /// </summary>
        private DAL.Relatorio DAL_Factory()
        {
            // Checked on each call, so a lookup made while a shared transaction is open runs on
            // that transaction's connection.
            if (!DALConnections.InTransaction)
            {
                return new DAL.Relatorio(DALConnections.ConnectionString);
            }
            else
            {
                return new DAL.Relatorio(DALConnections.TransactionConnection);
            }
        }
        #endregion

        #region "Construtor"
        public Relatorio()
        {
        }
        #endregion

        #region "Métodos de Manipulação de Informações"
        #region "Cosulta Select por Id"
        /// <summary>
        /// Retorna um relatório
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public Types.Relatorio Select(long pId)
        {
            try
            {
                return DAL_Factory().Select(pId);
            }
            catch (System.Exception err)
            {
                Util.GravaMensagem(err.Message);
                // Only the message text is carried over; the original exception type, stack trace
                // and inner exception are not, so callers can only catch Exception.
                throw new Exception(err.Message);
            }
        }
        #endregion
        #region "Consulta Relatório por nome"
        /// <summary>
        /// Finds a report by name together with the author id pAutor, with the same log-and-rethrow
        /// handling as Select(long).
        /// </summary>
        public Types.Relatorio Select(string pNomeRelatorio, int pAutor)
        {
            try
            {
                return DAL_Factory().Select(pNomeRelatorio, pAutor);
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
