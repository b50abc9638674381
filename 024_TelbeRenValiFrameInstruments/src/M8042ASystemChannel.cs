/*
 * System channel that builds its own SCPI channel from the module's system and this identifier,
 * and exposes it only through the primary system sequencing interface.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8042ASystemChannel : CyroDexChannel,
    IM8000PrimarySystemSequencingChannel
    {
        private readonly M8042AScpiChannel m_ScpiChannel;

        public IPrimarySystemSequencingScpiChannel PrimarySystemSequencingScpiChannel => m_ScpiChannel;


        public M8042ASystemChannel(M8000Module module, string identifier)
              : base(module, identifier)
        {
            m_ScpiChannel = new M8042AScpiChannel(System, identifier);
        }

    }
}
