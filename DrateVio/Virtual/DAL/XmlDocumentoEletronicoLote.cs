/*
 * Reads and writes rows of the PostgreSQL table xmldocumentoeletronicolote through a Devart
 * PgSqlConnection, where each row is found by grupo, empresa, uf, tipodocumento and numerolote and
 * holds the sent XML, the send reply and the processing reply. Every public method builds its SQL,
 * calls CreateConnection just before executing and CloseConnection in its finally block. An
 * instance built from a connection string therefore opens and closes its own connection on each
 * call. An instance handed an existing connection never opens or closes it, leaving that to
 * whoever owns the shared transaction. SelectXmlEnvio alone reaches the lot row through the
 * conhecimento table, starting from an access key.
 */
using System;
using System.Text;
using System.Data;
using Devart.Data.PostgreSql;
using DrateVio.Virtual.Types;
namespace DrateVio.Virtual.DAL
{
	public class XmlDocumentoEletronicoLote
	{
		/// <summary>
		/// Set only by the two constructors with arguments; the parameterless constructor leaves it
		/// unassigned.
		/// </summary>
		private PgSqlConnection connection;
		/// <summary>
		/// True means the connection belongs to the caller, so CreateConnection and CloseConnection
		/// must not open or close it.
		/// </summary>
		bool inTransaction = false;
		public XmlDocumentoEletronicoLote()
		{
		}
		public XmlDocumentoEletronicoLote(string connStr)
		{
			connection = new PgSqlConnection(connStr);
		}
		/// <summary>
		/// Shares the caller's connection, which the caller must already have opened, so that these
		/// commands join whatever transaction runs on it.
		/// </summary>
		public XmlDocumentoEletronicoLote(PgSqlConnection TransactionConnection)
		{
			connection = TransactionConnection;
			inTransaction = true;
		}
		/// <summary>
		/// Must run after the command is built and before it executes. For an owned connection it
		/// opens it. For a shared connection it only checks that it is still open.
		/// </summary>
		private void CreateConnection()
		{
			// A shared connection found closed clears the flag before throwing, so later calls on
			// this same instance open and close the connection themselves.
			if(inTransaction && connection.State == ConnectionState.Closed)
			{
				inTransaction=false;
				throw new Exception("Falha na conexão");
			}
			if(!inTransaction)
				connection.Open();
		}
		/// <summary>
		/// Paired with CreateConnection in every finally block; a shared connection is left open so
		/// the caller's transaction survives across calls.
		/// </summary>
		private void CloseConnection()
		{
			if (!inTransaction)
				connection.Close();
		}

		#region SELECT
		
