/*
 * Wraps the system channel of an M819xA module. It switches auto-update on or off, applies the
 * pending AWG settings and reports whether an apply is pending, forwarding each call to an
 * M819xASystemScpiChannel bound to the module's system and this channel's identifier.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M819xASystemChannel : CyroDexChannel
    {
        private readonly M819xASystemScpiChannel m_ScpiChannel;


        public M819xASystemChannel(M819xAModule module, string identifier)
            : base(module, identifier)
        {
            m_ScpiChannel = new M819xASystemScpiChannel(module.System, identifier);
        }

        public void EnableAutoUpdate()
        {
            m_ScpiChannel.AutoUpdate.Set(true);
        }

        public void DisableAutoUpdate()
        {
            m_ScpiChannel.AutoUpdate.Set(false);
        }

        /// <summary>
        /// Applies all awg settings
        /// </summary>
        public void Apply()
        {
            m_ScpiChannel.Apply();
        }

        public bool IsApplyPending()
        {
            return m_ScpiChannel.IsApplyPending();
        }
    }
}
