/*
 * Reads the XML observation entries (field description and content) stored for one document,
 * filtered by the document key and by where each entry is to be reported. Select is the public
 * entry point and forwards only document type 6 to SelectRodo; any other type throws. SelectRodo
 * writes the integer filters straight into the SQL text, reads every row into a list and returns
 * it, empty when nothing matches. An owned connection is opened and closed on each call, while a
 * borrowed transaction connection is left open.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Devart.Data.PostgreSql;

using DrateVio.Virtual.Types;
using System.Data;

using DrateVio.Virtual.DAL.BancoDados;
using System.Text;

namespace DrateVio.Virtual.DAL
{
    public class Conhecimento_ObsXML
    {
        private PgSqlConnection connection;
        /// <summary>
        /// Set by the transaction constructor. While it is true, CreateConnection only checks the
        /// borrowed connection and CloseConnection leaves it open.
        /// </summary>
        private bool inTransaction = false;

        public Conhecimento_ObsXML()
        {

        }

        public Conhecimento_ObsXML(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }

        public Conhecimento_ObsXML(String connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// Cria Conexão com Banco de Dados
        /// </summary>
        private void CreateConnection()
        {
            // A borrowed connection found closed is an error. The flag is cleared before throwing,
            // so a later call on this instance opens and closes the connection itself.
            if (inTransaction && connection.State == ConnectionState.Closed)
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }

            if (!inTransaction)
            {
                connection.Open();
            }
        }

        /// <summary>
        /// Fecha Conexão com Banco de Dados
        /// </summary>
        private void CloseConnection()
        {
            if (!inTransaction)
            {
                connection.Close();
            }
        }


        /// <summary>
        /// pTipoDocumento only picks the query and is not passed on to SelectRodo.
        /// </summary>
        public List<Types.Conhecimento_ObsXML> Select(int pGrupo,
                                                 int pEmpresa,
                                                 int pFilial,
                                                 int pUnidade,
                                                 int pDiferenciadorNumero,
                                                 int pSerie,
                                                 int pNumero,
                                                 int pTipoDocumento,
                                                 int pOndeInformar)
        {
            switch (pTipoDocumento)
            {
                case 6:
                   return SelectRodo(pGrupo,
                                         pEmpresa,
                                         pFilial,
                                         pUnidade,
                                         pDiferenciadorNumero,
                                         pSerie,
                                         pNumero,
                                         pOndeInformar);
                   

                 default:
                    // Thrown outside any try, so unlike errors raised in SelectRodo it reaches the
                    // caller without rewrapping.
                    throw new Exception("Documento não permite exportação");                
            }
           
        }

        private List<Types.Conhecimento_ObsXML> SelectRodo(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, int pOndeInformar)
        {
            #region SQL
            StringBuilder sq = new StringBuilder();
            sq.Append("SELECT ");
            // COALESCE supplies 2, '' and '' for NULL columns, so the Convert calls below never
            // receive DBNull. The WHERE clause requires ondeinformar to equal a given value, so
            // rows with a NULL ondeinformar are not returned.
            sq.Append(" COALESCE(conhecimento_obsxml.ondeinformar,2)::int AS ondeinformar, ");
            sq.Append(" COALESCE(conhecimento_obsxml.descricaocampo, '')::VARCHAR AS descricaocampo, ");
            sq.Append(" COALESCE(conhecimento_obsxml.conteudocampo,'') AS conteudocampo ");
            sq.Append("FROM conhecimento_obsxml ");
            // Each filter is an int written into the text with AppendFormat rather than bound as a
            // parameter; for example, a pGrupo of 3 gives 'WHERE conhecimento_obsxml.grupo = 3 '.
            sq.AppendFormat("WHERE conhecimento_obsxml.grupo = {0} ", pGrupo);
            sq.AppendFormat("AND conhecimento_obsxml.empresa = {0} ", pEmpresa);
            sq.AppendFormat("AND conhecimento_obsxml.filial = {0} ", pFilial);
            sq.AppendFormat("AND conhecimento_obsxml.unidade = {0} ", pUnidade);
            sq.AppendFormat("AND conhecimento_obsxml.diferenciadornumero = {0} ", pDiferenciadorNumero);
            sq.AppendFormat("AND conhecimento_obsxml.serie = {0} ", pSerie);
            sq.AppendFormat("AND conhecimento_obsxml.numero = {0} ", pNumero);
            sq.AppendFormat("AND conhecimento_obsxml.ondeinformar = {0}", pOndeInformar);
            #endregion

            // Created before the query, so the method returns an empty list, not null, when no
            // rows match.
            var listObs = new List<Types.Conhecimento_ObsXML>();

            try
            {
                // CommandTimeout 0 lifts the time limit on the query.
                using (var sqlCommand = new PgSqlCommand(sq.ToString(), connection) { CommandTimeout = 0 })
                {
                    try
                    {
                        CreateConnection();

                        using (var dataReader = sqlCommand.ExecuteReader())
                        {
                            if (dataReader.HasRows)
                            {
                                //somente lemos os dados quando existirem
                                while (dataReader.Read())
                                {
                                    var obs = new Types.Conhecimento_ObsXML();

                                    obs.OndeInformar = Convert.ToInt32(dataReader["ondeinformar"]);
                                    obs.DescricaoCampo = Convert.ToString(dataReader["descricaocampo"]);
                                    obs.ConteudoCampo = Convert.ToString(dataReader["conteudocampo"]);

                                    listObs.Add(obs);
                                }
                            }
                        }
                    }
                    catch (InvalidCastException cEX)
                    {
                        // Rethrown as a new InvalidCastException that carries only the message.
                        // The outer handler catches it again by type, so the caller still receives
                        // an InvalidCastException.
                        throw new InvalidCastException(cEX.Message);
                    }
                    finally
                    {
                        // Runs before the outer catch handlers, so an owned connection is closed
                        // even when the query fails.
                        CloseConnection();
                    }
                }
            }
            catch (InvalidCastException cEX)
            {
                throw new InvalidCastException(cEX.Message);
            }
            catch (Exception eX)
            {
                // Any other failure becomes a plain Exception with three newline-separated parts:
                // the original message, the inner exception, and the inner exception's stack trace
                // when there is one.
                throw new Exception(string.Format("{0}\n{1}\n{2}", eX.Message, eX.InnerException, eX.InnerException != null ? eX.InnerException.StackTrace : null));
            }

            return listObs;
        }
    }
}
