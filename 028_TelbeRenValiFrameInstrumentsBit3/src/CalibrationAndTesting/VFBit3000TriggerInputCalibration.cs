/*
 * Calibration and diagnostic extensions for one trigger input channel, all routed through the
 * input's Parent. The calibration methods write a raw threshold and read the date and temperature
 * from ':TRIG:INP<n>' nodes. The diagnostic methods configure, clear and read a per-module global
 * trigger state under ':DIAG:TRIG<n>', a path without INP.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments.Bit3000.CalibrationAndTesting
{
    public static class VFBit3000TriggerInputCalibration
    {
        public static void SetRawThreshold(this VFBit3000TriggerInput triggerInput, double threshold)
        {
            triggerInput.Parent.SendCommand(":CAL:TRIG:INP" + triggerInput.ChannelIndex + ":THR " + threshold);
        }

        public static DateTime GetCalDate(this VFBit3000TriggerInput triggerInput)
        {
            // The reply is parsed by CalDateToDateTime, so it needs three comma-separated
            // integers.
            return VFBit3000InternalCalibration.CalDateToDateTime(triggerInput.Parent.QueryString(":TRIG:INP" + triggerInput.ChannelIndex + ":CAL:DATE?"));
        }

        public static double GetCalTemperature(this VFBit3000TriggerInput triggerInput)
        {
            return triggerInput.Parent.QueryDouble("Trigger input cal temperature", ":TRIG:INP" + triggerInput.ChannelIndex + ":CAL:TEMP?");
        }

        public static void SetModuleGlobalTriggerSensitivity(this VFBit3000TriggerInput triggerInput, bool highLevel, bool lowLevel, bool risingEdge, bool fallingEdge)
        {
            // Each flag becomes 1 or 0 in the order high, low, rising, falling; high and rising
            // set on input 0 gives ':DIAG:TRIG0:GLOB:SENS 1,0,1,0'.
            triggerInput.Parent.SendCommand(":DIAG:TRIG" + triggerInput.ChannelIndex + ":GLOB:SENS " + (highLevel ? "1" : "0") + "," + (lowLevel ? "1" : "0") + "," + (risingEdge ? "1" : "0") + "," + (fallingEdge ? "1" : "0"));
        }

        public static void ClearModuleGlobalTriggerLatch(this VFBit3000TriggerInput triggerInput)
        {
            triggerInput.Parent.SendCommand(":DIAG:TRIG" + triggerInput.ChannelIndex + ":GLOB:CLE");
        }

        public static bool GetModuleGlobalTriggerState(this VFBit3000TriggerInput triggerInput)
        {
            // Queries the GLOB:STAT node of the same module whose GLOB:SENS and GLOB:CLE nodes the
            // two methods above address.
            return triggerInput.Parent.QueryBool("Async trigger state", ":DIAG:TRIG" + triggerInput.ChannelIndex + ":GLOB:STAT?");
        }
    }
}
