/*
 * Reads records from the PostgreSQL table cadastro by their codigo key. One method fetches only
 * the ICMS classification, one turns it into a yes/no test for the value 6, and one maps a whole
 * row onto a Types.Cadastro object. Each query method builds its SQL, binds the key as a
 * parameter, and runs between CreateConnection and CloseConnection, which share the connection
 * field and the inTransaction flag. A connection built here from a string is opened and closed
 * around every call. One passed in is left as the caller had it and must already be open.
 */
namespace DrateVio.Virtual.DAL {
  using System;
  using System.Text;
  using Devart.Data.PostgreSql;
  using DrateVio.Virtual.DAL.BancoDados;

  /// <summary>
  /// Holds one connection for its whole life; only the failure case in CreateConnection changes
  /// whether that connection is treated as owned or borrowed.
  /// </summary>
  public class Cadastro {
    /// <summary>
    /// Either created from a connection string by this class or handed in by a caller that runs a
    /// transaction on it.
    /// </summary>
    PgSqlConnection connection;
    /// <summary>
    /// True when the connection belongs to a caller's transaction; this class then never opens or
    /// closes it, so its state stays with the caller.
    /// </summary>
    bool inTransaction = false;

    /// <summary>
    /// Leaves the connection unset, so the query methods need an instance built by one of the other
    /// constructors.
    /// </summary>
    public Cadastro() { }

    /// <summary>
    /// The connection created here is opened at the start and closed at the end of each query.
    /// </summary>
    public Cadastro(string connStr) {
      connection = new PgSqlConnection(connStr);
    }

    /// <summary>
    /// Borrows a connection the caller has already opened; queries then run on it without opening
    /// or closing it.
    /// </summary>
    public Cadastro(Devart.Data.PostgreSql.PgSqlConnection TransactionConnection) {
      connection = TransactionConnection;
      inTransaction = true;
    }

    private void CreateConnection() {
      // A borrowed connection that has been closed cannot be used. The flag is cleared before
      // throwing, so afterwards the instance treats the connection as its own and a later call
      // opens and closes it itself.
      if (inTransaction && connection.State == System.Data.ConnectionState.Closed) {
        inTransaction = false;
        throw new Exception("Falha na conexão");
      }

      // Only an owned connection is opened here. Callers invoke this inside a try whose finally
      // calls CloseConnection, so the connection is closed again even when the command fails.
      if (!inTransaction) { connection.Open(); }
    }

    private void CloseConnection() {
      // Mirrors CreateConnection: a borrowed connection is left open for the rest of the caller's
      // work.
      if (!inTransaction) { connection.Close(); }
    }

    /// <summary>
    /// Returns 0 when the column is NULL, through COALESCE in the query. It also returns 0 when no
    /// row matches, because ExecuteScalar then yields null and Convert.ToInt32 turns null into 0.
    /// With more than one match, only the first row's value is used.
    /// </summary>
    public int ClassificacaoIcms(string pCnpjCpfCodigo) {
      int cIcms = 0;

      StringBuilder query = new StringBuilder();
      query.Append("SELECT COALESCE(classificacaoicms,0) ");
      query.Append(" FROM cadastro ");
      query.Append(" WHERE codigo = :codigo");

      using (PgSqlCommand command = new PgSqlCommand(query.ToString(), connection)) {
        // A timeout of 0 lets the command run with no time limit.
        command.CommandTimeout = 0;
        // A null key is sent as an empty string rather than as a database NULL.
        command.Parameters.AddWithValue("codigo", (object)pCnpjCpfCodigo ?? string.Empty);
        try {
          // Opening happens inside the try so that the finally runs CloseConnection even if
          // opening itself fails.
          CreateConnection();
          cIcms = Convert.ToInt32(command.ExecuteScalar());
        } finally {
          CloseConnection();
        }
      }

      return cIcms;
    }

    public bool ProdutorRural(string pCnpjCpfCodigo){
        // True only for classification 6; a missing record or a NULL classification yields 0 and
        // so false.
        return ClassificacaoIcms(pCnpjCpfCodigo) == 6;
    }

