/*
 * Lists the entries that the database function Fnc_Nfe_Select_item_Exterior returns for one
 * invoice item. For each entry it also loads its Adicao list through
 * NotaFiscalSaida_Item_Exterior_Adicao on the same connection. An owned connection is opened and
 * closed around the call; a caller's connection is left open. Unlike the other readers here,
 * Select does not wrap exceptions.
 */
using System;
using System.Collections.Generic;
using DrateVio.Virtual.DAL.BancoDados;
using DrateVio.Virtual.Types;
using Devart.Data.PostgreSql;
using Cast = DrateVio.Virtual.DAL.BancoDados.Cast;
using System.Data;
using System.Text;

namespace DrateVio.Virtual.DAL
{
	public class NotaFiscalSaida_Item_Exterior
	{
		PgSqlConnection connection;
		bool inTransaction = false;

		/// <summary>
		/// Leaves connection null, so Select needs an instance built with one of the other two
		/// constructors.
		/// </summary>
		public NotaFiscalSaida_Item_Exterior()
		{
		}

		public NotaFiscalSaida_Item_Exterior(string connStr)
		{
			connection = new PgSqlConnection(connStr);
		}
		
		public NotaFiscalSaida_Item_Exterior(PgSqlConnection TransactionConnection)
		{
			connection = TransactionConnection;
			inTransaction = true;
		}

		private void CreateConnection()
		{
			if (inTransaction && connection.State == ConnectionState.Closed)
			{
				inTransaction = false;
				throw new Exception("Falha na conexão");
			}
			if (!inTransaction) connection.Open();
		}

		private void CloseConnection()
		{
			if (!inTransaction) connection.Close();
		}

		public List<NFeEnvioItemDI> Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, int pNumero, int pSequenciaItem)
		{
			List<NFeEnvioItemDI> lstNFeEnvioItemDI = new List<NFeEnvioItemDI>();

			StringBuilder _Sql = new StringBuilder();

			_Sql.Append("SELECT ");
			_Sql.Append(" sequenciaexterior");
			_Sql.Append(" ,numerodocumento");
			_Sql.Append(" ,dtdocumento");
			_Sql.Append(" ,paisdesembaracoaduaneiro");
			_Sql.Append(" ,ufdesembaracoaduaneiro");
			_Sql.Append(" ,cidadedesembaracoaduaneiro");
			_Sql.Append(" ,dtdesembaracoaduaneiro");
			_Sql.Append(" ,codigoexportador");

			// The eight integers fill the slots around the bound emitter parameter. For example,
			// with arguments 1, 2, 3, 4, emitter, 0, 1, 100, 5 the text is
			// "Fnc_Nfe_Select_item_Exterior(1, 2, 3, 4, @CnpjCpfCodigoEmissor, 0, 1, 100, 5)".
			// Note that {4} is pDiferenciadorNumero, which comes after the parameter.
			_Sql.AppendFormat(" FROM Fnc_Nfe_Select_item_Exterior({0}, {1}, {2}, {3}, @CnpjCpfCodigoEmissor, {4}, {5}, {6}, {7})", pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pSequenciaItem);

			PgSqlCommand cmd = new PgSqlCommand(_Sql.ToString(), connection);
			// A null emitter code is sent as an empty string.
			cmd.Parameters.Add("@CnpjCpfCodigoEmissor", PgSqlType.VarChar).Value = pCnpjCpfCodigoEmissor ?? string.Empty;
			cmd.CommandTimeout = 0;
			// There is no catch here, so exceptions reach the caller unchanged. The finally block
			// only closes an owned connection.
			try
			{
				CreateConnection();

				using (PgSqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						// The value is read once into a local because it both fills SequenciaDI
						// and keys the nested Adicao lookup.
						int sequenciaDI = Cast.ToInt32(reader["sequenciaexterior"]);
						
						// Each row triggers a nested query on this same connection while this
						// reader is still open. That query is keyed by the nine item arguments
						// plus the row's sequenciaexterior.
						lstNFeEnvioItemDI.Add(
							new NFeEnvioItemDI
							{
								SequenciaDI = sequenciaDI,
								NumeroDocumento = Cast.ToString(reader["numerodocumento"]),
								DtDocumento = Cast.ToDateTime(reader["dtdocumento"]),
								PaisDesembaracoAduaneiro = Cast.ToString(reader["paisdesembaracoaduaneiro"]),
								UfDesembaracoAduaneiro = Cast.ToString(reader["ufdesembaracoaduaneiro"]),
								CidadeDesembaracoAduaneiro = Cast.ToString(reader["cidadedesembaracoaduaneiro"]),
								DtDesembaracoAduaneiro = Cast.ToDateTime(reader["dtdesembaracoaduaneiro"]),
								CodigoExportador = Cast.ToString(reader["codigoexportador"]),
								Adicao = new NotaFiscalSaida_Item_Exterior_Adicao(connection).Select(pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissor, pDiferenciadorNumero, pSerie, pNumero, pSequenciaItem, sequenciaDI)
								
							}
						);
					}
				}
			}
			finally
			{
				CloseConnection();
			}

			return lstNFeEnvioItemDI;
		}
	}
}
