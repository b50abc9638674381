/*
 * One M8009AScpiChannel per channel serves the clock divider, amplifier and jitter views, so all
 * three properties return the same object and share its state. Transaction calls made through
 * ITransaction go to the explicit members below.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8009AClkOut16GChannel : CyroDexChannel, IM8000JitterOutChannel, IM8000AmplifierOutWithoutCouplingChannel, ITransaction, IM8009ClkDividerChannel
    {
        private readonly M8009AScpiChannel m_ScpiChannel;

        public IM8009ClkDividerScpiChannel M8009ClkDividerScpiChannel => m_ScpiChannel;

        public IAmplifierWithoutCouplingScpiChannel AmplifierWithoutCouplingChannel => m_ScpiChannel;

        public IJitterScpiChannel JitterChannel => m_ScpiChannel;

        public M8009AClkOut16GChannel(M8000Module module, string identifier) : base(module, identifier)
        {
            m_ScpiChannel = new M8009AScpiChannel(System, identifier);
        }

        #region ITransaction

        /// <summary>
        /// Each explicit ITransaction member forwards to the inherited member of the same name, so
        /// calls through the interface reach the base-class transaction handling.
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

        #endregion
    }
}
