/*
 * Reads and updates rows of the PostgreSQL table fatura, identified by the five-part key grupo,
 * empresa, filial, unidade and sequencia. Update stores two query-string texts on one row.
 * SelectbyQueryString finds a row's key by either of those texts and then calls Select, which
 * loads the row together with a form name taken from the unit or bank parameter tables. An
 * instance built from a connection string opens and closes its own connection per call, while one
 * built on a caller's connection leaves it open.
 */
namespace DrateVio.Virtual.DAL {
  using System;
  using System.Text;
  using Devart.Data.PostgreSql;
  using DrateVio.Virtual.Types;

  public class Fatura {
    PgSqlConnection connection;
    /// <summary>
    /// Set by the second constructor; while true, CreateConnection and CloseConnection leave the
    /// connection alone.
    /// </summary>
    bool inTransaction = false;

    public Fatura(string connStr) {
      connection = new PgSqlConnection(connStr);
    }

    public Fatura(PgSqlConnection transactionConnection) {
      connection = transactionConnection;
      inTransaction = true;
    }

    //Funções para controle do estado da conexão
    private void CreateConnection() {
      // A closed borrowed connection fails here. Clearing the flag first means later calls open
      // and close the connection themselves.
      if (inTransaction && connection.State == System.Data.ConnectionState.Closed) {
        inTransaction = false;
        throw new Exception("Falha na conexão");
      }

      if (!inTransaction) { connection.Open(); }
    }

    private void CloseConnection() {
      if (!inTransaction) { connection.Close(); }
    }

    /// <summary>
    /// Writes the two query-string texts onto the row with the given key; a null text is stored as
    /// an empty string. The key values are ints written straight into the SQL text, while the two
    /// texts are bound parameters. A key that matches no row raises no error, since the
    /// affected-row count from ExecuteNonQuery is not read.
    /// </summary>
    public void Update(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia, string pQueryStringCTe, string pQueryStringFatura) {
      StringBuilder query = new StringBuilder();

      query.Append("UPDATE fatura ");
      query.Append("SET querystringcte = :querystringcte, ");
      query.Append("querystringfatura = :querystringfatura ");
      query.AppendFormat("WHERE grupo = {0} ", pGrupo);
      query.AppendFormat("AND empresa = {0} ", pEmpresa);
      query.AppendFormat("AND filial = {0} ", pFilial);
      query.AppendFormat("AND unidade = {0} ", pUnidade);
      query.AppendFormat("AND sequencia = {0} ", pSequencia);

      try {
        using (PgSqlCommand command = new PgSqlCommand(query.ToString(), connection)) {
          command.CommandTimeout = 0;
          command.Parameters.AddWithValue("querystringcte", (object)pQueryStringCTe ?? string.Empty);
          command.Parameters.AddWithValue("querystringfatura", (object)pQueryStringFatura ?? string.Empty);
          try {
            CreateConnection();
            command.ExecuteNonQuery();
          } finally {
            CloseConnection();
          }
        }
      } catch (Exception e) {
        // Failures, including the connection failure from CreateConnection, surface as a plain
        // Exception carrying the original message and, after a tab, its inner exception.
        throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
      }
    }
    /// <summary>
    /// Loads the invoice whose stored query string (for the invoice copy or for its documents'
    /// copy) is the given text, through Select; the issuer differentiator and the user come from
    /// the same row. No match throws.
    /// </summary>
    public DrateVio.Virtual.Types.Fatura SelectbyQueryString(string pQueryString) {
      StringBuilder query = new StringBuilder();

      query.Append("SELECT grupo, empresa, filial, unidade, sequencia, diferenciadornumero, usuario ");
      query.Append("FROM fatura ");
      // One parameter is bound to both placeholders, so the text is matched against either column.
      query.Append("WHERE querystringfatura = @QueryString OR querystringcte = @QueryString ");

      int grupo, empresa, filial, unidade, sequencia;
      int? diferenciadorNumero, codigoUsuario;
      try {
        using (PgSqlCommand command = new PgSqlCommand(query.ToString(), connection)) {
          command.CommandTimeout = 0;
          command.Parameters.Add("@QueryString", PgSqlType.VarChar).Value = pQueryString;
          try {
            CreateConnection();
            using (PgSqlDataReader reader = command.ExecuteReader()) {
              // Only the first matching row is used. No match throws, and the catch below rewraps
              // that exception like any other.
              if (!reader.Read())
                throw new Exception("Fatura não encontrada");
              grupo = Convert.ToInt32(reader["grupo"]);
              empresa = Convert.ToInt32(reader["empresa"]);
              filial = Convert.ToInt32(reader["filial"]);
              unidade = Convert.ToInt32(reader["unidade"]);
              sequencia = Convert.ToInt32(reader["sequencia"]);
              // These two are kept as int? so that a missing value stays null instead of becoming
              // a number.
              diferenciadorNumero = BancoDados.Cast.ToNullableInt32(reader["diferenciadornumero"]);
              codigoUsuario = BancoDados.Cast.ToNullableInt32(reader["usuario"]);
            }
          } finally {
            // Closing here lets Select open an owned connection again, since opening a connection
            // that is already open throws.
            CloseConnection();
          }
        }
      } catch (Exception e) {
        throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
      }

      // Select does not read diferenciadornumero or usuario, so the values from the first query
      // are copied onto its result.
      DrateVio.Virtual.Types.Fatura fatura = Select(grupo, empresa, filial, unidade, sequencia);
      fatura.DiferenciadorNumero = diferenciadorNumero;
      fatura.CodigoUsuario = codigoUsuario;
      return fatura;
    }

