/*
 * Fetches one Conhecimento_Origem record for the CTRC of origin named by the parameters, using a
 * data-layer object built per call on whichever connection the shared context currently selects.
 */
using System;
using System.Collections.Generic;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// Thin wrapper over DAL.Conhecimento_Origem, following the transaction connection rule.
    /// </summary>
    public class Conhecimento_Origem
    {
        public Conhecimento_Origem()
        {
        }

        private DAL.Conhecimento_Origem DAL_Conhecimento_OrigemFactory()
        {
            // The choice is made per call, so calls made inside and outside a transaction use
            // different connections.
            return DALConnections.InTransaction ? new DAL.Conhecimento_Origem(DALConnections.TransactionConnection) : new DAL.Conhecimento_Origem(DALConnections.ConnectionString);
        }

        /// <summary>
        /// This returns a single object rather than a list; the seven CTRCOrigem key parts plus
        /// pTipoDocumento are passed through unchanged.
        /// </summary>
        public Types.Conhecimento_Origem Select(int pGrupo, int pEmpresa, int pFilialCTRCOrigem, int pUnidadeCTRCOrigem, int pDiferenciadorNumeroCTRCOrigem, int pSerieCTRCOrigem, int pNumeroCTRCOrigem, int pTipoDocumento)
        {
            try
            {
                return DAL_Conhecimento_OrigemFactory().Select(pGrupo, pEmpresa, pFilialCTRCOrigem, pUnidadeCTRCOrigem, pDiferenciadorNumeroCTRCOrigem, pSerieCTRCOrigem, pNumeroCTRCOrigem, pTipoDocumento);
            }
            catch (Exception e)
            {
                // After logging, only the message is kept; the rethrown Exception loses the
                // original type and stack trace.
                Util.GravaMensagem(e.Message);
                throw new Exception(e.Message);
            }
        }
    }
}
