/*
 * Static gateway to the DAL.Empresa_Parametro query. It uses the transaction connection while
 * DALConnections.InTransaction is set and the connection string otherwise.
 */
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;
using System;

namespace DrateVio.Virtual.BLL
{
    public static class Empresa_Parametro
    {

        private static DAL.Empresa_Parametro DALFactory()
        {
            if (DALConnections.InTransaction)
                return new DAL.Empresa_Parametro(DALConnections.TransactionConnection);
            return new DAL.Empresa_Parametro(DALConnections.ConnectionString);
        }

        public static void Select(int pGrupo, int pEmpresa, int pTipoDocumento)
        {
            // Only document type 6 reaches the DAL. Any other value returns at once, with no query
            // and no error.
            if (pTipoDocumento == 6)
            {
                try
                {
                    DAL.Empresa_Parametro dasParama = DALFactory();
                    // Nothing from this DAL call is passed back to the caller.
                    dasParama.Select(pGrupo, pEmpresa, pTipoDocumento);
                }
                catch (Exception ex)
                {
                    Util.GravaMensagem(ex.Message);
                    throw new Exception(ex.Message);
                }
            }
        }
    }
}
