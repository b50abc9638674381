/*
 * Debug extensions for one generator channel. Each builds a ':GEN<n>' or ':DEB:GEN<n>' string from
 * the generator's ChannelIndex and sends or queries it through Parent.
 */
namespace TelbeRen.ValiFrame.Instruments.Bit3000.ExperimentalAndDebugFeatures
{
    public static class VFBit3000GeneratorExperimentalAndDebug
    {
        public enum LedModeE
        {
            STATic,
            LEVel,
            NLEVel,
            EDGE,
            NEDGe
        }

        public static void SetModuleDelay(this VFBit3000Generator generator, double delaylineSeconds)
        {
            // Uses the channel index as is, with the delay in seconds as the only argument.
            generator.Parent.SendCommand(":GEN" + generator.ChannelIndex + ":DEL " + delaylineSeconds);
        }

        public static void SetLedMode(this VFBit3000Generator generator, LedModeE ledMode)
        {
            // The LED mode is written by member name, for example ':DEB:GEN0:LED NEDGe'.
            generator.Parent.SendCommand(string.Format(":DEB:GEN{0}:LED {1}", generator.ChannelIndex, ledMode));
        }

        public static void ModuleHardwareDebug(this VFBit3000Generator generator, bool enable3p3, bool enable5p0, bool enable5m0, bool enablePVar, bool enableMVar, bool enableBackplane, bool enableClockA, bool enableClockB)
        {
            // string.Format places the first two flags and the other six are appended, giving
            // eight 1/0 values in parameter order; all true on channel 1 sends ':DEB:GEN1:HWD
            // 1,1,1,1,1,1,1,1'.
            generator.Parent.SendCommand(string.Format(":DEB:GEN{0}:HWD {1},{2}", generator.ChannelIndex, enable3p3 ? "1" : "0", enable5p0 ? "1" : "0") + "," + (enable5m0 ? "1" : "0") + "," + (enablePVar ? "1" : "0") + "," + (enableMVar ? "1" : "0") + "," + (enableBackplane ? "1" : "0") + "," + (enableClockA ? "1" : "0") + "," + (enableClockB ? "1" : "0"));
        }

        public static bool CheckDataIntegrity(this VFBit3000Generator generator)
        {
            return generator.Parent.QueryBool("HS-Data integrity check", string.Format(":DIAG:GEN{0}:ICH?", generator.ChannelIndex));
        }

        public static string DumpDelayData(this VFBit3000Generator generator)
        {
            return generator.Parent.QueryString(string.Format(":DEB:GEN{0}:DEL:DUMP?", generator.ChannelIndex));
        }
    }
}
