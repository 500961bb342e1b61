/*
 * Business-layer entry point for recording a sent e-mail log entry. The call goes to a data-layer
 * object built for the current connection state, and any failure is logged and raised again.
 */
using System;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.DAL;
using System.ComponentModel;

namespace DrateVio.Virtual.BLL
{
    [DataObject()]
    public class LogEmailEnviado
    {
        public LogEmailEnviado()
        {
            
        }
        /// <summary>
        /// Joins the current transaction when there is one, so the log row commits or rolls back
        /// with it.
        /// </summary>
        private static DAL.LogEmailEnviado DAL_LogEmailEnviadoFactory()
        {
             return DALConnections.InTransaction ? new DAL.LogEmailEnviado(DALConnections.TransactionConnection) : new DAL.LogEmailEnviado(DALConnections.ConnectionString);
        }
        [DataObjectMethod(DataObjectMethodType.Insert, true)]
        public void Insert(Types.LogEmailEnviado log)
        {
            try
            {                                 
                // A new data-layer object is built on each call, so it picks up whether a
                // transaction is open at that moment.
                DAL.LogEmailEnviado logDal = DAL_LogEmailEnviadoFactory();
                logDal.Insert(log);
            }
            catch (Exception e)
            {
                // The message is logged first. Callers then get a plain Exception carrying only
                // that message, without the original type or stack trace.
                Util.GravaMensagem(e.Message);
                throw new Exception(e.Message);
            }
        }
    }
}
