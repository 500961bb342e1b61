/*
 * Reads the access key of an origin freight document from the conhecimento table, matching group,
 * company, branch, unit, differentiator, series and number. Select dispatches on the document type
 * to SelectRodo. SelectRodo builds the query and opens the connection through CreateConnection.
 * Its finally block then calls CloseConnection. A connection handed to the constructor belongs to
 * an outer transaction, so while it stays open this class neither opens nor closes it.
 */
using System;
using System.Text;
using DrateVio.Virtual.DAL.BancoDados;
using DrateVio.Virtual.Types;
using Devart.Data.PostgreSql;
using System.Data;
using Cast = DrateVio.Virtual.DAL.BancoDados.Cast;

namespace DrateVio.Virtual.DAL
{
	/// <summary>
	/// Looks up the access key of the origin freight document that a complementary document refers
	/// to.
	/// </summary>
	public class Conhecimento_Complementar
	{
		PgSqlConnection connection;
		/// <summary>
		/// True when the connection came from the caller. In that case CreateConnection and
		/// CloseConnection leave its state alone.
		/// </summary>
		bool inTransaction = false;

		public Conhecimento_Complementar()
		{
		}

		public Conhecimento_Complementar(string connStr)
		{
			connection = new PgSqlConnection(connStr);
		}

		public Conhecimento_Complementar(PgSqlConnection TransactionConnection)
		{
			connection = TransactionConnection;
			inTransaction = true;
		}

		private void CreateConnection()
		{
			// If the shared connection was found closed, the flag is cleared before throwing.
			// After that, this object opens and closes the connection itself.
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

		/// <summary>
		/// Only the road freight model C11 is handled; any other document type throws.
		/// </summary>
		public string Select(int pGrupo, int pEmpresa, int pFilialCTRCOrigem, int pUnidadeCTRCORigem, int pDiferenciadorNumeroCTRCOrigem, int pSerieCTRCOrigem, int pNumeroCTRCOrigem, int pTipoDocumento)
		{
			switch (pTipoDocumento)
			{
				case (int)Virtual.Types.Enumerador.TipoModelo.ConhecimentoRodoviario_C11:
					return SelectRodo(pGrupo, pEmpresa, pFilialCTRCOrigem, pUnidadeCTRCORigem, pDiferenciadorNumeroCTRCOrigem, pSerieCTRCOrigem, pNumeroCTRCOrigem);
					
				default:
					throw new Exception("Documento não implementado");
			}
		}

		private string SelectRodo(int pGrupo, int pEmpresa, int pFilialCTRCOrigem, int pUnidadeCTRCORigem, int pDiferenciadorNumeroCTRCOrigem, int pSerieCTRCOrigem, int pNumeroCTRCOrigem)
		{
			// This object is created but never filled or returned.
			DrateVio.Virtual.Types.Conhecimento_Complementar infoConhecimento_Complementar = new DrateVio.Virtual.Types.Conhecimento_Complementar();

			StringBuilder strSQL = new StringBuilder();

			strSQL.Append("SELECT chaveacessocte AS chaveacessoorigem ");
			strSQL.Append("FROM conhecimento ");
			strSQL.AppendFormat("WHERE conhecimento.grupo = {0} ", pGrupo);
			strSQL.AppendFormat("AND conhecimento.empresa  = {0} ", pEmpresa);
			strSQL.AppendFormat("AND conhecimento.filial = {0} ", pFilialCTRCOrigem);
			strSQL.AppendFormat("AND conhecimento.unidade = {0} ", pUnidadeCTRCORigem);
			strSQL.AppendFormat("AND conhecimento.diferenciadornumero = {0} ", pDiferenciadorNumeroCTRCOrigem);
			strSQL.AppendFormat("AND conhecimento.serie = {0} ", pSerieCTRCOrigem);
			strSQL.AppendFormat("AND conhecimento.numero = {0} ", pNumeroCTRCOrigem);

			try
			{
				PgSqlCommand cmd = new PgSqlCommand(strSQL.ToString(), connection);
				// A timeout of zero lets the query wait without limit.
				cmd.CommandTimeout = 0;

				CreateConnection();
				// With no matching row ExecuteScalar gives null, which Convert.ToString turns into
				// an empty string rather than an error.
				return Convert.ToString(cmd.ExecuteScalar());
			}
			catch (Exception ex)
			{
				// The caller gets a plain Exception with the message and the inner exception
				// joined by a tab. The original exception type is not passed on.
				throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
			}
			finally
			{
				// This runs after the scalar has been read, so the returned key is already in hand
				// when an owned connection closes.
				CloseConnection();
			}
		}
	}
}
