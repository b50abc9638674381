using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace TelbeRen.ValiFrame.Logging
{
    /// <summary> How the log gives the time of an entry. </summary>
    public enum TimeTracingModeE
    {
        Absolute,
        RelativeToProcedure,
        RelativeToLastLogEntry
    }

    /// <summary> One entry of the log: when, how severe, and its message. </summary>
    public class VFLogEntry
    {
        public VFLogEntry(DateTime time, TimeSpan? relativeTime, string severity, string message)
        {
            Time = time;
            RelativeTime = relativeTime;
            Severity = severity;
            Message = message;
        }

        public DateTime Time { get; }

        /// <summary> The time counted from the procedure's start or the last entry, where the log was set so. </summary>
        public TimeSpan? RelativeTime { get; }

        public string Severity { get; }
        public string Message { get; }

        /// <summary> The time as the log file gives it: the relative time where there is one, else the date and time. </summary>
        internal string TimeText => RelativeTime.HasValue
            ? RelativeTime.Value.ToString("c", CultureInfo.InvariantCulture)
            : Time.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary> The entry as a line of the log file: time, tab, severity, tab, message. </summary>
        public override string ToString()
        {
            return TimeText + "\t" + Severity + "\t" + Message;
        }
    }

    public class VFLogEntryEventArgs : EventArgs
    {
        public VFLogEntryEventArgs(VFLogEntry logEntry)
        {
            LogEntry = logEntry;
        }

        public VFLogEntry LogEntry { get; }
    }

    /// <summary> The exported log, in the JSON form that LogTransformer writes. </summary>
    [DataContract]
    internal class VFLogExport
    {
        internal VFLogExport(IEnumerable<VFLogEntry> entries)
        {
            foreach (VFLogEntry entry in entries)
                Entries.Add(new Entry { Date = entry.TimeText, Severity = entry.Severity, Messages = new List<string>(entry.Message.Split(new[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries)) });
        }

        [DataMember(Order = 0)]
        public List<Entry> Entries { get; set; } = new List<Entry>();

        [DataContract]
        internal class Entry
        {
            [DataMember(Order = 0)] public string Date { get; set; }
            [DataMember(Order = 1)] public string Severity { get; set; }
            [DataMember(Order = 2)] public List<string> Messages { get; set; }
        }
    }
}
