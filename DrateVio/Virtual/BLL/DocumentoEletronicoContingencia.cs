/*
 * Reads the DocumentoEletronicoContingencia record for a group, company, branch and document type
 * on a given issue date, delegating to a data-layer object created for each call.
 */
using System;
using System.Collections.Generic;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// Thin wrapper over DAL.DocumentoEletronicoContingencia, following the transaction connection rule.
    /// </summary>
    public class DocumentoEletronicoContingencia
    {
        public DocumentoEletronicoContingencia()
        {
        }

        private DAL.DocumentoEletronicoContingencia DAL_DocumentoEletronicoContingenciaFactory()
        {
            // A transaction in progress is detected at call time, so the lookup runs on the shared
            // PgSqlConnection only while InTransaction is set.
            return DALConnections.InTransaction ? new DAL.DocumentoEletronicoContingencia(DALConnections.TransactionConnection) : new DAL.DocumentoEletronicoContingencia(DALConnections.ConnectionString);
        }

        public Types.DocumentoEletronicoContingencia Select(int pGrupo, int pEmpresa, int pFilial, int pTipoDocumento, DateTime pDataEmissao)
        {
            try
            {
                // pDataEmissao is passed to the DAL as given; any trimming of its time part is
                // left to the DAL.
                return DAL_DocumentoEletronicoContingenciaFactory().Select(pGrupo, pEmpresa, pFilial, pTipoDocumento, pDataEmissao);
            }
            catch (Exception e)
            {
                // The failure is logged, then rethrown as a new plain Exception carrying only the
                // message.
                Util.GravaMensagem(e.Message);
                throw new Exception(e.Message);
            }
        }
    }
}
