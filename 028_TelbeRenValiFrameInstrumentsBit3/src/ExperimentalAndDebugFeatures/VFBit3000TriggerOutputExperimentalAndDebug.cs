/*
 * Sets the debug LED mode of one trigger output; the enum member name is sent verbatim, so output
 * 0 with OFF sends ':DEB:TRIG:OUTP0:LED OFF'.
 */
namespace TelbeRen.ValiFrame.Instruments.Bit3000.ExperimentalAndDebugFeatures
{
    public static class VFBit3000TriggerOutputExperimentalAndDebug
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

        public static void SetLedMode(this VFBit3000TriggerOutput triggerOutput, LedModeE ledMode)
        {
            triggerOutput.Parent.SendCommand(string.Format(":DEB:TRIG:OUTP{0}:LED {1}", triggerOutput.ChannelIndex, ledMode));
        }
    }
}
