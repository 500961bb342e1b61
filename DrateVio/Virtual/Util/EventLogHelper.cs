/*
 * Writes messages to the Windows event log, registering the event source under the requested log
 * the first time that source is used. An instance carries a log name and source, which default to
 * the "DrateVio" log and the running program's name. The static overloads take these per call, and
 * every path ends in the four-argument WriteLog.
 */
using System;
using System.Text.RegularExpressions;

namespace DrateVio.Virtual.Util
{
    public class EventLogHelper
    {
        private static string defaulLogName = "DrateVio";
        /// <summary>
        /// The application domain's name without a trailing ".exe" in any case, so
        /// "Faturamento.EXE" becomes "Faturamento".
        /// </summary>
        private static string defaulLogSource = Regex.Replace(AppDomain.CurrentDomain.FriendlyName, @"\.exe$", "", RegexOptions.IgnoreCase);

        public EventLogHelper()
        {
            LogName = defaulLogName;
            LogSource = defaulLogSource;
        }

        public EventLogHelper(string logSource)
        {
            LogName = defaulLogName;
            LogSource = logSource;
        }

        public EventLogHelper(string logName, string logSource)
        {
            LogName = logName;
            LogSource = logSource;
        }

        public void WriteLog(string message, System.Diagnostics.EventLogEntryType entryType)
        {
            EventLogHelper.WriteLog(LogName, LogSource, message, entryType);
        }

        public static void WriteLogUsingAppName(string message, System.Diagnostics.EventLogEntryType entryType)
        {
            EventLogHelper.WriteLog(EventLogHelper.defaulLogName, EventLogHelper.defaulLogSource, message, entryType);
        }

        public static void WriteLog(string logSource, string message, System.Diagnostics.EventLogEntryType entryType)
        {
            EventLogHelper.WriteLog(EventLogHelper.defaulLogName, logSource, message, entryType);
        }

        /// <summary>
        /// Only ArgumentException is caught, in which case the static EventLog.WriteEntry writes
        /// with the source alone into whichever log that source is registered under. Other
        /// failures, such as lacking the rights to check or create a source, reach the caller.
        /// </summary>
        public static void WriteLog(string logName, string logSource, string message, System.Diagnostics.EventLogEntryType entryType)
        {
            try
            {
                if (!System.Diagnostics.EventLog.SourceExists(logSource))
                {
                    System.Diagnostics.EventLog.CreateEventSource(logSource, logName);
                }
                System.Diagnostics.EventLog log = new System.Diagnostics.EventLog(logName);
                log.Source = logSource;
                log.WriteEntry(message, entryType);
            }
            catch (ArgumentException)
            {
                System.Diagnostics.EventLog.WriteEntry(logSource, message, entryType);
            }
        }

        public string LogName { get; set; }

        public string LogSource { get; set; }

    }

}
