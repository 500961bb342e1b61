/*
 * Passes invoice lookups and copy-link updates to a data-layer Fatura built anew for each call.
 * The factory uses the open transaction connection when one exists, otherwise the connection
 * string. All three methods log a failure's message through Util.GravaMensagem and rethrow it as a
 * plain Exception.
 */
using System;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// Reads invoices through DAL.Fatura, following the transaction connection rule.
    /// </summary>
    public class Fatura
    {
        public Fatura()
        {
        }

        private DAL.Fatura DAL_FaturaFactory()
        {
            // The transaction state is checked on every call, so each operation follows the state
            // at the moment it runs.
            return DALConnections.InTransaction ? new DAL.Fatura(DALConnections.TransactionConnection) : new DAL.Fatura(DALConnections.ConnectionString);
        }

        public Types.Fatura Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia)
        {
            try
            {
                // The five integers form the invoice key and are passed through unchanged.
                return DAL_FaturaFactory().Select(pGrupo, pEmpresa, pFilial, pUnidade, pSequencia);
            }
            catch (Exception e)
            {
                Util.GravaMensagem(e.Message);
                // Only the message is passed on: the original exception type, inner exception and
                // stack trace are not.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Stores the query strings of the invoice's two copy links.
        /// </summary>
        public void Update(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia, string pQueryStringCTe, string pQueryStringFatura)
        {
            try
            {
                DAL_FaturaFactory().Update(pGrupo, pEmpresa, pFilial, pUnidade, pSequencia, pQueryStringCTe, pQueryStringFatura);
            }
            catch (Exception e)
            {
                Util.GravaMensagem(e.Message);
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Finds the invoice by the decoded query string of its copy link.
        /// </summary>
        public Types.Fatura SelectbyQueryString(string pQueryString)
        {
            try
            {
                return DAL_FaturaFactory().SelectbyQueryString(pQueryString);
            }
            catch (Exception e)
            {
                Util.GravaMensagem(e.Message);
                throw new Exception(e.Message);
            }
        }
    }
}
