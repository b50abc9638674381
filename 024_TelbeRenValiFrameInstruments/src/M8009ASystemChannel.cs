/*
 * System channel of an M8009A module. One M8009AScpiChannel, built from the channel's system and
 * identifier, backs the primary-system, input-signal-state and signal-state properties, so all
 * three share one object.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8009ASystemChannel : CyroDexChannel, IM8000PrimarySystemChannel, IM8000InputSignalState, IM8000SignalState
    {
        private readonly M8009AScpiChannel m_ScpiChannel;

        public IPrimarySystemScpiChannel PrimarySystemScpiChannel => m_ScpiChannel;

        public IInputSignalStateScpiChannel InputSignalStateScpiChannel => m_ScpiChannel;

        public ISignalStateScpiChannel SignalStateScpiChannel => m_ScpiChannel;

        public M8009ASystemChannel(M8000Module module, string identifier) : base(module, identifier)
        {
            m_ScpiChannel = new M8009AScpiChannel(System, identifier);
        }
    }
}
