using System;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> Makes a SCPI command into an action; offline, the action does nothing. </summary>
    public static class ScpiCommand
    {
        public static Action Create(VFVisaInstrument instrument, string command)
        {
            return () =>
            {
                if (instrument.Connected) instrument.SendCommand(command);
            };
        }
    }

    /// <summary> Makes a SCPI query into a function; offline, the function gives offlineValue. </summary>
    public static class ScpiQuery
    {
        public static Func<T> Create<T>(VFVisaInstrument instrument, string header, T offlineValue)
        {
            return () =>
            {
                if (!instrument.Connected) return offlineValue;
                var scpiValue = offlineValue as IScpiValue<T>;
                if (scpiValue != null) return scpiValue.FromInstrument(instrument, header + "?");
                return ScpiConvert.Parse<T>(instrument.QueryString(header + "?"));
            };
        }
    }
}
