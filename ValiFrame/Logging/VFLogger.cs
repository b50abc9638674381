using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;

namespace TelbeRen.ValiFrame.Logging
{
    /// <summary> Log of a ValiFrame object: each entry goes to the trace listeners with its severity and source. </summary>
    /// <summary> What a driver needs of a log. </summary>
    public interface ILogger
    {
        void Internal(string message);
    }

    public class VFLogger : ILogger
    {
        public VFLogger(string source)
        {
            Source = source;
        }

        /// <summary> The shared log of the framework. </summary>
        public static VFLogger Instance { get; } = new VFLogger("ValiFrame");

        private readonly List<VFLogEntry> m_Entries = new List<VFLogEntry>();
        private DateTime m_LastEntryTime = DateTime.Now;

        public string Source { get; set; }

        /// <summary> Raised with each entry that the log takes. </summary>
        public event EventHandler<VFLogEntryEventArgs> NewLogEntryInsert;

        /// <summary> How the time of each entry is given. </summary>
        public TimeTracingModeE TimeTracingMode { get; set; } = TimeTracingModeE.Absolute;

        /// <summary> Where the running procedure began: the time that TimeTracingModeE.RelativeToProcedure counts from. </summary>
        public DateTime ProcedureStartTime { get; set; } = DateTime.Now;

        public VFLogEntry[] GetEntriesCopy()
        {
            lock (m_Entries)
                return m_Entries.ToArray();
        }

        /// <summary>
        /// Writes the entries taken so far into a JSON file (date, severity and message lines of each, as LogTransformer
        /// gives them); without a destination, the user picks the file.
        /// </summary>
        public void ExportLog(string destination)
        {
            if (destination == null)
            {
                using (var dialog = new SaveFileDialog { Filter = "JSON files (*.json)|*.json", FileName = "ValiFrameLog.json" })
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                    destination = dialog.FileName;
                }
            }
            using (FileStream file = File.Create(destination))
                new DataContractJsonSerializer(typeof(VFLogExport)).WriteObject(file, new VFLogExport(GetEntriesCopy()));
        }

        public void Info(string message)
        {
            Write("Info", message);
        }

        /// <summary> Timing and other detail that only a trace needs. </summary>
        public void Tracing(string message)
        {
            Write("Tracing", message);
        }

        /// <summary> A step of the object's own work, for tracing. </summary>
        public void Internal(string message)
        {
            Write("Internal", message);
        }

        public void Internal(Exception ex)
        {
            Write("Internal", ex.ToString());
        }

        public void Internal(string message, Exception ex)
        {
            Write("Internal", message + " " + ex);
        }

        /// <summary> How far a test has come. </summary>
        public void Progress(string message)
        {
            Write("Progress", message);
        }

        public void Warning(string message)
        {
            Write("Warning", message);
        }

        public void Warning(string message, Exception ex)
        {
            Write("Warning", message + " " + ex);
        }

        /// <summary> A warning that only a developer needs: traced as Internal. </summary>
        public void DebugWarning(string message)
        {
            Write("Internal", "Warning: " + message);
        }

        public void Critical(string message)
        {
            Write("Critical", message);
        }

        public void Critical(string message, Exception ex)
        {
            Write("Critical", message + " " + ex);
        }

        public void Critical(Exception ex)
        {
            Write("Critical", ex.ToString());
        }

        private void Write(string severity, string message)
        {
            VFLogEntry entry;
            lock (m_Entries)
            {
                DateTime now = DateTime.Now;
                TimeSpan? relativeTime = null;
                if (TimeTracingMode == TimeTracingModeE.RelativeToLastLogEntry)
                    relativeTime = now - m_LastEntryTime;
                else if (TimeTracingMode == TimeTracingModeE.RelativeToProcedure)
                    relativeTime = now - ProcedureStartTime;
                m_LastEntryTime = now;
                entry = new VFLogEntry(now, relativeTime, severity, "[" + Source + "] " + message);
                m_Entries.Add(entry);
            }
            Trace.WriteLine(entry.ToString());
            NewLogEntryInsert?.Invoke(this, new VFLogEntryEventArgs(entry));
        }
    }
}
