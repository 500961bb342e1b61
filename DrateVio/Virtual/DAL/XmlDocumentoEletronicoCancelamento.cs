/*
 * A data-access class for the PostgreSQL table xmldocumentoeletronicocancelamento. It reads rows
 * by their five-part key or by access key, inserts rows, updates a row's cancellation date and
 * return XML, and deletes rows. Every method builds a parameterized command on one shared
 * connection and opens it through CreateConnection. It then releases it through CloseConnection in
 * a finally block. When the instance was built around a caller's transaction connection, those two
 * helpers leave opening and closing to the caller, so the statements run inside that caller's
 * transaction.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Types;

namespace DrateVio.Virtual.DAL
{
	public class XmlDocumentoEletronicoCancelamento
	{
		/// <summary>
		/// Shared by every method; it stays null after the parameterless constructor, so the data
		/// methods need an instance built with one of the other two constructors.
		/// </summary>
		private PgSqlConnection connection;
		/// <summary>
		/// When true, the connection belongs to an outer transaction, so this class must neither
		/// open nor close it.
		/// </summary>
		private bool inTransaction=false;

		#region Contrutores

		/// <summary>
		/// Cria uma instância da classe.
		/// </summary>
		public XmlDocumentoEletronicoCancelamento() 
		{           
		}
		
		/// <summary>
		/// Cria uma instância da classe usando uma determinada String de conexão
		/// </summary>
		/// <param name="connStr">String de conexão</param>
		public XmlDocumentoEletronicoCancelamento(string connStr)
		{
		    // The connection is only created here, not opened; each method opens and closes it
		    // around its own statement.
		    this.connection = new PgSqlConnection(connStr);       
		}
		
		/// <summary>
		/// Cria uma instância da classe usando uma determinada  conexão, para fins de transação
		/// </summary>
		/// <param name="transactionConnection">Conexão da transação</param>
		public XmlDocumentoEletronicoCancelamento(PgSqlConnection transactionConnection)
		{
			// The caller owns this connection and its lifetime; the flag below stops
			// CreateConnection and CloseConnection from touching it.
			this.connection = transactionConnection; 
			this.inTransaction = true;
		}
		#endregion Contrutores

		#region Gerenciamento de Conexão
		private void CreateConnection()
		{
			// A closed connection in transaction mode means the outer transaction is gone, so the
			// call fails instead of silently reopening outside it.
			if (inTransaction && connection.State == System.Data.ConnectionState.Closed)
			{
				// Clearing the flag makes later calls on this instance open and close the
				// connection themselves, as if it had been built from a connection string.
				inTransaction=false;
				throw new Exception("Falha na conexão");
			}
			
			// In standalone mode the connection is opened per call; opening an already open
			// connection here would throw, so calls on one instance must not overlap.
			if(!inTransaction)  
				this.connection.Open();
		}
		/// <summary>
		/// Closing is skipped in transaction mode so the caller can keep issuing statements and
		/// then commit or roll back.
		/// </summary>
		private void CloseConnection()
		{
			if(!inTransaction)
				connection.Close();
		}
		#endregion

		#region Métodos 
		/// <summary>
		///  Retorna os dados da tabela XmlDocumentoEletronicoCancelamento usando filtro informado nos parâmetros. 
		/// </summary>  		
		public List<Types.XmlDocumentoEletronicoCancelamento> Select(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, int pSequencia)
		{
			// An empty list, not null, is returned when no row matches the key.
			List<Types.XmlDocumentoEletronicoCancelamento> lst = new List<Types.XmlDocumentoEletronicoCancelamento>();
    	
			StringBuilder sbSql = new StringBuilder();
			// The columns chaveacesso and numeroprotocolo are not selected, so returned objects
			// leave those properties at their defaults.
			sbSql.Append("SELECT grupo, empresa, uf, tipodocumento, sequencia, dtinc, dtalt, dtcancelamento, xmlenvio, xmlretorno ");
			sbSql.Append("FROM xmldocumentoeletronicocancelamento ");
			// All five key parts are matched, so a result normally holds at most one row, though
			// it is still returned as a list.
			sbSql.Append("WHERE grupo=@Grupo AND empresa=@Empresa AND uf=@UF AND tipodocumento=@TipoDocumento AND sequencia=@Sequencia");
			
			try
			{ 
				using (PgSqlCommand dbCommand = new PgSqlCommand(sbSql.ToString(), connection))
				{ 

					// INPUT PARAMETERS 
					dbCommand.Parameters.Add("@Grupo", PgSqlType.Int).Value = pGrupo;
					dbCommand.Parameters.Add("@Empresa", PgSqlType.Int).Value = pEmpresa;
					dbCommand.Parameters.Add("@UF", PgSqlType.VarChar).Value = pUF;
					dbCommand.Parameters.Add("@TipoDocumento", PgSqlType.Int).Value = pTipoDocumento;
					dbCommand.Parameters.Add("@Sequencia", PgSqlType.Int).Value = pSequencia;

					// EXECUTE QUERY 
					dbCommand.CommandTimeout = 0;
				    // The inner try/finally closes the connection even when the reader throws; the
				    // outer catch then wraps whatever escaped.
				    try
				    {
				    	this.CreateConnection();
						using (PgSqlDataReader dr = dbCommand.ExecuteReader())
						{
							while (dr.Read())
							{
								Types.XmlDocumentoEletronicoCancelamento xmlDocumentoEletronicoCancelamento = new Types.XmlDocumentoEletronicoCancelamento();
								// Key columns are read through ToString and then parsed, so a NULL
								// key value would fail to parse.
								xmlDocumentoEletronicoCancelamento.Grupo = Convert.ToInt32(dr["grupo"].ToString());
								xmlDocumentoEletronicoCancelamento.Empresa = Convert.ToInt32(dr["empresa"].ToString());
								xmlDocumentoEletronicoCancelamento.UF = Convert.ToString(dr["uf"]);
								xmlDocumentoEletronicoCancelamento.TipoDocumento = Convert.ToInt32(dr["tipodocumento"].ToString());
								xmlDocumentoEletronicoCancelamento.Sequencia = Convert.ToInt32(dr["sequencia"].ToString());
								// dtinc is converted without a DBNull check, so this read assumes
								// every row has an insertion timestamp.
								xmlDocumentoEletronicoCancelamento.DtInc = Convert.ToDateTime(dr["dtinc"]);
								// dtalt and dtcancelamento may be NULL; in that case the property
								// keeps whatever default the Types object gives it.
								if (!Convert.IsDBNull(dr["dtalt"])) xmlDocumentoEletronicoCancelamento.DtAlt = Convert.ToDateTime(dr["dtalt"]);
								if (!Convert.IsDBNull(dr["dtcancelamento"])) xmlDocumentoEletronicoCancelamento.DtCancelamento = Convert.ToDateTime(dr["dtcancelamento"]);
								xmlDocumentoEletronicoCancelamento.XmlEnvio = Convert.ToString(dr["xmlenvio"]);
								xmlDocumentoEletronicoCancelamento.XmlRetorno = Convert.ToString(dr["xmlretorno"]);

								// ADICIONA REGISTROS NA COLEÇÃO
								lst.Add(xmlDocumentoEletronicoCancelamento);
							}
						}
					}
					finally
					{
						this.CloseConnection();
					}
				}
			} 
			catch(Exception e)
			{
				// Callers receive a plain Exception whose message is the original message, a tab,
				// then the inner exception's text, which is empty when there was none; the
				// original exception type is not kept.
				throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
			}
			return lst;
		}

		/// <summary>
		///  Insere um registro na tabela XmlDocumentoEletronicoCancelamento. 
		/// </summary>  		
		public void Insert(Types.XmlDocumentoEletronicoCancelamento xmlDocumentoEletronicoCancelamento)
		{      
			StringBuilder sbSql = new StringBuilder();
			sbSql.Append("INSERT INTO xmldocumentoeletronicocancelamento ");
			// The sequencia value is computed by the database, so any Sequencia already set on the
			// object is ignored here.
			sbSql.Append("(grupo, empresa, uf, tipodocumento, sequencia, dtinc, dtcancelamento, xmlenvio, xmlRetorno, chaveacesso, numeroprotocolo) ");
			sbSql.Append("VALUES ");
			sbSql.Append("(@Grupo, @Empresa, @UF, @TipoDocumento, ");
			// Sequence numbering restarts per grupo, empresa, uf and tipodocumento. For example,
			// if those key values already have sequences 1 to 3, the new row gets 4; with no rows,
			// COALESCE turns the NULL max into 0 and the row gets 1.
			sbSql.Append("(SELECT COALESCE(MAX(sequencia ),0)+1 FROM xmldocumentoeletronicocancelamento WHERE grupo=@GrupoMax AND empresa=@EmpresaMax AND uf=@UFMax AND tipodocumento=@TipoDocumentoMax), ");
			// dtinc comes from the server clock, rounded to whole seconds, not from the object's
			// DtInc.
			sbSql.Append("localtimestamp(0), @DtCancelamento, @XmlEnvio, @XmlRetornoProcessamento, @ChaveAcesso, @NumeroProtocolo) ");

			try
			{
				using (PgSqlCommand dbCommand = new PgSqlCommand(sbSql.ToString(), connection))
				{ 
					// INPUT PARAMETERS 
					dbCommand.Parameters.Add("@Grupo", PgSqlType.Int).Value = xmlDocumentoEletronicoCancelamento.Grupo;
					dbCommand.Parameters.Add("@Empresa", PgSqlType.Int).Value = xmlDocumentoEletronicoCancelamento.Empresa;
					dbCommand.Parameters.Add("@UF", PgSqlType.VarChar).Value = xmlDocumentoEletronicoCancelamento.UF;
					dbCommand.Parameters.Add("@TipoDocumento", PgSqlType.Int).Value = xmlDocumentoEletronicoCancelamento.TipoDocumento;
					dbCommand.Parameters.Add("@XmlEnvio", PgSqlType.VarChar).Value = xmlDocumentoEletronicoCancelamento.XmlEnvio;
                    dbCommand.Parameters.Add("@XmlRetornoProcessamento", PgSqlType.VarChar).Value = xmlDocumentoEletronicoCancelamento.XmlRetorno;
                    // The subquery needs its own parameter names, so the same four key values are
                    // bound a second time under the Max suffix.
                    dbCommand.Parameters.Add("@GrupoMax", PgSqlType.Int).Value = xmlDocumentoEletronicoCancelamento.Grupo;
					dbCommand.Parameters.Add("@EmpresaMax", PgSqlType.Int).Value = xmlDocumentoEletronicoCancelamento.Empresa;
					dbCommand.Parameters.Add("@UFMax", PgSqlType.VarChar).Value = xmlDocumentoEletronicoCancelamento.UF;
					dbCommand.Parameters.Add("@TipoDocumentoMax", PgSqlType.Int).Value = xmlDocumentoEletronicoCancelamento.TipoDocumento;
					dbCommand.Parameters.Add("@DtCancelamento", PgSqlType.Date).Value = xmlDocumentoEletronicoCancelamento.DtCancelamento;
					dbCommand.Parameters.Add("@ChaveAcesso", PgSqlType.VarChar).Value = xmlDocumentoEletronicoCancelamento.ChaveAcesso;
					dbCommand.Parameters.Add("@NumeroProtocolo", PgSqlType.BigInt).Value = xmlDocumentoEletronicoCancelamento.NumeroProtocolo;

					// EXECUTE QUERY 
					dbCommand.CommandTimeout = 0;
					try
					{
						// The connection must be open before BeginTransaction and before the lock
						// query can run.
						this.CreateConnection();
						// Inserts are serialized until commit, so each one reads the maximum
						// after the previous insert is visible.
						using (PgSqlTransaction transaction = inTransaction ? null : connection.BeginTransaction())
						{
							// pg_advisory_xact_lock is held until the enclosing transaction ends.
							// With an outer transaction it is held until the caller commits or
							// rolls back, so concurrent inserts wait that long.
							using (PgSqlCommand lockCommand = new PgSqlCommand("SELECT pg_advisory_xact_lock(hashtext('xmldocumentoeletronicocancelamento'))", connection))
							{
								lockCommand.ExecuteNonQuery();
							}
							// The insert must run after the lock so the MAX subquery sees rows
							// committed by any insert that held the lock before it.
							dbCommand.ExecuteNonQuery();
							// Only a transaction begun here is committed; if the insert throws,
							// the transaction is disposed without Commit, and ADO.NET transactions
							// roll back in that case.
							if (transaction != null) transaction.Commit();
						}
                    }
					finally
					{
						this.CloseConnection();
					}
				}
			} 
			catch(Exception e)
			{
				throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
			}            
		}

		/// <summary>
		///  Atualiza um registro na tabela XmlDocumentoEletronicoCancelamento. 
		/// </summary>  
		public void Update(Types.XmlDocumentoEletronicoCancelamento xmlDocumentoEletronicoCancelamento)
		{      
			StringBuilder sbSql = new StringBuilder();
			sbSql.Append("UPDATE xmldocumentoeletronicocancelamento ");
			// Only dtcancelamento and xmlretorno change; the key columns only select the row.
			sbSql.Append("SET  dtcancelamento=@DtCancelamento, xmlretorno=@XmlRetorno ");
			sbSql.Append("WHERE grupo=@Grupo AND empresa=@Empresa AND uf=@UF AND tipodocumento=@TipoDocumento ");
			sbSql.Append("AND sequencia=@Sequencia");

			try
			{
				using (PgSqlCommand dbCommand = new PgSqlCommand(sbSql.ToString(), connection))
				{ 
					// INPUT PARAMETERS 
					dbCommand.Parameters.Add("@Grupo", PgSqlType.Int).Value = xmlDocumentoEletronicoCancelamento.Grupo;
					dbCommand.Parameters.Add("@Empresa", PgSqlType.Int).Value = xmlDocumentoEletronicoCancelamento.Empresa;
					dbCommand.Parameters.Add("@UF", PgSqlType.VarChar).Value = xmlDocumentoEletronicoCancelamento.UF;
					dbCommand.Parameters.Add("@TipoDocumento", PgSqlType.Int).Value = xmlDocumentoEletronicoCancelamento.TipoDocumento;
					dbCommand.Parameters.Add("@Sequencia", PgSqlType.Int).Value = xmlDocumentoEletronicoCancelamento.Sequencia;
					dbCommand.Parameters.Add("@DtCancelamento", PgSqlType.Date).Value = xmlDocumentoEletronicoCancelamento.DtCancelamento;
					dbCommand.Parameters.Add("@XmlRetorno", PgSqlType.VarChar).Value = xmlDocumentoEletronicoCancelamento.XmlRetorno;

					// EXECUTE QUERY 
					dbCommand.CommandTimeout = 0;
					try
					{
						this.CreateConnection();
						// The affected-row count is ignored, so a key that matches no row
						// completes without error.
						dbCommand.ExecuteNonQuery();
                    }
					finally
					{
						this.CloseConnection();
					}
				}
			} 
			catch(Exception e)
			{
				throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
			}
		}

		/// <summary>
		///  Exclui um registro na tabela XmlDocumentoEletronicoCancelamento. 
		/// </summary>  	
		public void Delete(Types.XmlDocumentoEletronicoCancelamento xmlDocumentoEletronicoCancelamento)
		{      
			StringBuilder sbSql = new StringBuilder();
			sbSql.Append("DELETE FROM xmldocumentoeletronicocancelamento ");
			sbSql.Append("WHERE grupo=@Grupo AND empresa=@Empresa AND uf=@UF AND tipodocumento=@TipoDocumento ");
			sbSql.Append("AND sequencia=@Sequencia");

			try
			{
				using (PgSqlCommand dbCommand = new PgSqlCommand(sbSql.ToString(), connection))
				{ 
					// INPUT PARAMETERS 
					dbCommand.Parameters.Add("@Grupo", PgSqlType.Int).Value = xmlDocumentoEletronicoCancelamento.Grupo;
					dbCommand.Parameters.Add("@Empresa", PgSqlType.Int).Value = xmlDocumentoEletronicoCancelamento.Empresa;
					dbCommand.Parameters.Add("@UF", PgSqlType.VarChar).Value = xmlDocumentoEletronicoCancelamento.UF;
					dbCommand.Parameters.Add("@TipoDocumento", PgSqlType.Int).Value = xmlDocumentoEletronicoCancelamento.TipoDocumento;
					dbCommand.Parameters.Add("@Sequencia", PgSqlType.Int).Value = xmlDocumentoEletronicoCancelamento.Sequencia;

					// EXECUTE QUERY 
					dbCommand.CommandTimeout = 0;
					try
					{
						this.CreateConnection();
						// As with Update, deleting a key that does not exist raises no error.
						dbCommand.ExecuteNonQuery();
					}
					finally
					{
						this.CloseConnection();
					}
				}
			} 
			catch(Exception e)
			{
				throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
			}
		}
		
		/// <summary>
		///  Retornar um XmlDocumentoEltronicoCancelamento por Chave de acesso
		/// </summary>
		public Types.XmlDocumentoEletronicoCancelamento SelectByChaveAcesso(string pChaveAcesso)
		{
		    // This instance is returned even when nothing matches, so callers get an object with
		    // default property values rather than null.
		    Types.XmlDocumentoEletronicoCancelamento xmlDocumentoEltronicoCancelamento = new Types.XmlDocumentoEletronicoCancelamento();

            // SELECT * works here because each column is read by name, not by position.
            string sql = "SELECT * FROM xmldocumentoeletronicocancelamento WHERE chaveacesso=@ChaveAcesso";

		    using (PgSqlCommand command = new PgSqlCommand(sql, this.connection))
		    {
		        try
		        {
		            command.Parameters.Add("@ChaveAcesso", PgSqlType.VarChar).Value = pChaveAcesso;
		            command.CommandTimeout = 0;
                    this.CreateConnection();
		            // This call does not wrap exceptions; the catch below rethrows with throw,
		            // which keeps the original exception type and stack trace.
		            using (PgSqlDataReader dr = command.ExecuteReader())
		            {
		                // Only the first matching row is read; any further rows with the same
		                // access key are ignored.
		                if (dr.Read())
		                {
                            xmlDocumentoEltronicoCancelamento.Grupo = Convert.ToInt32(dr["grupo"]);
                            xmlDocumentoEltronicoCancelamento.Empresa = Convert.ToInt32(dr["empresa"]);
                            xmlDocumentoEltronicoCancelamento.UF = Convert.ToString(dr["uf"]);
                            xmlDocumentoEltronicoCancelamento.Sequencia = Convert.ToInt32(dr["sequencia"]);
                            xmlDocumentoEltronicoCancelamento.TipoDocumento = Convert.ToInt32(dr["tipodocumento"]);
                            xmlDocumentoEltronicoCancelamento.DtInc = Convert.ToDateTime(dr["dtinc"]);
                            if (!Convert.IsDBNull(dr["dtalt"])) xmlDocumentoEltronicoCancelamento.DtAlt= Convert.ToDateTime(dr["dtalt"]);
                            if (!Convert.IsDBNull(dr["dtcancelamento"])) xmlDocumentoEltronicoCancelamento.DtCancelamento = Convert.ToDateTime(dr["dtcancelamento"]);
                            xmlDocumentoEltronicoCancelamento.XmlEnvio = Convert.ToString(dr["xmlenvio"]);
                            xmlDocumentoEltronicoCancelamento.XmlRetorno = Convert.ToString(dr["xmlretorno"]);
                            xmlDocumentoEltronicoCancelamento.XmlRetorno = Convert.ToString(dr["xmlretorno"]);
                            xmlDocumentoEltronicoCancelamento.ChaveAcesso = Convert.ToString(dr["chaveacesso"]);
                            // numeroprotocolo is read as a 64-bit value to match the BigInt used
                            // when inserting, and it is skipped when NULL.
                            if(!Convert.IsDBNull(dr["numeroprotocolo"])) xmlDocumentoEltronicoCancelamento.NumeroProtocolo = Convert.ToInt64(dr["numeroprotocolo"]);
		                }
		            }
		        }
		        catch (Exception)
		        {
		            throw;
		        }
		        finally
		        {
		            this.CloseConnection();
		        }
		        
		    }
		    return xmlDocumentoEltronicoCancelamento;
		}
		#endregion 

	}
}
