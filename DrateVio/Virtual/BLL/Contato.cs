/*
 * Exposes one data-bound contact lookup. Each call builds a DAL.Contato on
 * DALConnections.ConnectionString and passes the five filters straight through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrateVio.Virtual.Types;
using DrateVio.Virtual.DAL;
using System.ComponentModel;

namespace DrateVio.Virtual.BLL
{
    [DataObject]
    public class Contato
    {
        public Contato() { }

        /// <summary>
        /// Builds a new DAL object on every call, so no state is kept between selects.
        /// </summary>
        private DAL.Contato DAL_ContatoFactory()
        {
            return new DAL.Contato(DALConnections.ConnectionString);
        }

        #region SELECT
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public List<Types.Contato> Select(int pGrupo, int pEmpresa, string pCnpjCpfCodigo, int pTipoContato, int pTipoContatoCategoria)
        {
            try
            {
                DAL.Contato datContato = DAL_ContatoFactory();
                return datContato.Select(pGrupo, pEmpresa, pCnpjCpfCodigo, pTipoContato, pTipoContatoCategoria);
            }
            catch (Exception erro)
            {
                // Only the message survives for callers; the original exception type and stack
                // trace are not kept.
                throw new Exception(erro.Message);
            }
        }
        #endregion
    }
}
