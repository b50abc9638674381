using System;

namespace TelbeRen.ValiFrame.Exceptions
{
    /// <summary> Thrown when an instrument reports an error for a command or query. </summary>
    public class VFInstrumentException : Exception
    {
        public VFInstrumentException(string message) : base(message)
        {
        }

        public VFInstrumentException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
