// Stand-in for CoreLab.Common, the old name of Devart.Common (Devart dotConnect, commercial, not
// served): the event types of the SQL monitor in CoreLab.PostgreSql.PgSqlMonitor.
using System;

namespace CoreLab.Common
{
    public enum MonitorTracePoint
    {
        SqlExecuteBefore
    }

    public delegate void MonitorEventHandler(object sender, MonitorEventArgs e);

    public class MonitorEventArgs : EventArgs
    {
        internal MonitorEventArgs(MonitorTracePoint tracePoint, string description)
        {
            TracePoint = tracePoint;
            Description = description;
        }

        public MonitorTracePoint TracePoint { get; private set; }

        /// <summary>For SqlExecuteBefore, the SQL text of the command.</summary>
        public string Description { get; private set; }
    }
}
