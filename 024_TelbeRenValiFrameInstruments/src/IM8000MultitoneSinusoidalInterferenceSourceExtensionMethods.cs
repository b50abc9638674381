namespace TelbeRen.ValiFrame.Instruments
{
    using TelbeRen.ValiFrame.Base;

    /// <summary>
    /// IForceSignalSourceChannelMultitoneSinusoidalInterferenceExtensionMethods
    /// </summary>
    public static class IM8000MultitoneSinusoidalInterferenceSourceExtensionMethods
    {
        /// <summary>
        /// Creates a <see cref="M8000AwgSinusoidalInterferenceSource"/> aggregating the parameters of the <see cref="M8000AwgSinusoidalInterferenceChannel"/> configued
        /// using sinusoidal interference channel 1.
        /// </summary>
        /// <param name="channel">An <see cref="IM8000MultitoneSinusoidalInterferenceSource"/> representing the M8000 stand-alone multitone source (MODule:MTSources).</param>
        /// <returns>The corresponding <see cref="M8000AwgSinusoidalInterferenceSource"/>.</returns>
        public static M8000AwgSinusoidalInterferenceSource GenerateSinusoidalInterferenceSource1(this IM8000MultitoneSinusoidalInterferenceSource channel)
        {
            return new M8000AwgSinusoidalInterferenceSource(
                channel.AmplifierChannel.OutputState,
                channel.MultitoneSinusoidalInterferenceChannel.SinusoidalInterferenceOutputState1,
                channel.MultitoneSinusoidalInterferenceChannel.SinusoidalInterferenceMode1,
                channel.MultitoneSinusoidalInterferenceChannel.SinusoidalInterferenceAmplitude1,
                channel.MultitoneSinusoidalInterferenceChannel.SinusoidalInterferenceFrequency1,
                channel.MultitoneSinusoidalInterferenceChannel.SinusoidalInterferencePhase1);
        }

        /// <summary>
        /// Creates a <see cref="M8000AwgSinusoidalInterferenceSource"/> aggregating the parameters of the <see cref="M8000AwgSinusoidalInterferenceChannel"/> configued
        /// using sinusoidal interference channel 2.
        /// </summary>
        /// <param name="channel">An <see cref="IM8000MultitoneSinusoidalInterferenceSource"/> representing the M8000 stand-alone multitone source (MODule:MTSources).</param>
        /// <returns>The corresponding <see cref="M8000AwgSinusoidalInterferenceSource"/>.</returns>
        public static M8000AwgSinusoidalInterferenceSource GenerateSinusoidalInterferenceSource2(this IM8000MultitoneSinusoidalInterferenceSource channel)
        {
            return new M8000AwgSinusoidalInterferenceSource(
                channel.AmplifierChannel.OutputState,
                channel.MultitoneSinusoidalInterferenceChannel.SinusoidalInterferenceOutputState2,
                channel.MultitoneSinusoidalInterferenceChannel.SinusoidalInterferenceMode2,
                channel.MultitoneSinusoidalInterferenceChannel.SinusoidalInterferenceAmplitude2,
                channel.MultitoneSinusoidalInterferenceChannel.SinusoidalInterferenceFrequency2,
                channel.MultitoneSinusoidalInterferenceChannel.SinusoidalInterferencePhase2);
        }

        /// <summary>
        /// Sets the amplitude correction factor.
        /// Amplitude correction is a factor for correcting losses on relation to other channels.
        /// </summary>
        /// <param name="channel">the channel</param>
        /// <param name="setAmplitude">The set amplitude.</param>
        public static void SetAmplitudeCorrectionFactor(this IM8000MultitoneSinusoidalInterferenceSource channel, double setAmplitude)
        {
            var currentCorrectionFactor = ((IInstrumentParameter<double>)channel.MultitoneSinusoidalInterferenceAmplitudeCorrectionFactor).Get();
            var changeCorrection = !VFMath.AlmostEqual(setAmplitude, currentCorrectionFactor, 3);
            if (changeCorrection)
            {
                ((IInstrumentParameter<double>)channel.MultitoneSinusoidalInterferenceAmplitudeCorrectionFactor).Set(setAmplitude);
            }
        }
    }
}
