/*
 * Drives a data-output channel through one M8062AScpiChannel, which every interface channel
 * property returns. De-emphasis cursors need no sign bookkeeping: signed values go straight to the
 * cursor accessors and the preset registers. Register reads return pre1 and post1 as stored.
 * Transaction calls from the ISI interface and from ITransaction all go to the base channel.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8062ADataOutChannel : CyroDexChannel, IM8000SignalState, IM8000DataOutChannel, IM8000DeEmphasis, IM8000DeEmphasisPresets,
                                                     IM8000IsiOutChannel, IM8000AdjustableTransitionTime, IM8000SRjOutChannel,
                                                     IM8000RSscJitterOutChannel, IM8000JitterOutChannel, IM8000AmplifierOutChannel, 
                                                     IM8000AmplifierOutWithoutCouplingChannel, ITransaction, IM8000AmplitudeRangeChannel,
                                                     IM8000F2JitterOutChannel, IM8000DelayChannel, IM8000ElectricalIdleOutChannel, IM8000ErrorInsertion,
                                                     IM8000InterferenceAmplifier
    {
        #region Private variables

        /// <summary>
        /// Created in the constructor from the base's System and this channel's identifier; it is
        /// the only SCPI object this channel uses.
        /// </summary>
        private readonly M8062AScpiChannel m_ScpiChannel;

        #endregion

        #region Properties

        #region Members of IM8000SignalState

        public ISignalStateScpiChannel SignalStateScpiChannel => m_ScpiChannel;

        #endregion

        #region Members of IM8000DeEmphasis
        public IDeEmphasisScpiChannel DeEmphasisChannel => m_ScpiChannel;
        /// <summary>
        /// Both de-emphasis interfaces share the same SCPI channel.
        /// </summary>
        public IDeEmphasisPresetsScpiChannel DeEmphasisPresetsChannel => m_ScpiChannel;
        #endregion

        #region Members of IM8000IsiOutChannel
        public IIsiScpiChannel IsiChannel => m_ScpiChannel;

        /// <summary>
        /// Auto-property storage kept on this channel for the ISI interface; both values start
        /// false.
        /// </summary>
        bool IM8000IsiOutChannel.IsiAvailabilityQueried { get; set; }

        bool IM8000IsiOutChannel.IsiAvailable { get; set; }
        #endregion

        #region Members of IM8000AdjustableTransitionTime
        public IAdjustableTransitionTimeScpiChannel TransitionTimeChannel => m_ScpiChannel;
        #endregion

        #region Members of IM8000SRjOutChannel
        public ISRjScpiChannel SRjChannel => m_ScpiChannel;
        #endregion

        #region IM8000RSscJitterOutChannel Members
        public IRSscScpiChannel RSscChannel => m_ScpiChannel;
        #endregion

        #region Members of IM8000JitterOutChannel
        public IJitterScpiChannel JitterChannel => m_ScpiChannel;
        #endregion

        #region Members of IM8000AmplifierOutChannel
        public IAmplifierScpiChannel AmplifierChannel => m_ScpiChannel;
        #endregion

        #region IM8000AmplifierOutWithoutCouplingChannel Members
        public IAmplifierWithoutCouplingScpiChannel AmplifierWithoutCouplingChannel => m_ScpiChannel;
        #endregion

        #region IM8000AmplitudeRangeChannel Members
        public IAmplitudeRangeScpiChannel AmplitudeRangeChannel => m_ScpiChannel;
        #endregion

        #region IM8000F2JitterOut Members
        public IF2JitterScpiChannel F2JitterChannel => m_ScpiChannel;
        #endregion        

        #region IM8000Delay Members
        public IDelayScpiChannel DelayChannel => m_ScpiChannel;
        #endregion        

        #region IM8000ElectricalIdleChannel Members
        public IElectricalIdleScpiChannel ElectricalIdleChannel => m_ScpiChannel;
        #endregion



        #region IM8000ErrorInsertion Members

        public IErrorInsertionScpiChannel ErrorInsertionChannel => m_ScpiChannel;

        #endregion

        #region IM8000InterferenceAmplifier Members

        public IInterferenceAmplifierScpiChannel InterferenceAmplifierChannel => m_ScpiChannel;

        #endregion

        #endregion
        #region Constructor

        public M8062ADataOutChannel(M8000Module module, string identifier)
            : base(module, identifier)
        {
            m_ScpiChannel = new M8062AScpiChannel(System, identifier);
        }

        #endregion

        #region Functions

        #region Public functions

        public override void Preset()
        {
            // Only calls the base preset; this channel keeps no state of its own to reset.
            base.Preset();
        }
        #endregion

        #region Members of IM8000F2JitterOutChannel
        /// <summary>
        /// The F2 jitter state cannot be switched on this channel.
        /// </summary>
        public bool CanSetF2JitterState => false;
        #endregion

        #region Members of IM8000DeEmphasis
        public double GetDeEmphasisPreCursor(int preCursor)
        {
            // Values pass through unchanged, sign included, so a negative cursor reads back
            // negative.
            return this.GetPreCursor(preCursor).Get();
        }

        public void SetDeEmphasisPreCursor(int preCursor, double value)
        {
            this.GetPreCursor(preCursor).Set(value);
        }

        public double GetDeEmphasisPostCursor(int postCursor)
        {
            return this.GetPostCursor(postCursor).Get();
        }

        public void SetDeEmphasisPostCursor(int postCursor, double value)
        {
            // Post-cursor values also keep their sign.
            this.GetPostCursor(postCursor).Set(value);
        }


        public void SetDeEmphasisCursorsOnAllPresetRegisters(double[] pre1, double[] post1)
        {
            
            // Registers 0 to 9 get pre1 and post1 from the same array index, with every other
            // cursor 0. Both arrays need at least 10 elements, or indexing throws.
            for (int i = 0; i < 10; i++)
            {
                SetDeEmphasisCursors(i, pre1[i], post1[i], 0, 0, 0, 0, 0);
            }

        }

        public void SetDeEmphasisCursors(int registerNumber, double pre1, double post1, double pre2 = 0, double post2 = 0, double post3 = 0, double post4 = 0, double post5 = 0)
        {

            // The register order is pre2, pre1, post1, post2 to post5; cursors left out default to
            // 0.
            double[] values = new double[7]{pre2, pre1, post1, post2, post3, post4, post5};

            m_ScpiChannel.DeEmphasisPresetRegister.Set(registerNumber, values);

        }

        public double[,] GetEqValuesFromRegisters()
        {
            // One row for each register 0 to 30: column 0 holds pre1 and column 1 holds post1.
            // When disconnected, the all-zero table is returned without any query.
            double[,] returnvalues = new double[31, 2];
            if (!Connected)
            {
                return returnvalues;
            }
            for (int i = 0; i < 31; i++)
            {
                double[] res = new double[0];
                res = m_ScpiChannel.DeEmphasisPresetRegister.Get(i);
                // Index 1 is pre1 and index 2 is post1, matching the write order in
                // SetDeEmphasisCursors.
                returnvalues[i, 0] = res[1];
                returnvalues[i, 1] = res[2];
            }
            return returnvalues;
        }
        #endregion
        #region Members of ITransaction

        /// <summary>
        /// The ISI interface's transaction calls and the ITransaction ones all reach the base
        /// channel's transaction handling.
        /// </summary>
        void IM8000IsiOutChannel.BeginTransaction()
        {
            base.BeginTransaction();
        }

        void IM8000IsiOutChannel.ExecuteTransaction()
        {
            base.ExecuteTransaction();
        }
        

        /// <summary>
        /// Reports whether the base channel currently has a transaction open.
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


        #endregion
    }
}
