/*
 * Sets the debug LED mode of one trigger input; the enum member name is sent verbatim, so input 2
 * with EDGE sends ':DEB:TRIG:INP2:LED EDGE'.
 */
namespace TelbeRen.ValiFrame.Instruments.Bit3000.ExperimentalAndDebugFeatures
{
    public static class VFBit3000TriggerInputExperimentalAndDebug
    {
        public enum LedModeE
        {
            OFF,
            ON,
            LEVel,
            NLEVel,
            EDGE,
            NEDGe
        }

        public static void SetLedMode(this VFBit3000TriggerInput triggerInput, LedModeE ledMode)
        {
            triggerInput.Parent.SendCommand(string.Format(":DEB:TRIG:INP{0}:LED {1}", triggerInput.ChannelIndex, ledMode));
        }
    }
}
