/*
 * Analyzer calibration access is exposed as extension methods. Each one splices the analyzer's
 * ChannelIndex into a command or query string and sends it through the owning Parent instrument,
 * so analyzer 2 writes ':CAL:ANA2:THR' and reads ':ANA2:CAL:DATE?'.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments.Bit3000.CalibrationAndTesting
{
    public static class VFBit3000AnalyzerCalibration
    {
        public static void SetRawThreshold(this VFBit3000Analyzer analyzerInput, double threshold)
        {
            analyzerInput.Parent.SendCommand(":CAL:ANA" + analyzerInput.ChannelIndex + ":THR " + threshold);
        }

        public static DateTime GetCalDate(this VFBit3000Analyzer analyzerInput)
        {
            // The reply is parsed by CalDateToDateTime, which throws unless it holds three
            // comma-separated integers.
            return VFBit3000InternalCalibration.CalDateToDateTime(analyzerInput.Parent.QueryString(":ANA" + analyzerInput.ChannelIndex + ":CAL:DATE?"));
        }

        public static double GetCalTemperature(this VFBit3000Analyzer analyzerInput)
        {
            return analyzerInput.Parent.QueryDouble("Analyzer cal temperature", ":ANA" + analyzerInput.ChannelIndex + ":CAL:TEMP?");
        }
    }
}
