/*
 * Gives one clock output channel a single M8041A SCPI channel and exposes it through five narrower
 * interfaces: amplifier, amplifier without coupling, jitter, RSsc and SRj. Every property returns
 * that same object, so a setting written through one interface can be read back through another.
 * Transactions go to the inherited channel transaction methods, and the clock divider is the only
 * setting this class applies itself.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8000ClkOutChannel : CyroDexChannel, IM8000AmplifierOutChannel, IM8000AmplifierOutWithoutCouplingChannel, ITransaction, IM8000JitterOutChannel, IM8000RSscJitterOutChannel, IM8000SRjOutChannel
    {
        private readonly M8041AScpiChannel m_ScpiChannel;


        #region Protected Channel Level Properties
        public IAmplifierScpiChannel AmplifierChannel => m_ScpiChannel;
        public IAmplifierWithoutCouplingScpiChannel AmplifierWithoutCouplingChannel => m_ScpiChannel;
        public IJitterScpiChannel JitterChannel => m_ScpiChannel;
        public IRSscScpiChannel RSscChannel => m_ScpiChannel;
        public ISRjScpiChannel SRjChannel => m_ScpiChannel;

        #endregion

        public M8000ClkOutChannel(M8000Module module, string identifier) : base(module, identifier)
        {
            // System is read here after the base constructor has run, so the SCPI channel is bound
            // to the same CyroDex system as this channel, under the same identifier.
            m_ScpiChannel = new M8041AScpiChannel(System, identifier);
        }

        /// <summary>
        /// Configures clock output divider.
        /// </summary>
        public void SetClkOutputDivider(M8000ClkOutputDividerE clkOutputDivider)
        {
            m_ScpiChannel.ClockOutputDivider.Set(clkOutputDivider);
        }

        /// <summary>
        /// The ITransaction members are implemented explicitly and only forward to the inherited
        /// methods, so transaction calls made through the interface reach the same base state.
        /// </summary>
        bool ITransaction.IsTransactionActive()
        {
            return base.IsTransactionActive();
        }

        void ITransaction.BeginTransaction()
        {
            base.BeginTransaction();
        }

        void ITransaction.ExecuteTransaction()
        {
            base.ExecuteTransaction();
        }

        void ITransaction.ClearTransaction()
        {
            base.ClearTransaction();
        }
    }
}
