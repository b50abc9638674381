using System;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> Thrown when a driver can't connect to its instrument. </summary>
    public class VFInstrumentConnectionException : Exception
    {
        public VFInstrumentConnectionException(string message) : base(message)
        {
        }
    }
}
