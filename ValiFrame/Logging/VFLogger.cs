using System;
using System.Diagnostics;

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

        public string Source { get; set; }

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
            Trace.WriteLine(string.Format("{0:O} {1} [{2}] {3}", DateTime.Now, severity, Source, message));
        }
    }
}
