/*
 * System channel of an M8041A module. A single M8000SystemScpiChannel backs the signal-state,
 * input-signal-state, primary-system and primary-system sequencing properties, so all four return
 * the same object. Unlike the M8009A system channel, it also offers sequencing.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8041ASystemChannel : CyroDexChannel, IM8000PrimarySystemChannel, IM8000InputSignalState, IM8000SignalState, IM8000PrimarySystemSequencingChannel
    {
        private readonly M8000SystemScpiChannel m_ScpiChannel;

        public ISignalStateScpiChannel SignalStateScpiChannel => m_ScpiChannel;

        public IInputSignalStateScpiChannel InputSignalStateScpiChannel => m_ScpiChannel;

        public IPrimarySystemScpiChannel PrimarySystemScpiChannel => m_ScpiChannel;

        public IPrimarySystemSequencingScpiChannel PrimarySystemSequencingScpiChannel => m_ScpiChannel;

        public M8041ASystemChannel(M8000Module module, string identifier) : base(module, identifier)
        {
            m_ScpiChannel = new M8000SystemScpiChannel(System, identifier);
        }
    }
}
