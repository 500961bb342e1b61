/*
 * Reads the addition rows (number, sequence, foreign manufacturer code and discount) for one
 * invoice item. It calls the database function fnc_nfe_select_item_exterior_adicao and maps each
 * returned row to an NFeEnvioItemDIAdicao. The connection either comes from a connection string
 * and is opened and closed around the call, or comes from a caller's transaction and is left open.
 * Errors are not caught here, so they reach the caller as thrown once the connection handling in
 * finally has run.
 */
using System;
using System.Collections.Generic;
using Devart.Data.PostgreSql;

using DrateVio.Virtual.Types;
using System.Data;

using DrateVio.Virtual.DAL.BancoDados;

namespace DrateVio.Virtual.DAL
{
    public class NotaFiscalSaida_Item_Exterior_Adicao
    {
        /// <summary>
        /// Null when the parameterless constructor is used; the other two constructors set it.
        /// </summary>
        private PgSqlConnection connection;
        private bool inTransaction = false;

        /// <summary>
        /// Cria uma nova instancia
        /// </summary>
        public NotaFiscalSaida_Item_Exterior_Adicao()
        {
        }

        /// <summary>
        /// Cria uma nova instancia
        /// </summary>
        public NotaFiscalSaida_Item_Exterior_Adicao(string connStr)
        {
            connection = new PgSqlConnection(connStr);
        }

        /// <summary>
        /// Cria uma nova instancia
        /// </summary>
        public NotaFiscalSaida_Item_Exterior_Adicao(PgSqlConnection TransactionConnection)
        {
            connection = TransactionConnection;
            // Marks the connection as the caller's, so this class neither opens nor closes it.
            inTransaction = true;
        }

        /// <summary>
        /// Cria Conexão com Banco de Dados
        /// </summary>
        private void CreateConnection()
        {
            // A borrowed connection found closed is an error. Clearing the flag makes later calls
            // on this instance open and close the connection themselves.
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
        /// Returns an empty list when the function yields no rows.
        /// </summary>
        public List<NFeEnvioItemDIAdicao> Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade,
                                                     String pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie,
                                                     int pNumero, int pSequenciaItem, int pSequenciaExportacao)
        {
            List<NFeEnvioItemDIAdicao> pListaNFeEnvioItemDIAdicao = new List<NFeEnvioItemDIAdicao>();
            // The nine integers are written into the call text, while the emitter code is bound as
            // a parameter in fifth position, between {3} and {4}. The function therefore receives
            // pGrupo, pEmpresa, pFilial, pUnidade, the emitter code, then pDiferenciadorNumero
            // through pSequenciaExportacao.
            string sql = String.Format("select * from fnc_nfe_select_item_exterior_adicao({0}, {1}, {2}, {3}, @CnpjCpfCodigoEmissor, {4}, {5}, {6}, {7}, {8})",
                                       pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie,
                                       pNumero, pSequenciaItem, pSequenciaExportacao);

            PgSqlCommand sqlCommand = new PgSqlCommand(sql, connection);
            // A null emitter code is sent as an empty string rather than NULL.
            sqlCommand.Parameters.Add("@CnpjCpfCodigoEmissor", PgSqlType.VarChar).Value = pCnpjCpfCodigoEmissor ?? String.Empty;
            sqlCommand.CommandTimeout = 0;

            try
            {
                CreateConnection();
                using (PgSqlDataReader dataReader = sqlCommand.ExecuteReader())
                {
                   
                    while (dataReader.Read())
                    {
                        // Columns are read by name, so the function's result must include
                        // numeroadicao, sequenciaadicao, codigofabricanteestrangeiro and
                        // valordescontoitemdi.
                        pListaNFeEnvioItemDIAdicao.Add(new NFeEnvioItemDIAdicao()
                            {
                                NumeroAdicao = Cast.ToInt32(dataReader["numeroadicao"]),
                                SequenciaAdicao = Cast.ToInt32(dataReader["sequenciaadicao"]),
                                CodigoFabricanteEstrangeiro = Cast.ToString(dataReader["codigofabricanteestrangeiro"]),
                                ValorDescontoItemDI = Cast.ToDecimal(dataReader["valordescontoitemdi"])
                            });
                    }
                }
            }
            finally
            {
                // With no catch block, exceptions propagate as thrown, unlike the other DAL
                // classes here; this block only closes an owned connection.
                CloseConnection();
            }
            return pListaNFeEnvioItemDIAdicao;
        }
    }
}
