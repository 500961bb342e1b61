/*
 * Holds the parts of a database connection and converts between them and a connection string in
 * the form a given provider expects. The constructors that take a string call one of the Desmonta
 * methods, which pull each field out with its own regular expression. ToString goes the other way,
 * through the Conn method that matches Provider. Provider names are the enum names with '.' in
 * place of '_', and GetProvider and GetProviderName convert between the two forms. A round trip
 * keeps only the keys both sides know, except for ODBC, which carries unknown pairs in
 * ParametrosAdicionais.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using DrateVio.Virtual.Util;

namespace DrateVio.Helpers
{
    public class hConnectionString
    {

        #region Atributos

        /// <summary>
        /// Selects which Conn and Desmonta pair is used. A value that ToString does not handle
        /// makes it return null.
        /// </summary>
        public Provider Provider { get; set; }

        public string Servidor { get; set; }

        /// <summary>
        /// Only the two PostgreSQL formats read or write the port. Clear sets it to 0.
        /// </summary>
        public int Porta { get; set; }

        public string Usuario { get; set; }

        public string Senha { get; set; }

        public string NomeBanco { get; set; }

        /// <summary>
        /// Used only by the ODBC format, which names the source by DSN instead of by server and
        /// database.
        /// </summary>
        public string NomeDSN { get; set; }

        /// <summary>
        /// Only the Devart PostgreSQL format reads or writes this. An empty value leaves the Schema
        /// key out.
        /// </summary>
        public string Schema { get; set; }

        /// <summary>
        /// Extra ODBC pairs placed after the DSN. A leading ';' is optional because ConnODBC adds
        /// one when it is missing.
        /// </summary>
        public string ParametrosAdicionais { get; set; }

        /// <summary>
        /// Dotted form of Provider. For example, System_Data_SqlClient gives
        /// "System.Data.SqlClient".
        /// </summary>
        public string ProviderName
        {
            get { return GetProviderName(this.Provider); }
        }


        #endregion

        #region Construtores

        public hConnectionString() { }

        /// <summary>
        /// Sets the fields directly without parsing anything, so Schema, NomeDSN and
        /// ParametrosAdicionais stay null.
        /// </summary>
        public hConnectionString(Provider pProvider, string pServidor, int pPorta, string pNomeBanco, string pUsuario, string pSenha)
        {
            this.Provider = pProvider;
            this.Servidor = pServidor;
            this.Porta = pPorta;
            this.NomeBanco = pNomeBanco;
            this.Usuario = pUsuario;
            this.Senha = pSenha;
        }

        /// <summary>
        /// Accepts dotted names such as "Npgsql" or "System.Data.SqlClient". An unknown name throws
        /// from GetProvider.
        /// </summary>
        public hConnectionString(string pProviderName)
        {
            this.Provider = GetProvider(pProviderName);
        }

        public hConnectionString(string pProviderName, string pConnectionString)
        {
            // Only the two PostgreSQL providers and SQL Server are parsed here. Any other valid
            // name leaves the fields empty and Provider at its default value.
            switch (GetProvider(pProviderName))
            {
                case Provider.Devart_PostgreSql:
                    DesmontaConnDevartPgSql(pConnectionString);
                    this.Provider = Provider.Devart_PostgreSql;
                    break;
                // Both Devart names are stored as Devart_PostgreSql, so ProviderName afterwards
                // reads "Devart.PostgreSql".
                case Provider.Devart_Data_PostgreSql:
                    DesmontaConnDevartPgSql(pConnectionString);
                    this.Provider = Provider.Devart_PostgreSql;
                    break;
                case Provider.Npgsql:
                    DesmontaConnNpgsql(pConnectionString);
                    this.Provider = Provider.Npgsql;
                    break;
                case Provider.System_Data_SqlClient:
                    DesmontaConnSqlServer(pConnectionString);
                    this.Provider = Provider.System_Data_SqlClient;
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Unlike the overload that takes a name, this one also parses MySQL, Oracle and ODBC
        /// strings. It keeps the given Provider as is, Devart_Data_PostgreSql included.
        /// </summary>
        public hConnectionString(Provider pProvider, string pConnectionString)
        {
            this.Provider = pProvider;
            switch (this.Provider)
            {
                case Provider.Devart_PostgreSql:
                    DesmontaConnDevartPgSql(pConnectionString);
                    break;
                case Provider.Devart_Data_PostgreSql:
                    DesmontaConnDevartPgSql(pConnectionString);
                    break;
                case Provider.Npgsql:
                    DesmontaConnNpgsql(pConnectionString);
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

        #endregion

        #region Métodos

        /// <summary>
        /// Schema and ParametrosAdicionais are not reset, so a later Devart or ODBC ToString still
        /// includes them. Servidor becomes null rather than "".
        /// </summary>
        public void Clear()
        {
            this.NomeBanco = "";
            this.Servidor = null;
            this.Senha = "";
            this.Usuario = "";
            this.Porta = 0;
            this.NomeDSN = "";
            this.Provider = Provider.Devart_PostgreSql;
        }

        /// <summary>
        /// Builds the string from the current fields with the Conn method for Provider. Returns
        /// null for a provider that has no builder.
        /// </summary>
        public override string ToString()
        {

            switch (this.Provider)
            {
                case Provider.Devart_PostgreSql:
                case Provider.Devart_Data_PostgreSql:
                    return ConnDevartPgSql();
                case Provider.Npgsql:
                    return ConnNpgsql();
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

        Provider GetProvider(string pProviderName)
        {
            try
            {
                // Turns dotted names into enum names, so "Devart.Data.PostgreSql" becomes
                // Devart_Data_PostgreSql. Enum.Parse is case-sensitive here, so "npgsql" fails.
                return (Provider)Enum.Parse(typeof(Provider), pProviderName.Replace(".", "_"));
            }
            catch (Exception e)
            {
                // Every failure, a null name included, comes out as this message, and the original
                // exception is discarded.
                throw new Exception(string.Format("Nome do provider \"{0}\" não encontrado.", pProviderName));
            }

        }

        string GetProviderName(Provider pProvider)
        {
            // Inverse of GetProvider: each '_' in the enum name becomes '.'.
            return pProvider.ToString().Replace("_", ".");
        }

        string ConnDevartPgSql()
        {
            // DbConnectionStringBuilder joins the pairs as key=value separated by ';' and quotes
            // values that contain separators.
            DbConnectionStringBuilder sbConn = new DbConnectionStringBuilder();
            sbConn.Add("User Id", this.Usuario);
            sbConn.Add("Password", this.Senha);
            sbConn.Add("host", this.Servidor);
            sbConn.Add("Database", this.NomeBanco);
            sbConn.Add("Port", this.Porta);
            // Unicode=TRUE is always written. Schema is written only when it is set.
            sbConn.Add("Unicode", "TRUE");
            if (!string.IsNullOrEmpty(this.Schema))
            {
                sbConn.Add("Schema", this.Schema);
            }
            return sbConn.ToString();
        }

        string ConnNpgsql()
        {
            DbConnectionStringBuilder sbConn = new DbConnectionStringBuilder();
            sbConn.Add("User Id", this.Usuario);
            sbConn.Add("Password", this.Senha);
            // This form names the host Server instead of host, and it has no Unicode or Schema
            // key.
            sbConn.Add("Server", this.Servidor);
            sbConn.Add("Database", this.NomeBanco);
            sbConn.Add("Port", this.Porta);
            return sbConn.ToString();
        }

        string ConnMySqlClient()
        {
            DbConnectionStringBuilder sbConn = new DbConnectionStringBuilder();
            // The MySQL form uses Uid and Pwd and writes no port, so Porta is ignored.
            sbConn.Add("Uid", this.Usuario);
            sbConn.Add("Pwd", this.Senha);
            sbConn.Add("Server", this.Servidor);
            sbConn.Add("Database", this.NomeBanco);
            return sbConn.ToString();
        }

        string ConnSqlServer()
        {
            // SqlConnectionStringBuilder writes its own key names. A port has to be inside
            // Servidor as host,port, which DesmontaConnSqlServer keeps whole.
            SqlConnectionStringBuilder sbConn = new SqlConnectionStringBuilder();
            sbConn.UserID = this.Usuario;
            sbConn.Password = this.Senha;
            sbConn.DataSource = this.Servidor;
            sbConn.InitialCatalog = this.NomeBanco;
            return sbConn.ToString();
        }

        string ConnOracleClient()
        {
            // The Oracle form has no database or port key, so Servidor must hold the whole data
            // source.
            DbConnectionStringBuilder sbConn = new DbConnectionStringBuilder();
            sbConn.Add("User Id", this.Usuario);
            sbConn.Add("Password", this.Senha);
            sbConn.Add("Data Source", this.Servidor);
            sbConn.Add("Integrated Security", "no");
            return sbConn.ToString();
        }

        string ConnODBC()
        {
            StringBuilder conn = new StringBuilder();
            // The ODBC string is the DSN plus any extra pairs. User and password appear only if
            // they are in ParametrosAdicionais.
            conn.AppendFormat("DSN={0}", this.NomeDSN);
            if (!string.IsNullOrEmpty(this.ParametrosAdicionais))
            {
                // Avoids a doubled ';'. "UID=a" gives "DSN=x;UID=a", and ";UID=a" is appended as
                // it is.
                if (this.ParametrosAdicionais.Trim().StartsWith(";"))
                {
                    conn.Append(this.ParametrosAdicionais);
                }
                else
                {
                    conn.AppendFormat(";{0}", this.ParametrosAdicionais);
                }
            }
            return conn.ToString();
        }

        /// <summary>
        /// Each key is looked up separately and case-insensitively. A value stops at the first
        /// character outside letters, digits, '_', '.' and '/' (the host also allows '-'), so a password with other symbols is
        /// cut short. A missing key yields "".
        /// </summary>
        void DesmontaConnDevartPgSql(string pConnString)
        {

            // {0} is an alternation of key names. 'user|user id' still matches 'User Id=' because
            // the regex falls back to the longer alternative when '=' does not follow 'user'.
            string pattern = @"({0})=(?<valor>[0-9a-zA-Z_./]+)";
            this.Usuario = Regex.Match(pConnString, string.Format(pattern, "user|user id"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            this.Senha = Regex.Match(pConnString, string.Format(pattern, "password|pwd"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            this.Servidor = Regex.Match(pConnString, string.Format(@"({0})=(?<valor>[0-9a-zA-Z_./-]+)", "host"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            this.NomeBanco = Regex.Match(pConnString, string.Format(pattern, "database"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            // A missing Port yields "", and Convert.ToInt32 throws FormatException on it, so the
            // input must contain a numeric port.
            this.Porta = Convert.ToInt32(Regex.Match(pConnString, string.Format(pattern, "port"), RegexOptions.IgnoreCase).Groups["valor"].Value);
            this.Schema = Regex.Match(pConnString, string.Format(pattern, "schema"), RegexOptions.IgnoreCase).Groups["valor"].Value;

        }

        /// <summary>
        /// Same rules as DesmontaConnDevartPgSql, except the host comes from Server and no Schema
        /// is read.
        /// </summary>
        void DesmontaConnNpgsql(string pConnString)
        {

            string pattern = @"({0})=(?<valor>[0-9a-zA-Z_./]+)";
            this.Usuario = Regex.Match(pConnString, string.Format(pattern, "user|user id"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            this.Senha = Regex.Match(pConnString, string.Format(pattern, "password|pwd"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            this.Servidor = Regex.Match(pConnString, string.Format(@"({0})=(?<valor>[0-9a-zA-Z_./-]+)", "server"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            this.NomeBanco = Regex.Match(pConnString, string.Format(pattern, "database"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            // As in the Devart parser, a missing or empty Port throws FormatException here.
            this.Porta = Convert.ToInt32(Regex.Match(pConnString, string.Format(pattern, "port"), RegexOptions.IgnoreCase).Groups["valor"].Value);

        }

        /// <summary>
        /// Reads only user, password, server and database. Porta keeps whatever value it had.
        /// </summary>
        void DesmontaConnSqlServer(string pConnString)
        {
            string pattern = @"({0})=(?<valor>[0-9a-zA-Z_./]+)";
            // Only "User Id" is recognised as the user key here, not "Uid".
            this.Usuario = Regex.Match(pConnString, string.Format(pattern, "User Id"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            this.Senha = Regex.Match(pConnString, string.Format(pattern, "Password|pwd"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            // This class also allows '\' and ',', so "srv\SQLEXPRESS,1433" is kept whole.
            this.Servidor = Regex.Match(pConnString, string.Format(@"({0})=(?<valor>[0-9a-zA-Z_./\\,-]+)", "Data Source"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            this.NomeBanco = Regex.Match(pConnString, string.Format(pattern, "Initial Catalog"), RegexOptions.IgnoreCase).Groups["valor"].Value;
        }

        /// <summary>
        /// Reads only user, password and data source. NomeBanco and Porta are not set.
        /// </summary>
        void DesmontaConnOracleClient(string pConnString)
        {
            string pattern = @"({0})=(?<valor>[0-9a-zA-Z_./]+)";
            this.Usuario = Regex.Match(pConnString, string.Format(pattern, "User Id"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            this.Senha = Regex.Match(pConnString, string.Format(pattern, "Password|pwd"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            this.Servidor = Regex.Match(pConnString, string.Format(@"({0})=(?<valor>[0-9a-zA-Z_./-]+)", "Data Source"), RegexOptions.IgnoreCase).Groups["valor"].Value;
        }

        void DesmontaConnMySqlClient(string pConnString)
        {
            string pattern = @"({0})=(?<valor>[0-9a-zA-Z_./]+)";
            // Accepts both "User Id" and "Uid", which covers the Uid key that ConnMySqlClient
            // writes.
            this.Usuario = Regex.Match(pConnString, string.Format(pattern, "User Id|Uid"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            this.Senha = Regex.Match(pConnString, string.Format(pattern, "Password|pwd"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            this.Servidor = Regex.Match(pConnString, string.Format(@"({0})=(?<valor>[0-9a-zA-Z_./-]+)", "Server"), RegexOptions.IgnoreCase).Groups["valor"].Value;
            this.NomeBanco = Regex.Match(pConnString, string.Format(pattern, "Database"), RegexOptions.IgnoreCase).Groups["valor"].Value;
        }

        void DesmontaConnODBC(string pConnString)
        {

            // Keys and values may contain spaces but no other symbols. Keys are trimmed below,
            // while values keep their surrounding spaces. "DSN=Base;UID=adm" sets NomeDSN to
            // "Base" and moves the UID pair into ParametrosAdicionais.
            string pattern = @"(?<key>[0-9a-zA-Z_./ ]+)=(?<value>[0-9a-zA-Z_./ ]+)";
            DbConnectionStringBuilder sbConn = new DbConnectionStringBuilder();
            foreach (Match m in Regex.Matches(pConnString, pattern))
            {
                // DSN is matched case-insensitively. Every other pair goes through the builder,
                // which joins the pairs again with ';'.
                if (m.Groups["key"].Value.Trim().Equals("DSN", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.NomeDSN = m.Groups["value"].Value;
                }
                else
                {
                    sbConn.Add(m.Groups["key"].Value.Trim(), m.Groups["value"].Value);
                }
            }
            this.ParametrosAdicionais = sbConn.ToString();
        }

        #endregion

    }
}