		/// <summary>
		/// Joins conhecimento to the lot table on the five key columns, with
		/// conhecimento.ufemissorcte matched to uf and numerolotecte matched to numerolote. This
		/// finds the lot XML that contains the document with the given access key.
		/// </summary>
		public Types.XmlDocumentoEletronicoLote SelectXmlEnvio(string chaveAcesso)
		{
			// EXECUTE THE COMMAND
			StringBuilder query = new StringBuilder();
			query.Append("SELECT conhecimento.grupo, ");
            query.Append("    conhecimento.empresa, ");
            query.Append("    conhecimento.ufemissorcte, ");
            query.Append("    conhecimento.tipodocumento, ");
            query.Append("    conhecimento.numerolotecte, ");
            query.Append("    xmldocumentoeletronicolote.xmlenvio ");
            query.Append("FROM conhecimento ");
            query.Append("JOIN xmldocumentoeletronicolote ");
            query.Append("    ON conhecimento.grupo = xmldocumentoeletronicolote.grupo ");
            query.Append("    AND conhecimento.empresa = xmldocumentoeletronicolote.empresa ");
            query.Append("    AND conhecimento.ufemissorcte = xmldocumentoeletronicolote.uf ");
            query.Append("    AND conhecimento.tipodocumento = xmldocumentoeletronicolote.tipodocumento ");
            query.Append("    AND conhecimento.numerolotecte = xmldocumentoeletronicolote.numerolote ");
			query.Append("WHERE conhecimento.chaveacessocte = @chaveacesso ");
			
			// A null access key is sent as an empty string, so it matches no row instead of
			// failing on a null parameter.
			try
			{
				using (PgSqlCommand cmd = new PgSqlCommand(query.ToString(), connection))
				{
					// A timeout of zero lets the command wait without limit; every method in this
					// class sets it the same way.
					cmd.CommandTimeout = 0;
					cmd.Parameters.Add("@chaveacesso", PgSqlType.VarChar).Value = chaveAcesso ?? string.Empty;
					CreateConnection();
					using(PgSqlDataReader dr = cmd.ExecuteReader())
					{
						// The result of Read is not checked, so when no conhecimento matches,
						// reading dr[0] throws and the catch below rewraps that error.
						dr.Read();
						return new Types.XmlDocumentoEletronicoLote
						{
							Grupo = Convert.ToInt32(dr[0]),
							Empresa = Convert.ToInt32(dr[1]),
							UF = Convert.ToString(dr[2]),
							TipoDocumento = Convert.ToInt32(dr[3]),
	                        NumeroLote = Convert.ToInt64(dr[4]),
							XmlEnvio = Convert.ToString(dr[5])
						};
					}
				}
			}
			catch (Exception err)
			{
				// Callers get a plain Exception whose message is the original message, a tab, then
				// the inner exception's text, which is empty when there is none.
				throw new Exception(string.Format("{0}\t{1}", err.Message, err.InnerException));
			}
			finally
			{
				CloseConnection();
			}
		}
		#endregion
        /// <summary>
        /// Answers whether a lot row exists for the key. With pRetornoProcessamento true it also
        /// requires a non-empty processing reply. For example, a row whose xmlretornoprocessamento
        /// is null gives true when the flag is false and false when it is true.
        /// </summary>
        public bool PossuiXml(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, bool pRetornoProcessamento)
		{
			// EXECUTE THE COMMAND
			StringBuilder query = new StringBuilder();
			query.Append("SELECT COUNT(grupo) ");
			query.Append("FROM xmldocumentoeletronicolote ");
			// The numeric key parts are written straight into the SQL text, while uf goes through
			// a parameter; the other key-based methods build their WHERE clauses the same way.
			query.AppendFormat("WHERE grupo = {0} ", pGrupo);
			query.AppendFormat("AND empresa = {0} ", pEmpresa);
			query.Append("AND uf = @uf ");
			query.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);
			query.AppendFormat("AND numerolote = {0} ", pNumeroLote);
            if (pRetornoProcessamento)
                query.Append("AND xmlretornoprocessamento IS NOT NULL AND xmlretornoprocessamento != '' ");
			try
			{
				using (PgSqlCommand cmd = new PgSqlCommand(query.ToString(), connection))
				{
					cmd.CommandTimeout = 0;
					cmd.Parameters.Add("@uf", PgSqlType.VarChar).Value = pUF ?? string.Empty;
					CreateConnection();
					// PostgreSQL COUNT returns bigint, so the scalar is unboxed as long, not int.
					var result = (long)cmd.ExecuteScalar();
					return result > 0;
				}
			}
			catch (Exception err)
			{
				throw new Exception(string.Format("{0}\t{1}", err.Message, err.InnerException));
			}
			finally
			{
				CloseConnection();
			}
		}
        
		/// <summary>
		/// Returns a new object even when no row matches, so callers must check its contents rather
		/// than compare with null. On a match, the key fields are copied from the arguments, not
		/// read back from the row.
		/// </summary>
		public Types.XmlDocumentoEletronicoLote Select(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote)
		{
			Types.XmlDocumentoEletronicoLote newXmlDocumentoEletronicoLote = new Types.XmlDocumentoEletronicoLote();
			
			// EXECUTE THE COMMAND
			StringBuilder query = new StringBuilder();
            query.Append("SELECT grupo, ");
            query.Append("empresa, ");
            query.Append("uf, ");
            query.Append("tipodocumento, ");
            query.Append("numerolote, ");
			query.Append("dtinc, ");
			query.Append("dtalt, ");
			query.Append("xmlenvio, ");
			query.Append("xmlretornoenvio, ");
			query.Append("xmlretornoprocessamento ");
            query.Append("FROM xmldocumentoeletronicolote ");
            query.AppendFormat("WHERE grupo = {0} ", pGrupo);
            query.AppendFormat("AND empresa = {0} ", pEmpresa);
            query.Append("AND uf = @uf ");
            query.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);
			query.AppendFormat("AND numerolote = {0}", pNumeroLote);
			
