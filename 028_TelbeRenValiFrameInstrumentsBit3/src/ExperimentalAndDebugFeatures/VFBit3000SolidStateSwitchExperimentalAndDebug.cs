/*
 * Debug queries for a solid-state switch channel: a boolean data-integrity check and a raw delay
 * dump. Both are sent through the switch's Parent with its ChannelIndex in the SOL node.
 */
namespace TelbeRen.ValiFrame.Instruments.Bit3000.ExperimentalAndDebugFeatures
{
    public static class VFBit3000SolidStateSwitchExperimentalAndDebug
    {
        public static bool CheckDataIntegrity(this VFBit3000SolidStateSwitch solidStateSwitch)
        {
            return solidStateSwitch.Parent.QueryBool("HS-Data integrity check", string.Format(":DIAG:SOL{0}:ICH?", solidStateSwitch.ChannelIndex));
        }

        public static string DumpDelayData(this VFBit3000SolidStateSwitch solidStateSwitch)
        {
            return solidStateSwitch.Parent.QueryString(string.Format(":DEB:SOL{0}:DEL:DUMP?", solidStateSwitch.ChannelIndex));
        }
    }
}
