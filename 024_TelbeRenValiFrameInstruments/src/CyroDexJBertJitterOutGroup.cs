/*
 * Groups CyroDex jitter-capable channels and applies each jitter setting to all of them inside one
 * system transaction. The static Create methods build the group, set m_System and register
 * channels through AddChannels, which copies the same references into one list per capability
 * interface. Each setter passes a delegate whose parameter type selects one of the three interface
 * overloads, and that overload forwards its matching list to the generic DoAsTransactionForEach.
 * Getters instead query every channel and reduce the readings to one value through
 * GetFromAllChannels.
 */
using TelbeRen.ValiFrame.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelbeRen.ValiFrame.Instruments
{
    internal class CyroDexJBertJitterOutGroup
    {
        /// <summary>
        /// Target of BeginTransaction and ExecuteTransaction. Only the Create methods assign it, so
        /// any subclass factory must set it before a setter runs.
        /// </summary>
        protected CyroDex m_System;
        /// <summary>
        /// These four lists hold the same channel objects in the same order, kept in step by
        /// AddChannels. m_Channels is typed by the base class and the others by interface, so
        /// delegates apply to their elements without casts.
        /// </summary>
        protected List<CyroDexChannel> m_Channels = new List<CyroDexChannel>();
        protected List<IM8000JitterOutChannel> m_JitterOutChannels = new List<IM8000JitterOutChannel>();
        protected List<IM8000RSscJitterOutChannel> m_RSscJitterOutChannels = new List<IM8000RSscJitterOutChannel>();
        protected List<IM8000SRjOutChannel> m_SRjOutChannels = new List<IM8000SRjOutChannel>();

        protected CyroDexJBertJitterOutGroup()
        {
        }

        /// <summary>
        /// The constraint requires each channel to be a CyroDexChannel that implements all three
        /// jitter interfaces, which lets AddChannels put one list into every typed list.
        /// </summary>
        internal static CyroDexJBertJitterOutGroup Create<T>(CyroDex system, List<T> channels) where T : CyroDexChannel, IM8000JitterOutChannel, IM8000RSscJitterOutChannel, IM8000SRjOutChannel
        {
            CyroDexJBertJitterOutGroup jitterOutGroup = new CyroDexJBertJitterOutGroup()
            {
                m_System = system
            };

            jitterOutGroup.AddChannels(channels);
            return jitterOutGroup;
        }

        internal static CyroDexJBertJitterOutGroup Create<T1, T2>(CyroDex system, List<T1> channels1, List<T2> channels2) where T1 : CyroDexChannel, IM8000JitterOutChannel, IM8000RSscJitterOutChannel, IM8000SRjOutChannel where T2 : CyroDexChannel, IM8000JitterOutChannel, IM8000RSscJitterOutChannel, IM8000SRjOutChannel
        {
            CyroDexJBertJitterOutGroup jitterOutGroup = new CyroDexJBertJitterOutGroup()
            {
                m_System = system
            };

            // channels1 is added before channels2, so its channels receive each setting first
            // within the shared transaction. A channel present in both lists is set twice.
            jitterOutGroup.AddChannels(channels1);
            jitterOutGroup.AddChannels(channels2);
            return jitterOutGroup;
        }

        /// <summary>
        /// Virtual, but CyroDexJBertDataJitterOutGroup fills its extra list in its own Create
        /// rather than by overriding this method.
        /// </summary>
        protected virtual void AddChannels<T>(List<T> channels) where T : CyroDexChannel, IM8000JitterOutChannel, IM8000RSscJitterOutChannel, IM8000SRjOutChannel
        {
            m_Channels.AddRange(channels);
            m_JitterOutChannels.AddRange(channels);
            m_RSscJitterOutChannels.AddRange(channels);
            m_SRjOutChannels.AddRange(channels);
        }

        protected void DoAsTransactionForEach<T>(List<T> channels, Action<T> action)
        {
            // All per-channel calls fall between BeginTransaction and ExecuteTransaction so they
            // are sent together. An empty list still opens and executes an empty transaction, and
            // an exception from the action leaves before ExecuteTransaction.
            m_System.BeginTransaction();
            foreach (var channel in channels)
            {
                action(channel);
            }
            m_System.ExecuteTransaction();
        }

        protected void DoAsTransactionForEach(Action<IM8000JitterOutChannel> action)
        {
            DoAsTransactionForEach(m_JitterOutChannels, action);
        }

        protected void DoAsTransactionForEach(Action<IM8000RSscJitterOutChannel> action)
        {
            DoAsTransactionForEach(m_RSscJitterOutChannels, action);
        }

        protected void DoAsTransactionForEach(Action<IM8000SRjOutChannel> action)
        {
            DoAsTransactionForEach(m_SRjOutChannels, action);
        }

        protected double GetFromAllChannels(Func<IM8000JitterOutChannel, double> action)
        {
            var results = new List<double>();
            // Iterates m_Channels and casts each element to IM8000JitterOutChannel. The cast holds
            // because AddChannels only accepts types that implement that interface.
            foreach (IM8000JitterOutChannel channel in m_Channels)
            {
                results.Add(action(channel));
            }

            // First throws InvalidOperationException when the group has no channels. Each reading
            // is compared with the first: readings 0.5, 0.5 and 0.5 return 0.5, while 0.5 and 0.8
            // return NaN unless VFMath.AlmostEqual accepts them, so callers must check for NaN to
            // detect channels that disagree.
            var first = results.First();
            if (results.All(_result => VFMath.AlmostEqual(_result, first)))
            {
                return first;
            }

            return double.NaN;
        }


        internal void SetExternalJitterState(bool enable)
        {
            DoAsTransactionForEach(delegate(IM8000JitterOutChannel channel){ channel.SetExternalJitterState(enable); });
        }

        internal void SetSpectralRandomJitterState(bool enable)
        {
            DoAsTransactionForEach(delegate (IM8000SRjOutChannel channel) { channel.SetSpectralRandomJitterState(enable); });
        }

        internal void SetHighFrequencyPeriodicJitter1State(bool enable)
        {
            DoAsTransactionForEach(delegate (IM8000JitterOutChannel channel) { channel.SetHighFrequencyPeriodicJitter1State(enable); });
        }

        internal void SetHighFrequencyPeriodicJitter2State(bool enable)
        {
            DoAsTransactionForEach(delegate (IM8000JitterOutChannel channel) { channel.SetHighFrequencyPeriodicJitter2State(enable); });
        }

        internal void SetRandomJitterState(bool enable)
        {
            DoAsTransactionForEach(delegate (IM8000JitterOutChannel channel) { channel.SetRandomJitterState(enable); });
        }

        internal void SetBoundedUncorrelatedJitterState(bool enable)
        {
            DoAsTransactionForEach(delegate (IM8000JitterOutChannel channel) { channel.SetBoundedUncorrelatedJitterState(enable); });
        }

        internal void SetResidualSscState(bool enable)
        {
            DoAsTransactionForEach(delegate (IM8000RSscJitterOutChannel channel) { channel.SetResidualSscState(enable); });
        }

        /// <summary>
        /// Maps to the channel's first low-frequency periodic jitter component, and so do the
        /// frequency and amplitude setters and getters below.
        /// </summary>
        internal void SetLowFrequencyPeriodicJitterState(bool enable)
        {
            DoAsTransactionForEach(delegate (IM8000JitterOutChannel channel) { channel.SetLowFrequencyPeriodicJitter1State(enable); });
        }

        internal void SetLowFrequencyJitterUnit(M8000JitterUnitE jitterUnit)
        {
            DoAsTransactionForEach(delegate (IM8000JitterOutChannel channel) { channel.SetLowFrequencyJitterUnit(jitterUnit); });
        }

        internal void SetResidualSscAmplitude(double jitterValuePeakPeakUI)
        {
            DoAsTransactionForEach(delegate (IM8000RSscJitterOutChannel channel) { channel.SetResidualSscAmplitude(jitterValuePeakPeakUI); });
        }

        internal void SetResidualSscFrequency(double frequency)
        {
            DoAsTransactionForEach(delegate (IM8000RSscJitterOutChannel channel) { channel.SetResidualSscFrequency(frequency); });
        }

        internal void SetLowFrequencyPeriodicJitterFrequency(double frequency)
        {
            DoAsTransactionForEach(delegate (IM8000JitterOutChannel channel) { channel.SetLowFrequencyPeriodicJitter1Frequency(frequency); });
        }

        internal void SetLowFrequencyPeriodicJitterAmplitude(double jitterValuePeakPeak)
        {
            DoAsTransactionForEach(delegate (IM8000JitterOutChannel channel) { channel.SetLowFrequencyPeriodicJitter1Amplitude(jitterValuePeakPeak); });
        }

        internal double GetLowFrequencyPeriodicJitterAmplitude()
        {
            return GetFromAllChannels(delegate (IM8000JitterOutChannel channel) { return channel.GetLowFrequencyPeriodicJitter1Amplitude(); });
        }

        internal double GetLowFrequencyPeriodicJitterFrequency()
        {
            return GetFromAllChannels(delegate (IM8000JitterOutChannel channel) { return channel.GetLowFrequencyPeriodicJitter1Frequency(); });
        }

    }
}
