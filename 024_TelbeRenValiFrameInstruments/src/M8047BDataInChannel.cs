/*
 * Data-input channel that forwards boost, eye expander and DC gain equalization parameters to an
 * SCPI channel object built from the system and this channel's identifier. Each is an integer
 * parameter with a range.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8047BDataInChannel : CyroDexChannel
    {
        private readonly M8047BScpiChannel m_ScpiChannel;

        public M8047BDataInChannel(M8000Module module, string identifier) : base(module, identifier)
        {
            m_ScpiChannel = new M8047BScpiChannel(System, identifier);
        }

        public IInstrumentParameterWithRange<int> Boost => m_ScpiChannel.EqualizationBoost;
        public IInstrumentParameterWithRange<int> EyeExpander => m_ScpiChannel.EqualizationEyeExpander;
        public IInstrumentParameterWithRange<int> DcGain => m_ScpiChannel.EqualizationDcGain;
    }
}
