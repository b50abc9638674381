/*
 * Raw calibration writes for a solid-state switch channel, each sent through the switch's Parent
 * as a ':CAL:SOL' command built from its ChannelIndex.
 */
namespace TelbeRen.ValiFrame.Instruments.Bit3000.CalibrationAndTesting
{
    public static class VFBit3000SolidStateSwitchCalibration
    {
        public static void SetTriggerRawThreshold(this VFBit3000SolidStateSwitch solidStateSwitch, double thresholdLevel0to1)
        {
            solidStateSwitch.Parent.SendCommand(":CAL:SOL" + solidStateSwitch.ChannelIndex + ":TRIG:THR " + thresholdLevel0to1);
        }

        public static void SetRawDelay(this VFBit3000SolidStateSwitch solidStateSwitch, double delaylineSeconds, int txDelay)
        {
            int channelIndex = solidStateSwitch.ChannelIndex;
            // The delay in seconds and the integer tx delay follow as two comma-separated values.
            // The channel index is used unchanged, unlike the halved index in the generator module
            // delay, so channel 3 sends ':CAL:SOL3:DEL'.
            solidStateSwitch.Parent.SendCommand(":CAL:SOL" + channelIndex + ":DEL " + delaylineSeconds + "," + txDelay);
        }
    }
}
