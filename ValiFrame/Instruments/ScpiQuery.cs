using System;
using System.Globalization;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> Makes a SCPI query into a function; offline, the function gives offlineValue. </summary>
    public static class ScpiQuery
    {
        public static Func<T> Create<T>(VFVisaInstrument instrument, string header, T offlineValue)
        {
            return () =>
            {
                if (!instrument.Connected) return offlineValue;
                if (typeof(T) == typeof(bool)) return (T)(object)instrument.QueryBool(header, header + "?");
                return (T)Convert.ChangeType(instrument.QueryString(header + "?"), typeof(T), CultureInfo.InvariantCulture);
            };
        }
    }
}