    /// <summary>
    /// Loads every listed column of the record with the given codigo into a new Types.Cadastro. If
    /// no row matches, no error is thrown and the object comes back as freshly constructed, with
    /// none of its properties set here.
    /// </summary>
    public DrateVio.Virtual.Types.Cadastro Select(string pCnpjCpfCodigo) {
      DrateVio.Virtual.Types.Cadastro selectReturn = new DrateVio.Virtual.Types.Cadastro();
      StringBuilder query = new StringBuilder();

      query.Append(@"SELECT ");
      query.Append(@" cadastro.codigo, ");
      query.Append(@" cadastro.dtInc, ");
      query.Append(@" cadastro.dtAlt, ");
      query.Append(@" cadastro.pais, ");
      query.Append(@" cadastro.inscricaoEstadual, ");
      query.Append(@" cadastro.cep, ");
      query.Append(@" cadastro.fone, ");
      query.Append(@" cadastro.fax, ");
      query.Append(@" cadastro.celular, ");
      query.Append(@" cadastro.uf, ");
      query.Append(@" cadastro.cidade, ");
      query.Append(@" cadastro.bairro, ");
      // The company name comes back upper-cased, trimmed and passed through TO_ASCII. It is
      // aliased back to razaoSocial so the reader below finds it under the plain column name.
      query.Append(@" UPPER(TRIM(TO_ASCII(cadastro.razaoSocial,true))) AS razaoSocial, ");
      query.Append(@" cadastro.nomeFantasia, ");
      query.Append(@" cadastro.endereco, ");
      query.Append(@" cadastro.numero, ");
      query.Append(@" cadastro.complemento, ");
      query.Append(@" cadastro.email, ");
      query.Append(@" cadastro.homePage, ");
      query.Append(@" cadastro.tipo, ");
      query.Append(@" cadastro.classificacaoIso, ");
      query.Append(@" cadastro.qualificacaoIso, ");
      query.Append(@" cadastro.dtValidadeQualificacaoIso, ");
      query.Append(@" cadastro.classificacaoIcms, ");
      query.Append(@" cadastro.inscricaoInss, ");
      query.Append(@" cadastro.quantidadeDependentes, ");
      query.Append(@" cadastro.numeroCadastroContribuinteEstrangeiro, ");
      query.Append(@" cadastro.pontoReferencia, ");
      query.Append(@" cadastro.segmento, ");
      query.Append(@" cadastro.identidade, ");
      query.Append(@" cadastro.orgaoExpedicaoIdentidade, ");
      query.Append(@" cadastro.paisExpedicaoIdentidade, ");
      query.Append(@" cadastro.ufExpedicaoIdentidade, ");
      query.Append(@" cadastro.cidadeExpedicaoIdentidade, ");
      query.Append(@" cadastro.nomePai, ");
      query.Append(@" cadastro.nomeMae, ");
      query.Append(@" cadastro.bancoDeposito, ");
      query.Append(@" cadastro.agenciaDeposito, ");
      query.Append(@" cadastro.contaDeposito, ");
      query.Append(@" cadastro.dtNascimento, ");
      query.Append(@" cadastro.dtExpedicaoIdentidade, ");
      query.Append(@" cadastro.optanteSimples, ");
      query.Append(@" cadastro.paisNaturalidade, ");
      query.Append(@" cadastro.ufNaturalidade, ");
      query.Append(@" cadastro.cidadeNaturalidade, ");
      query.Append(@" cadastro.nomeconjuge, ");
      query.Append(@" cadastro.estadoCivil, ");
      query.Append(@" cadastro.pele, ");
      query.Append(@" cadastro.barba, ");
      query.Append(@" cadastro.cabelos, ");
      query.Append(@" cadastro.olhos, ");
      query.Append(@" cadastro.altura, ");
      query.Append(@" cadastro.peso, ");
      query.Append(@" cadastro.sinaisFisicos, ");
      query.Append(@" cadastro.sexo, ");
      query.Append(@" cadastro.numeroPermisso, ");
      query.Append(@" cadastro.dtValidadeNumeroPermisso, ");
      query.Append(@" cadastro.inscricaoMunicipal, ");
      query.Append(@" cadastro.dtNascimentoconjuge, ");
      query.Append(@" cadastro.favorecidoDeposito, ");
      query.Append(@" cadastro.observacao, ");
      query.Append(@" cadastro.exibirBrowseCadastro, ");
      query.Append(@" cadastro.cnpjCpfCodigoHolding, ");
      query.Append(@" cadastro.classificacaoIcmsAnterior, ");
      query.Append(@" cadastro.exportaAcima50Porcento, ");
      query.Append(@" cadastro.classificacao, ");
      query.Append(@" cadastro.inscricaoSuframa, ");
      query.Append(@" cadastro.numeroRntrc, ");
      query.Append(@" cadastro.latitude, ");
      query.Append(@" cadastro.longitude, ");
      query.Append(@" cadastro.numeroImei, ");
      query.Append(@" cadastro.dddFone, ");
      query.Append(@" cadastro.dddFax, ");
      query.Append(@" cadastro.dddCelular, ");
      query.Append(@" cadastro.foneSemDdd, ");
      query.Append(@" cadastro.faxSemDdd, ");
      query.Append(@" cadastro.celularSemDdd, ");
      query.Append(@" cadastro.emailIntegracaoDocumentoEletronico, ");
      query.Append(@" cadastro.codigoIntegracao, ");
      query.Append(@" cadastro.tipoContaBancaria ");
      query.Append(@"FROM cadastro ");
      query.Append(@"WHERE cadastro.codigo = :codigo ");

      try {
        using (PgSqlCommand command = new PgSqlCommand(query.ToString(), connection)) {
          command.CommandTimeout = 0;
          // As in ClassificacaoIcms, a null key is bound as an empty string.
          command.Parameters.AddWithValue("codigo", (object)pCnpjCpfCodigo ?? string.Empty);
          try {
            CreateConnection();
            using (PgSqlDataReader reader = command.ExecuteReader()) {
              // Each row read overwrites the same properties, so with several matching rows the
              // values of the last one remain.
              if (reader.HasRows){
                while(reader.Read()){
                  // Each column goes through the BancoDados Cast method that matches the
                  // property's type: ToString, ToInt32, ToDecimal or ToDateTime.
                  selectReturn.Codigo  = Cast.ToString(reader["codigo"]);
                  selectReturn.DtInc   = Cast.ToDateTime(reader["dtinc"]);
                  selectReturn.DtAlt = Cast.ToDateTime(reader["dtalt"]);
                  selectReturn.Pais = Cast.ToString(reader["pais"]);
                  selectReturn.InscricaoEstadual = Cast.ToString(reader["inscricaoEstadual"]);
                  selectReturn.Cep = Cast.ToInt32(reader["cep"]);
                  selectReturn.Fone = Cast.ToString(reader["fone"]);
                  selectReturn.Fax = Cast.ToString(reader["fax"]);
                  selectReturn.Celular = Cast.ToString(reader["celular"]);
                  selectReturn.Uf = Cast.ToString(reader["uf"]);
                  selectReturn.Cidade  = Cast.ToString(reader["cidade"]);
                  selectReturn.Bairro  = Cast.ToString(reader["bairro"]);
                  selectReturn.RazaoSocial = Cast.ToString(reader["razaosocial"]);
                  selectReturn.NomeFantasia = Cast.ToString(reader["nomefantasia"]);
                  selectReturn.Endereco = Cast.ToString(reader["endereco"]);
                  selectReturn.Numero = Cast.ToInt32(reader["numero"]);
                  selectReturn.Complemento  = Cast.ToString(reader["complemento"]);
                  selectReturn.Email = Cast.ToString(reader["email"]);
                  selectReturn.HomePage = Cast.ToString(reader["homePage"]);
                  selectReturn.Tipo = Cast.ToInt32(reader["tipo"]);
                  selectReturn.ClassificacaoIso = Cast.ToInt32(reader["classificacaoIso"]);
                  selectReturn.QualificacaoIso = Cast.ToInt32(reader["qualificacaoIso"]);
                  selectReturn.DtValidadeQualificacaoIso = Cast.ToDateTime(reader["dtValidadeQualificacaoIso"]);
                  selectReturn.ClassificacaoIcms = Cast.ToInt32(reader["classificacaoIcms"]);
                  selectReturn.InscricaoInss = Cast.ToString(reader["inscricaoInss"]);
                  selectReturn.QuantidadeDependentes = Cast.ToInt32(reader["quantidadeDependentes"]);
                  selectReturn.NumeroCadastroContribuinteEstrangeiro = Cast.ToString(reader["numeroCadastroContribuinteEstrangeiro"]);
                  selectReturn.PontoReferencia = Cast.ToString(reader["pontoReferencia"]);
                  selectReturn.Segmento = Cast.ToInt32(reader["segmento"]);
                  selectReturn.Identidade  = Cast.ToString(reader["identidade"]);
                  selectReturn.OrgaoExpedicaoIdentidade = Cast.ToString(reader["orgaoExpedicaoIdentidade"]);
                  selectReturn.PaisExpedicaoIdentidade = Cast.ToString(reader["paisExpedicaoIdentidade"]);
                  selectReturn.UfExpedicaoIdentidade = Cast.ToString(reader["ufExpedicaoIdentidade"]);
                  selectReturn.CidadeExpedicaoIdentidade = Cast.ToString(reader["cidadeExpedicaoIdentidade"]);
                  selectReturn.NomePai = Cast.ToString(reader["nomePai"]);
                  selectReturn.NomeMae = Cast.ToString(reader["nomeMae"]);
                  selectReturn.BancoDeposito = Cast.ToInt32(reader["bancoDeposito"]);
                  selectReturn.AgenciaDeposito = Cast.ToString(reader["agenciaDeposito"]);
                  selectReturn.ContaDeposito = Cast.ToString(reader["contaDeposito"]);
                  selectReturn.DtNascimento = Cast.ToDateTime(reader["dtNascimento"]);
                  selectReturn.DtExpedicaoIdentidade = Cast.ToDateTime(reader["dtExpedicaoIdentidade"]);
                  selectReturn.OptanteSimples = Cast.ToInt32(reader["optanteSimples"]);
                  selectReturn.PaisNaturalidade = Cast.ToString(reader["paisNaturalidade"]);
                  selectReturn.UfNaturalidade   = Cast.ToString(reader["ufNaturalidade"]);
                  selectReturn.CidadeNaturalidade = Cast.ToString(reader["cidadeNaturalidade"]);
                  selectReturn.NomeConjuge = Cast.ToString(reader["nomeconjuge"]);
                  selectReturn.EstadoCivil = Cast.ToInt32(reader["estadoCivil"]);
                  selectReturn.Pele = Cast.ToString(reader["pele"]);
                  selectReturn.Barba = Cast.ToString(reader["barba"]);
                  selectReturn.Cabelos = Cast.ToString(reader["cabelos"]);
                  selectReturn.Olhos = Cast.ToString(reader["olhos"]);
                  selectReturn.Altura = Cast.ToDecimal(reader["altura"]);
                  selectReturn.Peso = Cast.ToDecimal(reader["peso"]);
                  selectReturn.SinaisFisicos = Cast.ToString(reader["sinaisFisicos"]);
                  selectReturn.Sexo = Cast.ToInt32(reader["sexo"]);
                  selectReturn.NumeroPermisso = Cast.ToString(reader["numeroPermisso"]);
                  selectReturn.DtValidadeNumeroPermisso = Cast.ToDateTime(reader["dtValidadeNumeroPermisso"]);
                  selectReturn.InscricaoMunicipal = Cast.ToString(reader["inscricaoMunicipal"]);
                  selectReturn.DtNascimentoconjuge = Cast.ToDateTime(reader["dtNascimentoconjuge"]);
                  selectReturn.FavorecidoDeposito = Cast.ToString(reader["favorecidoDeposito"]);
                  selectReturn.Observacao = Cast.ToString(reader["observacao"]);
                  selectReturn.ExibirBrowseCadastro = Cast.ToInt32(reader["exibirBrowseCadastro"]);
                  selectReturn.CnpjCpfCodigoHolding = Cast.ToString(reader["cnpjCpfCodigoHolding"]);
                  selectReturn.ClassificacaoIcmsAnterior = Cast.ToInt32(reader["classificacaoIcmsAnterior"]);
                  selectReturn.ExportaAcima50Porcento = Cast.ToInt32(reader["exportaAcima50Porcento"]);
                  selectReturn.Classificacao = Cast.ToInt32(reader["classificacao"]);
                  selectReturn.InscricaoSuframa = Cast.ToString(reader["inscricaoSuframa"]);
                  selectReturn.NumeroRntrc = Cast.ToString(reader["numeroRntrc"]);
                  selectReturn.Latitude = Cast.ToDecimal(reader["latitude"]);
                  selectReturn.Longitude = Cast.ToDecimal(reader["longitude"]);
                  selectReturn.NumeroImei = Cast.ToString(reader["numeroImei"]);
                  selectReturn.DddFone = Cast.ToString(reader["dddFone"]);
                  selectReturn.DddFax = Cast.ToString(reader["dddFax"]);
                  selectReturn.DddCelular = Cast.ToString(reader["dddCelular"]);
                  selectReturn.FoneSemDdd = Cast.ToString(reader["foneSemDdd"]);
                  selectReturn.FaxSemDdd = Cast.ToString(reader["faxSemDdd"]);
                  selectReturn.CelularSemDdd = Cast.ToString(reader["celularSemDdd"]);
                  selectReturn.EmailIntegracaoDocumentoEletronico = Cast.ToString(reader["emailIntegracaoDocumentoEletronico"]);
                  selectReturn.CodigoIntegracao = Cast.ToString(reader["codigoIntegracao"]);
                  selectReturn.TipoContaBancaria = Cast.ToInt32(reader["tipoContaBancaria"]);
                }
              }
            }
          } catch (InvalidCastException castEx) {
        // A cast failure is rethrown keeping only its message. The finally below still closes the
        // connection first, and the outer catch then receives this exception.
        throw new InvalidCastException(castEx.Message);
      } finally {
            CloseConnection();
          }
        }
      } catch (InvalidCastException castEx) {
        // Cast failures stay InvalidCastException, so callers can catch them by type. This clause
        // comes first, so the general handler below never wraps them.
        throw new InvalidCastException(castEx.Message);
      } catch (Exception ex) {
        // Any other failure, including the one CreateConnection throws, becomes a plain Exception.
        // Its message joins the original message, the inner exception and the inner exception's
        // stack trace, each on its own line; with no inner exception, the last two parts are
        // empty.
        throw new Exception(string.Format("{0}\n{1}\n{2}", ex.Message, ex.InnerException, ex.InnerException != null ? ex.InnerException.StackTrace : null));
      }

      return selectReturn;
    }
  }
}
