/*
 * Data-output channel whose output state and driver gain come from an SCPI channel object built
 * from the system and this channel's identifier; DriverGain maps to OutputDriverGain.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8047BDataOutChannel : CyroDexChannel
    {
        private readonly M8047BScpiChannel m_ScpiChannel;

        public M8047BDataOutChannel(M8000Module module, string identifier) : base(module, identifier)
        {
            m_ScpiChannel = new M8047BScpiChannel(System, identifier);
        }

        public IInstrumentParameter<bool> OutputState => m_ScpiChannel.OutputState;
        public IInstrumentParameterWithRange<int> DriverGain  => m_ScpiChannel.OutputDriverGain;
    }
}
