// Stand-in for Devart dotConnect for PostgreSQL (namespace Devart.Data.PostgreSql), a commercial
// provider that is not served. It is a thin layer over Npgsql 4.1.3.1 with only the members the
// code calls. Like Devart's default (FetchAll = true), a reader fetches all rows when the command
// runs, so the connection is free for other commands while the reader is open.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Npgsql;
using NpgsqlTypes;

namespace Devart.Data.PostgreSql
{
    public enum PgSqlType
    {
        BigInt,
        Boolean,
        ByteA,
        Date,
        Int,
        Int4,
        Int8,
        Integer,
        NVarChar,
        Text,
        TimeStamp,
        TimeStampTZ,
        VarChar
    }

    public class PgSqlConnection
    {
        internal readonly NpgsqlConnection Npgsql = new NpgsqlConnection();

        public PgSqlConnection()
        {
        }

        public PgSqlConnection(string connStr)
        {
            Npgsql.ConnectionString = ToNpgsql(connStr);
        }

        public ConnectionState State
        {
            get { return Npgsql.State; }
        }

        /// <summary>
        /// As in dotConnect, opening an open connection does nothing.
        /// </summary>
        public void Open()
        {
            if (Npgsql.State != ConnectionState.Open)
                Npgsql.Open();
        }

        public void Close()
        {
            Npgsql.Close();
        }

        /// <summary>
        /// Commands on this connection run in the transaction until it is committed or disposed.
        /// </summary>
        public PgSqlTransaction BeginTransaction()
        {
            return new PgSqlTransaction(Npgsql.BeginTransaction());
        }

