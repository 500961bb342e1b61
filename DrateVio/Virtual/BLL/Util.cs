/*
 * Keeps process-wide log settings in statics: folder, file name and an on/off switch.
 * GravaMensagem appends a message on demand. An instance wraps a PgSqlMonitor that, once
 * OpenMonitor subscribes, logs each SQL statement before it runs. Both paths write
 * "time<tab>message<CR>" through FormataStringLog and swallow every error. PathLog and NomeArquivo
 * should be set before GravarLog is turned on.
 */
using System;
using System.IO;
using CoreLab.PostgreSql;
using CoreLab.Common;
using System.ComponentModel;

namespace DrateVio.Virtual.BLL
{
    public class Util
    {
        private static string pathLog; public static string PathLog
        {
            get { return pathLog; }
            // Assigning a folder creates it at once if missing, so later appends only need to
            // create the file.
            set
            {
                if (!Directory.Exists(value))
                    Directory.CreateDirectory(value);

                pathLog = value;
            }
        }


        private static string nomeArquivo; public static string NomeArquivo
        {
            get { return nomeArquivo; }
            set
            {
                nomeArquivo = value;
            }
        }


        private static bool gravarLog; public static bool GravarLog
        {
            get { return gravarLog; }
            set
            {
                gravarLog = value;
            }
        }


        PgSqlMonitor monitor = new PgSqlMonitor();

        public Util()
        {
        }

        public void OpenMonitor()
        {
            monitor.IsActive = true;
            // IsActive makes the monitor raise trace events, and the handler writes them to the
            // log.
            monitor.TraceEvent += new MonitorEventHandler(monitor_TraceEvent);
        }

        public void CloseMonitor()
        {
            // Removal works with a fresh delegate because delegates compare equal on target and
            // method.
            monitor.TraceEvent -= new MonitorEventHandler(monitor_TraceEvent);
            monitor.Dispose();
        }

        public static void GravaMensagem(String mensagem)
        {
            // Any failure, such as an unset path or a locked file, is swallowed so logging never
            // interrupts the caller.
            try
            {
                if (GravarLog)
                {
                    // For example, PathLog "C:\log" and NomeArquivo "app.txt" give
                    // "C:\log\app.txt". AppendText creates the file if needed.
                    using (StreamWriter sw = File.AppendText(String.Format("{0}\\{1}", PathLog, NomeArquivo)))
                    {
                        FormataStringLog(mensagem, sw);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void monitor_TraceEvent(object sender, MonitorEventArgs e)
        {
            try
            {
                if (GravarLog)
                {
                    // Only the before-execute trace point is logged, so each statement is written
                    // once.
                    if (e.TracePoint == MonitorTracePoint.SqlExecuteBefore)
                    {
                        using (StreamWriter sw = File.AppendText(String.Format("{0}\\{1}", PathLog, NomeArquivo)))
                        {
                            FormataStringLog(e.Description, sw);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static void FormataStringLog(string logMessage, TextWriter w)
        {
            try
            {
                // The timestamp is local time.
                w.Write("{0}\t{1}\r", DateTime.Now.AddSeconds(0), logMessage);
                w.Flush();
            }
            catch (Exception)
            {
            }
        }
    }
}
