/*
 * Drives one data output channel by sending every capability interface to a single SCPI channel
 * object built in the constructor, so a setting made through one interface shows through all the
 * others. The de-emphasis setters turn one pre-shoot or de-emphasis value into tap coefficients.
 * They write the matching cursor, and also the main cursor when the instrument's automatic main
 * cursor is off, inside a transaction on that SCPI channel. Cursor positions are found relative to
 * a main cursor index that is read from the instrument on each access.
 */
using TelbeRen.ValiFrame.Base;
using System;




namespace TelbeRen.ValiFrame.Instruments
{
    public class M8042ADataOutChannel : CyroDexChannel,
    IM8000SignalState, IM8000DataOutChannel, IM8000Channel, IM8000JitterOutChannel, IM8000DeEmphasis, IM8000DeEmphasisCursorsWithPresetProfiles, IM8000DeEmphasisCursors, ITransaction, IM8000F2JitterOutChannel, IM8000DelayChannel, IM8000ErrorInsertion, IM8000RSscJitterOutChannel, IM8000SelectableLineCodingChannel, IM8000Pam3OutChannel, IM8000Pam3Channel, IM8000AmplifierOutChannel, IM8000AmplifierOutWithoutCouplingChannel, IM8000Pam4OutChannel, IM8000Pam4Channel
    {
        /// <summary>
        /// Built once in the constructor from the owning system and this channel's identifier;
        /// every property below returns this same object under a different interface type.
        /// </summary>
        private readonly M8042AScpiChannel m_ScpiChannel;


        public ISignalStateScpiChannel SignalStateScpiChannel => m_ScpiChannel;
        public IJitterScpiChannel JitterChannel => m_ScpiChannel;

        public IAmplifierScpiChannel AmplifierChannel => m_ScpiChannel;
        public IAmplifierWithoutCouplingScpiChannel AmplifierWithoutCouplingChannel => m_ScpiChannel;

        public IDeEmphasisScpiChannel DeEmphasisChannel => m_ScpiChannel;

        public IDeEmphasisCursorsScpiChannel DeEmphasisCursorsChannel => m_ScpiChannel;

        public IDeEmphasisCursorsWithPresetProfilesScpiChannel DeEmphasisCursorsWithPresetProfilesChannel => m_ScpiChannel;

        public IF2JitterScpiChannel F2JitterChannel => m_ScpiChannel;

        public ISRjScpiChannel SRjChannel => m_ScpiChannel;

        public IDelayScpiChannel DelayChannel => m_ScpiChannel;

        public IErrorInsertionScpiChannel ErrorInsertionChannel => m_ScpiChannel;
        public IRSscScpiChannel RSscChannel => m_ScpiChannel;

        public ISelectableLineCodingScpiChannel LineCodingChannel => m_ScpiChannel;
        public IPam3OutScpiChannel Pam3OutChannel => m_ScpiChannel;

        public IPam3ScpiChannel Pam3Channel => m_ScpiChannel;
        public IPam4ScpiChannel Pam4Channel => m_ScpiChannel;

        public IPam4OutScpiChannel Pam4OutChannel { get => m_ScpiChannel; }

        /// <summary>
        /// Reports that the F2 jitter state can be set, without querying the instrument.
        /// </summary>
        public bool CanSetF2JitterState
        {
            get
            {
                return true;
            }
        }


        public M8042ADataOutChannel(M8000Module module, string identifier)
              : base(module, identifier)
        {
            // System comes from the base channel, so the base constructor sets it before this line
            // runs; the SCPI channel uses the same identifier as this channel.
            m_ScpiChannel = new M8042AScpiChannel(System, identifier);
        }

        #region DeEmphasis


        /// <summary>
        /// Reads the live value of the cursor parameter that the GetPreCursor helper returns for
        /// this index; unlike the setter, no index check happens here.
        /// </summary>
        public double GetDeEmphasisPreCursor(int preCursor)
        {
            return this.GetPreCursor(preCursor).Get();
        }

        /// <summary>
        /// Only pre-cursor 1 can be written. Any other index is accepted only with a value of about
        /// zero, which returns without touching the instrument; otherwise it throws
        /// NotSupportedException.
        /// </summary>
        public void SetDeEmphasisPreCursor(int preCursor, double value)
        {
            // if we want to set precursor 1, we have to set all 3 cursors at once.
            if (preCursor == 1)
            {
                // The pre-shoot is converted with zero de-emphasis, and only PreCursor is taken
                // from the resulting coefficients.
                var preshootde = new PreShootDeEmphasis { PreShoot = value, DeEmphasis = 0 };
                // We only support the first precursor for predefined profiles.
                var cursors = EqualizationCoefficients.FromPreShootDeEmphasis(preshootde).ToCoefficientsFloat();
                var preCursorParameter = PreCursor1;
                var mainCursorParameter = MainCursor;
                var postCursorParameter = PostCursor;
                // True when the instrument's automatic main cursor setting reads false, in which
                // case this code must write the main cursor itself.
                var autoMainCursorPrecisionIsLow = !m_ScpiChannel.DeEmphasisAutomaticMainCursor.Get();

                // Read before the transaction starts; the post-cursor stays unchanged and only
                // feeds the main cursor calculation.
                var oldPostCursor = postCursorParameter.Get();

                m_ScpiChannel.BeginTransaction();
                // Note: the virtual setters filter out not available cursor settings. With multi-tap support, all setters actually work.
                preCursorParameter.Set(cursors.PreCursor);
                if (autoMainCursorPrecisionIsLow)
                {
                    // We have to set the new main cursor
                    var mainCursorValue = 1 - Math.Abs(cursors.PreCursor) - Math.Abs(oldPostCursor);
                    // Example: a new pre-cursor of -0.1 and an old post-cursor of -0.2 give 1 -
                    // 0.1 - 0.2 = 0.7, so the absolute taps sum to 1.
                    mainCursorParameter.Set(mainCursorValue);
                }
                m_ScpiChannel.ExecuteTransaction();
            }
            else
            {
                // Lets callers that write zero to every cursor index pass without an exception for
                // the indices that cannot be set.
                if (VFMath.AlmostEqual(value, 0.0))
                {
                    return;
                }
                throw new NotSupportedException($"Setting of precursor {preCursor} is not supported.");
            }
        }

        public double GetDeEmphasisPostCursor(int postCursor)
        {
            return this.GetPostCursor(postCursor).Get();
        }

        /// <summary>
        /// Mirrors SetDeEmphasisPreCursor for the post-cursor: the old pre-cursor is kept, and
        /// inside the transaction the main cursor is written before the post-cursor.
        /// </summary>
        public void SetDeEmphasisPostCursor(int postCursor, double value)
        {
            // if we want to set postcursor 1, we have to set all 3 cursors at once.
            if (postCursor == 1)
            {
                var preshootde = new PreShootDeEmphasis { PreShoot = 0, DeEmphasis = value };
                // We only support the first postcursor for predefined profiles.
                var cursors = EqualizationCoefficients.FromPreShootDeEmphasis(preshootde).ToCoefficientsFloat();
                var preCursorParameter = PreCursor1;
                var mainCursorParameter = MainCursor;
                var postCursorParameter = PostCursor;
                var autoMainCursorPrecisionIsLow = !m_ScpiChannel.DeEmphasisAutomaticMainCursor.Get();

                var oldPreCursor = preCursorParameter.Get();

                m_ScpiChannel.BeginTransaction();

                if (autoMainCursorPrecisionIsLow)
                {
                    // We have to set the new main cursor
                    var mainCursorValue = 1 - Math.Abs(cursors.PostCursor) - Math.Abs(oldPreCursor);
                    // Example: a new post-cursor of -0.25 and an old pre-cursor of 0.05 give 1 -
                    // 0.25 - 0.05 = 0.7.
                    mainCursorParameter.Set(mainCursorValue);
                }

                // Note: the virtual setters filter out not available cursor settings. With multi-tap support, all setters actually work.
                postCursorParameter.Set(cursors.PostCursor);

                m_ScpiChannel.ExecuteTransaction();
            }
            else
            {
                if (VFMath.AlmostEqual(value, 0.0))
                {
                    return;
                }
                throw new NotSupportedException($"Setting of postcursor {postCursor} is not supported.");
            }

        }

        // Provide a safe way to work with cursors without risking exception when the main cursor index is at the edge of the list.
        int MainCursorIndex => ((IInstrumentParameter<int>)m_ScpiChannel.MainCursorSuffix).Get();
        /// <summary>
        /// Each access reads the main cursor index from the instrument again, so with a main index
        /// of 2 these three resolve to cursors 1, 2 and 3.
        /// </summary>
        IInstrumentParameter<double> PreCursor1 => this.GetCursor(MainCursorIndex - 1);
        IInstrumentParameter<double> MainCursor => this.GetCursor(MainCursorIndex);
        IInstrumentParameter<double> PostCursor => this.GetCursor(MainCursorIndex + 1);

        #endregion

        #region ITransaction

        /// <summary>
        /// These explicit implementations reach the base channel's transaction; the de-emphasis
        /// setters above call BeginTransaction and ExecuteTransaction on the SCPI channel directly
        /// instead.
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
