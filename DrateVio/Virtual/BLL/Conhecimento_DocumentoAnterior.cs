/*
 * Returns the Conhecimento_DocumentoAnterior list for one document, identified by the eight key
 * parameters, by passing them unchanged to a data-layer object created per call on the current
 * connection context.
 */
using System;
using System.Collections.Generic;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// Thin wrapper over DAL.Conhecimento_DocumentoAnterior, following the transaction connection rule.
    /// </summary>
    public class Conhecimento_DocumentoAnterior
    {
        public Conhecimento_DocumentoAnterior()
        {
        }

        private DAL.Conhecimento_DocumentoAnterior DAL_Conhecimento_DocumentoAnteriorFactory()
        {
            // When InTransaction is true, the DAL shares the open PgSqlConnection, so its reads
            // see uncommitted work in that transaction; otherwise it gets only the connection
            // string.
            return DALConnections.InTransaction ? new DAL.Conhecimento_DocumentoAnterior(DALConnections.TransactionConnection) : new DAL.Conhecimento_DocumentoAnterior(DALConnections.ConnectionString);
        }

        public List<Types.Conhecimento_DocumentoAnterior> Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, int pTipoDocumento)
        {
            try
            {
                // The parameters go through in the same order, so a change to the DAL signature
                // must be matched here.
                return DAL_Conhecimento_DocumentoAnteriorFactory().Select(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pTipoDocumento);
            }
            catch (Exception e)
            {
                // The message is logged first; what is thrown afterwards is a new plain Exception
                // carrying only that text.
                Util.GravaMensagem(e.Message);
                throw new Exception(e.Message);
            }
        }
    }
}
