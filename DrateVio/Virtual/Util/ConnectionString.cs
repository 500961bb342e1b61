/*
 * Holds the parts of a database connection (provider, server, port, user, password, database, DSN,
 * schema and extra parameters) and converts between them and a provider-specific connection
 * string. The constructors that take a connection string choose a Desmonta* parser by provider,
 * and that parser fills the properties using regular expressions. ToString chooses the matching
 * Conn* builder, which writes the properties back out. Provider names map to the Provider enum by
 * swapping "." and "_", so GetProvider and GetProviderName round-trip. Provider must be set before
 * ToString is called, because it decides both which keys are written and which properties are
 * read.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using Devart.Common;
using System.Text.RegularExpressions;

namespace DrateVio.Virtual.Util
{
    public class ConnectionString
    {
        public Provider Provider { get;set; }
        public string Servidor {get;set;}
        public int Porta { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
        public string NomeBanco { get; set; }
        public string NomeDSN { get; set; }
        /// <summary>
        /// Only the Devart PostgreSQL parser and builder read or write this, and no Schema key is
        /// emitted when it is null or empty.
        /// </summary>
        public string Schema { get; set; }
        /// <summary>
        /// Used only for ODBC: DesmontaConnODBC fills it with every pair except DSN, and ConnODBC
        /// appends it after the DSN.
        /// </summary>
        public string ParametrosAdicionais { get; set; }
        /// <summary>
        /// Derived from Provider on every read, e.g. System_Data_SqlClient gives
        /// "System.Data.SqlClient".
        /// </summary>
        public string ProviderName { get { return GetProviderName( this.Provider); } }
        

        public ConnectionString() { }

        /// <summary>
        /// Sets only the listed parts; NomeDSN, Schema and ParametrosAdicionais stay null.
        /// </summary>
        public ConnectionString(Provider pProvider, string pServidor, int pPorta, string pNomeBanco, string pUsuario, string pSenha)
        {
            Provider = pProvider;
            Servidor = pServidor;
            Porta = pPorta;
            NomeBanco = pNomeBanco;
            Usuario = pUsuario;
            Senha = pSenha;
        }

        /// <summary>
        /// Only resolves the provider and leaves every connection part unset; it throws when the
        /// name matches no Provider member (see GetProvider).
        /// </summary>
        public ConnectionString(string pProviderName)
        {
            Provider = GetProvider(pProviderName);
        }

        /// <summary>
        /// Parses only the Npgsql, Devart PostgreSQL and SQL Server formats; any other valid
        /// provider name leaves the string unparsed and Provider at default(Provider). Both Devart
        /// names are stored as Devart_PostgreSql, so "Devart.Data.PostgreSql" comes back from
        /// ProviderName as "Devart.PostgreSql".
        /// </summary>
        public ConnectionString(string pProviderName, string pConnectionString)
        {
            var provider = GetProvider(pProviderName);
            switch (provider)
            {
                case Provider.Npgsql:
                    DesmontaConnNpgsql(pConnectionString);
                    Provider = Provider.Npgsql;
                    break;
                case Provider.Devart_PostgreSql:
                case Provider.Devart_Data_PostgreSql:
                    DesmontaConnDevartPgSql(pConnectionString);
                    Provider = Provider.Devart_PostgreSql;
                    break;
                case Provider.System_Data_SqlClient:
                    DesmontaConnSqlServer(pConnectionString);
                    Provider = Provider.System_Data_SqlClient;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Unlike the name-based constructor, this keeps the given provider unchanged and also
        /// parses MySQL, Oracle and ODBC strings; any other Provider value leaves every part unset.
        /// </summary>
        public ConnectionString(Provider pProvider, string pConnectionString)
        {
            Provider = pProvider;
            switch (Provider)
            {
                case Provider.Npgsql:
                    DesmontaConnNpgsql(pConnectionString);
                    break;
                case Provider.Devart_PostgreSql:
                case Provider.Devart_Data_PostgreSql:
                    DesmontaConnDevartPgSql(pConnectionString);
                    break;
                case Provider.System_Data_SqlClient:
                    DesmontaConnSqlServer(pConnectionString);
                    break;
                case Provider.MySql_Data_MySqlClient:
                    DesmontaConnMySqlClient(pConnectionString);
                    break;
                case Provider.System_Data_OracleClient:
                    DesmontaConnOracleClient(pConnectionString);
                    break;
                case Provider.System_Data_Odbc:
                    DesmontaConnODBC(pConnectionString);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Falls back to the Devart PostgreSQL provider; Servidor becomes null while the other
        /// strings become empty, and Schema and ParametrosAdicionais keep their values.
        /// </summary>
        public void Clear()
        {
            NomeBanco = "";
            Servidor = null;
            Senha = "";
            Usuario = "";
            Porta = 0;
            NomeDSN = "";
            Provider = DrateVio.Virtual.Util.Provider.Devart_PostgreSql;
        }

        /// <summary>
        /// Builds the text from the properties alone, so a parse followed by a rebuild keeps only
        /// the keys that this provider's builder writes; returns null for a provider that has no
        /// builder.
        /// </summary>
        public override string ToString()
        {
            switch (this.Provider)
            {
                case Provider.Npgsql:
                    return ConnNpgsql();
                case Provider.Devart_PostgreSql:
                case Provider.Devart_Data_PostgreSql:
                    return ConnDevartPgSql();
                case Provider.System_Data_SqlClient:
                    return ConnSqlServer();
                case Provider.MySql_Data_MySqlClient:
                    return ConnMySqlClient();
                case Provider.System_Data_OracleClient:
                    return ConnOracleClient();
                case Provider.System_Data_Odbc:
                    return ConnODBC();
                default:
                    return null;
            }
        }

        #region Metodos Privados

        /// <summary>
        /// Replaces every "." with "_" and parses case-sensitively, so "System.Data.Odbc" gives
        /// System_Data_Odbc. A null name, an unknown name, or a name in a different letter case all
        /// surface as the same generic Exception that quotes the name.
        /// </summary>
        private Provider GetProvider(string pProviderName)
        {
            Provider p;
            try
            {
                p = (Provider)Enum.Parse(typeof(Provider), pProviderName.Replace(".", "_"));
            }
            catch (Exception)
            {
                throw new Exception(string.Format("Nome do provider \"{0}\" não encontrado.", pProviderName));
            }
            return p;
        }

        private string GetProviderName(Provider pProvider)
        {
            return pProvider.ToString().Replace("_", ".");
        }

        /// <summary>
        /// Always writes Port (0 when unset) and Unicode=TRUE; Schema is added only when it is
        /// non-empty.
        /// </summary>
        private string ConnDevartPgSql()
        {
            var result = new System.Data.Common.DbConnectionStringBuilder();
            result.Add("User Id", Usuario);
            result.Add("Password", Senha);
            result.Add("host", Servidor);
            result.Add("Database", NomeBanco);
            result.Add("Port", Porta);
            result.Add("Unicode", "TRUE");
            if (!string.IsNullOrEmpty(Schema))
            {
                result.Add("Schema", Schema);
            }
            return result.ToString();
        }

        /// <summary>
        /// Uses the same keys as the Devart form, except "Server" instead of "host" and no Unicode
        /// or Schema; Port is always written, so an unset port yields Port=0.
        /// </summary>
        private string ConnNpgsql()
        {
            var result = new System.Data.Common.DbConnectionStringBuilder();
            result.Add("User Id", Usuario);
            result.Add("Password", Senha);
            result.Add("Server", Servidor);
            result.Add("Database", NomeBanco);
            result.Add("Port", Porta);
            return result.ToString();
        }

        /// <summary>
        /// Writes only user, password, server and database; Porta is not part of this string.
        /// </summary>
        private string ConnMySqlClient()
        {
            var result = new System.Data.Common.DbConnectionStringBuilder();
            result.Add("Uid", Usuario);
            result.Add("Pwd", Senha);
            result.Add("Server", Servidor);
            result.Add("Database", NomeBanco);
            return result.ToString();
        }

        /// <summary>
        /// SqlConnectionStringBuilder writes its own canonical keywords (Data Source, Initial
        /// Catalog, User ID, Password), whatever spelling was parsed. Porta is not used, so a port
        /// has to be part of Servidor, as in "host,1433".
        /// </summary>
        private string ConnSqlServer()
        {
            var connString = new SqlConnectionStringBuilder();
            connString.UserID = Usuario;
            connString.Password = Senha;
            connString.DataSource = Servidor;
            connString.InitialCatalog = NomeBanco;
            return connString.ToString();
        }

        /// <summary>
        /// Integrated Security is forced to "no" so that the given user and password are used;
        /// NomeBanco and Porta are not written.
        /// </summary>
        private string ConnOracleClient()
        {
            var result = new System.Data.Common.DbConnectionStringBuilder();
            result.Add("User Id", Usuario);
            result.Add("Password", Senha);
            result.Add("Data Source", Servidor);
            result.Add("Integrated Security", "no");
            return result.ToString();
        }

        /// <summary>
        /// Appends the extra parameters after "DSN=&lt;NomeDSN&gt;" with a ";" separator, unless
        /// they already start with one (leading spaces are ignored for that test). For example,
        /// NomeDSN "vendas" with "Uid=u1" gives "DSN=vendas;Uid=u1".
        /// </summary>
        private string ConnODBC()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("DSN={0}", NomeDSN);
            if (!string.IsNullOrEmpty(ParametrosAdicionais))
            {
                if (ParametrosAdicionais.Trim().StartsWith(";"))
                {
                    sb.Append(ParametrosAdicionais);
                }
                else
                {
                    sb.AppendFormat(";{0}", ParametrosAdicionais);
                }
            }
            return sb.ToString();
        }

        private void DesmontaConnDevartPgSql(string pConnString)
        {
            // Values may contain only letters, digits, "_", "." and "/" (the host also "-"); a value
            // with spaces or other symbols is cut at the first such character, and a missing key
            // yields an empty string.
            var regExValorPadrao = @"({0})=(?<valor>[0-9a-zA-Z_./]+)";
            // Each key is matched case-insensitively anywhere in the string, and the first match
            // wins. "user|user id" also matches "User Id=", because when "=" does not follow
            // "user" the engine backtracks to the longer alternative.
            Usuario = Regex.Match(pConnString, string.Format(regExValorPadrao, "user|user id"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            Senha = Regex.Match(pConnString, string.Format(regExValorPadrao, "password|pwd"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            Servidor = Regex.Match(pConnString, string.Format(@"({0})=(?<valor>[0-9a-zA-Z_./-]+)", "host"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            NomeBanco = Regex.Match(pConnString, string.Format(regExValorPadrao, "database"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            // The port is required: a missing or non-numeric port leaves an empty capture, and
            // Convert.ToInt32("") throws FormatException.
            Porta = Convert.ToInt32(Regex.Match(pConnString, string.Format(regExValorPadrao, "port"), RegexOptions.IgnoreCase).Groups["valor"].Value);
            Schema = Regex.Match(pConnString, string.Format(regExValorPadrao, "schema"), RegexOptions.IgnoreCase).Groups["valor"].Value;
        }

        /// <summary>
        /// Works like the Devart parser but reads the host from "server" and reads no schema.
        /// Values stop at the first character outside letters, digits, "_", "." and "/" ("-" is
        /// also allowed for the server), and the port is required in the same way.
        /// </summary>
        private void DesmontaConnNpgsql(string pConnString)
        {
            var regExValorPadrao = @"({0})=(?<valor>[0-9a-zA-Z_./]+)";
            Usuario = Regex.Match(pConnString, string.Format(regExValorPadrao, "user|user id"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            Senha = Regex.Match(pConnString, string.Format(regExValorPadrao, "password|pwd"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            Servidor = Regex.Match(pConnString, string.Format(@"({0})=(?<valor>[0-9a-zA-Z_./-]+)", "server"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            NomeBanco = Regex.Match(pConnString, string.Format(regExValorPadrao, "database"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            Porta = Convert.ToInt32(Regex.Match(pConnString, string.Format(regExValorPadrao, "port"), RegexOptions.IgnoreCase).Groups["valor"].Value);
        }

        /// <summary>
        /// Reads only user, password, server and database, and Porta keeps its previous value. The
        /// Data Source pattern also accepts "\" and ",", so "srv\inst,1433" is kept whole.
        /// </summary>
        private void DesmontaConnSqlServer(string pConnString)
        {
            var regExValorPadrao = @"({0})=(?<valor>[0-9a-zA-Z_./]+)";
            Usuario = Regex.Match(pConnString, string.Format(regExValorPadrao, "User Id"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            Senha = Regex.Match(pConnString, string.Format(regExValorPadrao, "Password|pwd"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            Servidor = Regex.Match(pConnString, string.Format(@"({0})=(?<valor>[0-9a-zA-Z_./\\,-]+)", "Data Source"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            NomeBanco = Regex.Match(pConnString, string.Format(regExValorPadrao, "Initial Catalog"), RegexOptions.IgnoreCase).Groups["valor"].Value;
        }

        /// <summary>
        /// Reads only user, password and Data Source; NomeBanco and Porta stay as they were.
        /// </summary>
        private void DesmontaConnOracleClient(string pConnString)
        {
            var regExValorPadrao = @"({0})=(?<valor>[0-9a-zA-Z_./]+)";
            Usuario = Regex.Match(pConnString, string.Format(regExValorPadrao, "User Id"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            Senha = Regex.Match(pConnString, string.Format(regExValorPadrao, "Password|pwd"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            Servidor = Regex.Match(pConnString, string.Format(@"({0})=(?<valor>[0-9a-zA-Z_./-]+)", "Data Source"), RegexOptions.IgnoreCase).Groups["valor"].Value;
        }

        /// <summary>
        /// Accepts either "User Id" or "Uid" for the user, and reads no port.
        /// </summary>
        private void DesmontaConnMySqlClient(string pConnString)
        {
            var regExValorPadrao = @"({0})=(?<valor>[0-9a-zA-Z_./]+)";
            Usuario = Regex.Match(pConnString, string.Format(regExValorPadrao, "User Id|Uid"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            Senha = Regex.Match(pConnString, string.Format(regExValorPadrao, "Password|pwd"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            Servidor = Regex.Match(pConnString, string.Format(@"({0})=(?<valor>[0-9a-zA-Z_./-]+)", "Server"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            NomeBanco = Regex.Match(pConnString, string.Format(regExValorPadrao, "Database"), RegexOptions.IgnoreCase).Groups["valor"].Value;
        }

        /// <summary>
        /// Splits the string into key=value pairs whose keys and values may hold letters, digits,
        /// spaces, "_", "." and "/". The pair whose trimmed key is DSN (any case) sets NomeDSN, and
        /// every other pair is added untrimmed to a Devart builder whose text becomes
        /// ParametrosAdicionais. For example, "DSN=vendas;Uid=u1" gives NomeDSN "vendas" and one
        /// extra pair for Uid.
        /// </summary>
        private void DesmontaConnODBC(string pConnString)
        {
            var regExKeyValue = @"(?<key>[0-9a-zA-Z_./ ]+)=(?<value>[0-9a-zA-Z_./ ]+)";
            var conn = new Devart.Common.DbConnectionStringBuilder();
            var mathces = Regex.Matches(pConnString, regExKeyValue);
            foreach (Match item in mathces)
            {
                if (item.Groups["key"].Value.Trim().Equals("DSN",StringComparison.InvariantCultureIgnoreCase))
                {
                    // The value is taken untrimmed, so spaces before the next ";" stay in NomeDSN.
                    NomeDSN = item.Groups["value"].Value;
                }
                else
                {
                    conn.Add(item.Groups["key"].Value, item.Groups["value"].Value);
                }
            }
            ParametrosAdicionais = conn.ToString();
        }

        #endregion
    }
}
