/*
 * Forwards batch queries to the data layer: each call builds a new DAL.conhecimento on the
 * connection chosen from the shared DALConnections state, and any failure is logged before it is
 * rethrown.
 */
using System;
using System.Collections.Generic;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// Reads the CT-e batch through DAL.conhecimento, following the transaction connection rule.
    /// </summary>
    public class CTeEnvio
    {
        public CTeEnvio()
        {
        }

        private DAL.conhecimento DAL_CTeEnvioFactory()
        {
            // This is checked on every call, so a transaction opened after this object was built
            // is still joined; the DAL instance is never cached.
            return DALConnections.InTransaction ? new DAL.conhecimento(DALConnections.TransactionConnection) : new DAL.conhecimento(DALConnections.ConnectionString);
        }

        public List<Types.CTeEnvio> Select(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, bool exportaXML)
        {
            try
            {
                return DAL_CTeEnvioFactory().Select(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, exportaXML);
            }
            catch (Exception e)
            {
                // Only the message text is logged and rethrown; the caller gets a plain Exception
                // without the original type or stack trace.
                Util.GravaMensagem(e.Message);
                throw new Exception(e.Message);
            }
        }
    }
}
