/*
 * Business-layer lookup of the drivers tied to one consignment note. The query goes to a
 * data-layer object that joins any open transaction. Cast failures are raised again as the same
 * type, and all other errors are logged and then raised again.
 */
using System;
using System.Collections.Generic;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.DAL;
using System.Data;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// Inherits the driver type's members, though Select uses only its parameters.
    /// </summary>
    public class Motorista : Types.Motorista
    {
        public Motorista()
        {
        }
        /// <summary>
        /// Lists the drivers of one consignment note identified by the seven key values.
        /// </summary>
        public List<Types.Motorista> Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, 
                                                 int pSerie, int pNumero)
        {
            try
            {                
                DAL.Motorista motoristaDal = DALFactory();
                return motoristaDal.Select(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie,pNumero);
            }
            catch (InvalidCastException e)
            {                
                // Cast errors keep their type and are not logged, unlike the general case below.
                throw new InvalidCastException(e.Message);
            }
            catch (Exception e)
            {
                Util.GravaMensagem(e.Message);
                throw new Exception(e.Message);
            }
        }
        private DAL.Motorista DALFactory()
        {
            // Same connection choice as the log factory: the transaction connection when one is
            // open, otherwise the connection string.
            return DALConnections.InTransaction ? new DAL.Motorista(DALConnections.TransactionConnection) : new DAL.Motorista(DALConnections.ConnectionString);
        }
    }
}
