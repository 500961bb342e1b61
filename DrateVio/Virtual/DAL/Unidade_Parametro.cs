/*
 * Loads the electronic-document parameters of one unit and document type, together with the
 * filial's uf and cnpj and the estado's codigoibge. The values go into static members of
 * DrateVio.Virtual.Types.Unidade_Parametro instead of being returned. Every call overwrites those
 * members, so they are shared by the whole process and hold whatever the latest call wrote.
 * Callers read them after Select returns. The connection mode chosen by the constructor decides
 * whether Select opens and closes the connection itself or relies on a caller's open one.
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
	public class Unidade_Parametro
	{
		PgSqlConnection connection;
		bool inTransaction = false;

		public Unidade_Parametro(string connStr)
		{
			connection = new PgSqlConnection(connStr);
		}

		public Unidade_Parametro(PgSqlConnection transactionConnection)
		{
			connection = transactionConnection;
			inTransaction = true;
		}

		private void CreateConnection()
		{
			// A closed caller connection clears inTransaction before the throw. After that, this
			// instance opens and closes that connection on its own, starting with the finally in
			// Select.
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

		public void Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pTipoDocumento)
		{
			StringBuilder strSQL = new StringBuilder();

			strSQL.Append("SELECT unidade_parametro.Emitirdocumentoeletronico, ");
			strSQL.Append("unidade_parametro.orientacaoformulariodocumentoeletronico, ");
			strSQL.Append("unidade_parametro.contingenciaDocumentoEletronico, ");
			strSQL.Append("unidade_parametro.enviarXmlAposAutorizacao, ");
			strSQL.Append("filial.uf, ");
			strSQL.Append("filial.cnpj, ");
			strSQL.Append("unidade_parametro.diferenciadornumeropadrao, ");
			strSQL.Append("estado.codigoibge, ");
			strSQL.Append("unidade_parametro.nomeformulario, ");
			strSQL.Append("unidade_parametro.nomeformulariocce, ");
			strSQL.Append("unidade_parametro.nomeformulariodocumentoeletronico ");
			strSQL.Append("FROM unidade_parametro ");
			strSQL.Append("JOIN filial ON unidade_parametro.grupo = filial.grupo ");
			strSQL.Append("AND unidade_parametro.empresa = filial.empresa ");
			strSQL.Append("AND unidade_parametro.filial  = filial.codigo ");
			// Both joins are inner joins. A parameter row whose filial has no match in filial, or
			// whose country and uf have no match in estado, yields no rows and so leads to the
			// exception below.
			strSQL.Append("JOIN estado ON estado.pais = filial.pais ");
			strSQL.Append("AND estado.sigla = filial.uf ");
			strSQL.AppendFormat("WHERE  unidade_parametro.grupo = {0} ", pGrupo);
			strSQL.AppendFormat("AND unidade_parametro.empresa = {0} ", pEmpresa);
			strSQL.AppendFormat("AND unidade_parametro.filial = {0} ", pFilial);
			strSQL.AppendFormat("AND unidade_parametro.unidade = {0} ", pUnidade);
			// Integer filters are written into the SQL text. For example, pTipoDocumento 55
			// appends "AND unidade_parametro.tipodocumento = 55 ".
			strSQL.AppendFormat("AND unidade_parametro.tipodocumento = {0} ", pTipoDocumento);

			try
			{
				PgSqlCommand cmd = new PgSqlCommand(strSQL.ToString(), connection);
				cmd.CommandTimeout = 0;

				CreateConnection();

				using (PgSqlDataReader reader = cmd.ExecuteReader())
				{
					// This exception is itself caught below and rewrapped. Callers therefore see
					// this message followed by a tab, and the inner-exception text is empty.
					if (!reader.HasRows) throw new Exception("Não existe registros no parâmetro da unidade informada");

					// When several rows match, only the first is used.
					reader.Read();

					// The key fields come from the arguments, which the WHERE clause makes equal
					// to the row's values.
					DrateVio.Virtual.Types.Unidade_Parametro.Grupo = pGrupo;
					DrateVio.Virtual.Types.Unidade_Parametro.Empresa = pEmpresa;
					DrateVio.Virtual.Types.Unidade_Parametro.Filial = pFilial;
					DrateVio.Virtual.Types.Unidade_Parametro.Unidade = pUnidade;
					DrateVio.Virtual.Types.Unidade_Parametro.TipoDocumento = pTipoDocumento;
					
					// Convert.ToInt32 throws on a database null, so the integer columns read here
					// must be filled for the load to succeed.
					DrateVio.Virtual.Types.Unidade_Parametro.Emitirdocumentoeletronico = Convert.ToInt32(reader["emitirdocumentoeletronico"]);
					DrateVio.Virtual.Types.Unidade_Parametro.OrientacaoFormularioDocumentoEletronico = Convert.ToInt32(reader["orientacaoformulariodocumentoeletronico"]);
					// The result is true only when the stored value equals Enumerador.SimNao.Sim;
					// every other number gives false.
					DrateVio.Virtual.Types.Unidade_Parametro.ContingenciaDocumentoEletronico = (Convert.ToInt32(reader["contingenciaDocumentoEletronico"]) == (int)Enumerador.SimNao.Sim ? true : false);
					DrateVio.Virtual.Types.Unidade_Parametro.UFEmissor = Convert.ToString(reader["uf"]);
					DrateVio.Virtual.Types.Unidade_Parametro.CnpjEmitente = Convert.ToString(reader["cnpj"]);
					DrateVio.Virtual.Types.Unidade_Parametro.DiferenciadorNumeroPadrao = Convert.ToInt32(reader["diferenciadornumeropadrao"]);
					DrateVio.Virtual.Types.Unidade_Parametro.CodigoIBGEEstado = Convert.ToString(reader["codigoibge"]);
					DrateVio.Virtual.Types.Unidade_Parametro.EnviarXmlAposAutorizacao = Convert.ToInt32(reader["enviarXmlAposAutorizacao"]);
					DrateVio.Virtual.Types.Unidade_Parametro.NomeFormulario = Convert.ToString(reader["nomeformulario"]);
					DrateVio.Virtual.Types.Unidade_Parametro.NomeFormularioCCe = Convert.ToString(reader["nomeformulariocce"]);
					DrateVio.Virtual.Types.Unidade_Parametro.NomeFormularioDocumentoEletronico = Convert.ToString(reader["nomeformulariodocumentoeletronico"]);
				}
			}
			catch (Exception ex)
			{
				// Any failure, including the no-rows case, becomes a plain Exception with the
				// message and inner-exception text joined by a tab. Static members assigned before
				// the failure keep their new values.
				throw new Exception(string.Format("{0}\t{1}", ex.Message, ex.InnerException));
			}
			finally
			{
				CloseConnection();
			}
		}
	}
}
