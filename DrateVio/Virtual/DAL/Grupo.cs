/*
 * Reads the grupo table into DrateVio.Virtual.Types.Grupo objects, either as a full list or as one
 * row picked by code. Each query calls CreateConnection before it runs and CloseConnection in a
 * finally block. An instance built from a connection string therefore opens and closes its own
 * connection on every call. Any failure, including the "not found" case, reaches the caller as a
 * plain Exception whose message and inner exception text are joined by a tab.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DrateVio.Virtual.DAL.BancoDados;
using DrateVio.Virtual.Types;
using Devart.Data.PostgreSql;
using System.Data;
using Cast = DrateVio.Virtual.DAL.BancoDados.Cast;

namespace DrateVio.Virtual.DAL
{
	/// <summary>
	/// Reads business groups; a shared connection is left open for its owner.
	/// </summary>
	public class Grupo
	{
		PgSqlConnection connection;

		private void CreateConnection()
		{
			// A borrowed connection found closed is refused. Clearing inTransaction first means
			// later calls on this instance open and close the connection themselves.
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
		bool inTransaction = false;

		public Grupo(string connStr)
		{
			connection = new PgSqlConnection(connStr);
		}

		/// <summary>
		/// The caller keeps ownership of TransactionConnection and must open it before any query
		/// runs.
		/// </summary>
		public Grupo(PgSqlConnection TransactionConnection)
		{
			connection = TransactionConnection;
			inTransaction = true;
		}

		/// <summary>
		/// Unlike the company list, an empty result here is treated as an error.
		/// </summary>
		public List<DrateVio.Virtual.Types.Grupo> Select()
		{
			List<DrateVio.Virtual.Types.Grupo> lstGrupo = new List<DrateVio.Virtual.Types.Grupo>();

			StringBuilder Sql = new StringBuilder();

			Sql.Append("SELECT codigo, ");
			Sql.Append("nome ");
			// There is no ORDER BY, so the list comes back in whatever order the database returns.
			Sql.Append("FROM grupo ");

			try
			{
				using (PgSqlCommand cmd = new PgSqlCommand(Sql.ToString(), connection))
				{
					cmd.CommandTimeout = 0;

					CreateConnection();

					using (PgSqlDataReader reader = cmd.ExecuteReader())
					{
						// HasRows is checked before reading so an empty table raises a descriptive
						// message instead of returning an empty list.
						if (!reader.HasRows) throw new Exception("Não foi encontrado registro no grupo");

						while (reader.Read())
						{
							DrateVio.Virtual.Types.Grupo grupo_Info = new DrateVio.Virtual.Types.Grupo();

							grupo_Info.Codigo = Convert.ToInt32(reader["codigo"]);
							grupo_Info.Nome = Convert.ToString(reader["nome"]);

							lstGrupo.Add(grupo_Info);
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
			}
			finally
			{
				// Runs even when CreateConnection threw, so for an owned connection Close is
				// attempted on a connection that never opened.
				CloseConnection();
			}

			return lstGrupo;
		}

		/// <summary>
		/// Returns one group by code and throws when none exists.
		/// </summary>
		public DrateVio.Virtual.Types.Grupo Select(int pGrupo)
		{
			DrateVio.Virtual.Types.Grupo grupo_Info = new DrateVio.Virtual.Types.Grupo();
			
			StringBuilder Sql = new StringBuilder();

			Sql.Append("SELECT codigo, ");
			Sql.Append("nome ");
			Sql.Append("FROM grupo ");
			Sql.Append("WHERE codigo = @Grupo");
			
			try
			{
				using (PgSqlCommand cmd = new PgSqlCommand(Sql.ToString(), connection))
				{
					// Unlike the list query, the code is bound as an Int parameter instead of
					// being formatted into the SQL.
					cmd.Parameters.Add("@Grupo", PgSqlType.Int).Value = pGrupo;
					cmd.CommandTimeout = 0;

					CreateConnection();

					using (PgSqlDataReader reader = cmd.ExecuteReader())
					{
						if (!reader.HasRows) throw new Exception("Não foi encontrado registro no grupo");
						
						// Only the first row is read, so if several rows share the code, the rest
						// are ignored.
						reader.Read();

						grupo_Info.Codigo = Convert.ToInt32(reader["codigo"]);
						grupo_Info.Nome = Convert.ToString(reader["nome"]);

					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
			}
			finally
			{
				CloseConnection();
			}

			return grupo_Info;

		}
		
	}
}