        /// <summary>
        /// Turns the Devart keys the code writes or parses (User Id or User, Password, host,
        /// Database, Port, Unicode, Schema) into Npgsql's: Unicode is dropped (Npgsql always talks
        /// UTF-8), Schema becomes Search Path and User becomes Username; the other keys are names
        /// Npgsql also accepts.
        /// </summary>
        static string ToNpgsql(string connStr)
        {
            var source = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = connStr };
            var target = new NpgsqlConnectionStringBuilder();
            foreach (string key in source.Keys)
            {
                string value = Convert.ToString(source[key], CultureInfo.InvariantCulture);
                switch (key.ToLowerInvariant())
                {
                    case "unicode":
                        break;
                    case "schema":
                        target.SearchPath = value;
                        break;
                    case "user":
                        target.Username = value;
                        break;
                    default:
                        target[key] = value;
                        break;
                }
            }
            return target.ConnectionString;
        }
    }

    /// <summary>
    /// Disposing a transaction that was not committed rolls it back.
    /// </summary>
    public class PgSqlTransaction : IDisposable
    {
        readonly NpgsqlTransaction npgsql;

        internal PgSqlTransaction(NpgsqlTransaction npgsql)
        {
            this.npgsql = npgsql;
        }

        public void Commit()
        {
            npgsql.Commit();
        }

        public void Dispose()
        {
            npgsql.Dispose();
        }
    }

    public class PgSqlCommand : IDisposable
    {
        readonly PgSqlParameterCollection parameters = new PgSqlParameterCollection();

        public PgSqlCommand()
        {
            CommandTimeout = 30;
        }

        public PgSqlCommand(string sqlCommand, PgSqlConnection connection) : this()
        {
            CommandText = sqlCommand;
            Connection = connection;
        }

        public string CommandText { get; set; }

        /// <summary>Seconds; 0 waits without limit.</summary>
        public int CommandTimeout { get; set; }

        public PgSqlConnection Connection { get; set; }

        public PgSqlParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            using (var command = CreateNpgsqlCommand())
                return command.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (var command = CreateNpgsqlCommand())
                return command.ExecuteScalar();
        }

        public PgSqlDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        /// <summary>
        /// With CommandBehavior.CloseConnection the connection is closed when the returned reader
        /// is disposed.
        /// </summary>
        public PgSqlDataReader ExecuteReader(CommandBehavior behavior)
        {
            var names = new List<string>();
            var rows = new List<object[]>();
            using (var command = CreateNpgsqlCommand())
            using (var reader = command.ExecuteReader(behavior & ~CommandBehavior.CloseConnection))
            {
                for (int i = 0; i < reader.FieldCount; i++)
                    names.Add(reader.GetName(i));
                while (reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    rows.Add(values);
                }
            }
            return new PgSqlDataReader(names, rows, (behavior & CommandBehavior.CloseConnection) != 0 ? Connection : null);
        }

        public void Dispose()
        {
        }

        NpgsqlCommand CreateNpgsqlCommand()
        {
            // The SQL monitor sees every command just before it is sent.
            CoreLab.PostgreSql.PgSqlMonitor.TraceSqlExecuteBefore(CommandText);

            var command = new NpgsqlCommand(CommandText, Connection == null ? null : Connection.Npgsql);
            command.CommandTimeout = CommandTimeout;
            foreach (var parameter in parameters.Items)
                command.Parameters.Add(parameter.ToNpgsql());
            return command;
        }
    }

    public class PgSqlParameterCollection
    {
        internal readonly List<PgSqlParameter> Items = new List<PgSqlParameter>();

        public PgSqlParameter Add(string parameterName, PgSqlType dbType)
        {
            var parameter = new PgSqlParameter(parameterName, dbType);
            Items.Add(parameter);
            return parameter;
        }

        public PgSqlParameter Add(string parameterName, PgSqlType dbType, int size)
        {
            var parameter = Add(parameterName, dbType);
            parameter.Size = size;
            return parameter;
        }

        /// <summary>
        /// The type is taken from the value when the command runs, so a value assigned later
        /// through the returned parameter replaces the one given here.
        /// </summary>
        public PgSqlParameter AddWithValue(string parameterName, object value)
        {
            var parameter = new PgSqlParameter(parameterName, null);
            parameter.Value = value;
            Items.Add(parameter);
            return parameter;
        }
    }

    public class PgSqlParameter
    {
        readonly string parameterName;
        readonly PgSqlType? pgSqlType;
        internal int Size;

        internal PgSqlParameter(string parameterName, PgSqlType? pgSqlType)
        {
            this.parameterName = parameterName;
            this.pgSqlType = pgSqlType;
        }

        /// <summary>null is sent as SQL NULL, like DBNull.Value.</summary>
        public object Value { get; set; }

        /// <summary>
        /// A value of another CLR type than the PgSqlType's (a string or enum for an integer, say)
        /// is converted first, as Devart does; an untyped enum value is sent as its number.
        /// </summary>
        internal NpgsqlParameter ToNpgsql()
        {
            object value = Value ?? DBNull.Value;
            var parameter = new NpgsqlParameter();
            parameter.ParameterName = parameterName;
            if (pgSqlType.HasValue)
            {
                Type clrType;
                parameter.NpgsqlDbType = ToNpgsqlDbType(pgSqlType.Value, out clrType);
                if (!(value is DBNull) && value.GetType() != clrType && value is IConvertible)
                    value = Convert.ChangeType(value, clrType, CultureInfo.InvariantCulture);
            }
            else if (value is Enum)
            {
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture);
            }
            if (Size > 0)
                parameter.Size = Size;
            parameter.Value = value;
            return parameter;
        }

        static NpgsqlDbType ToNpgsqlDbType(PgSqlType type, out Type clrType)
        {
            switch (type)
            {
                case PgSqlType.BigInt:
                case PgSqlType.Int8:
                    clrType = typeof(long);
                    return NpgsqlDbType.Bigint;
                case PgSqlType.Int:
                case PgSqlType.Int4:
                case PgSqlType.Integer:
                    clrType = typeof(int);
                    return NpgsqlDbType.Integer;
                case PgSqlType.Boolean:
                    clrType = typeof(bool);
                    return NpgsqlDbType.Boolean;
                case PgSqlType.ByteA:
                    clrType = typeof(byte[]);
                    return NpgsqlDbType.Bytea;
                case PgSqlType.Date:
                    clrType = typeof(DateTime);
                    return NpgsqlDbType.Date;
                case PgSqlType.TimeStamp:
                    clrType = typeof(DateTime);
                    return NpgsqlDbType.Timestamp;
                case PgSqlType.TimeStampTZ:
                    clrType = typeof(DateTime);
                    return NpgsqlDbType.TimestampTz;
                case PgSqlType.Text:
                    clrType = typeof(string);
                    return NpgsqlDbType.Text;
                default: // VarChar, NVarChar
                    clrType = typeof(string);
                    return NpgsqlDbType.Varchar;
            }
        }
    }

    /// <summary>
    /// Holds the rows the command fetched; columns are read by index or by name (exact name first,
    /// then ignoring case).
    /// </summary>
    public class PgSqlDataReader : IDisposable
    {
        readonly List<string> names;
        readonly List<object[]> rows;
        readonly PgSqlConnection connectionToClose;
        int position = -1;

        internal PgSqlDataReader(List<string> names, List<object[]> rows, PgSqlConnection connectionToClose)
        {
            this.names = names;
            this.rows = rows;
            this.connectionToClose = connectionToClose;
        }

        internal PgSqlDataReader(PgSqlDataReader source) : this(source.names, source.rows, source.connectionToClose)
        {
        }

        public bool HasRows
        {
            get { return rows.Count > 0; }
        }

        public object this[int index]
        {
            get { return CurrentRow[index]; }
        }

        public object this[string name]
        {
            get
            {
                int index = names.IndexOf(name);
                if (index < 0)
                    index = names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
                if (index < 0)
                    throw new IndexOutOfRangeException(string.Format("Column \"{0}\" not found.", name));
                return CurrentRow[index];
            }
        }

        public bool Read()
        {
            if (position < rows.Count)
                position++;
            return position < rows.Count;
        }

        public void Dispose()
        {
            if (connectionToClose != null)
                connectionToClose.Close();
        }

        object[] CurrentRow
        {
            get
            {
                if (position < 0 || position >= rows.Count)
                    throw new InvalidOperationException("No current row: call Read first.");
                return rows[position];
            }
        }
    }
}
