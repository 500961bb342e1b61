/*
 * Fetches the per-state settings for an electronic document, by country, state abbreviation,
 * document type and service. It builds a DAL object on the current transaction connection, or on
 * the connection string if no transaction is open, and returns that object's Select result.
 */
using System;
using System.ComponentModel;
using DrateVio.Virtual.DAL;
using DrateVio.Virtual.Types;
namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// Exposes the class to design-time data-source tools.
    /// </summary>
    [DataObject()]
    public class Estado_ParametroDocumentoEletronico
    {
        private DAL.Estado_ParametroDocumentoEletronico DAL_Estado_ParametroDocumentoEletronicoFactory()
        {
            return DALConnections.InTransaction ? new DAL.Estado_ParametroDocumentoEletronico(DALConnections.TransactionConnection) : new DAL.Estado_ParametroDocumentoEletronico(DALConnections.ConnectionString);
        }
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public Types.Estado_ParametroDocumentoEletronico Select(string pPais, string pSigla, int pTipoDocumento, int pServicoDocumentoEletronico)
        {
            try
            {

                DAL.Estado_ParametroDocumentoEletronico parametroEE = DAL_Estado_ParametroDocumentoEletronicoFactory();
                return parametroEE.Select(pPais,pSigla, pTipoDocumento,pServicoDocumentoEletronico);
                
            }
            catch (Exception e)
            {
                Util.GravaMensagem(e.Message);
                // A second log line records the four lookup arguments, tab-prefixed, so the
                // failing combination can be traced.
                Util.GravaMensagem(string.Format("Parametros\t Pais:{0} - Sigla:{1} - TipoDocumento:{2} - ServicoDocumentoEletronico:{3}", pPais, pSigla, pTipoDocumento, pServicoDocumentoEletronico));
                
                // Only the message survives the rethrow.
                throw new Exception(e.Message);
            }
        }
    }    
}
