/*
 * Reads company records from the empresa table in three ways: all codes and names of one group,
 * the name from the first row of the whole table, or the name for one group-and-code pair. Each
 * Select either opens an owned connection through CreateConnection and closes it in finally, or
 * uses a caller's open connection when built with the PgSqlConnection constructor. Failures are
 * rethrown as plain exceptions that carry the original message and the inner-exception text.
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
	public class Empresa
	{
		PgSqlConnection connection;

		private void CreateConnection()
		{
			// If a caller's connection is closed, the flag is cleared before throwing. From then
			// on this instance opens and closes that connection itself.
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

		public Empresa(PgSqlConnection TransactionConnection)
		{
			connection = TransactionConnection;
			inTransaction = true;
		}

		public Empresa(string connStr)
		{
			connection = new PgSqlConnection(connStr);

		}

		/// <summary>
		/// Returns an empty list when the group has no companies. Only Codigo and Nome are set on
		/// each entry.
		/// </summary>
		public List<DrateVio.Virtual.Types.Empresa> Select(int pGrupo)
		{
			List<DrateVio.Virtual.Types.Empresa> lstEmpresa = new List<DrateVio.Virtual.Types.Empresa>();

			StringBuilder Sql = new StringBuilder();

			Sql.Append("SELECT grupo, codigo, nome FROM empresa ");
			Sql.Append("WHERE grupo=@Grupo");

			try
			{
				using (PgSqlCommand cmd = new PgSqlCommand(Sql.ToString(), connection))
				{
					cmd.Parameters.Add("@Grupo", PgSqlType.Int).Value = pGrupo;
					cmd.CommandTimeout = 0;

					CreateConnection();

					using (PgSqlDataReader reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							DrateVio.Virtual.Types.Empresa empresa_Info = new DrateVio.Virtual.Types.Empresa();

							empresa_Info.Codigo = Convert.ToInt32(reader["codigo"]);
							empresa_Info.Nome = Convert.ToString(reader["nome"]);

							lstEmpresa.Add(empresa_Info);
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
				CloseConnection();
			}

			return lstEmpresa;
		}
		
		public string Select()
		{
			List<DrateVio.Virtual.Types.Empresa> lstEmpresa = new List<DrateVio.Virtual.Types.Empresa>();

			StringBuilder Sql = new StringBuilder();
			
			Sql.Append("SELECT nome FROM empresa ");

			try
			{
				using (PgSqlCommand cmd = new PgSqlCommand(Sql.ToString(), connection))
				{
					cmd.CommandTimeout = 0;
					
					CreateConnection();
					
					// ExecuteScalar returns the first column of the first row. Without an ORDER
					// BY, that is whichever company row the database yields first. When there are
					// no rows, the null result becomes an empty string through Convert.ToString.
					return Convert.ToString(cmd.ExecuteScalar());
					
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
		}

		/// <summary>
		/// Unlike the group overload, a missing company is an error here. No matching row throws,
		/// and the message reaches the caller rewrapped with a trailing tab.
		/// </summary>
		public  DrateVio.Virtual.Types.Empresa Select(int pGrupo, int pEmpresa)
		{
			DrateVio.Virtual.Types.Empresa empresa_Info = new DrateVio.Virtual.Types.Empresa();
			
			StringBuilder Sql = new StringBuilder();

			Sql.Append("SELECT nome ");
			Sql.Append("FROM empresa ");
			Sql.Append("WHERE grupo = @Grupo ");
			Sql.Append("AND codigo = @Empresa ");
			
			try
			{
				using (PgSqlCommand cmd = new PgSqlCommand(Sql.ToString(), connection))
				{
					cmd.Parameters.Add("@Grupo", PgSqlType.Int).Value = pGrupo;
					cmd.Parameters.Add("@Empresa", PgSqlType.Int).Value = pEmpresa;
					cmd.CommandTimeout = 0;

					CreateConnection();

					using (PgSqlDataReader reader = cmd.ExecuteReader())
					{
						if (!reader.HasRows) throw new Exception("Não foi encontrado registro na empresa");
						
						reader.Read();

						// Grupo and Codigo come from the arguments, because the query selects only
						// nome.
						empresa_Info.Grupo = pGrupo;
						empresa_Info.Codigo = pEmpresa;
						empresa_Info.Nome = Convert.ToString(reader["nome"]);
					}

					// The value is returned inside the try block, so finally closes an owned
					// connection after the value is ready.
					return empresa_Info;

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
		}
	}
}
