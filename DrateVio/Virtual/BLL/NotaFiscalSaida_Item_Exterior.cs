/*
 * Reads the stored records of type Types.NFeEnvioItemDI for one item of an outgoing nota fiscal.
 * The item is identified by a composite key: group, company, branch, unit, issuer document, number
 * differentiator, series, number and item sequence. The class inherits the same type it returns.
 * Its single method picks a DAL instance through the transaction-aware factory, then logs and
 * rewraps any failure.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data.SqlTypes;
using Devart.Data.PostgreSql;
using CONSTS = DrateVio.Virtual.Util;


namespace DrateVio.Virtual.BLL
{
    public class NotaFiscalSaida_Item_Exterior: Types.NFeEnvioItemDI
    {
        public NotaFiscalSaida_Item_Exterior()
        {}


        /// <summary>
        /// Uses the active transaction connection when DALConnections.InTransaction is set, so the
        /// read joins the caller's open transaction.
        /// </summary>
        private DAL.NotaFiscalSaida_Item_Exterior DALFactory()
        {

            return DALConnections.InTransaction ? new DAL.NotaFiscalSaida_Item_Exterior(DALConnections.TransactionConnection) : new DAL.NotaFiscalSaida_Item_Exterior(DALConnections.ConnectionString);
        }


        public List<Types.NFeEnvioItemDI> Select(string pChaveAcesso, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero, int pSequenciaItem)
        {
            try
            {
                DAL.NotaFiscalSaida_Item_Exterior ds = DALFactory();
                // Forwards the composite key to the DAL in the same order the parameters were
                // declared here.
                return ds.Select(pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissor, pDiferenciadorNumero, pSerie, pNumero, pSequenciaItem);
            }


            catch (Exception ex)
            {
                // log this exception
                Util.GravaMensagem(ex.Message);
                // wrap it and rethrow
                throw new Exception(ex.Message);
            }
        }
    }
}
