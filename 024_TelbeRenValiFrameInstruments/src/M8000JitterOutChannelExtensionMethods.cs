/*
 * Extension methods that read and write jitter settings of an M8000 output channel by forwarding
 * to parameter objects on its JitterChannel. Most methods are one-line Get, GetMin, GetMax or Set
 * calls on a single parameter, grouped by jitter kind: low- and high-frequency periodic jitter
 * with two tones each, bounded uncorrelated, random and external jitter. Only the two combined
 * periodic-jitter setters write two parameters in one call. The low-frequency one orders its
 * writes by comparing against current values, while the high-frequency one places both writes
 * inside a JitterChannel transaction. No values are cached here; every call goes to the parameter
 * objects.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000JitterOutChannelExtensionMethods
    {
        /// <summary>
        /// Reads the current LowFrequencyJitterUnit setting; the amplitude methods below pass
        /// doubles through without converting between units.
        /// </summary>
        public static M8000JitterUnitE GetLowFrequencyJitterUnit(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.LowFrequencyJitterUnit.Get();

        #region Low Frequency Periodic Jitter

        public static void SetLowFrequencyJitterUnit(this IM8000JitterOutChannel channel, M8000JitterUnitE jitterUnit)
            => channel.JitterChannel.LowFrequencyJitterUnit.Set(jitterUnit);

        /// <summary>
        /// Sets amplitude and frequency of low-frequency periodic jitter tone 1 or 2, choosing
        /// which of the two to write first from the values the instrument reports now.
        /// </summary>
        public static void SetLowFrequencyPeriodicJitter(this IM8000JitterOutChannel channel, double amplitude, double frequency, int index = 1)
        {
            IInstrumentParameterWithRange<double> amplitudeParameter;
            IInstrumentParameterWithRange<double> frequencyParameter;
            // Only indices 1 and 2 map to parameters; any other index throws NotSupportedException
            // before anything is read from or written to the instrument.
            switch (index)
            {
                case 1:
                    amplitudeParameter = channel.JitterChannel.LowFrequencyPeriodicJitter1Amplitude;
                    frequencyParameter = channel.JitterChannel.LowFrequencyPeriodicJitter1Frequency;
                    break;
                case 2:
                    amplitudeParameter = channel.JitterChannel.LowFrequencyPeriodicJitter2Amplitude;
                    frequencyParameter = channel.JitterChannel.LowFrequencyPeriodicJitter2Frequency;
                    break;
                default:
                    throw new NotSupportedException("Unknown Jitter Index: " + index);
            }
            // Despite the Min names, these hold the current amplitude and frequency returned by
            // Get(), not range limits.
            var amplitudeMin = amplitudeParameter.Get();
            var frequencyMin = frequencyParameter.Get();

            //set new freqeuncy if it lies outside frequency range:
            if (amplitude > amplitudeMin && frequency < frequencyMin)
            {
                // Reached only when the amplitude rises above its current value and the frequency
                // falls below its current value. For example, with the tone now at 0.2 and 1e6, a
                // request of 0.5 at 1e5 writes frequency 1e5 first, then amplitude 0.5.
                frequencyParameter.Set(frequency);
                amplitudeParameter.Set(amplitude);
            }
            else //set new amplitude if it lies outside amplitude range:
            {
                // Every other combination, including equal values, writes amplitude first. For
                // example, going from 0.2 at 1e6 to 0.1 at 1e5 writes amplitude 0.1, then
                // frequency 1e5.
                amplitudeParameter.Set(amplitude);
                frequencyParameter.Set(frequency);
            }
        }

        #endregion Low Frequency Periodic Jitter

        #region Low Frequency Periodic Jitter 1

        /// <summary>
        /// Each tone 1 accessor wraps one call on a single JitterChannel parameter; GetMin and
        /// GetMax return the limits the parameter reports, not values computed here.
        /// </summary>
        public static bool GetLowFrequencyPeriodicJitter1State(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.LowFrequencyPeriodicJitter1State.Get();

        public static void SetLowFrequencyPeriodicJitter1State(this IM8000JitterOutChannel channel, bool enable)
            => channel.JitterChannel.LowFrequencyPeriodicJitter1State.Set(enable);

        public static double GetLowFrequencyPeriodicJitter1Amplitude(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.LowFrequencyPeriodicJitter1Amplitude.Get();

        public static double GetLowFrequencyPeriodicJitter1AmplitudeMax(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.LowFrequencyPeriodicJitter1Amplitude.GetMax();

        public static void SetLowFrequencyPeriodicJitter1Amplitude(this IM8000JitterOutChannel channel, double amplitude)
            => channel.JitterChannel.LowFrequencyPeriodicJitter1Amplitude.Set(amplitude);

        public static double GetLowFrequencyPeriodicJitter1Frequency(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.LowFrequencyPeriodicJitter1Frequency.Get();

        public static double GetLowFrequencyPeriodicJitter1FrequencyMin(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.LowFrequencyPeriodicJitter1Frequency.GetMin();

        public static double GetLowFrequencyPeriodicJitter1FrequencyMax(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.LowFrequencyPeriodicJitter1Frequency.GetMax();

        public static void SetLowFrequencyPeriodicJitter1Frequency(this IM8000JitterOutChannel channel, double frequency)
            => channel.JitterChannel.LowFrequencyPeriodicJitter1Frequency.Set(frequency);

        #endregion Low Frequency Periodic Jitter 1

        #region Low Frequency Periodic Jitter 2

        /// <summary>
        /// Tone 2 mirrors tone 1, using the parameters numbered 2.
        /// </summary>
        public static bool GetLowFrequencyPeriodicJitter2State(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.LowFrequencyPeriodicJitter2State.Get();

        public static void SetLowFrequencyPeriodicJitter2State(this IM8000JitterOutChannel channel, bool enable)
            => channel.JitterChannel.LowFrequencyPeriodicJitter2State.Set(enable);

        public static double GetLowFrequencyPeriodicJitter2Amplitude(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.LowFrequencyPeriodicJitter2Amplitude.Get();

        public static double GetLowFrequencyPeriodicJitter2AmplitudeMax(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.LowFrequencyPeriodicJitter2Amplitude.GetMax();

        public static void SetLowFrequencyPeriodicJitter2Amplitude(this IM8000JitterOutChannel channel, double amplitude)
            => channel.JitterChannel.LowFrequencyPeriodicJitter2Amplitude.Set(amplitude);

        public static double GetLowFrequencyPeriodicJitter2Frequency(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.LowFrequencyPeriodicJitter2Frequency.Get();

        public static double GetLowFrequencyPeriodicJitter2FrequencyMin(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.LowFrequencyPeriodicJitter2Frequency.GetMin();

        public static double GetLowFrequencyPeriodicJitter2FrequencyMax(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.LowFrequencyPeriodicJitter2Frequency.GetMax();

        public static void SetLowFrequencyPeriodicJitter2Frequency(this IM8000JitterOutChannel channel, double frequency)
            => channel.JitterChannel.LowFrequencyPeriodicJitter2Frequency.Set(frequency);

        #endregion Low Frequency Periodic Jitter 2

        /// <summary>
        /// Reads the HighFrequencyJitterUnit setting, which is separate from the low-frequency unit
        /// above.
        /// </summary>
        public static M8000JitterUnitE GetHighFrequencyJitterUnit(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.HighFrequencyJitterUnit.Get();

        #region High Frequency Periodic Jitter

        public static void SetHighFrequencyJitterUnit(this IM8000JitterOutChannel channel, M8000JitterUnitE jitterUnit)
            => channel.JitterChannel.HighFrequencyJitterUnit.Set(jitterUnit);

        /// <summary>
        /// Sets amplitude and frequency of high-frequency tone 1 or 2 together. Unlike the
        /// low-frequency variant, it reads no current values and issues both writes inside one
        /// JitterChannel transaction.
        /// </summary>
        public static void SetHighFrequencyPeriodicJitter(this IM8000JitterOutChannel channel, double amplitude, double frequency, int index = 1)
        {
            IInstrumentParameterWithRange<double> amplitudeParameter;
            IInstrumentParameterWithRange<double> frequencyParameter;
            // Same index rule as the low-frequency setter: 1 or 2, otherwise NotSupportedException
            // is thrown before any transaction is begun.
            switch (index)
            {
                case 1:
                    amplitudeParameter = channel.JitterChannel.HighFrequencyPeriodicJitter1Amplitude;
                    frequencyParameter = channel.JitterChannel.HighFrequencyPeriodicJitter1Frequency;
                    break;
                case 2:
                    amplitudeParameter = channel.JitterChannel.HighFrequencyPeriodicJitter2Amplitude;
                    frequencyParameter = channel.JitterChannel.HighFrequencyPeriodicJitter2Frequency;
                    break;
                default:
                    throw new NotSupportedException("Unknown Jitter Index: " + index);
            }

            //set new amplitude in transaction mode to avoid out of range values if either frequency or amplitude are done:
            channel.JitterChannel.BeginTransaction();
            // Both writes are issued while the transaction begun above is active, and
            // ExecuteTransaction follows them.
            amplitudeParameter.Set(amplitude);
            frequencyParameter.Set(frequency);
            // If either Set throws, this line is skipped and the transaction begun above is not
            // executed by this method.
            channel.JitterChannel.ExecuteTransaction();
        }

        #endregion High Frequency Periodic Jitter

        #region High Frequency Periodic Jitter 1

        public static bool GetHighFrequencyPeriodicJitter1State(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.HighFrequencyPeriodicJitter1State.Get();

        public static void SetHighFrequencyPeriodicJitter1State(this IM8000JitterOutChannel channel, bool enable)
            => channel.JitterChannel.HighFrequencyPeriodicJitter1State.Set(enable);

        /// <summary>
        /// Reads the limit from the tone 1 amplitude parameter only; tone 2 has its own
        /// GetHighFrequencyPeriodicJitter2AmplitudeMax.
        /// </summary>
        public static double GetHighFrequencyPeriodicJitterAmplitudeMax(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.HighFrequencyPeriodicJitter1Amplitude.GetMax();

        public static void SetHighFrequencyPeriodicJitter1Amplitude(this IM8000JitterOutChannel channel, double amplitude)
            => channel.JitterChannel.HighFrequencyPeriodicJitter1Amplitude.Set(amplitude);

        /// <summary>
        /// This limit and the maximum below are read from the tone 1 frequency parameter; tone 2
        /// limits come from the methods numbered 2.
        /// </summary>
        public static double GetHighFrequencyPeriodicJitterFrequencyMin(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.HighFrequencyPeriodicJitter1Frequency.GetMin();

        public static double GetHighFrequencyPeriodicJitterFrequencyMax(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.HighFrequencyPeriodicJitter1Frequency.GetMax();

        public static void SetHighFrequencyPeriodicJitter1Frequency(this IM8000JitterOutChannel channel, double frequency)
            => channel.JitterChannel.HighFrequencyPeriodicJitter1Frequency.Set(frequency);

        #endregion High Frequency Periodic Jitter 1

        #region High Frequency Periodic Jitter 2

        /// <summary>
        /// Tone 2 accessors mirror tone 1, using the parameters numbered 2.
        /// </summary>
        public static bool GetHighFrequencyPeriodicJitter2State(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.HighFrequencyPeriodicJitter2State.Get();

        public static void SetHighFrequencyPeriodicJitter2State(this IM8000JitterOutChannel channel, bool enable)
            => channel.JitterChannel.HighFrequencyPeriodicJitter2State.Set(enable);

        public static void SetHighFrequencyPeriodicJitter2Amplitude(this IM8000JitterOutChannel channel, double amplitude)
            => channel.JitterChannel.HighFrequencyPeriodicJitter2Amplitude.Set(amplitude);

        public static double GetHighFrequencyPeriodicJitter2AmplitudeMax(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.HighFrequencyPeriodicJitter2Amplitude.GetMax();

        public static double GetHighFrequencyPeriodicJitter2FrequencyMin(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.HighFrequencyPeriodicJitter2Frequency.GetMin();

        public static double GetHighFrequencyPeriodicJitter2FrequencyMax(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.HighFrequencyPeriodicJitter2Frequency.GetMax();

        public static void SetHighFrequencyPeriodicJitter2Frequency(this IM8000JitterOutChannel channel, double frequency)
            => channel.JitterChannel.HighFrequencyPeriodicJitter2Frequency.Set(frequency);

        #endregion High Frequency Periodic Jitter 2

        #region Bounded Uncorrelated Jitter

        /// <summary>
        /// Covers reads and writes of state and amplitude, plus three enum settings for the PRBS
        /// polynomial, data rate and filter.
        /// </summary>
        public static bool GetBoundedUncorrelatedJitterState(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.BoundedUncorrelatedJitterState.Get();

        public static void SetBoundedUncorrelatedJitterState(this IM8000JitterOutChannel channel, bool enable)
            => channel.JitterChannel.BoundedUncorrelatedJitterState.Set(enable);

        public static double GetBoundedUncorrelatedJitterAmplitude(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.BoundedUncorrelatedJitterAmplitude.Get();

        public static double GetBoundedUncorrelatedJitterMaxAmplitude(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.BoundedUncorrelatedJitterAmplitude.GetMax();

        public static void SetBoundedUncorrelatedJitterAmplitude(this IM8000JitterOutChannel channel, double amplitude)
            => channel.JitterChannel.BoundedUncorrelatedJitterAmplitude.Set(amplitude);

        /// <summary>
        /// The polynomial, data rate and filter are only written here, passing the caller's enum
        /// value to Set as given.
        /// </summary>
        public static void SetBoundedUncorrelatedPrbsPolynom(this IM8000JitterOutChannel channel, M8000BUJPrbsTypeE prbsType)
            => channel.JitterChannel.BoundedUncorrelatedJitterPolynom.Set(prbsType);

        public static void SetBoundedUncorrelatedPrbsDataRate(this IM8000JitterOutChannel channel, M8000BUJPRBSDataRateTypeE prbsDataRate)
            => channel.JitterChannel.BoundedUncorrelatedJitterPrbsDataRate.Set(prbsDataRate);

        public static void SetBoundedUncorrelatedFilter(this IM8000JitterOutChannel channel, M8000BUJFilterTypeE filterType)
            => channel.JitterChannel.BoundedUncorrelatedJitterFilter.Set(filterType);

        #endregion Bounded Uncorrelated Jitter

        #region Random Jitter

        /// <summary>
        /// Random jitter state and amplitude each map to one parameter call.
        /// </summary>
        public static bool GetRandomJitterState(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.RandomJitterState.Get();

        public static void SetRandomJitterState(this IM8000JitterOutChannel channel, bool enable)
            => channel.JitterChannel.RandomJitterState.Set(enable);

        public static double GetRandomJitterAmplitude(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.RandomJitterAmplitude.Get();

        public static double GetRandomJitterAmplitudeMax(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.RandomJitterAmplitude.GetMax();

        /// <summary>
        /// The value goes to Set unchanged; nothing here converts it, whatever the parameter name
        /// suggests.
        /// </summary>
        public static void SetRandomJitterAmplitude(this IM8000JitterOutChannel channel, double amplitudeRms)
            => channel.JitterChannel.RandomJitterAmplitude.Set(amplitudeRms);

        /// <summary>
        /// Uses two separate calls: it asks the parameter for its largest low-pass filter value
        /// through GetMax, then writes that value back, with no transaction around them.
        /// </summary>
        public static void SetRandomJitterLowPassFilterToMaximum(this IM8000JitterOutChannel channel)
        {
            var filterType = channel.JitterChannel.RandomJitterLowPassFilter.GetMax();
            channel.JitterChannel.RandomJitterLowPassFilter.Set(filterType);
        }

        /// <summary>
        /// Writes a caller-chosen low-pass filter instead of the maximum picked by the method
        /// above.
        /// </summary>
        public static void SetRandomJitterLowPassFilter(this IM8000JitterOutChannel channel, M8000RjLowPassFilterTypeE lpFilterType)
            => channel.JitterChannel.RandomJitterLowPassFilter.Set(lpFilterType);

        public static void SetRandomJitterHighPassFilter(this IM8000JitterOutChannel channel, M8000RjHighPassFilterTypeE hpFilterType)
            => channel.JitterChannel.RandomJitterHighPassFilter.Set(hpFilterType);

        #endregion Random Jitter

        #region External Jitter

        /// <summary>
        /// External jitter is only switched on or off here; no amplitude or filter methods exist
        /// for it in this class.
        /// </summary>
        public static bool GetExternalJitterState(this IM8000JitterOutChannel channel)
            => channel.JitterChannel.ExternalJitterState.Get();

        public static void SetExternalJitterState(this IM8000JitterOutChannel channel, bool enable)
            => channel.JitterChannel.ExternalJitterState.Set(enable);

        #endregion External Jitter
    }
}
