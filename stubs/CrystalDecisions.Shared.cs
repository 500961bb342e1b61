// Stand-in for the Crystal Reports runtime (CrystalDecisions.Shared), a report renderer that is not
// served. Only the members the code calls; see CrystalDecisions.CrystalReports.Engine.cs.
using System.Collections;
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        PortableDocFormat
    }

    /// <summary>
    /// The code only casts it to int; no kind is named, so a parameter has the default kind.
    /// </summary>
    public enum ParameterValueKind
    {
    }

    public class ParameterDiscreteValue
    {
        public object Value { get; set; }
    }

    public class ParameterValues : ArrayList
    {
    }

    public interface IConnectionInfo
    {
        void SetConnection(string server, string database, string user, string password);
    }

    /// <summary>A loaded report has one data source connection.</summary>
    public class DataSourceConnections
    {
        readonly List<IConnectionInfo> connections = new List<IConnectionInfo>();

        internal DataSourceConnections(IConnectionInfo connection)
        {
            connections.Add(connection);
        }

        public IConnectionInfo this[int index]
        {
            get { return connections[index]; }
        }
    }
}
