/*
 * Business-layer entry point for company records, with a single-company lookup and a group
 * listing. Each method gets a DAL.Empresa from the factory and forwards the call to it. The
 * factory reads DALConnections.InTransaction on every call, so a query runs inside any transaction
 * that is already open. Failures are logged through Util.GravaMensagem and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using CONSTS = DrateVio.Virtual.Util;

namespace DrateVio.Virtual.BLL
{
    /// <summary>
    /// The DataObject marking lets designer tools such as ObjectDataSource find this class and its
    /// Select methods.
    /// </summary>
    [DataObject()]
    public class Empresa
    {
        public Empresa()
        { }
        
        /// <summary>
        /// A new DAL object is built on each call. When a transaction is active it reuses
        /// DALConnections.TransactionConnection, so reads can see uncommitted writes made in the
        /// same transaction. Otherwise it opens work from the connection string.
        /// </summary>
        private DAL.Empresa DAL_EmpresaFactory() 
        {
        
            return DALConnections.InTransaction ? new DAL.Empresa(DALConnections.TransactionConnection) : new DAL.Empresa(DALConnections.ConnectionString);
        
        }
        private DAL.Empresa_Configuracao DAL_Empresa_Configuracao_Factory()
        {

            return DALConnections.InTransaction ? new DAL.Empresa_Configuracao(DALConnections.TransactionConnection) : new DAL.Empresa_Configuracao(DALConnections.ConnectionString);

        }


        /// <summary>
        /// The true flag makes this overload the default Select that designer tools offer for this
        /// object.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public List<Types.Empresa> Select(int pGrupo)
        {
            try
            {
                DAL.Empresa es = DAL_EmpresaFactory();
                return es.Select(pGrupo);


            }
            catch (Exception ex)
            {
                // log this exception
                Util.GravaMensagem(ex.Message);
                // The group parameter is logged on its own line after the error text, so the
                // failing input can be traced in the log.
                Util.GravaMensagem(String.Format("Parametros\t Grupo:{0}", pGrupo));
                // wrap it and rethrow
                throw new Exception(ex.Message);
            }

        }


        [DataObjectMethod(DataObjectMethodType.Select, false)]
        public string Select()
        {

            try
            {
                DAL.Empresa es = DAL_EmpresaFactory();
                return es.Select();
                
            }
            catch (Exception ex)
            {
                // log this exception
                Util.GravaMensagem(ex.Message);

                // wrap it and rethrow
                throw new Exception(ex.Message);
            }

        }


        [DataObjectMethod(DataObjectMethodType.Select, false)]
        public Types.Empresa Select(int pGrupo, int pEmpresa)
        {
            try 
            {
                DAL.Empresa es = DAL_EmpresaFactory();
                return es.Select(pGrupo,pEmpresa);
                
            
            
            }
            catch (Exception ex)
            {
                // log this exception
                Util.GravaMensagem(ex.Message);
                // Both keys are logged as Grupo and Empresa, in the order they were passed to the
                // DAL.
                Util.GravaMensagem(String.Format("Parametros\t Grupo:{0} - Empresa:{1}", pGrupo, pEmpresa));
                // wrap it and rethrow
                throw new Exception(ex.Message);
            }
        }

    }

}
