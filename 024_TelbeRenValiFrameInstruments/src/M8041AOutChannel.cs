
/*
 * Exposes an output channel that offers only amplifier control. Both amplifier interfaces return
 * the same M8041AScpiChannel built in the constructor, and every ITransaction call is forwarded to
 * the base channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8041AOutChannel : CyroDexChannel, IM8000AmplifierOutChannel, IM8000AmplifierOutWithoutCouplingChannel, ITransaction
    {
        #region Private variables

        /// <summary>
        /// The one SCPI channel behind both amplifier properties, so a setting made through either
        /// reaches the same channel.
        /// </summary>
        private readonly M8041AScpiChannel m_M8041AChannel;

        #endregion

        #region Members of IM8000AmplifierOutChannel
        public IAmplifierScpiChannel AmplifierChannel => m_M8041AChannel;
        #endregion

        #region Members of IM8000AmplifierOutWithoutCouplingChannel
        public IAmplifierWithoutCouplingScpiChannel AmplifierWithoutCouplingChannel => m_M8041AChannel;
        #endregion

        #region Constructor
        public M8041AOutChannel(M8000Module module, string identifier)
            : base(module, identifier)
        {
            // Uses the System object set up by the base constructor, together with this channel's
            // identifier.
            m_M8041AChannel = new M8041AScpiChannel(System, identifier);
        }
        #endregion

        #region Members of ITransaction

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
