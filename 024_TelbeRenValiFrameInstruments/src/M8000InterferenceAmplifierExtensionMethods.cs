/*
 * Extension methods that read and write the common-mode and differential-mode interference
 * settings of an IM8000InterferenceAmplifier. Each call forwards to one parameter on
 * channel.InterferenceAmplifierChannel. The two modes mirror each other: each has an on/off state
 * plus a gain whose current value and min and max limits can be read, so a gain can be bounded
 * before it is written. The method names repeat those of the interference source extensions, and
 * the receiver type decides which class a call binds to.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000InterferenceAmplifierExtensionMethods
    {
        public static void SetInterferenceCommonModeState(this IM8000InterferenceAmplifier channel, bool enable)
        {
            channel.InterferenceAmplifierChannel.CommonModeInterferenceState.Set(enable);
        }

        /// <summary>
        /// Reads CommonInterferenceGain, the same parameter that the Min, Max and Set common-mode
        /// gain methods use.
        /// </summary>
        public static double GetInterferenceCommonModeGain(this IM8000InterferenceAmplifier channel)
        {
            return channel.InterferenceAmplifierChannel.CommonInterferenceGain.Get();
        }

        public static double GetInterferenceCommonModeGainMin(this IM8000InterferenceAmplifier channel)
        {
            return channel.InterferenceAmplifierChannel.CommonInterferenceGain.GetMin();
        }

        public static double GetInterferenceCommonModeGainMax(this IM8000InterferenceAmplifier channel)
        {
            return channel.InterferenceAmplifierChannel.CommonInterferenceGain.GetMax();
        }

        /// <summary>
        /// Writes the gain without touching CommonModeInterferenceState; enabling the mode is a
        /// separate call.
        /// </summary>
        public static void SetInterferenceCommonModeGain(this IM8000InterferenceAmplifier channel, double gain)
        {
            channel.InterferenceAmplifierChannel.CommonInterferenceGain.Set(gain);
        }

        public static void SetInterferenceDifferentialModeState(this IM8000InterferenceAmplifier channel, bool enable)
        {
            channel.InterferenceAmplifierChannel.DifferentialModeInterferenceState.Set(enable);
        }

        public static double GetInterferenceDifferentialModeGain(this IM8000InterferenceAmplifier channel)
        {
            return channel.InterferenceAmplifierChannel.DifferentialModeInterferenceGain.Get();
        }

        public static double GetInterferenceDifferentialModeGainMin(this IM8000InterferenceAmplifier channel)
        {
            return channel.InterferenceAmplifierChannel.DifferentialModeInterferenceGain.GetMin();
        }

        public static double GetInterferenceDifferentialModeGainMax(this IM8000InterferenceAmplifier channel)
        {
            return channel.InterferenceAmplifierChannel.DifferentialModeInterferenceGain.GetMax();
        }

        /// <summary>
        /// Writes the differential gain independently of DifferentialModeInterferenceState, so
        /// setting a gain does not switch the mode on.
        /// </summary>
        public static void SetInterferenceDifferentialModeGain(this IM8000InterferenceAmplifier channel, double gain)
        {
            channel.InterferenceAmplifierChannel.DifferentialModeInterferenceGain.Set(gain);
        }
    }
}
