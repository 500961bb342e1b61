/*
 * Reads, inserts, updates and deletes rows of xmldocumentoeletronicoinutilizacao. Each row is
 * identified by group, company, uf, document type and sequence, and holds the sent and returned
 * XML plus its dates. Insert numbers the row itself, one above the highest sequence for the same
 * group, company, uf and document type, and stamps the creation time on the server. Every method
 * binds its values as parameters, opens and closes an owned connection or runs on a borrowed one
 * untouched, and rethrows any failure as a plain Exception with the message and inner exception
 * text.
 */
namespace DrateVio.Virtual.DAL
{
	using System;
	using System.Linq;
	using System.Text;

	using Devart.Data.PostgreSql;

	/// <summary>
	/// Comportamento DAL
	/// </summary>
	public class XmlDocumentoEletronicoInutilizacao
	{
		/// <summary>
		/// Stays null after the parameterless constructor; every method needs it set.
		/// </summary>
		private PgSqlConnection connection = null;
		private bool inTransaction = false;

		/// <summary>
		/// Construtor padrão
		/// </summary>
		public XmlDocumentoEletronicoInutilizacao()
		{
		}

		/// <summary>
		/// Nova conexão com o banco
		/// </summary>
		/// <param name="connStr">String de conexão</param>
		public XmlDocumentoEletronicoInutilizacao(string connStr)
		{
			connection = new PgSqlConnection(connStr);
		}

		/// <summary>
		/// Uma nova conexão ou usa a transação pré-estabelecida
		/// </summary>
		public XmlDocumentoEletronicoInutilizacao(PgSqlConnection transactionConnection)
		{
			// The caller keeps ownership: this object never opens or closes a borrowed connection.
			connection = transactionConnection;
			inTransaction = true;
		}

