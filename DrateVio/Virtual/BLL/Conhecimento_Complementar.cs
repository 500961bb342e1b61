/*
 * Business-layer lookup of a complementary CTRC by the key of its origin document. The constructor
 * stores the key (group, company, branch, unit, differentiator, series, number, document type),
 * and Select passes those values in that order to DAL.Conhecimento_Complementar.Select, returning
 * its string result. The DAL object is built per call, on the open transaction connection when
 * DALConnections.InTransaction is set and otherwise on the connection string. Failures are logged
 * through Util.GravaMensagem and then rethrown.
 */
using System;
using DrateVio.Virtual.Types;
using System.ComponentModel;
using System.Data;
using DrateVio.Virtual.DAL;

namespace DrateVio.Virtual.BLL
{
    public class Conhecimento_Complementar :Types.Conhecimento_Complementar
    {
        /// <summary>
        /// Key parts kept only to be forwarded unchanged to the DAL call.
        /// </summary>
        private int grupo;
        private int empresa;
        private int filialCTRCOrigem;
        private int unidadeCTRCORigem;
        private int diferenciadorNumeroCTRCOrigem;
        private int serieCTRCOrigem;
        private int numeroCTRCORigem;
        private int tipoDocumento;

        public Conhecimento_Complementar(int pGrupo, int pEmpresa, int pFilialCTRCOrigem, int pUnidadeCTRCORigem, int pDiferenciadorNumeroCTRCOrigem, int pSerieCTRCOrigem, int pNumeroCTRCOrigem,int pTipoDocumento)
        {
            grupo = pGrupo;
            empresa = pEmpresa;
            filialCTRCOrigem = pFilialCTRCOrigem;
            unidadeCTRCORigem = pUnidadeCTRCORigem;
            diferenciadorNumeroCTRCOrigem = pDiferenciadorNumeroCTRCOrigem;
            serieCTRCOrigem = pSerieCTRCOrigem;
            numeroCTRCORigem = pNumeroCTRCOrigem;
            tipoDocumento = pTipoDocumento;
        }
        /// <summary>
        /// Marks Select as the default select method for design-time data sources.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, true)]
        public string Select() 
        {
            try
            {                
                DAL.Conhecimento_Complementar conhecimentoComplementarDal = DAL_Conhecimento_ComplementarFactory();
                return conhecimentoComplementarDal.Select(grupo, empresa, filialCTRCOrigem, unidadeCTRCORigem, diferenciadorNumeroCTRCOrigem, serieCTRCOrigem, numeroCTRCORigem,tipoDocumento);
                
            }
            catch (Exception e)
            {
                Util.GravaMensagem(e.Message);
                // The rethrow is a plain Exception carrying only the message, so the original
                // exception type and stack trace do not reach the caller.
                throw new Exception(e.Message);
            }
        }
        private DAL.Conhecimento_Complementar DAL_Conhecimento_ComplementarFactory()
        {
            return DALConnections.InTransaction ? new DAL.Conhecimento_Complementar(DALConnections.TransactionConnection) : new DAL.Conhecimento_Complementar(DALConnections.ConnectionString);
        }
    }
}
