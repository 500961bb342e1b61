/*
 * Looks up the driver attached to one conhecimento record, identified by group, company, branch,
 * unit, number differentiator, series and number, by joining conhecimento.motorista to
 * cadastro.codigo. Connection handling matches DocumentoEletronicoRetorno: the instance opens and
 * closes a connection it built from a string, but leaves a caller-supplied transaction connection
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Devart.Data.PostgreSql;
using System.Data;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
    public class Motorista
    {
        private PgSqlConnection connection;
        private bool inTransaction = false;
        /// <summary>
        /// Leaves connection unset, so Select needs an instance built by one of the other
        /// constructors.
        /// </summary>
        public Motorista() { }

        public Motorista(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }
        public Motorista(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            inTransaction = true;
        }
        private void CreateConnection()
        {
            // A closed caller-supplied connection clears inTransaction and throws, so this
            // instance then opens and closes the connection itself on later calls.
            if ((inTransaction) && (connection.State == ConnectionState.Closed))
            {
                inTransaction = false;
                throw new Exception("Falha na conexão");
            }
            if (!inTransaction)
                connection.Open();
        }
        private void CloseConnection()
        {
            if (!inTransaction)
                connection.Close();
        }

        /// <summary>
        /// Returns one entry per matching row, with CPF filled from cadastro.codigo and Nome from
        /// nomefantasia.
        /// </summary>
        public List<Virtual.Types.Motorista> Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            List<Virtual.Types.Motorista> lstLocal = new List<Virtual.Types.Motorista>();

            StringBuilder stbLocal = new StringBuilder();

            stbLocal.Append("SELECT cadastro.codigo, ");
            stbLocal.Append(" cadastro.nomefantasia ");
            stbLocal.Append("FROM conhecimento ");
            stbLocal.Append("JOIN cadastro ON cadastro.codigo = conhecimento.motorista ");
            stbLocal.AppendFormat("WHERE conhecimento.grupo = {0} ", pGrupo);
            stbLocal.AppendFormat("AND conhecimento.empresa = {0} ", pEmpresa);
            stbLocal.AppendFormat("AND conhecimento.filial = {0} ", pFilial);
            stbLocal.AppendFormat("AND conhecimento.unidade = {0} ", pUnidade);
            stbLocal.AppendFormat("AND conhecimento.diferenciadornumero = {0} ", pDiferenciadorNumero);
            stbLocal.AppendFormat("AND conhecimento.serie = {0} ", pSerie);
            stbLocal.AppendFormat("AND conhecimento.numero = {0} ", pNumero);

            try
            {
                using (PgSqlCommand command = new PgSqlCommand(stbLocal.ToString(), connection) { CommandTimeout = 0 })
                {
                    try
                    {
                        CreateConnection();
                        using (PgSqlDataReader dr = command.ExecuteReader())
                        {
                            // A missing driver is signalled with InvalidCastException, so the
                            // dedicated catch below passes it on with its message unchanged.
                            if (!dr.HasRows)
                                throw new InvalidCastException("Motorista não encontrado");

                            while (dr.Read())
                            {
                                lstLocal.Add(new Virtual.Types.Motorista()
                                {
                                    CPF = Convert.ToString(dr["codigo"]),
                                    Nome = Convert.ToString(dr["nomefantasia"])
                                });
                            }
                            return lstLocal;
                        }
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
            }
            catch (InvalidCastException ex)
            {
                // Rethrown as InvalidCastException carrying only the message; an
                // InvalidCastException from the Convert calls also takes this path.
                throw new InvalidCastException(ex.Message);
            }
            catch (Exception ex)
            {
                // Any other failure becomes a plain Exception with its message and inner exception
                // joined by a tab.
                throw new Exception(string.Format("{0}\t{1}", ex.Message,ex.InnerException));
            }
        }
    }
}
