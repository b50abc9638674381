/*
 * Presents one M8054A output channel through many M8000 channel interfaces by delegating almost
 * every property to a single M8054AScpiChannel built from the channel's full identifier. Several
 * properties return that same SCPI channel object typed as different interfaces, so signal-state,
 * amplifier and multitone views all share one underlying object. The two sinusoidal interference
 * sources are obtained from helper calls on each read. Among the de-embedding members, only
 * channel state and standard cable are delegated; state, profile and the two ports throw
 * NotSupportedException. The ITransaction members are explicit implementations that forward to the
 * inherited transaction methods.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8054AOutChannel : CyroDexChannel, 
                                    IM8000SignalState, IM8000AmplifierOutChannel, IM8000AmplifierOutWithoutCouplingChannel, ITransaction,
                                    IM8000DataOutChannel, IM8000Channel, IM8000MultitoneSinusoidalInterferenceSource,
                                    IM8000CouplingChannel, IM8000RandomInterferenceSource, IM8000InterferenceChannelDeEmbedding {

        /// <summary>
        /// The one SCPI channel behind every delegating property here. It is assigned once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly M8054AScpiChannel m_ScpiChannel;

        public ISignalStateScpiChannel SignalStateScpiChannel {
            // Returns the same object as AmplifierChannel, AmplifierWithoutCouplingChannel and
            // MultitoneSinusoidalInterferenceChannel, so settings made through one view are seen
            // through the others.
            get{ return m_ScpiChannel; }
        }

        public IAmplifierScpiChannel AmplifierChannel
        {
            get { return m_ScpiChannel; }
        }

        public IAmplifierWithoutCouplingScpiChannel AmplifierWithoutCouplingChannel
        {
            get { return m_ScpiChannel; }
        }

        public IMultitoneSinusoidalInterferenceScpiChannel MultitoneSinusoidalInterferenceChannel
        {
            get { return m_ScpiChannel; }
        }

        public IM8000ConfigurableMemoryModule CouplingModule {
            // The as-cast yields null instead of throwing when the owning module does not
            // implement IM8000ConfigurableMemoryModule. M8054AModule implements it, so it resolves
            // for channels created by that module.
            get { return Module as IM8000ConfigurableMemoryModule; }
        }

        public M819xAModule AwgModule {
            // A hard cast: the constructor accepts any M8000Module, but reading this property
            // throws InvalidCastException if the owner is not an M819xAModule.
            get { return (M819xAModule) Module; }
        }

        public M8054AOutChannel(M8000Module module, string identifier)
            : base(module, identifier) {
            // Receives the full identifier, for example "M1.DataOut1", and the System inherited
            // from the base channel.
            m_ScpiChannel = new M8054AScpiChannel(System, identifier);
        }

        // M8000DataOutChannel

        public IInstrumentParameter<M8000MultiChannelCouplingE> ChannelCoupling
        {
            get { return m_ScpiChannel.ChannelCoupling; }
        }

        // IM8000RandomInterferenceSource

        public IInstrumentParameter<bool> RandomInterferenceOutputState {
            get { return m_ScpiChannel.RandomInterferenceOutputState; }
        }

        public IInstrumentParameter<InterferenceMode> RandomInterferenceMode
        {
            get { return m_ScpiChannel.RandomInterferenceMode; }
        }

        public IInstrumentParameterWithRange<double> RandomInterferenceAmplitude {
            get { return m_ScpiChannel.RandomInterferenceAmplitude; }
        }

        public IInstrumentParameterWithRange<double> RandomInterferenceHighestFrequency {
            get { return m_ScpiChannel.RandomInterferenceHighestFrequency; }
        }

        public IInstrumentParameterWithRange<double> RandomInterferenceLowestFrequency {
            get { return m_ScpiChannel.RandomInterferenceLowestFrequency; }
        }

        public IInstrumentParameterWithRange<double> RandomInterferenceCrestFactor {
            get { return m_ScpiChannel.RandomInterferenceCrestFactor; }
        }

        public IInstrumentParameter<M8000CrestFactorUnitE> RandomInterferenceCrestFactorUnit {
            get { return m_ScpiChannel.RandomInterferenceCrestFactorUnit; }
        }

        // IM8000SinusoidalInterferenceSource

        public IInstrumentParameter<double> SinusoidalInterferenceFrequency {
            get { return m_ScpiChannel.SinusoidalInterferenceFrequency; }
        }

        public IInstrumentParameterWithRange<double> MultitoneSinusoidalInterferenceAmplitudeCorrectionFactor
        {
            get { return m_ScpiChannel.MultitoneSinusoidalInterferenceAmplitudeCorrectionFactor; }
        }

        public M8000AwgSinusoidalInterferenceSource SinusoidalInterferenceSource1 {
            // Evaluated by a call on every read rather than stored in a field here; the same
            // applies to SinusoidalInterferenceSource2.
            get { return this.GenerateSinusoidalInterferenceSource1(); }
        }

        public M8000AwgSinusoidalInterferenceSource SinusoidalInterferenceSource2 {
            get { return this.GenerateSinusoidalInterferenceSource2(); }
        }

        // IM8000DataOutChannel (part 2).

        public IInstrumentParameter<bool> DeEmbeddingChannelState {
            get { return m_ScpiChannel.DeEmbeddingChannelState; }
        }

        public IInstrumentParameter<bool> DeEmbeddingStandardCable {
            get { return m_ScpiChannel.DeEmbeddingStandardCable; }
        }
      
        // Not available on M8054A.

        public IInstrumentParameter<bool> DeEmbeddingState {
            // These four de-embedding members throw on every read, so callers must check the
            // channel type before using them; DeEmbeddingChannelState and DeEmbeddingStandardCable
            // above are the de-embedding settings that do work.
            get { throw new NotSupportedException(); }
        }
  
        public IInstrumentParameter<string> DeEmbeddingProfile {
            get { throw new NotSupportedException(); }
        }

        public IInstrumentParameterWithRange<int> DeEmbeddingInputPort {
            get { throw new NotSupportedException(); }
        }

        public IInstrumentParameterWithRange<int> DeEmbeddingOutputPort {
            get { throw new NotSupportedException(); }
        }

        // ITransaction

        bool ITransaction.IsTransactionActive() {
            // The unqualified call binds to the inherited class method of the same name, not back
            // to this explicit implementation, so it does not recurse; the three methods below
            // follow the same pattern.
            return IsTransactionActive();
        }

        void ITransaction.BeginTransaction() {
            BeginTransaction();
        }

        void ITransaction.ExecuteTransaction() {
            ExecuteTransaction();
        }
 
        void ITransaction.ClearTransaction() {
            ClearTransaction();
        }
    }

}
