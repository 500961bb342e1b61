// Stand-in for the Crystal Reports runtime (CrystalDecisions.CrystalReports.Engine), a report
// renderer that is not served. Load only checks that the .rpt file exists: its design (parameter
// definitions, layout) cannot be read without the real runtime, so a report starts with no
// parameter definitions and asking ParameterFields for an unknown name defines it. ExportToDisk
// writes a one-page PDF (iTextSharp) naming the report file, each parameter with the values
// applied to it, and the connection the report was pointed at.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CrystalDecisions.Shared;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>
    /// Unlike the Crystal Reports document, this stub never reads the report's design or queries a
    /// database: it keeps the path that Load was given and the connection that SetConnection set,
    /// and ExportToDisk prints those and the parameter values.
    /// </summary>
    public class ReportDocument : IDisposable
    {
        readonly ConnectionInfo connection = new ConnectionInfo();
        string fileName;

        public ReportDocument()
        {
            DataDefinition = new DataDefinition();
            DataSourceConnections = new DataSourceConnections(connection);
        }

        public DataDefinition DataDefinition { get; private set; }

        public DataSourceConnections DataSourceConnections { get; private set; }

        public void Load(string reportPath)
        {
            if (!File.Exists(reportPath))
                throw new FileNotFoundException(string.Format("Report file \"{0}\" not found.", reportPath), reportPath);
            fileName = Path.GetFullPath(reportPath);
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            if (this.fileName == null)
                throw new InvalidOperationException("No report is loaded.");
            if (formatType != ExportFormatType.PortableDocFormat)
                throw new NotSupportedException(formatType.ToString());

            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                var document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, stream);
                document.Open();
                document.Add(new Paragraph("Report: " + Path.GetFileName(this.fileName)));
                document.Add(new Paragraph("File: " + this.fileName));
                document.Add(new Paragraph(" "));
                document.Add(new Paragraph("Parameters:"));
                if (DataDefinition.ParameterFields.Count == 0)
                    document.Add(new Paragraph("  (none)"));
                foreach (var parameter in DataDefinition.ParameterFields)
                    document.Add(new Paragraph(string.Format("  {0} = {1}", parameter.Name, parameter.CurrentValuesText())));
                document.Add(new Paragraph(" "));
                document.Add(new Paragraph("Connection: " + connection.Describe()));
                document.Close();
            }
        }

        /// <summary>Forgets the loaded file; a later export needs a new Load.</summary>
        public void Close()
        {
            fileName = null;
        }

        public void Dispose()
        {
            Close();
        }

        class ConnectionInfo : IConnectionInfo
        {
            string server, database, user;

            /// <summary>
            /// The password is dropped here, while Crystal Reports uses it to log on to the data
            /// source when the report runs.
            /// </summary>
            public void SetConnection(string server, string database, string user, string password)
            {
                this.server = server;
                this.database = database;
                this.user = user;
            }

            internal string Describe()
            {
                if (server == null)
                    return "as designed in the report";
                return string.Format("server {0}, database {1}, user {2}", server, database, user);
            }
        }
    }

    public class DataDefinition
    {
        internal DataDefinition()
        {
            ParameterFields = new ParameterFieldDefinitions();
        }

        public ParameterFieldDefinitions ParameterFields { get; private set; }
    }

    /// <summary>
    /// Names are matched ignoring case; an unknown name defines a new main-report parameter.
    /// </summary>
    public class ParameterFieldDefinitions : IEnumerable<ParameterFieldDefinition>
    {
        readonly List<ParameterFieldDefinition> items = new List<ParameterFieldDefinition>();

        internal ParameterFieldDefinitions()
        {
        }

        internal int Count
        {
            get { return items.Count; }
        }

        public ParameterFieldDefinition this[string name]
        {
            get
            {
                var item = items.Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                if (item == null)
                {
                    item = new ParameterFieldDefinition(name);
                    items.Add(item);
                }
                return item;
            }
        }

        public IEnumerator<ParameterFieldDefinition> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ParameterFieldDefinition
    {
        ParameterValues currentValues = new ParameterValues();

        internal ParameterFieldDefinition(string name)
        {
            Name = name;
            ReportName = "";
            PromptText = "";
            DefaultValues = new ParameterValues();
        }

        public string Name { get; private set; }

        /// <summary>Empty for a parameter of the main report.</summary>
        public string ReportName { get; private set; }

        public string PromptText { get; private set; }

        public ParameterValueKind ParameterValueKind
        {
            get { return default(ParameterValueKind); }
        }

        public ParameterValues DefaultValues { get; private set; }

        public void ApplyCurrentValues(ParameterValues values)
        {
            currentValues = values;
        }

        internal string CurrentValuesText()
        {
            // Crystal Reports refuses to export a report with a parameter that has no value
            // (missing parameter values), whereas this stub writes "(no value)" and goes on.
            if (currentValues == null || currentValues.Count == 0)
                return "(no value)";
            var texts = new List<string>();
            foreach (object value in currentValues)
            {
                var discrete = value as ParameterDiscreteValue;
                texts.Add(Convert.ToString(discrete != null ? discrete.Value : value));
            }
            return string.Join(", ", texts);
        }
    }
}
