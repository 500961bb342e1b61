// Stand-in for CoreLab.PostgreSql, the old name of Devart.Data.PostgreSql (Devart dotConnect for
// PostgreSQL, commercial, not served). The connection, command and reader are the Devart stand-ins
// under the old names; PgSqlMonitor is the SQL monitor, which sees the commands of both namespaces.
using System;
using System.Collections.Generic;
using CoreLab.Common;

namespace CoreLab.PostgreSql
{
    public class PgSqlConnection : Devart.Data.PostgreSql.PgSqlConnection
    {
        public PgSqlConnection(string connStr) : base(connStr)
        {
        }
    }

    public class PgSqlCommand : Devart.Data.PostgreSql.PgSqlCommand
    {
        public PgSqlCommand(string strSql, PgSqlConnection connection) : base(strSql, connection)
        {
        }

        public new PgSqlDataReader ExecuteReader()
        {
            return new PgSqlDataReader(base.ExecuteReader());
        }
    }

    public class PgSqlDataReader : Devart.Data.PostgreSql.PgSqlDataReader
    {
        internal PgSqlDataReader(Devart.Data.PostgreSql.PgSqlDataReader source) : base(source)
        {
        }
    }

    /// <summary>
    /// While IsActive, TraceEvent is raised with SqlExecuteBefore and the SQL text before every
    /// command of this process runs.
    /// </summary>
    public class PgSqlMonitor : IDisposable
    {
        static readonly List<PgSqlMonitor> active = new List<PgSqlMonitor>();

        public event MonitorEventHandler TraceEvent;

        public bool IsActive
        {
            get { lock (active) return active.Contains(this); }
            set
            {
                lock (active)
                {
                    active.Remove(this);
                    if (value)
                        active.Add(this);
                }
            }
        }

        public void Dispose()
        {
            IsActive = false;
        }

        internal static void TraceSqlExecuteBefore(string sql)
        {
            PgSqlMonitor[] monitors;
            lock (active)
                monitors = active.ToArray();
            foreach (var monitor in monitors)
            {
                var handler = monitor.TraceEvent;
                if (handler != null)
                    handler(monitor, new MonitorEventArgs(MonitorTracePoint.SqlExecuteBefore, sql));
            }
        }
    }
}
