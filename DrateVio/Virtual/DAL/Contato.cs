/*
 * Reads the e-mail contacts of one registration code from PostgreSQL and returns one entry with
 * name and e-mail per matching row. The instance works in one of two modes. With the string
 * constructor it opens and closes its own connection on each call. With the PgSqlConnection
 * constructor it uses a caller's connection and leaves it open. CreateConnection and
 * CloseConnection check inTransaction around the single query in Select to pick the mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Devart.Data.PostgreSql;
using Cast = DrateVio.Virtual.DAL.BancoDados.Cast;
using DrateVio.Virtual.Types;
using System.Data.Common;
using DrateVio.Virtual.DAL.BancoDados;

namespace DrateVio.Virtual.DAL
{
	public class Contato
	{
		PgSqlConnection connection;
		bool inTransaction = false;

		public Contato(string connStr)
		{
			connection = new PgSqlConnection(connStr);
		}

		public Contato(PgSqlConnection transactionConnection)
		{
			connection = transactionConnection;
			inTransaction = true;
		}

		private void CreateConnection()
		{
			// A caller's connection must already be open. If it is closed, the flag is cleared
			// before the throw, so from then on this instance opens and closes that connection
			// itself, starting with the CloseConnection in Select's finally.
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

		public List<Virtual.Types.Contato> Select(int pGrupo, int pEmpresa, string cnpjCpfCodigo, int tipoContato, int tipoContatoCategoria)
		{
			List<Virtual.Types.Contato> lstContatoInfo = new List<Virtual.Types.Contato>();

			StringBuilder strSQL = new StringBuilder();

			strSQL.Append("SELECT cadastro_vinculo_contato.nome, ");
			strSQL.Append(" cadastro_vinculo_contato.email ");
			strSQL.Append("FROM cadastro_vinculo_contato ");
			strSQL.Append("JOIN cadastro_vinculo_contato_tipocontato USING (grupo, empresa, cnpjcpfcodigo, vinculo, nome) ");
			strSQL.Append("JOIN cadastro_vinculo_contato_tipocontato_categoria USING (grupo, empresa, cnpjcpfcodigo, vinculo, nome, tipocontato) ");
			// Integer filters are written into the SQL text. For example, pGrupo 3 appends "WHERE
			// cadastro_vinculo_contato.grupo = 3 ". Only the code string goes through a bound
			// parameter.
			strSQL.AppendFormat("WHERE  cadastro_vinculo_contato.grupo = {0} ", pGrupo);
			strSQL.AppendFormat("AND cadastro_vinculo_contato.empresa = {0} ", pEmpresa);
			strSQL.Append("AND cadastro_vinculo_contato.cnpjcpfcodigo = @CnpjCpfCodigo ");
			strSQL.Append("AND cadastro_vinculo_contato.vinculo = 1 ");
			strSQL.Append("AND cadastro_vinculo_contato.enviaremail = 1 ");
			strSQL.AppendFormat("AND cadastro_vinculo_contato_tipocontato.tipocontato = {0} ", tipoContato);
			strSQL.Append("AND cadastro_vinculo_contato_tipocontato.responsavel = 1 ");
			strSQL.AppendFormat("AND cadastro_vinculo_contato_tipocontato_categoria.tipocontatocategoria = {0} ", tipoContatoCategoria);

			try
			{
				PgSqlCommand cmd = new PgSqlCommand(strSQL.ToString(), connection);
				// A null code is sent as an empty string, so the query matches rows whose code is
				// empty instead of failing.
				cmd.Parameters.Add("@CnpjCpfCodigo", PgSqlType.VarChar).Value = cnpjCpfCodigo ?? string.Empty;
				// A timeout of zero means no limit, so a slow query waits indefinitely.
				cmd.CommandTimeout = 0;

				CreateConnection();

				// CloseConnection on the reader closes the connection when it is disposed, but
				// only when this instance owns the connection; a caller's connection stays open.
				using (PgSqlDataReader reader = cmd.ExecuteReader(inTransaction ? System.Data.CommandBehavior.Default : System.Data.CommandBehavior.CloseConnection))
				{
					while (reader.Read())
					{
						Virtual.Types.Contato contatoInfo = new Virtual.Types.Contato();

						// Convert.ToString turns a database null into an empty string, so a
						// missing name or e-mail comes back as "" rather than null.
						contatoInfo.Nome = Convert.ToString(reader["nome"]);
						contatoInfo.Email = Convert.ToString(reader["email"]);

						lstContatoInfo.Add(contatoInfo);
					}
				}

				return lstContatoInfo;

			}
			catch (Exception ex)
			{
				// Any failure is rethrown as a plain Exception whose message is the original
				// message, a tab and the inner exception's text. The finally block still runs
				// CloseConnection.
				throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
			}
			finally
			{
				CloseConnection();
			}
		}
	}
}
