/*
 * Extension methods that configure the interference source of an IM8000InterferenceSource through
 * channel.InterferenceSourceChannel. Common mode and differential mode each have a state flag, an
 * amplitude with a readable upper limit and a frequency source selection. The high and low
 * interference frequencies are written through their own parameters, which are not split by mode.
 * Each method makes exactly one parameter call, so the order in which a caller enables, sizes and
 * tunes a mode is left to that caller.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000InterferenceSourceExtensionMethods
    {
        public static void SetInterferenceCommonModeState(this IM8000InterferenceSource channel, bool enable)
        {
            channel.InterferenceSourceChannel.CommonModeInterferenceState.Set(enable);
        }

        /// <summary>
        /// Upper limit of the common-mode amplitude, so a caller can clamp a value before
        /// SetInterferenceCommonModeAmplitude.
        /// </summary>
        public static double GetInterferenceCommonModeAmplitudeMax(this IM8000InterferenceSource channel)
        {
            return channel.InterferenceSourceChannel.CommonModeInterferenceAmplitude.GetMax();
        }

        public static void SetInterferenceCommonModeAmplitude(this IM8000InterferenceSource channel, double amplitude)
        {
            channel.InterferenceSourceChannel.CommonModeInterferenceAmplitude.Set(amplitude);
        }

        /// <summary>
        /// Writes only the common-mode source selection; the differential mode has its own source
        /// parameter, set through SetInterferenceDifferentialModeSource.
        /// </summary>
        public static void SetInterferenceCommonModeSource(this IM8000InterferenceSource channel, M8000InterferenceFrequenceSourceE frequencySource)
        {
            channel.InterferenceSourceChannel.CommonModeInterferenceSource.Set(frequencySource);
        }

        public static void SetInterferenceDifferentialModeState(this IM8000InterferenceSource channel, bool enable)
        {
            channel.InterferenceSourceChannel.DifferentialModeInterferenceState.Set(enable);
        }

        public static void SetInterferenceDifferentialModeAmplitude(this IM8000InterferenceSource channel, double amplitude)
        {
            channel.InterferenceSourceChannel.DifferentialModeInterferenceAmplitude.Set(amplitude);
        }

        public static double GetInterferenceDifferentialModeAmplitudeMax(this IM8000InterferenceSource channel)
        {
            return channel.InterferenceSourceChannel.DifferentialModeInterferenceAmplitude.GetMax();
        }

        public static void SetInterferenceDifferentialModeSource(this IM8000InterferenceSource channel, M8000InterferenceFrequenceSourceE frequencySource)
        {
            channel.InterferenceSourceChannel.DifferentialModeInterferenceSource.Set(frequencySource);
        }

        /// <summary>
        /// Writes InterferenceHighFrequency, a single parameter shared by both modes rather than
        /// one per mode.
        /// </summary>
        public static void SetInterferenceHighFrequency(this IM8000InterferenceSource channel, double frequency)
        {
            channel.InterferenceSourceChannel.InterferenceHighFrequency.Set(frequency);
        }

        public static void SetInterferenceLowFrequency(this IM8000InterferenceSource channel, double frequency)
        {
            channel.InterferenceSourceChannel.InterferenceLowFrequency.Set(frequency);
        }
    }
}
