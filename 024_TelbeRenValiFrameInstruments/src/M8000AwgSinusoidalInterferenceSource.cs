namespace TelbeRen.ValiFrame.Instruments
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using TelbeRen.ValiFrame.Base;

    /// <summary>
    /// <see cref="IVFStimulus"/> controlling a single <see cref="M8000AwgSinusoidalInterferenceChannel"/> 
    /// to expose it as a standard <see cref="IVFStimulus"/>
    /// </summary>
    public class M8000AwgSinusoidalInterferenceSource : IVFStimulus, IVFInstrument
    {
        /// <summary>
        /// The parameter of the <see cref="M8000AwgSinusoidalInterferenceChannel"/> representing the global output state of the M8000 amplifier.
        /// </summary>
        private readonly IInstrumentParameter<bool> m_AmplifierOutputState;

        /// <summary>
        /// The parameter of the <see cref="M8000AwgSinusoidalInterferenceChannel"/> representing the "OutputState" state of a single
        /// <see cref="M8000AwgSinusoidalInterferenceChannel"/>.
        /// </summary>
        private readonly IInstrumentParameter<bool> m_OutputState;

        /// <summary>
        /// The parameter of the <see cref="M8000AwgSinusoidalInterferenceChannel"/> representing the "Mode" state of a single
        /// <see cref="M8000AwgSinusoidalInterferenceChannel"/>.
        /// </summary>
        private readonly IInstrumentParameter<InterferenceMode> m_Mode;

        /// <summary>
        /// The parameter of the <see cref="M8000AwgSinusoidalInterferenceChannel"/> representing the "Frequency" state of a single
        /// <see cref="M8000AwgSinusoidalInterferenceChannel"/>.
        /// </summary>
        private readonly IInstrumentParameterWithRange<double> m_Frequency;

        /// <summary>
        /// The parameter of the <see cref="M8000AwgSinusoidalInterferenceChannel"/> representing the "Amplitude" state of a single
        /// <see cref="M8000AwgSinusoidalInterferenceChannel"/>.
        /// </summary>
        private readonly IInstrumentParameterWithRange<double> m_Amplitude;

        /// <summary>
        /// The parameter of the <see cref="M8000AwgSinusoidalInterferenceChannel"/> representing the "Phase" state of a single
        /// <see cref="M8000AwgSinusoidalInterferenceChannel"/>.
        /// </summary>
        private readonly IInstrumentParameterWithRange<double> m_Phase;

        /// <summary>
        /// Initializes a new instance of the <see cref="M8000AwgSinusoidalInterferenceSource"/> class.
        /// <para>
        /// Only the "Amplitude", "Frequency" and "Phase" parameters of the <paramref name="amplitude"/>, respective, <paramref
        /// name="frequency"/> and <paramref name="phase"/> are used to access the parameters of the
        /// <see cref="M8000AwgSinusoidalInterferenceChannel"/>. However, the amplitude parameter should be based upon an
        /// <see cref="InstrumentParameterWithAmplitudeCorrection"/> to enable the support for amplitude correction. When using methods
        /// acting on getting/setting properties of the <paramref name="amplitude"/> parameter i.e., <see cref="GetAmplitude"/> as
        /// well as <see cref="SetAmplitude"/>, the amplitude correction values will be taken into account. All other parameters are
        /// fully handled by the corresponding interface methods of this class. The property "Output State" of the provided channel
        /// handles the output state of a <see cref="M8000AwgSinusoidalInterferenceChannel"/> independent of the global output state of
        /// the M8000 amplifier to which the corresponding <see cref="M8000AwgSinusoidalInterferenceChannel"/> belongs to.
        /// </para>
        /// </summary>
        /// <param name="amplifierOutputState">
        /// An <see cref="IInstrumentParameter{T}"/> representing the "Global Output State" of an M8000 amplifier.
        /// </param>
        /// <param name="outputState">
        /// An <see cref="IInstrumentParameter{T}"/> representing the "Output State" of an
        /// <see cref="M8000AwgSinusoidalInterferenceChannel"/>.
        /// </param>
        /// <param name="mode">
        /// An <see cref="IInstrumentParameter{T}"/> representing the "Mode" of an <see cref="M8000AwgSinusoidalInterferenceChannel"/>.
        /// </param>
        /// <param name="amplitude">
        /// An <see cref="IInstrumentParameterWithRange{T}"/> representing the "Amplitude" of an <see cref="M8000AwgSinusoidalInterferenceChannel"/>.
        /// </param>
        /// <param name="frequency">
        /// An <see cref="IInstrumentParameterWithRange{T}"/> representing the "Frequency" of an <see
        /// cref="M8000AwgSinusoidalInterferenceChannel"/>.
        /// </param>
        /// <param name="phase">
        /// An <see cref="IInstrumentParameterWithRange{T}"/> representing the "Phase" of an <see cref="M8000AwgSinusoidalInterferenceChannel"/>.
        /// </param>
        public M8000AwgSinusoidalInterferenceSource(IInstrumentParameter<bool> amplifierOutputState, IInstrumentParameter<bool> outputState, IInstrumentParameter<InterferenceMode> mode, IInstrumentParameterWithRange<double> amplitude, IInstrumentParameterWithRange<double> frequency, IInstrumentParameterWithRange<double> phase)
        {
            m_AmplifierOutputState = amplifierOutputState;
            m_OutputState = outputState;
            m_Mode = mode;
            m_Frequency = frequency;
            m_Amplitude = amplitude;
            m_Phase = phase;
        }

        /// <inheritdoc />
        public void UseAsDifferentialModeSource()
        {
            SetMode(InterferenceMode.DIFF);
        }

        /// <inheritdoc />
        public void UseAsCommonModeSource()
        {
            SetMode(InterferenceMode.COMM);
        }

        private void SetMode(InterferenceMode setMode)
        {
            if (m_Mode.Get() != setMode)
            {
                m_Mode.Set(setMode);
            }
        }

        /// <inheritdoc />
        public void SetPhase(double phase)
        {
            if (!VFMath.AlmostEqual(((IInstrumentParameter<double>)m_Phase).Get(), phase))
            {
                ((IInstrumentParameter<double>)m_Phase).Set(phase);
            }
        }

        /// <inheritdoc />
        public double GetAmplitude()
        {
            return ((IInstrumentParameter<double>)m_Amplitude).Get();
        }

        /// <inheritdoc />
        public double GetMinAmplitude()
        {
            return m_Amplitude.GetMin();
        }

        /// <inheritdoc />
        public double GetMaxAmplitude()
        {
            return m_Amplitude.GetMax();
        }

        /// <inheritdoc />
        public void SetAmplitude(double setAmplitude)
        {
            var currentAmplitude = ((IInstrumentParameter<double>)m_Amplitude).Get();
            if (AreDifferent(currentAmplitude, setAmplitude))
            {
                ((IInstrumentParameter<double>)m_Amplitude).Set(setAmplitude);
            }
        }

        private bool AreDifferent(double current, double set)
        {
            return !VFMath.AlmostEqual(current, set, 3);
        }

        /// <inheritdoc />
        public double GetFrequency()
        {
            return ((IInstrumentParameter<double>)m_Frequency).Get();
        }

        /// <inheritdoc />
        public double GetMinFrequency()
        {
            return m_Frequency.GetMin();
        }

        /// <inheritdoc />
        public double GetMaxFrequency()
        {
            return m_Frequency.GetMax();
        }

        /// <inheritdoc />
        public void SetFrequency(double setFrequency)
        {
            if (!VFMath.AlmostEqual(((IInstrumentParameter<double>)m_Frequency).Get(), setFrequency))
            {
                ((IInstrumentParameter<double>)m_Frequency).Set(setFrequency);
            }
        }

        /// <inheritdoc />
        public void SetOutput(bool enable)
        {
            if (m_OutputState.Get() != enable)
            {
                m_OutputState.Set(enable);
            }

            if (enable)
            {
                EnsureAmplifierIsEnabled();
            }
        }

        private void EnsureAmplifierIsEnabled()
        {
            if (!m_AmplifierOutputState.Get())
            {
                m_AmplifierOutputState.Set(true);
            }
        }

        #region IVFInstrument Members

        /// <inheritdoc />
        public string Address { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        /// <inheritdoc />
        public string Company { get => throw new NotSupportedException(); }

        /// <inheritdoc />
        public bool Connected { get => throw new NotSupportedException(); }

        /// <inheritdoc />
        public bool ConnectionAtStartupRequired { get => throw new NotSupportedException(); }

        /// <inheritdoc />
        public bool ConnectionCheckSequentialRequired { get => throw new NotSupportedException(); }

        /// <inheritdoc />
        public bool ConnectionOnDemandAllowed { get => throw new NotSupportedException(); }

        /// <inheritdoc />
        public string Description { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        /// <inheritdoc />
        public string DllName { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        /// <inheritdoc />
        public string DriverRevision { get => throw new NotSupportedException(); }

        /// <inheritdoc />
        public string Revision { get => throw new NotSupportedException(); }

        /// <inheritdoc />
        public string Model { get => throw new NotSupportedException(); }

        /// <inheritdoc />
        public string Name { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        /// <inheritdoc />
        public bool DoNotConnect { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        /// <inheritdoc />
        public string Options { get => throw new NotSupportedException(); }

        /// <inheritdoc />
        public IEnumerable<ModelRevisions> SupportedModelRevisions { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        /// <inheritdoc />
        public void SetSupportedModelRevisions(params ModelRevisions[] modelRevisions)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void SetSupportedRevisions(params Enum[] revisions)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public string SerialNumber { get => throw new NotSupportedException(); }

        /// <inheritdoc />
        public TimeSpan TimeOut { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        /// <inheritdoc />
        public void CheckForError()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public bool IsModel(string model)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void Clear()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void ClearErrorQueue()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void Connect(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void Disconnect()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public double GetMaxOffset()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public double GetMaxTermination()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public double GetMinOffset()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public double GetMinTermination()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public double GetOffset()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public bool GetOutput()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public bool GetSettings(string registryParentKey)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public double GetTermination()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public bool Identify()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void Reset()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public bool SelfTest()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void SetLevels(double amplitude, double offset)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void SetLevels(double amplitude, double offset, double termination)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void SetOffset(double offset)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void SetOutputComplement(bool enable)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void SetOutputNormal(bool enable)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void SetTermination(double dcTermAmplitude)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public bool StoreSettings(string registryParentKey)
        {
            throw new NotSupportedException();
        }

        #endregion IVFInstrument Members
    }
}
