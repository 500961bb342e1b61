using System;
using DrateVio.Virtual.Types;
using System.ComponentModel;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// Business-layer lookup of an incoming CTRC, keyed by its origin document. The class derives
    /// from Types.Conhecimento_Entrada but does not fill its own inherited properties. The
    /// constructor writes the key into a separate private instance, and Select hands that instance
    /// to DAL.Conhecimento_Entrada.Select and returns whatever object the DAL produces. The DAL
    /// object is created for each call, on the transaction connection when one is open. Errors are
    /// logged and rethrown as a plain Exception with the same message.
    /// </summary>
    public class Conhecimento_Entrada : Types.Conhecimento_Entrada
    {
        /// <summary>
        /// Key carrier passed to the DAL, kept apart from this object's own inherited fields.
        /// </summary>
        private Types.Conhecimento_Entrada conhecimentoEntrada = new Types.Conhecimento_Entrada();
       
        public Conhecimento_Entrada(int pGrupo, int pEmpresa, int pFilialCTRCOrigem, int pUnidadeCTRCORigem, int pDiferenciadorNumeroCTRCOrigem, int pSerieCTRCOrigem, int pNumeroCTRCOrigem, int pTipoDocumento)
        {
            conhecimentoEntrada.Grupo =                              pGrupo                                    ;
            conhecimentoEntrada.Empresa =                            pEmpresa                                  ;
            conhecimentoEntrada.FilialCTRCOrigem =                   pFilialCTRCOrigem                         ;
            conhecimentoEntrada.UnidadeCTRCOrigem =                  pUnidadeCTRCORigem                        ;
            conhecimentoEntrada.DiferenciadorNumeroCTRCOrigem =      pDiferenciadorNumeroCTRCOrigem            ;
            conhecimentoEntrada.SerieCTRCOrigem =                    pSerieCTRCOrigem                          ;
            conhecimentoEntrada.NumeroCTRCOrigem =                   pNumeroCTRCOrigem                         ;
            conhecimentoEntrada.TipoDocumento = pTipoDocumento;
        }   
             
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, true)]
        public Types.Conhecimento_Entrada Select() 
        {
            try
            {                
                DAL.Conhecimento_Entrada conhecimentoEntradaDal = DAL_Conhecimento_EntradaFactory();
                // The result comes from the DAL, not from this object or the key carrier.
                return conhecimentoEntradaDal.Select(conhecimentoEntrada);
                
            }
            catch (Exception e)
            {
                Util.GravaMensagem(e.Message);
                throw new Exception(e.Message);
            }
        }
        private DAL.Conhecimento_Entrada DAL_Conhecimento_EntradaFactory()
        {
            // Inside a transaction the query shares the open transaction connection. Otherwise the
            // DAL gets only the connection string.
            return DALConnections.InTransaction ? new DAL.Conhecimento_Entrada(DALConnections.TransactionConnection) : new DAL.Conhecimento_Entrada(DALConnections.ConnectionString);
        }
    }
}
