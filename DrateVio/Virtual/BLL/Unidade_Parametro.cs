/*
 * Builds a data-layer Unidade_Parametro object, runs its select with five ints, and on failure
 * logs and rethrows the error text.
 */
using System;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;
using System.ComponentModel;
namespace DrateVio.Virtual.BLL
{    
    [DataObject()]
    public static class Unidade_Parametro
    {
        private static DAL.Unidade_Parametro DAL_Unidade_ParametroFactory()
        {
            // While a transaction is open, the shared transaction connection is used so the select
            // sees that transaction's uncommitted changes.
            return DALConnections.InTransaction ? new DAL.Unidade_Parametro(DALConnections.TransactionConnection) : new DAL.Unidade_Parametro(DALConnections.ConnectionString);
        }
        /// <summary>
        /// Returns nothing; any result of the data-layer select is discarded here, so this only
        /// shows whether the query runs without error.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public static void Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pTipoDocumento)
        {
            try
            {                
                DAL.Unidade_Parametro unidade = DAL_Unidade_ParametroFactory();
                unidade.Select(pGrupo, pEmpresa, pFilial, pUnidade, pTipoDocumento);                
            }
            catch (Exception e)
            {
                // The inner exception's text follows a tab; with no inner exception, string.Format
                // writes null as empty, leaving a trailing tab.
                Util.GravaMensagem(string.Format("{0}\t{1}", e.Message, e.InnerException));
                // The rethrown Exception keeps only this combined text, losing the original type
                // and stack trace.
                throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
            }
        }
    }
}
