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

    /// <summary> A command that the instrument (or its present setup) does not offer. </summary>
    public class VFInstrumentCommandNotSupportedException : VFInstrumentException
    {
        public VFInstrumentCommandNotSupportedException(string message) : base(message)
        {
        }
    }

    /// <summary> A value that the instrument cannot take. </summary>
    public class VFInstrumentArgumentOutOfRangeException : VFInstrumentException
    {
        public VFInstrumentArgumentOutOfRangeException() : base("The value lies outside the range that the instrument accepts.")
        {
        }

        public VFInstrumentArgumentOutOfRangeException(string message) : base(message)
        {
        }
    }
}
