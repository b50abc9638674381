namespace TelbeRen.ValiFrame.Instruments
{
    public class M8196AOutChannel : CyroDexChannel, IM8000SignalState, IM8000AmplifierOutChannel, IM8000AmplifierOutWithoutCouplingChannel, ITransaction, IM8000DataOutChannel, IM8000Channel, IM8000MultitoneSinusoidalInterferenceSource, IM8000CouplingChannel, IM8000RandomInterferenceSource, IM8000InterferenceChannelDeEmbedding
    {
        private readonly M8196AScpiChannel m_ScpiChannel;

        public ISignalStateScpiChannel SignalStateScpiChannel => m_ScpiChannel;
        public IAmplifierScpiChannel AmplifierChannel => m_ScpiChannel;
        public IAmplifierWithoutCouplingScpiChannel AmplifierWithoutCouplingChannel => m_ScpiChannel;
        public IMultitoneSinusoidalInterferenceScpiChannel MultitoneSinusoidalInterferenceChannel => m_ScpiChannel;

        public IM8000ConfigurableMemoryModule CouplingModule => (IM8000ConfigurableMemoryModule)Module;
        public M819xAModule AwgModule => (M819xAModule)Module;

        public M8196AOutChannel(M8000Module module, string identifier)
            : base(module, identifier)
        {
            m_ScpiChannel = new M8196AScpiChannel(System, identifier);
        }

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

        public M8000AwgSinusoidalInterferenceSource SinusoidalInterferenceSource1 => IM8000MultitoneSinusoidalInterferenceSourceExtensionMethods.GenerateSinusoidalInterferenceSource1(this);
        public M8000AwgSinusoidalInterferenceSource SinusoidalInterferenceSource2 => IM8000MultitoneSinusoidalInterferenceSourceExtensionMethods.GenerateSinusoidalInterferenceSource2(this);

        public IInstrumentParameter<bool> DeEmbeddingState => m_ScpiChannel.DeEmbeddingState;
        public IInstrumentParameter<bool> DeEmbeddingChannelState => m_ScpiChannel.DeEmbeddingChannelState;
        public IInstrumentParameter<bool> DeEmbeddingStandardCable => m_ScpiChannel.DeEmbeddingStandardCable;
        public IInstrumentParameter<string> DeEmbeddingProfile => m_ScpiChannel.DeEmbeddingProfile;
        public IInstrumentParameterWithRange<int> DeEmbeddingInputPort => m_ScpiChannel.DeEmbeddingInputPort;
        public IInstrumentParameterWithRange<int> DeEmbeddingOutputPort => m_ScpiChannel.DeEmbeddingOutputPort;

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
