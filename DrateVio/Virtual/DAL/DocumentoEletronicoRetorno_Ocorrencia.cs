/*
 * Loads one occurrence record for a group, company, document type and return code from PostgreSQL.
 * The constructor that was used decides whether the instance owns its connection or works on a
 * caller's open one. CreateConnection and CloseConnection apply that choice around the query.
 * Select fills a new object from the first matching row and returns it only after finally has run
 * CloseConnection.
 */
using System;
using System.Data;
using System.Text;
using Devart.Data.PostgreSql;
using Cast = DrateVio.Virtual.DAL.BancoDados.Cast;
using DrateVio.Virtual.Types;
using System.Data.Common;
using DrateVio.Virtual.DAL.BancoDados;

namespace DrateVio.Virtual.DAL
{
	public class DocumentoEletronicoRetorno_Ocorrencia
	{
		PgSqlConnection connection;
		bool inTransaction = false;

		public DocumentoEletronicoRetorno_Ocorrencia(string connStr)
		{
			connection = new PgSqlConnection(connStr);
		}

		public DocumentoEletronicoRetorno_Ocorrencia(PgSqlConnection transactionConnection)
		{
			connection = transactionConnection;
			inTransaction = true;
		}

		private void CreateConnection()
		{
			// When the shared connection is found closed, inTransaction is set to false before
			// throwing. This instance then treats the caller's connection as its own: Select's
			// finally closes it, and later calls open it again.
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

		public DrateVio.Virtual.Types.DocumentoEletronicoRetorno_Ocorrencia Select(int pGrupo, int pEmpresa, int pTipoDocumento, int pCodigoRetorno)
		{
			DrateVio.Virtual.Types.DocumentoEletronicoRetorno_Ocorrencia documentoEletronicoRetorno_OcorrenciaInfo = new DrateVio.Virtual.Types.DocumentoEletronicoRetorno_Ocorrencia();

			StringBuilder strSQL = new StringBuilder();

			strSQL.Append("SELECT ");
			strSQL.Append("grupo, ");
			strSQL.Append("empresa, ");
			strSQL.Append("tipodocumento, ");
			strSQL.Append("codigoretorno, ");
			strSQL.Append("sequencia, ");
			strSQL.Append("ocorrencia, ");
			strSQL.Append("ativoinativo, ");
			strSQL.Append("dtinc, ");
			strSQL.Append("dtalt, ");
			strSQL.Append("dtinativo ");
			strSQL.Append("FROM DocumentoEletronicoRetorno_Ocorrencia ");
			// All four filters are bound Int parameters, so the SQL text is identical for every
			// call.
			strSQL.Append("WHERE grupo = @Grupo ");
			strSQL.Append("AND empresa = @Empresa ");
			strSQL.Append("AND tipodocumento = @TipoDocumento ");
			strSQL.Append("AND codigoretorno = @CodigoRetorno ");

			try
			{
				using (PgSqlCommand cmd = new PgSqlCommand(strSQL.ToString(), connection))
				{
					cmd.Parameters.Add("@Grupo", PgSqlType.Int).Value = pGrupo;
					cmd.Parameters.Add("@Empresa", PgSqlType.Int).Value = pEmpresa;
					cmd.Parameters.Add("@TipoDocumento", PgSqlType.Int).Value = pTipoDocumento;
					cmd.Parameters.Add("@CodigoRetorno", PgSqlType.Int).Value = pCodigoRetorno;
					cmd.CommandTimeout = 0;
					
					CreateConnection();

					using (PgSqlDataReader reader = cmd.ExecuteReader())
					{
						// Select expects at least one matching row. Only the first row is read and
						// all columns below come from it; any further rows are ignored.
						reader.Read();

						// Grupo and Empresa are taken from the arguments, which equal the row's
						// values because the WHERE clause filters on them.
						documentoEletronicoRetorno_OcorrenciaInfo.Grupo = pGrupo;
						documentoEletronicoRetorno_OcorrenciaInfo.Empresa = pEmpresa;
						documentoEletronicoRetorno_OcorrenciaInfo.TipoDocumento = Convert.ToInt32(reader["tipodocumento"]);
						documentoEletronicoRetorno_OcorrenciaInfo.CodigoRetorno = Convert.ToInt32(reader["codigoretorno"]);
						documentoEletronicoRetorno_OcorrenciaInfo.Sequencia = Convert.ToInt32(reader["sequencia"]);
						documentoEletronicoRetorno_OcorrenciaInfo.Ocorrencia = Convert.ToInt32(reader["ocorrencia"]);
						documentoEletronicoRetorno_OcorrenciaInfo.AtivoInativo = Convert.ToInt32(reader["ativoinativo"]);
						// Convert.ToDateTime throws on a database null, so the inclusion and change
						// dates must be filled; the inactivation date is read only when present.
						documentoEletronicoRetorno_OcorrenciaInfo.DtInc = Convert.ToDateTime(reader["dtinc"]);
						documentoEletronicoRetorno_OcorrenciaInfo.DtAlt = Convert.ToDateTime(reader["dtalt"]);
						if (reader["dtinativo"] != DBNull.Value)
							documentoEletronicoRetorno_OcorrenciaInfo.DtInativo = Convert.ToDateTime(reader["dtinativo"]);
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are rethrown as a plain Exception with the message and inner-exception
				// text joined by a tab. A missing row surfaces here as well.
				throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
			}
			finally
			{
				CloseConnection();
			}

			// Reached only when no exception escaped, after finally has closed an owned
			// connection.
			return documentoEletronicoRetorno_OcorrenciaInfo;
		}
	}
}
