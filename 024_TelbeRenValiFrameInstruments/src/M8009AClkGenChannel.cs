/*
 * Clock-generator channel for M8009A modules. It installs an M8009AScpiChannel as the inherited
 * SCPI channel and exposes it as the segmented arbitrary SSC profile interface.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8009AClkGenChannel : M8000ClkGenChannel, IM8000SegmentedArbitrarySscProfileChannel
    {
        public ISegmentedArbitrarySscProfileScpiChannel SegmentedArbitrarySscProfileChannel => (ISegmentedArbitrarySscProfileScpiChannel)m_ScpiChannel;

        public M8009AClkGenChannel(M8000Module module, string identifier) : base(module, identifier)
        {
            m_ScpiChannel = new M8009AScpiChannel(System, identifier);
        }
    }
}
