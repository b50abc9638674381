/*
 * Applies data-output jitter settings to a fixed set of M8041ADataOutChannel objects, using one
 * instrument transaction per setting. Create registers the channels twice. The base AddChannels
 * fills the shared jitter lists used by the inherited setters, and m_DataOutChannels holds the
 * channels that only this class's setters walk. Each setter builds a per-channel delegate and
 * hands it to the local DoAsTransactionForEach overload. That overload routes it through the base
 * helper, so the system's BeginTransaction and ExecuteTransaction bracket the whole loop.
 */
using System;
using TelbeRen.ValiFrame.Base;
using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
	internal class CyroDexJBertDataJitterOutGroup : CyroDexJBertJitterOutGroup
	{
		/// <summary>
		/// Holds the same channel references that Create also passes to the base lists. It is the
		/// only list the data-specific setters iterate, so a channel added only through the base
		/// AddChannels would never receive these settings.
		/// </summary>
		protected List<M8041ADataOutChannel> m_DataOutChannels = new List<M8041ADataOutChannel>();

		/// <summary>
		/// Private so that instances come only from Create, which assigns m_System before any
		/// setter can reach it through the transaction helper.
		/// </summary>
		private CyroDexJBertDataJitterOutGroup()
		{
		}

		/// <summary>
		/// Channels keep the caller's list order. With an empty list, every setter still opens and
		/// executes a transaction that makes no channel calls, and a channel listed twice is set
		/// twice in the same transaction.
		/// </summary>
		internal static CyroDexJBertDataJitterOutGroup Create(CyroDex system, List<M8041ADataOutChannel> channels)
		{
			CyroDexJBertDataJitterOutGroup dataJitterOutGroup = new CyroDexJBertDataJitterOutGroup()
			{
				m_System = system
			};

			dataJitterOutGroup.AddChannels(channels);
			// Needed in addition to AddChannels, because the base method is not overridden here
			// and does not fill m_DataOutChannels.
			dataJitterOutGroup.m_DataOutChannels.AddRange(channels);
			return dataJitterOutGroup;
		}

		/// <summary>
		/// Chosen by overload resolution because the anonymous delegates below declare an
		/// M8041ADataOutChannel parameter, which fits none of the base interface-typed overloads.
		/// It supplies m_DataOutChannels to the base generic helper.
		/// </summary>
		protected void DoAsTransactionForEach(Action<M8041ADataOutChannel> action)
		{
			this.DoAsTransactionForEach(this.m_DataOutChannels, action);
		}

		internal void SetJitterSweepState(bool enable)
		{
			// Like every setter in this class, this applies the captured value to each channel in
			// list order inside one transaction. If a channel call throws, the loop exits before
			// ExecuteTransaction runs.
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetJitterSweepState(enable);
			});
		}

		internal void SetBoundedUncorrelatedFilter(M8000BUJFilterTypeE filter)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetBoundedUncorrelatedFilter(filter);
			});
		}

		internal void SetBoundedUncorrelatedPrbsPolynom(M8000BUJPrbsTypeE prbs)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetBoundedUncorrelatedPrbsPolynom(prbs);
			});
		}

		internal void SetBoundedUncorrelatedPrbsDataRate(M8000BUJPRBSDataRateTypeE prbsDR)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetBoundedUncorrelatedPrbsDataRate(prbsDR);
			});
		}

		internal void SetRandomJitterLowPassFilter(M8000RjLowPassFilterTypeE rjLowPassFilterType)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetRandomJitterLowPassFilter(rjLowPassFilterType);
			});
		}

		internal void SetSpectralRandomJitterLowPassFilterState(bool enable)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetSpectralRandomJitterLowPassFilterState(enable);
			});
		}

		internal void SetSpectralRandomJitterAmplitude1(double amplitudeLF)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetSpectralRandomJitterAmplitude1(amplitudeLF);
			});
		}

		internal void SetSpectralRandomJitterAmplitude2(double amplitudeHF)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetSpectralRandomJitterAmplitude2(amplitudeHF);
			});
		}

		internal void SetHighFrequencyJitterUnit(M8000JitterUnitE jitterUnit)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetHighFrequencyJitterUnit(jitterUnit);
			});
		}

		internal void SetBoundedUncorrelatedJitterAmplitude(double jitterValuePeakPeak)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetBoundedUncorrelatedJitterAmplitude(jitterValuePeakPeak);
			});
		}

		internal void SetHighFrequencyPeriodicJitter1Amplitude(double jitterValuePeakPeak)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetHighFrequencyPeriodicJitter1Amplitude(jitterValuePeakPeak);
			});
		}

		internal void SetHighFrequencyPeriodicJitter1Frequency(double frequency)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetHighFrequencyPeriodicJitter1Frequency(frequency);
			});
		}

		internal void SetHighFrequencyPeriodicJitter2Amplitude(double jitterValuePeakPeak)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetHighFrequencyPeriodicJitter2Amplitude(jitterValuePeakPeak);
			});
		}

		internal void SetHighFrequencyPeriodicJitter2Frequency(double frequency)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetHighFrequencyPeriodicJitter2Frequency(frequency);
			});
		}

		internal void SetJitterSweepLevelMode(M8000JitterSweepAmplitudeModeE mode)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetJitterSweepLevelMode(mode);
			});
		}

		internal void SetJitterSweepLevel(double level)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetJitterSweepLevel(level);
			});
		}

		internal void SetJitterSweepStartFrequency(double frequency)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetJitterSweepStartFrequency(frequency);
			});
		}

		internal void SetJitterSweepStopFrequency(double frequency)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetJitterSweepStopFrequency(frequency);
			});
		}

		/// <summary>
		/// The profile file name is forwarded unchanged to each channel, and no check for null or
		/// empty text is made here.
		/// </summary>
		internal void SelectJitterSweepDataFile(string profileFile)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SelectJitterSweepDataFile(profileFile);
			});
		}

		internal void SetJitterSweepNumberOfSteps(int steps)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetJitterSweepNumberOfSteps(steps);
			});
		}

		internal void SetJitterSweepStepDistance(M8000JitterSweepDistanceE stepDist)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetJitterSweepStepDistance(stepDist);
			});
		}

		internal void SetJitterSweepTime(double time)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetJitterSweepTime(time);
			});
		}

		/// <summary>
		/// Sets amplitude and frequency together and always passes 1 as the channel method's third
		/// argument, so this group method cannot pass any other value for that argument.
		/// </summary>
		internal void SetHighFrequencyPeriodicJitter(double jitterValuePeakPeak, double frequency)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetHighFrequencyPeriodicJitter(jitterValuePeakPeak, frequency, 1);
			});
		}

		internal void SetRandomJitterAmplitude(double jitterValueRMS)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetRandomJitterAmplitude(jitterValueRMS);
			});
		}

		internal void SetRandomJitterHighPassFilter(M8000RjHighPassFilterTypeE filterType)
		{
			DoAsTransactionForEach(delegate(M8041ADataOutChannel channel)
			{
				channel.SetRandomJitterHighPassFilter(filterType);
			});
		}

	}
}
