/*
 * Models one M8045A data output channel. All of its instrument access goes through a single SCPI
 * channel object, which it exposes under many interface-typed properties. The de-emphasis setters
 * accept either preshoot/de-emphasis values, which are turned into cursor coefficients, or raw
 * coefficients written to a preset register. The channel finds its matching clock output by
 * rewriting its own identifier. Transaction calls made through ITransaction are forwarded to the
 * channel's own transaction methods.
 */
using TelbeRen.ValiFrame.Base;
using System.Linq;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8045ADataOutChannel : CyroDexChannel, IM8000SignalState, IM8000DataOutChannel, IM8000Channel, IM8000DeEmphasis, IM8000DeEmphasisCursorsWithPresetProfiles, IM8000DeEmphasisCursors, ITransaction, IM8000FactoryCalibration, IM8000DeEmphasisLtssm, IDeEmphasisLtssmScpiChannel, IM8000JitterOutChannel, IM8000AmplifierOutChannel, IM8000AmplifierOutWithoutCouplingChannel, IM8000F2JitterOutChannel, IM8000SRjOutChannel, IM8000DelayChannel, IM8000ErrorInsertion, IM8000RSscJitterOutChannel, IM8000SelectableLineCodingChannel, IM8000Pam3OutChannel, IM8000Pam3Channel, IM8000Pam4OutChannel, IM8000Pam4Channel
    {
        /// <summary>
        /// Created once in the constructor with the same identifier as this channel. Every
        /// capability property below returns this one instance.
        /// </summary>
        private readonly M8045AScpiChannel m_ScpiChannel;

        public ISignalStateScpiChannel SignalStateScpiChannel { get { return this.m_ScpiChannel; } }
        public IDeEmphasisScpiChannel DeEmphasisChannel { get { return this.m_ScpiChannel; } }
        public IDeEmphasisCursorsScpiChannel DeEmphasisCursorsChannel { get { return this.m_ScpiChannel; } }
        public IDeEmphasisCursorsWithPresetProfilesScpiChannel DeEmphasisCursorsWithPresetProfilesChannel { get { return this.m_ScpiChannel; } }
        public IDeEmphasisCorrectionChannel DeEmphasisCorrectionChannel { get { return this.m_ScpiChannel; } }
        public IJitterScpiChannel JitterChannel { get { return this.m_ScpiChannel; } }
        public IAmplifierScpiChannel AmplifierChannel { get { return this.m_ScpiChannel; } }
        public IAmplifierWithoutCouplingScpiChannel AmplifierWithoutCouplingChannel { get { return this.m_ScpiChannel; } }
        public IF2JitterScpiChannel F2JitterChannel { get { return this.m_ScpiChannel; } }
        public ISRjScpiChannel SRjChannel { get { return this.m_ScpiChannel; } }
        public IDelayScpiChannel DelayChannel { get { return this.m_ScpiChannel; } }
        public IErrorInsertionScpiChannel ErrorInsertionChannel { get { return this.m_ScpiChannel; } }
        public IInterferenceSourceScpiChannel InterferenceSourceChannel { get { return this.m_ScpiChannel; } }
        public IRSscScpiChannel RSscChannel { get { return this.m_ScpiChannel; } }
        public ISelectableLineCodingScpiChannel LineCodingChannel { get { return this.m_ScpiChannel; } }
        public IPam3ScpiChannel Pam3Channel { get { return this.m_ScpiChannel; } }
        public IPam3OutScpiChannel Pam3OutChannel { get { return this.m_ScpiChannel; } }
        public IPam4ScpiChannel Pam4Channel { get { return this.m_ScpiChannel; } }
        public IPam4OutScpiChannel Pam4OutChannel { get { return this.m_ScpiChannel; } }
        /// <summary>
        /// Always true for this channel type.
        /// </summary>
        public bool CanSetF2JitterState => true;
        
        private string ClkOutChannelIdentifier
        {
            // For example, an identifier "X.DataOut2" becomes "X.ClkOut2".
            get { return Identifier.Replace("DataOut", "ClkOut"); }
        }

        public M8000ClkOutChannel ClkOutChannel
        {
            // Scans the parent's clock output channels on each access and takes the first one
            // whose identifier contains the rewritten name. If none matches, First throws an
            // InvalidOperationException.
            get { return ((CyroDex)m_Parent).GetAllChannels<M8000ClkOutChannel>().Where(channel => channel.Identifier.Contains(ClkOutChannelIdentifier)).First(); }
        }

        public M8045ADataOutChannel(M8000Module module, string identifier)
            : base(module, identifier)
        {
            m_ScpiChannel = new M8045AScpiChannel(this.System, identifier);
        }

        public double GetDeEmphasisPreCursor(int preCursor)
        {
            return this.GetPreCursor(preCursor).Get();
        }

        public void SetDeEmphasisPreCursor(int preCursor, double value)
        {
            // Only precursor 1 can be written. For any other index, a value that is almost zero is
            // silently accepted and nothing is sent; any other value is rejected.
            if (preCursor != 1)
            {
                if (!VFMath.AlmostEqual(value, 0.0))
                    throw new System.NotSupportedException($"Setting of precursor {preCursor} is not supported.");
            }
            else
            {
                // The current postcursor 1 is read back from the instrument so that it is kept
                // when the coefficient set is rebuilt from the new preshoot value.
                double currentPostcursor = m_ScpiChannel.DeEmphasisPostCursor1.Get();
                SetCoefficientsFromPreShootDeEmphasis(value, currentPostcursor);
            }
        }

        public double GetDeEmphasisPostCursor(int postCursor)
        {
            return this.GetPostCursor(postCursor).Get();
        }

        public void SetDeEmphasisPostCursor(int postCursor, double value)
        {
            // Same rule as the precursor setter: only postcursor 1 is writable, and other indices
            // accept only values that are almost zero.
            if (postCursor != 1)
            {
                if (!VFMath.AlmostEqual(value, 0.0))
                    throw new System.NotSupportedException($"Setting of postcursor {postCursor} is not supported.");
            }
            else
            {
                // The current precursor 1 is read back so that changing the postcursor keeps the
                // present preshoot.
                double currentPrecursor = m_ScpiChannel.DeEmphasisPreCursor1.Get();
                SetCoefficientsFromPreShootDeEmphasis(currentPrecursor, value);
            }
        }

        public void SetDeEmphasisCursors(int registerNumber,
            double coeff_1, double coeff0, double coeff1)
        {
            // Automatic main cursor is switched off before the transaction starts. This makes
            // coeff0 take effect as a manually set main cursor.
            m_ScpiChannel.DeEmphasisAutomaticMainCursor.Set(false);

            m_ScpiChannel.BeginTransaction();
            // Chooses the preset register that the three magnitudes below are stored into. The
            // coefficients coeff_1, coeff0 and coeff1 go to magnitudes 1, 2 and 3.
            m_ScpiChannel.DeEmphasisPresetRegisterValueOnly.Set(registerNumber);
            m_ScpiChannel.DeEmphasisCursorMagnitude1.Set(coeff_1);
            m_ScpiChannel.DeEmphasisCursorMagnitude2.Set(coeff0);
            m_ScpiChannel.DeEmphasisCursorMagnitude3.Set(coeff1);
            m_ScpiChannel.ExecuteTransaction();
        }

        public void SetDeEmphasisCursors(int registerNumber,
            double coeff0, double coeff1, double coeff2, double coeff3, double coeff4)
        {
            // Same sequence as the three-coefficient overload, but coefficients 0 through 4 map
            // directly to magnitudes 0 through 4.
            m_ScpiChannel.DeEmphasisAutomaticMainCursor.Set(false);

            m_ScpiChannel.BeginTransaction();
            m_ScpiChannel.DeEmphasisPresetRegisterValueOnly.Set(registerNumber);
            m_ScpiChannel.DeEmphasisCursorMagnitude0.Set(coeff0);
            m_ScpiChannel.DeEmphasisCursorMagnitude1.Set(coeff1);
            m_ScpiChannel.DeEmphasisCursorMagnitude2.Set(coeff2);
            m_ScpiChannel.DeEmphasisCursorMagnitude3.Set(coeff3);
            m_ScpiChannel.DeEmphasisCursorMagnitude4.Set(coeff4);
            m_ScpiChannel.ExecuteTransaction();
        }

        /// <summary>
        /// Turns the preshoot/de-emphasis pair into precursor, main cursor and postcursor
        /// coefficients. It writes them to magnitudes 1, 2 and 3 in one transaction.
        /// </summary>
        private void SetCoefficientsFromPreShootDeEmphasis(double preShoot, double deEmphasis)
        {
            var coefficients = EqualizationCoefficients
                .FromPreShootDeEmphasis(new PreShootDeEmphasis { PreShoot = preShoot, DeEmphasis = deEmphasis })
                .ToCoefficientsFloat();
            // The automatic main cursor state is queried before the transaction begins. When
            // automatic mode is on, magnitude 2 is left untouched and only the pre- and postcursor
            // are written.
            var isManualMainCursorEnabled =
                !m_ScpiChannel.DeEmphasisAutomaticMainCursor.Get();
            m_ScpiChannel.BeginTransaction();
            m_ScpiChannel.DeEmphasisCursorMagnitude1.Set(coefficients.PreCursor);
            if (isManualMainCursorEnabled)
                m_ScpiChannel.DeEmphasisCursorMagnitude2.Set(coefficients.Cursor);
            m_ScpiChannel.DeEmphasisCursorMagnitude3.Set(coefficients.PostCursor);
            m_ScpiChannel.ExecuteTransaction();
        }

        /// <summary>
        /// The LTSSM members hand back the SCPI channel's parameter objects for the given standard
        /// without changing them.
        /// </summary>
        public IInstrumentParameter<string> LtssmPresetsFileFor(M8040LtssmStandard ltssmStandard) => m_ScpiChannel.LtssmPresetsFileFor(ltssmStandard);

        public IInstrumentParameterWithRange<int> LtssmPreCursor2For(M8040LtssmStandard ltssmStandard) => m_ScpiChannel.LtssmPreCursor2For(ltssmStandard);

        public IInstrumentParameterWithRange<int> LtssmPreCursorFor(M8040LtssmStandard ltssmStandard) => m_ScpiChannel.LtssmPreCursorFor(ltssmStandard);

        public IInstrumentParameterWithRange<int> LtssmPostCursorFor(M8040LtssmStandard ltssmStandard) => m_ScpiChannel.LtssmPostCursorFor(ltssmStandard);


        /// <summary>
        /// The explicit ITransaction members forward to this channel's own transaction methods, so
        /// callers holding the interface use the same transaction state.
        /// </summary>
        bool ITransaction.IsTransactionActive() => IsTransactionActive();

        void ITransaction.BeginTransaction() => BeginTransaction();

        void ITransaction.ExecuteTransaction() => ExecuteTransaction();

        void ITransaction.ClearTransaction() => ClearTransaction();

    }
}
