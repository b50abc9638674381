/*
 * Wraps one trigger-output channel of an M8000 module. It reads and writes the trigger delay,
 * divider and mode through an M8000TrigOutScpiChannel created in the constructor, and exposes that
 * same object through both amplifier channel properties.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8000TrigOutChannel : CyroDexChannel, IM8000AmplifierOutChannel, IM8000AmplifierOutWithoutCouplingChannel, ITransaction
    {
        private readonly M8000TrigOutScpiChannel m_ScpiChannel;

        public IAmplifierScpiChannel AmplifierChannel { get { return m_ScpiChannel; } }

        public IAmplifierWithoutCouplingScpiChannel AmplifierWithoutCouplingChannel { get { return m_ScpiChannel; } }

        public M8000TrigOutChannel(M8000Module module, string identifier) : base(module, identifier)
        {
            // System comes from the base class, which is constructed before this body runs.
            m_ScpiChannel = new M8000TrigOutScpiChannel(System, identifier);
        }

        public double GetOutputTriggerDelay()
        {
            // The parameter is cast to IInstrumentParameter<double> before Get. The divider getter
            // and both setters below use the same cast with their own value type.
            return ((IInstrumentParameter<double>)m_ScpiChannel.OutputTriggerDelay).Get();
        }

        public int GetOutputTriggerDivider()
        {
            return ((IInstrumentParameter<int>)m_ScpiChannel.OutputTriggerDivider).Get();
        }

        public M8000OutTrigModeE GetOutputTriggerMode()
        {
            return m_ScpiChannel.OutputTriggerMode.Get();
        }

        public void SetOutputTriggerDelay(double delay)
        {
            ((IInstrumentParameter<double>)m_ScpiChannel.OutputTriggerDelay).Set(delay);
        }

        public void SetOutputTriggerDivider(int divider)
        {
            ((IInstrumentParameter<int>)m_ScpiChannel.OutputTriggerDivider).Set(divider);
        }

        public void SetOutputTriggerMode(M8000OutTrigModeE mode)
        {
            // Reads the current mode first and writes only when it differs, so setting an
            // unchanged mode costs one query and no write.
            if (GetOutputTriggerMode() != mode)
            {
                m_ScpiChannel.OutputTriggerMode.Set(mode);
            }
        }

        /// <summary>
        /// These explicit ITransaction members forward to the class's own unqualified transaction
        /// methods, so callers that hold the interface get the same behavior.
        /// </summary>
        bool ITransaction.IsTransactionActive()
        {
            return IsTransactionActive();
        }

        void ITransaction.BeginTransaction()
        {
            BeginTransaction();
        }

        void ITransaction.ExecuteTransaction()
        {
            ExecuteTransaction();
        }

        void ITransaction.ClearTransaction()
        {
            ClearTransaction();
        }
    }
}
