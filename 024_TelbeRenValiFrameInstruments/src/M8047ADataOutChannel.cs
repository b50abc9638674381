/*
 * Data-output channel that forwards output state and driver gain to an SCPI channel object built
 * from the system and this channel's identifier; DriverGain reads OutputDriverGain.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8047ADataOutChannel : CyroDexChannel
    {
        private readonly M8047AScpiChannel m_ScpiChannel;

        public M8047ADataOutChannel(M8000Module module, string identifier) : base(module, identifier)
        {
            m_ScpiChannel = new M8047AScpiChannel(System, identifier);
        }

        public IInstrumentParameter<bool> OutputState => m_ScpiChannel.OutputState;
        public IInstrumentParameterWithRange<int> DriverGain  => m_ScpiChannel.OutputDriverGain;
    }
}