		/// <summary>
		/// For a borrowed connection found closed, inTransaction is cleared before the throw, so
		/// later calls on this object open and close that connection themselves.
		/// </summary>
		private void CreateConnection()
		{
			if (inTransaction && (connection.State == System.Data.ConnectionState.Closed))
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
		/// Realiza a consulta na tabela xmldocumentoeletronicoinutilizacao
		/// </summary>
		public Types.XmlDocumentoEletronicoInutilizacao Select(int pGrupo , int pEmpresa , string pUF , int pTipoDocumento , int pSequencia)
		{
			//Retorno
			Types.XmlDocumentoEletronicoInutilizacao Retorno = new Types.XmlDocumentoEletronicoInutilizacao();

			//Consulta
			StringBuilder sSQL = new StringBuilder();

			sSQL.Append("SELECT grupo, empresa, uf, tipodocumento, sequencia, dtinc, dtalt, dtcancelamento, xmlenvio, xmlretorno ");
			sSQL.Append("FROM xmldocumentoeletronicoinutilizacao ");
			sSQL.Append("WHERE grupo=@Grupo ");
			sSQL.Append("AND empresa=@Empresa ");
			sSQL.Append("AND uf=@UF ");
			sSQL.Append("AND tipodocumento=@TipoDocumento ");
			sSQL.Append("AND sequencia=@Sequencia");

			try
			{
                // Any failure inside, including the missing-row error below, is rewrapped by the
                // outer catch.
                using (PgSqlCommand objSelectCommand = new PgSqlCommand(sSQL.ToString(), connection))
                {
                    objSelectCommand.Parameters.Add("@Grupo", PgSqlType.Integer).Value = pGrupo;
                    objSelectCommand.Parameters.Add("@Empresa", PgSqlType.Integer).Value = pEmpresa;
                    objSelectCommand.Parameters.Add("@UF", PgSqlType.VarChar).Value = pUF;
                    objSelectCommand.Parameters.Add("@TipoDocumento", PgSqlType.Integer).Value = pTipoDocumento;
                    objSelectCommand.Parameters.Add("@Sequencia", PgSqlType.Integer).Value = pSequencia;
                    // Zero lifts the command time limit.
                    objSelectCommand.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();

                        using (PgSqlDataReader objSelectReader = objSelectCommand.ExecuteReader())
                        {
                            // No matching row is an error rather than an empty result; otherwise
                            // only the first row is read.
                            if (!objSelectReader.HasRows) throw new Exception("Não há registros na tabela");

                            objSelectReader.Read();

                            // Numbers go through ToString first, so a NULL becomes an empty string
                            // and then fails to convert.
                            Retorno.Grupo = Convert.ToInt32(objSelectReader["grupo"].ToString());
                            Retorno.Empresa = Convert.ToInt32(objSelectReader["empresa"].ToString());
                            Retorno.UF = Convert.ToString(objSelectReader["uf"]);
                            Retorno.TipoDocumento = Convert.ToInt32(objSelectReader["tipodocumento"].ToString());
                            Retorno.Sequencia = Convert.ToInt32(objSelectReader["sequencia"].ToString());
                            // Convert.ToDateTime throws on a database NULL, so Select succeeds
                            // only when dtinc, dtalt and dtcancelamento all hold values.
                            Retorno.DtInc = Convert.ToDateTime(objSelectReader["dtinc"]);
                            Retorno.DtAlt = Convert.ToDateTime(objSelectReader["dtalt"]);
                            Retorno.DtCancelamento = Convert.ToDateTime(objSelectReader["dtcancelamento"]);
                            Retorno.XmlEnvio = Convert.ToString(objSelectReader["xmlenvio"]);
                            Retorno.XmlRetorno = Convert.ToString(objSelectReader["xmlretorno"]);
                        }
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
			}
			catch (Exception ex)
			{
				// The new exception has no InnerException, so the original exception's type and
				// stack trace are not kept.
				throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
			}

			return Retorno;
		}

		/// <summary>
		/// Realiza a inserção dos dados na tabela xmldocumentoeletronicoinutilizacao
		/// </summary>
		public void Insert(Types.XmlDocumentoEletronicoInutilizacao xmlDocumentoEletronicoInutilizacao)
		{
			//Instrução
			StringBuilder sSQL = new StringBuilder();

			//Construindo o SQL
			sSQL.Append("INSERT INTO xmldocumentoeletronicoinutilizacao ");
			// sequencia and dtinc come from the SQL itself, so the object's Sequencia and DtInc
			// are ignored, and the new sequence is not written back to it.
			sSQL.Append("(grupo, empresa, uf, tipodocumento, sequencia, dtinc, dtcancelamento, xmlenvio, xmlRetorno) ");
			sSQL.Append("VALUES ");
			sSQL.Append("(@Grupo, @Empresa, @UF, @TipoDocumento, ");
			// The sequence is one above the highest for the same group, company, uf and document
			// type: with 1, 2 and 5 stored, the new row gets 6; with none, it gets 1. The ...Max
			// parameters carry the same values as the outer ones.
			sSQL.Append("(SELECT COALESCE(MAX(sequencia ),0)+1 FROM xmldocumentoeletronicoinutilizacao WHERE grupo=@GrupoMax AND empresa=@EmpresaMax AND uf=@UFMax AND tipodocumento=@TipoDocumentoMax), ");
			// localtimestamp(0) is the server's local time with no fractional seconds.
			sSQL.Append("localtimestamp(0), @DtCancelamento, @XmlEnvio, @XmlRetornoProcessamento) ");

			try
			{
                using (PgSqlCommand objInsertCommand = new PgSqlCommand(sSQL.ToString(), connection))
                {
                    objInsertCommand.Parameters.Add("@Grupo", PgSqlType.Integer).Value = xmlDocumentoEletronicoInutilizacao.Grupo;
                    objInsertCommand.Parameters.Add("@Empresa", PgSqlType.Integer).Value = xmlDocumentoEletronicoInutilizacao.Empresa;
                    objInsertCommand.Parameters.Add("@UF", PgSqlType.VarChar).Value = xmlDocumentoEletronicoInutilizacao.UF;
                    objInsertCommand.Parameters.Add("@TipoDocumento", PgSqlType.Integer).Value = xmlDocumentoEletronicoInutilizacao.TipoDocumento;
                    objInsertCommand.Parameters.Add("@XmlEnvio", PgSqlType.VarChar).Value = xmlDocumentoEletronicoInutilizacao.XmlEnvio;
                    objInsertCommand.Parameters.Add("@XmlRetornoProcessamento", PgSqlType.VarChar).Value = xmlDocumentoEletronicoInutilizacao.XmlRetorno;
                    objInsertCommand.Parameters.Add("@GrupoMax", PgSqlType.Integer).Value = xmlDocumentoEletronicoInutilizacao.Grupo;
                    objInsertCommand.Parameters.Add("@EmpresaMax", PgSqlType.Integer).Value = xmlDocumentoEletronicoInutilizacao.Empresa;
                    objInsertCommand.Parameters.Add("@UFMax", PgSqlType.VarChar).Value = xmlDocumentoEletronicoInutilizacao.UF;
                    objInsertCommand.Parameters.Add("@TipoDocumentoMax", PgSqlType.Integer).Value = xmlDocumentoEletronicoInutilizacao.TipoDocumento;
                    objInsertCommand.Parameters.Add("@DtCancelamento", PgSqlType.Date).Value = xmlDocumentoEletronicoInutilizacao.DtCancelamento;
                    objInsertCommand.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();

                        objInsertCommand.ExecuteNonQuery();
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
			}
		}

		/// <summary>
		/// Realiza alteração dos dados na tabela xmldocumentoeletronicoinutilizacao
		/// </summary>
		public void Update(Types.XmlDocumentoEletronicoInutilizacao xmlDocumentoEletronicoInutilizacao)
		{
			//Instrução
			StringBuilder sSQL = new StringBuilder();

			//Construindo o SQL
			sSQL.Append("UPDATE xmlDocumentoEletronicoInutilizacao ");
			// Only dtcancelamento and xmlretorno change; the object's key fields only locate the
			// row. The unquoted mixed-case table name folds to lowercase in PostgreSQL, so it
			// names the same table.
			sSQL.Append("SET  dtcancelamento=@DtCancelamento, xmlretorno=@XmlRetorno ");
			sSQL.Append("WHERE grupo=@Grupo AND empresa=@Empresa AND uf=@UF AND tipodocumento=@TipoDocumento ");
			sSQL.Append("AND sequencia=@Sequencia");

			try
			{
                using (PgSqlCommand objUpdateCommand = new PgSqlCommand(sSQL.ToString(), connection))
                {
                    objUpdateCommand.Parameters.Add("@Grupo", PgSqlType.Integer).Value = xmlDocumentoEletronicoInutilizacao.Grupo;
                    objUpdateCommand.Parameters.Add("@Empresa", PgSqlType.Integer).Value = xmlDocumentoEletronicoInutilizacao.Empresa;
                    objUpdateCommand.Parameters.Add("@UF", PgSqlType.VarChar).Value = xmlDocumentoEletronicoInutilizacao.UF;
                    objUpdateCommand.Parameters.Add("@TipoDocumento", PgSqlType.Integer).Value = xmlDocumentoEletronicoInutilizacao.TipoDocumento;
                    objUpdateCommand.Parameters.Add("@Sequencia", PgSqlType.Integer).Value = xmlDocumentoEletronicoInutilizacao.Sequencia;
                    objUpdateCommand.Parameters.Add("@DtCancelamento", PgSqlType.Date).Value = xmlDocumentoEletronicoInutilizacao.DtCancelamento;
                    objUpdateCommand.Parameters.Add("@XmlRetorno", PgSqlType.VarChar).Value = xmlDocumentoEletronicoInutilizacao.XmlRetorno;
                    objUpdateCommand.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();

                        // A key that matches no row updates nothing and raises no error.
                        objUpdateCommand.ExecuteNonQuery();
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
			}
		}

		/// <summary>
		/// Realiza exclusão de dados na tabela xmldocumentoeletronicoinutilizacao
		/// </summary>
		public void Delete(Types.XmlDocumentoEletronicoInutilizacao xmlDocumentoEletronicoInutilizacao)
		{
			//Instrução
			StringBuilder sSQL = new StringBuilder();

			//Construindo o SQL
			sSQL.Append("DELETE FROM xmldocumentoeletronicoinutilizacao ");
			// Rows are matched on the full five-part key, including Sequencia, so the object must
			// carry the number the table assigned.
			sSQL.Append("WHERE grupo=@Grupo AND empresa=@Empresa AND uf=@UF AND tipodocumento=@TipoDocumento ");
			sSQL.Append("AND sequencia=@Sequencia");

			try
			{
                using (PgSqlCommand objDeleteCommand = new PgSqlCommand(sSQL.ToString(), connection))
                {
                    objDeleteCommand.Parameters.Add("@Grupo", PgSqlType.Integer).Value = xmlDocumentoEletronicoInutilizacao.Grupo;
                    objDeleteCommand.Parameters.Add("@Empresa", PgSqlType.Integer).Value = xmlDocumentoEletronicoInutilizacao.Empresa;
                    objDeleteCommand.Parameters.Add("@UF", PgSqlType.VarChar).Value = xmlDocumentoEletronicoInutilizacao.UF;
                    objDeleteCommand.Parameters.Add("@TipoDocumento", PgSqlType.Integer).Value = xmlDocumentoEletronicoInutilizacao.TipoDocumento;
                    objDeleteCommand.Parameters.Add("@Sequencia", PgSqlType.Integer).Value = xmlDocumentoEletronicoInutilizacao.Sequencia;
                    objDeleteCommand.CommandTimeout = 0;

                    try
                    {
                        CreateConnection();
                        // Deleting a row that is not there affects nothing and does not throw.
                        objDeleteCommand.ExecuteNonQuery();
                    }
                    finally
                    {
                        CloseConnection();
                    }
                }
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
			}
		}
	}
}