			try
			{
				using (PgSqlCommand cmd = new PgSqlCommand(query.ToString(), connection))
				{
					cmd.CommandTimeout = 0;
					cmd.Parameters.Add("@uf", PgSqlType.VarChar).Value = pUF ?? string.Empty;
					CreateConnection();
					using(PgSqlDataReader dr = cmd.ExecuteReader())
					{
						if (dr.HasRows)
						{
							dr.Read();
	                        newXmlDocumentoEletronicoLote.Grupo = pGrupo;
	                        newXmlDocumentoEletronicoLote.Empresa = pEmpresa;
	                        newXmlDocumentoEletronicoLote.UF = pUF;
	                        newXmlDocumentoEletronicoLote.TipoDocumento = pTipoDocumento;
							newXmlDocumentoEletronicoLote.NumeroLote = pNumeroLote;
							// dtinc is converted without a DBNull check, unlike the columns below
							// it; Insert always fills it.
							newXmlDocumentoEletronicoLote.DtInc = Convert.ToDateTime(dr["dtinc"]);
							// Nullable columns are assigned only when present, so the object's
							// defaults stand for database nulls.
							if(!Convert.IsDBNull(dr["dtalt"]))newXmlDocumentoEletronicoLote.DtAlt = Convert.ToDateTime(dr["dtalt"]);
							if(!Convert.IsDBNull(dr["xmlenvio"]))newXmlDocumentoEletronicoLote.XmlEnvio = Convert.ToString(dr["xmlenvio"]);
							if(!Convert.IsDBNull(dr["xmlretornoenvio"]))newXmlDocumentoEletronicoLote.XmlRetornoEnvio = Convert.ToString(dr["xmlretornoenvio"]);
							if(!Convert.IsDBNull(dr["xmlretornoprocessamento"]))newXmlDocumentoEletronicoLote.XmlRetornoProcessamento = Convert.ToString(dr["xmlretornoprocessamento"]);
						}
					}
				}
			}
			catch (Exception err)
			{
				throw new Exception(string.Format("{0}\t{1}", err.Message, err.InnerException));
			}
			finally
			{
				CloseConnection();
			}
				
