/*
 * Adapts one data-out channel of an M8195A module to the many M8000 channel interfaces by
 * forwarding nearly every member to a single M8195AScpiChannel created in the constructor. The
 * same SCPI object is returned under several interface types, so signal-state, amplifier,
 * interference, SSC-profile, clock and de-embedding calls all go to one instance bound to this
 * channel's identifier. Features that live on the module, such as the memory configuration used
 * for coupling and the trigger output, are reached by casting Module. Transaction control is
 * passed to the base class through explicit interface implementations.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8195AOutChannel : CyroDexChannel, IM8000SignalState, IM8000AmplifierOutChannel, IM8000AmplifierOutWithoutCouplingChannel, ITransaction, IM8000DataOutChannel, IM8000Channel, IM8000MultitoneSinusoidalInterferenceSource, IM8000CouplingChannel, IM8000RandomInterferenceSource, IM8000ModulatedClockAndInterferenceSource, IM8000SegmentedArbitrarySscProfileChannel, IM8000InterferenceChannelDeEmbedding
    {
        /// <summary>
        /// The one SCPI wrapper behind every view and parameter of this channel; it is assigned
        /// once and never replaced.
        /// </summary>
        private readonly M8195AScpiChannel m_ScpiChannel;

        /// <summary>
        /// These views are all the same object typed differently, so a setting changed through one
        /// of them is seen through the others.
        /// </summary>
        public ISignalStateScpiChannel SignalStateScpiChannel => m_ScpiChannel;
        public IAmplifierScpiChannel AmplifierChannel => m_ScpiChannel;
        public IAmplifierWithoutCouplingScpiChannel AmplifierWithoutCouplingChannel => m_ScpiChannel;
        public IMultitoneSinusoidalInterferenceScpiChannel MultitoneSinusoidalInterferenceChannel => m_ScpiChannel;
        public ISegmentedArbitrarySscProfileScpiChannel SegmentedArbitrarySscProfileChannel => m_ScpiChannel;

        /// <summary>
        /// Direct casts: if Module does not implement IM8000ConfigurableMemoryModule or derive from
        /// M819xAModule, reading the property throws InvalidCastException instead of returning
        /// null.
        /// </summary>
        public IM8000ConfigurableMemoryModule CouplingModule => (IM8000ConfigurableMemoryModule)Module;
        public M819xAModule AwgModule => (M819xAModule)Module;

        public M8195AOutChannel(M8000Module module, string identifier)
            : base(module, identifier)
        {
            // Binds the SCPI channel to the same identifier this channel was created with, using
            // the System exposed by the base class.
            m_ScpiChannel = new M8195AScpiChannel(System, identifier);
        }

        /// <summary>
        /// Each parameter below is read from the SCPI channel on every access; this class keeps no
        /// value of its own.
        /// </summary>
        public IInstrumentParameter<M8000MultiChannelCouplingE> ChannelCoupling => m_ScpiChannel.ChannelCoupling;
        public IInstrumentParameter<bool> RandomInterferenceOutputState => m_ScpiChannel.RandomInterferenceOutputState;
        public IInstrumentParameter<InterferenceMode> RandomInterferenceMode => m_ScpiChannel.RandomInterferenceMode;
        public IInstrumentParameterWithRange<double> RandomInterferenceAmplitude => m_ScpiChannel.RandomInterferenceAmplitude;
        public IInstrumentParameterWithRange<double> RandomInterferenceHighestFrequency => m_ScpiChannel.RandomInterferenceHighestFrequency;
        public IInstrumentParameterWithRange<double> RandomInterferenceLowestFrequency => m_ScpiChannel.RandomInterferenceLowestFrequency;
        public IInstrumentParameterWithRange<double> RandomInterferenceCrestFactor => m_ScpiChannel.RandomInterferenceCrestFactor;
        public IInstrumentParameter<M8000CrestFactorUnitE> RandomInterferenceCrestFactorUnit => m_ScpiChannel.RandomInterferenceCrestFactorUnit;
        public IInstrumentParameter<double> SinusoidalInterferenceFrequency => m_ScpiChannel.SinusoidalInterferenceFrequency;
        public IInstrumentParameterWithRange<double> MultitoneSinusoidalInterferenceAmplitudeCorrectionFactor => m_ScpiChannel.MultitoneSinusoidalInterferenceAmplitudeCorrectionFactor;

        /// <summary>
        /// The helper is called again on each access, with this channel as the interference source.
        /// </summary>
        public M8000AwgSinusoidalInterferenceSource SinusoidalInterferenceSource1 => IM8000MultitoneSinusoidalInterferenceSourceExtensionMethods.GenerateSinusoidalInterferenceSource1(this);
        public M8000AwgSinusoidalInterferenceSource SinusoidalInterferenceSource2 => IM8000MultitoneSinusoidalInterferenceSourceExtensionMethods.GenerateSinusoidalInterferenceSource2(this);

        /// <summary>
        /// Clock-output, modulated-clock and SSC settings back the modulated-clock and segmented
        /// SSC profile interfaces, which the M8196A channel does not implement.
        /// </summary>
        public IInstrumentParameter<bool> ClockOutputState => m_ScpiChannel.ClockOutputState;
        public IInstrumentParameter<bool> ClockShapeTriangularModulationState => m_ScpiChannel.ClockShapeTriangularModulationState;
        public IInstrumentParameter<M8000ClockShapeE> ClockShape => m_ScpiChannel.ClockShape;
        public IInstrumentParameter<bool> SegmentLoop => m_ScpiChannel.SegmentLoop;
        public IInstrumentParameter<M8000TestPointE> TestPoint => m_ScpiChannel.TestPoint;
        public IInstrumentParameter<double> InitialSscDeviation => m_ScpiChannel.InitialSscDeviation;
        public IInstrumentParameter<double> SscDeviationPeakToPeak => m_ScpiChannel.SscDeviationPeakToPeak;
        public IInstrumentParameter<double> MinSscDeviation => m_ScpiChannel.MinSscDeviation;
        public IInstrumentParameter<double> Overshoot => m_ScpiChannel.Overshoot;
        public IInstrumentParameter<double> Delta200ns => m_ScpiChannel.Delta200ns;
        public IInstrumentParameter<double> Delta1000ns => m_ScpiChannel.Delta1000ns;
        public IInstrumentParameter<double> ModulatedClockCarrierFrequency => m_ScpiChannel.ModulatedClockCarrierFrequency;
        public IInstrumentParameter<double> ModulatedClockSscFrequency => m_ScpiChannel.ModulatedClockSscFrequency;
        public IInstrumentParameter<int> ModulatedClockCustomSscSegmentCount => m_ScpiChannel.ModulatedClockCustomSscSegmentCount;
        public IInstrumentParameter<string> ModulatedClockCustomShapeFile1 => m_ScpiChannel.ModulatedClockCustomShapeFile1;
        public IInstrumentParameter<string> ModulatedClockCustomShapeFile2 => m_ScpiChannel.ModulatedClockCustomShapeFile2;
        public IInstrumentParameter<bool> ModulatedClockCustomPlayOnceFile1 => m_ScpiChannel.ModulatedClockCustomPlayOnceFile1;
        public IInstrumentParameter<bool> ModulatedClockCustomPlayOnceFile2 => m_ScpiChannel.ModulatedClockCustomPlayOnceFile2;
        /// <summary>
        /// These actions are fetched when the property is read and only act when the caller invokes
        /// them.
        /// </summary>
        public System.Action RestartClockState => m_ScpiChannel.RestartClockState;
        public System.Action ForceEvent => m_ScpiChannel.ForceEvent;

        public IInstrumentParameter<bool> DeEmbeddingState => m_ScpiChannel.DeEmbeddingState;
        public IInstrumentParameter<bool> DeEmbeddingChannelState => m_ScpiChannel.DeEmbeddingChannelState;
        public IInstrumentParameter<bool> DeEmbeddingStandardCable => m_ScpiChannel.DeEmbeddingStandardCable;
        public IInstrumentParameter<string> DeEmbeddingProfile => m_ScpiChannel.DeEmbeddingProfile;
        public IInstrumentParameterWithRange<int> DeEmbeddingInputPort => m_ScpiChannel.DeEmbeddingInputPort;
        public IInstrumentParameterWithRange<int> DeEmbeddingOutputPort => m_ScpiChannel.DeEmbeddingOutputPort;
        /// <summary>
        /// The trigger output is not a setting of this channel: it is the amplifier output state of
        /// data-out channel 1 obtained from the coupling module, so every channel of the module
        /// reads and writes the same value. The cast throws if that channel is not an
        /// IM8000AmplifierOutChannel.
        /// </summary>
        public IInstrumentParameter<bool> TriggerOutputState => ((IM8000AmplifierOutChannel)CouplingModule.GetDataOutChannel(1)).AmplifierChannel.OutputState;

        /// <summary>
        /// The four explicit ITransaction members forward to the base class methods of the same
        /// names, so code that holds the channel as ITransaction gets the base behaviour.
        /// </summary>
        bool ITransaction.IsTransactionActive()
        {
            return IsTransactionActive();
        }

        void ITransaction.BeginTransaction()
        {
            BeginTransaction();
        }

        void ITransaction.ExecuteTransaction()
        {
            ExecuteTransaction();
        }

        void ITransaction.ClearTransaction()
        {
            ClearTransaction();
        }
    }
}
