/*
 * Data-input channel that exposes four equalization parameters of an SCPI channel object built for
 * the same system and identifier as the channel itself. Each property returns that object's
 * parameter on every access.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8047ADataInChannel : CyroDexChannel
    {
        private readonly M8047AScpiChannel m_ScpiChannel;

        public M8047ADataInChannel(M8000Module module, string identifier) : base(module, identifier)
        {
            m_ScpiChannel = new M8047AScpiChannel(System, identifier);
        }

        public IInstrumentParameterWithRange<int> EqualizationBoost1 => m_ScpiChannel.EqualizationBoost1;
        public IInstrumentParameterWithRange<int> EqualizationBoost2 => m_ScpiChannel.EqualizationBoost2;
        public IInstrumentParameterWithRange<int> EqualizationBoostBandwidth => m_ScpiChannel.EqualizationBoostBandwidth;
        public IInstrumentParameter<RedriverInputEqualizationDcGainE> EqualizationDcGain => m_ScpiChannel.EqualizationDcGain;
    }
}