			return newXmlDocumentoEletronicoLote;
		}
		
        /// <summary>
        /// Loads only the three XML columns for the key and leaves the key fields of the result at
        /// their defaults.
        /// </summary>
        public Types.XmlDocumentoEletronicoLote SelectXmlNode(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote)
        {
            Types.XmlDocumentoEletronicoLote newXmlDocumentoEletronicoLote = new Types.XmlDocumentoEletronicoLote();
            
            // EXECUTE THE COMMAND
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            query.Append("xmlenvio, ");
            query.Append("xmlretornoenvio, ");
            query.Append("xmlretornoprocessamento ");
            query.Append("FROM xmldocumentoeletronicolote ");
            query.AppendFormat("WHERE grupo = {0} ", pGrupo);
            query.AppendFormat("AND empresa = {0} ", pEmpresa);
            query.Append("AND uf = @uf ");
            query.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);
            query.AppendFormat("AND numerolote = {0}", pNumeroLote);
            
            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(query.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    cmd.Parameters.Add("@uf", PgSqlType.VarChar).Value = pUF ?? string.Empty;
                    CreateConnection();
                    using(PgSqlDataReader dr = cmd.ExecuteReader())
                    {
                        if (!dr.HasRows)
                        {
                            // A missing row is signalled by this exact message, which the catch
                            // below keeps unchanged so callers can compare against it.
                            throw new Exception("WithoutXML");
                        }
                        dr.Read();
                        // Convert.ToString turns a database null into an empty string here, so
                        // these fields are never null after a successful read.
                        newXmlDocumentoEletronicoLote.XmlEnvio = Convert.ToString(dr["xmlenvio"]);
                        newXmlDocumentoEletronicoLote.XmlRetornoEnvio = Convert.ToString(dr["xmlretornoenvio"]);
                        newXmlDocumentoEletronicoLote.XmlRetornoProcessamento = Convert.ToString(dr["xmlretornoprocessamento"]);
                    }
                }
            }
            catch (Exception err)
            {
                // Unlike the other select methods, only the message is kept, without the inner
                // exception text.
                throw new Exception(err.Message);
            }
            finally
            {
                CloseConnection();
            }
            
            return newXmlDocumentoEletronicoLote;
        }
        
		#region INSERT
        /// <summary>
        /// Executes the caller's complete statement text with no parameters, under the same open
        /// and close rule as the other methods.
        /// </summary>
        public void Insert(string query)
        {
            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(query.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    CreateConnection();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception err)
            {
                // Passes the same exception object on instead of wrapping it; all three Insert
                // overloads behave this way.
                throw (err);
            }
            finally
            {
                CloseConnection();
            }
        }
        
        /// <summary>
        /// Creates a lot row holding only the sent XML; both reply columns are left for later
        /// updates.
        /// </summary>
        public void Insert(int grupo, int empresa, string uf, int tipoDocumento, long numeroLote, string xmlEnvio)
		{
			// EXECUTE THE COMMAND
			StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO xmldocumentoeletronicolote ");
            query.Append("(grupo, empresa, uf, tipodocumento, numerolote, dtinc, xmlenvio ");
            query.Append(") VALUES (");
            query.AppendFormat("{0}, ", grupo);
            query.AppendFormat("{0}, ", empresa);
            query.Append("@uf, ");
            query.AppendFormat("{0}, ", tipoDocumento);
            query.AppendFormat("{0}, ", numeroLote);
            // dtinc takes the server's local time with the fractional seconds dropped, not the
            // client clock.
            query.Append("localtimestamp(0)");
			query.Append(", @xmlenvio)");
			
			try
			{
				using (PgSqlCommand cmd = new PgSqlCommand(query.ToString(), connection))
				{
					cmd.CommandTimeout = 0;
					cmd.Parameters.Add("@uf", PgSqlType.VarChar).Value = uf ?? string.Empty;
					// Null uf or XML is stored as an empty string.
					cmd.Parameters.Add("@xmlenvio", PgSqlType.VarChar).Value = xmlEnvio ?? string.Empty;
					CreateConnection();
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception err)
			{
				throw (err);
			}
			finally
			{
				CloseConnection();
			}
		}

 		/// <summary>
 		/// Same insert as the overload above, but every value, including the numeric key parts,
 		/// goes through a typed parameter taken from the object.
 		/// </summary>
 		public void Insert(Types.XmlDocumentoEletronicoLote xml)
 		{
 			// EXECUTE THE COMMAND
 			StringBuilder query = new StringBuilder();
 			query.Append("INSERT INTO xmldocumentoeletronicolote ");
 			query.Append("(grupo, empresa, uf, tipodocumento, numerolote, dtinc, xmlenvio ");
 			query.Append(") VALUES (");
 			query.AppendFormat("@grupo, @empresa, @uf, @tipodocumento, @numerolote, localtimestamp(0), @xmlenvio)");

 			try
 			{
                using (PgSqlCommand cmd = new PgSqlCommand(query.ToString(), connection))
                {
 					cmd.CommandTimeout = 0;

 					cmd.Parameters.Add("@grupo", PgSqlType.Int).Value = xml.Grupo;
 					cmd.Parameters.Add("@empresa", PgSqlType.Int).Value = xml.Empresa;
 					// The parameter is declared with size 2, matching a two-letter state code.
 					cmd.Parameters.Add("@uf", PgSqlType.VarChar, 2).Value = xml.UF;
 					cmd.Parameters.Add("@tipodocumento", PgSqlType.Int).Value = xml.TipoDocumento;
 					cmd.Parameters.Add("@numerolote", PgSqlType.BigInt).Value = xml.NumeroLote;
 					cmd.Parameters.Add("@xmlenvio", PgSqlType.VarChar).Value = xml.XmlEnvio;

 					CreateConnection();
 					cmd.ExecuteNonQuery();
                }
 			}
 			catch (Exception err)
 			{
 				throw (err);
 			}
 			finally
 			{
 				CloseConnection();
 			}
 		}
		#endregion
		
		#region UPDATE
		/// <summary>
		/// Overwrites only the processing reply of the row with this key. If no row matches,
		/// nothing changes and no error is raised.
		/// </summary>
		public void UpdateRetornoProcessamento(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, string pRetornoProcessamento)
		{
			// EXECUTE THE COMMAND
			StringBuilder query = new StringBuilder();
			query.Append("UPDATE xmldocumentoeletronicolote ");
			query.AppendFormat("SET xmlretornoprocessamento = @RetornoProcessamento ");
			query.AppendFormat("WHERE grupo = {0} ", pGrupo);
			query.AppendFormat("AND empresa = {0} ", pEmpresa);
			query.Append("AND uf = @uf ");
			query.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);
			query.AppendFormat("AND numerolote = {0}", pNumeroLote);
			
			try
			{
				using (PgSqlCommand cmd = new PgSqlCommand(query.ToString(), connection))
				{
					cmd.CommandTimeout = 0;
					cmd.Parameters.Add("@RetornoProcessamento", PgSqlType.VarChar).Value = pRetornoProcessamento;
					cmd.Parameters.Add("@uf", PgSqlType.VarChar).Value = pUF ?? string.Empty;
					CreateConnection();
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception err)
			{
				throw new Exception(string.Format("{0}\t{1}", err.Message, err.InnerException));
			}
			finally
			{
				CloseConnection();
			}
		}
        
        /// <summary>
        /// Always overwrites xmlenvio, with a null value stored as an empty string. Each reply
        /// column is updated only when the object holds non-empty text, so an empty or null reply
        /// keeps whatever the row already has.
        /// </summary>
        public void Update(Types.XmlDocumentoEletronicoLote xmlDocumentoEletronicoLote)
        {
            // EXECUTE THE COMMAND
            StringBuilder query = new StringBuilder();
            query.Append("UPDATE xmldocumentoeletronicolote ");
            query.Append("SET xmlenvio = @xmlenvio ");
            // The SET clause is assembled conditionally, so the first assignment has no leading
            // comma and each optional one adds its own.
            if (!string.IsNullOrEmpty(xmlDocumentoEletronicoLote.XmlRetornoEnvio))
                query.Append(", xmlretornoenvio = @xmlretornoenvio ");
            if (!string.IsNullOrEmpty(xmlDocumentoEletronicoLote.XmlRetornoProcessamento))
                query.Append(", xmlretornoprocessamento = @xmlretornoprocessamento ");
            query.AppendFormat("WHERE grupo = {0} ", xmlDocumentoEletronicoLote.Grupo);
            query.AppendFormat("AND empresa = {0} ", xmlDocumentoEletronicoLote.Empresa);
            query.Append("AND uf = @uf ");
            query.AppendFormat("AND tipodocumento = {0} ", xmlDocumentoEletronicoLote.TipoDocumento);
            query.AppendFormat("AND numerolote = {0}", xmlDocumentoEletronicoLote.NumeroLote);
            
            try
            {
                using (PgSqlCommand cmd = new PgSqlCommand(query.ToString(), connection))
                {
                    cmd.CommandTimeout = 0;
                    cmd.Parameters.Add("@xmlenvio", PgSqlType.VarChar).Value = xmlDocumentoEletronicoLote.XmlEnvio ?? string.Empty;
                    // These checks repeat the ones used while building the SET clause, so every
                    // placeholder in the SQL gets exactly one parameter.
                    if (!string.IsNullOrEmpty(xmlDocumentoEletronicoLote.XmlRetornoEnvio))
                        cmd.Parameters.Add("@xmlretornoenvio", PgSqlType.VarChar).Value = xmlDocumentoEletronicoLote.XmlRetornoEnvio;
                    if (!string.IsNullOrEmpty(xmlDocumentoEletronicoLote.XmlRetornoProcessamento))
                        cmd.Parameters.Add("@xmlretornoprocessamento", PgSqlType.VarChar).Value = xmlDocumentoEletronicoLote.XmlRetornoProcessamento;
                    cmd.Parameters.Add("@uf", PgSqlType.VarChar).Value = xmlDocumentoEletronicoLote.UF ?? string.Empty;
                    CreateConnection();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception err)
            {
                throw new Exception(string.Format("{0}\t{1}", err.Message, err.InnerException));
            }
            finally
            {
                CloseConnection();
            }
        }
        
		#endregion
		
		#region DELETE
        /// <summary>
        /// Removes the row or rows matching the five-part key. A key with no match completes
        /// without error.
        /// </summary>
        public void Delete(int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote)
		{
			StringBuilder query = new StringBuilder();
			query.Append("DELETE FROM xmldocumentoeletronicolote ");
			query.AppendFormat("WHERE grupo = {0} ", pGrupo);
			query.AppendFormat("AND empresa = {0} ", pEmpresa);
			query.Append("AND uf = @uf ");
			query.AppendFormat("AND tipodocumento = {0} ", pTipoDocumento);
			query.AppendFormat("AND numerolote = {0}", pNumeroLote);
			
			try
			{
				using (PgSqlCommand cmd = new PgSqlCommand(query.ToString(), connection))
				{
					cmd.CommandTimeout = 0;
					cmd.Parameters.Add("@uf", PgSqlType.VarChar).Value = pUF ?? string.Empty;
					CreateConnection();
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception err)
			{
				throw new Exception(string.Format("{0}\t{1}", err.Message, err.InnerException));
			}
			finally
			{
				CloseConnection();
			}
		}
		#endregion

	}
}
