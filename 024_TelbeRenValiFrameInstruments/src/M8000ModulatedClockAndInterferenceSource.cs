/*
 * Reads and writes the carrier frequency of a modulated clock and interference source as a single
 * pass-through on the channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000ModulatedClockAndInterferenceSource
    {
        /// <summary>
        /// Unlike the other wrappers here, the parameter sits directly on the channel rather than
        /// on a nested SCPI channel object.
        /// </summary>
        public static double GetModulatedClockCarrierFrequency(this IM8000ModulatedClockAndInterferenceSource channel)
        {
            return channel.ModulatedClockCarrierFrequency.Get();
        }


        /// <summary>
        /// The frequency double is set unchanged, with no range check.
        /// </summary>
        public static void SetModulatedClockCarrierFrequency(this IM8000ModulatedClockAndInterferenceSource channel, double frequency)
        {
            channel.ModulatedClockCarrierFrequency.Set(frequency);
        }

    }
}
