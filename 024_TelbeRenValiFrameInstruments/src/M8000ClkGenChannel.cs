/*
 * Drives one clock generator channel of an M8000 module by forwarding each getter and setter to
 * the SCPI channel object in m_ScpiChannel. Data rate calls are aliases for frequency calls, so
 * both always report the same value. A few setters add logic before writing. Frequency writes are
 * skipped when disconnected or unchanged, and otherwise wait for the system. The multiplier
 * divider must be a whole number, and SSC state is written only on change. Up/down deviation
 * requires the SSC type to already be asymmetric.
 */
using System;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Represents a base class for M8000 clock generator channels.
    /// </summary>
    public abstract class M8000ClkGenChannel : CyroDexChannel, IM8000ClkGenChannel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="M8000ClkGenChannel"/> class.
        /// </summary>
        /// <param name="module">The module associated with this channel.</param>
        /// <param name="identifier">The identifier for this channel.</param>
        protected M8000ClkGenChannel(M8000Module module, string identifier)
            : base(module, identifier) { }

        /// <summary>
        /// The channel instance responsible for handling SCPI commands and responses
        /// related to interaction with M8000 clock generator channels.
        /// </summary>
        protected M8000ClkGenScpiChannel m_ScpiChannel;

        /// <inheritdoc />
        public M8000ClockSourceE GetSource()
        {
            // Nothing in this class assigns m_ScpiChannel, so a derived class has to set it before
            // this or any other member runs.
            return m_ScpiChannel.Source.Get();
        }

        /// <inheritdoc />
        public void SetSource(M8000ClockSourceE source)
        {
            m_ScpiChannel.Source.Set(source);
        }

        /// <inheritdoc />
        public double GetDataRate()
        {
            // Data rate and frequency are the same number here: reading, range and writing all go
            // to the frequency members, so SetDataRate also inherits SetFrequency's skip and wait
            // rules.
            return GetFrequency();
        }

        /// <inheritdoc />
        public double GetDataRateMin()
        {
            return GetFrequencyMin();
        }

        /// <inheritdoc />
        public double GetDataRateMax()
        {
            return GetFrequencyMax();
        }

        /// <inheritdoc />
        public void SetDataRate(double dataRate)
        {
            SetFrequency(dataRate);
        }

        /// <inheritdoc />
        public double GetFrequency()
        {
            return m_ScpiChannel.Frequency.Get();
        }

        /// <inheritdoc />
        public double GetFrequencyMin()
        {
            return m_ScpiChannel.Frequency.GetMin();
        }

        /// <inheritdoc />
        public double GetFrequencyMax()
        {
            return m_ScpiChannel.Frequency.GetMax();
        }

        /// <inheritdoc />
        public void SetFrequency(double frequency)
        {
            // When not connected the call returns silently, with no error and no write.
            if (!Connected)
            {
                return;
            }
            // Comparing with VFMath.AlmostEqual rather than == skips the write and the wait below
            // when the requested value is within its tolerance of the read-back value.
            if (VFMath.AlmostEqual(GetFrequency(), frequency))
            {
                return;
            }
            m_ScpiChannel.Frequency.Set(frequency);
            // Only a real change reaches this wait, so callers pass through System.WaitForRunning
            // only when the frequency was actually written.
            System.WaitForRunning();
        }

        /// <inheritdoc />
        public void SetRefClockFrequency(RefClkFrequencyE frequency)
        {
            m_ScpiChannel.RefClockFrequency.Set(frequency);
        }

        /// <inheritdoc />
        public void SetClkMultRefClockFrequency(double frequency)
        {
            m_ScpiChannel.ClockMultiplierRefClockFrequency.Set(frequency);
        }

        /// <inheritdoc />
        public void SetClkMultFrequencyDivider(double divider)
        {
            // divider % 1 is the fractional part: 4.0 gives 0 and passes, then (int) truncates it
            // to 4; 2.5 gives 0.5 and throws. A value just above a whole number, such as
            // 4.0000000001, can pass within AlmostEqual and be truncated to 4.
            if(!VFMath.AlmostEqual(divider % 1, 0))
                throw new NotSupportedException($"Divider cannot be a decimal number");
            m_ScpiChannel.ClockMultiplierFrequencyDivider.Set((int) divider);
        }

        /// <inheritdoc />
        public void SetClkMultFrequencyMultiplier(int multiplier)
        {
            m_ScpiChannel.ClockMultiplierFrequencyMultiplier.Set(multiplier);
        }

        /// <inheritdoc />
        public void SetClkMultLoopBandwidth(M8000ClkMultLoopBandwidthE loopBandwidth)
        {
            m_ScpiChannel.ClockMultiplierLoopBandwidth.Set(loopBandwidth);
        }

        /// <inheritdoc />
        public virtual void DetectClkMultFrequency()
        {
            // Virtual so a derived channel can replace how detection is triggered.
            m_ScpiChannel.DetectClkMultiplierFrequency.Invoke();
        }

        /// <inheritdoc />
        public bool GetSscState()
        {
            return m_ScpiChannel.SscState.Get();
        }

        /// <inheritdoc />
        public void SetSscState(bool enable)
        {
            // Reads the state first so an unchanged value costs one query and no write.
            if (GetSscState() == enable)
            {
                return;
            }
            m_ScpiChannel.SscState.Set(enable);
        }

        /// <inheritdoc />
        public void SetSscDeviation(double deviationPercent)
        {
            m_ScpiChannel.SscDeviation.Set(deviationPercent);
        }

        /// <inheritdoc />
        public void SetSscUpDownDeviation(double upDeviationPercent, double downDeviationPercent)
        {
            // The type check runs before the transaction begins, so on failure nothing is queued;
            // the two deviations are then sent together by ExecuteTransaction.
            EnsureSscTypeAsymmetric();
            m_ScpiChannel.BeginTransaction();
            m_ScpiChannel.SscUpDeviation.Set(upDeviationPercent);
            m_ScpiChannel.SscDownDeviation.Set(downDeviationPercent);
            m_ScpiChannel.ExecuteTransaction();
        }

        /// <summary>
        /// Throws instead of changing the SSC type, since separate up and down deviations would
        /// switch it; callers must select the asymmetric type first.
        /// </summary>
        private void EnsureSscTypeAsymmetric()
        {
            var sscType = GetSscType();
            var requiredSscType = M8000SscTypeE.ASYMmetric;
            if (sscType != requiredSscType)
            {
                throw new VFAutomationException($"Setting explicit up or down deviation would change SSC Type from {sscType} to {requiredSscType}. " +
                                                $"Please use SetSscDeviation(double) instead or enable SSC Type {requiredSscType} first.");
            }
        }

        /// <inheritdoc />
        public void SetSscFrequency(double frequency)
        {
            m_ScpiChannel.SscFrequency.Set(frequency);
        }

        /// <inheritdoc />
        public M8000SscTypeE GetSscType()
        {
            return m_ScpiChannel.SscType.Get();
        }

        /// <inheritdoc />
        public void SetSscType(M8000SscTypeE sscType)
        {
            m_ScpiChannel.SscType.Set(sscType);
        }

        /// <inheritdoc />
        public M8000SscProfileE GetSscProfile()
        {
            return m_ScpiChannel.SscProfile.Get();
        }

        /// <inheritdoc />
        public void SetSscProfile(M8000SscProfileE sscProfile)
        {
            m_ScpiChannel.SscProfile.Set(sscProfile);
        }

        /// <inheritdoc />
        public string GetSscArbitraryShape()
        {
            return m_ScpiChannel.SscArbitraryShape.Get();
        }

        /// <inheritdoc />
        public void SetSscArbitraryShape(string sscShapeFilePath)
        {
            // The path is passed through unchanged, with no check here that it exists.
            m_ScpiChannel.SscArbitraryShape.Set(sscShapeFilePath);
        }
    }
}