    /// <summary>
    /// Loads the row with the given key; the five key properties are filled from the arguments, not
    /// from the row.
    /// </summary>
    public DrateVio.Virtual.Types.Fatura Select(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia) {
      StringBuilder query = new StringBuilder();

      query.Append("SELECT fatura.grupo, ");
      query.Append("fatura.empresa, ");
      query.Append("fatura.filial, ");
      query.Append("fatura.unidade, ");
      query.Append("fatura.sequencia, ");
      query.Append("fatura.dtVencimento, ");
      // When tipopagamento is 1, the form name comes from Banco_parametro.nomeformulariobloqueto,
      // otherwise from unidade_parametro.nomeformulariofaturaduplicata. Because Banco_parametro is
      // a LEFT JOIN, a bank with no parameter row gives NULL in the first case.
      query.Append("CASE ");
      query.Append("    WHEN tipopagamento = 1 ");
      query.Append("    THEN Banco_parametro.nomeformulariobloqueto ");
      query.Append("    ELSE unidade_parametro.nomeformulariofaturaduplicata ");
      query.Append("END AS nomeFormulario , ");
      query.Append("fatura.numero, ");
      // NULLs in the bank and carteira fields become 0 or an empty string, so the Convert calls
      // below always receive a value.
      query.Append("COALESCE(fatura.banco,0) as banco, ");
      query.Append("COALESCE(fatura.agencia,'') as agencia, ");
      query.Append("COALESCE(fatura.conta,'') as conta, ");
      query.Append("COALESCE(fatura.filialCarteira,0) as filialcarteira, ");
      query.Append("COALESCE(fatura.unidadeCarteira,0) as unidadecarteira,  ");
      query.Append("COALESCE(fatura.posicaoCNAB, 0) as posicaoCNAB, ");
      query.Append("fatura.tipoPagamento,");
      query.Append("fatura.querystringfatura, ");
      query.Append("fatura.querystringcte, ");
      query.Append("fatura.cliente, ");
      query.Append("fatura.tipocontato, ");
      query.Append("fatura.tipocontatocategoria ");
      query.Append("FROM fatura ");
      // An inner join: the invoice row is returned only if its unit has a unidade_parametro row
      // with tipodocumento 7.
      query.Append("JOIN unidade_parametro ON unidade_parametro.grupo = fatura.grupo ");
      query.Append("    AND unidade_parametro.empresa = fatura.empresa ");
      query.Append("    AND unidade_parametro.filial = fatura.filial ");
      query.Append("    AND unidade_parametro.unidade = fatura.unidade ");
      query.Append("    AND unidade_parametro.tipodocumento = 7 ");
      query.Append("LEFT JOIN Banco_parametro ON Banco_parametro.grupo = fatura.grupo ");
      query.Append("    AND Banco_parametro.empresa = fatura.empresa ");
      query.Append("    AND Banco_parametro.filial  = fatura.filial ");
      query.Append("    AND Banco_parametro.unidade = fatura.unidade ");
      query.Append("    AND Banco_parametro.banco   = fatura.banco ");
      query.AppendFormat("WHERE fatura.grupo = {0} ", pGrupo);
      query.AppendFormat("AND fatura.empresa = {0} ", pEmpresa);
      query.AppendFormat("AND fatura.filial = {0} ", pFilial);
      query.AppendFormat("AND fatura.unidade = {0} ", pUnidade);
      query.AppendFormat("AND fatura.sequencia = {0} ", pSequencia);

      try {
        using (PgSqlCommand command = new PgSqlCommand(query.ToString(), connection)) {
          command.CommandTimeout = 0;
          // Here the opening happens inside the outer try. The finally at the end closes the
          // connection after the reader has been disposed, on the return path as well as on
          // failure.
          CreateConnection();
          using (PgSqlDataReader reader = command.ExecuteReader()) {
            reader.Read();

            DrateVio.Virtual.Types.Fatura fatura = new DrateVio.Virtual.Types.Fatura();
            fatura.Grupo = pGrupo;
            fatura.Empresa = pEmpresa;
            fatura.Filial = pFilial;
            fatura.Unidade = pUnidade;
            fatura.Sequencia = pSequencia;
            fatura.DtVencimento = Convert.ToDateTime(reader["dtvencimento"]);
            // Convert.ToString turns a NULL into an empty string, so the form name, both query
            // strings and cliente are never null.
            fatura.NomeFormulario = Convert.ToString(reader["nomeformulario"]);
            fatura.Numero = Convert.ToInt32(reader["numero"]);
            fatura.Banco = Convert.ToInt32(reader["banco"]);
            fatura.Agencia = Convert.ToString(reader["agencia"]);
            fatura.Conta = Convert.ToString(reader["conta"]);
            fatura.FilialCarteira = Convert.ToInt32(reader["filialcarteira"]);
            fatura.UnidadeCarteira = Convert.ToInt32(reader["unidadecarteira"]);
            fatura.PosicaoCNAB = Convert.ToInt32(reader["posicaocnab"]);
            fatura.TipoPagamento = Convert.ToInt32(reader["tipopagamento"]);
            fatura.QueryStringFatura = Convert.ToString(reader["querystringfatura"]);
            fatura.QueryStringCTe = Convert.ToString(reader["querystringcte"]);
            fatura.Cliente = Convert.ToString(reader["cliente"]);
            // The two contact fields are assigned only when not NULL; otherwise the properties
            // keep their defaults.
            if (!Convert.IsDBNull(reader["tipocontato"]))
              fatura.TipoContato = Convert.ToInt32(reader["tipocontato"]);
            if (!Convert.IsDBNull(reader["tipocontatocategoria"]))
              fatura.TipoContatoCategoria = Convert.ToInt32(reader["tipocontatocategoria"]);
            return fatura;
          }
        }
      } catch (Exception e) {
        throw new Exception(string.Format("{0}\t{1}", e.Message, e.InnerException));
      } finally {
        CloseConnection();
      }
    }
  }
}
