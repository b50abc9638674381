/*
 * Adapts a modular bit error ratio tester, built from channel objects, to the IVFJBert interface.
 * The constructor, ConnectSpecific and Preset look up the data-out, data-in, clock, trigger and
 * system channels, then build three jitter channel groups: clock only, data only, and both. The
 * jitter, SSC and interference setters write to those channels or groups and keep on/off states
 * and routing modes in fields. The distribution-mode methods read those fields to switch sources
 * off and back on. Error counters are read as differences from a snapshot taken by
 * ResetErrorCounter, and Align drives alignment by polling GetAlignState.
 */
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Instruments;
using TelbeRen.ValiFrame.Logging;
using System;
using System.Collections.Generic;
using System.Threading;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// VF-compliant instrument M8000 jBert based on Keysight M8000.
    /// </summary>
    public class CyroDexJBert : CyroDex, IVFJBert, IVFInstrument
    {
        /// <summary>
        /// Prefix joined to every pattern name before it reaches SetPattern, GetPatternLength or a
        /// sequence XML source attribute, so the generator and analyzer sequences find patterns
        /// under the same location.
        /// </summary>
        private readonly string m_DefaultPatternPath = "current:";
        /// <summary>
        /// Cut-off used by GetAlignState. A measured symbol or bit error ratio below 0.2 counts as
        /// aligned: 0.05 gives ALIGNED, while 0.3 gives FALIGNED.
        /// </summary>
        private const double m_BerThresholdForStatusEval = 0.2;
        /// <summary>
        /// Snapshot of the data-in counters taken by ResetErrorCounter. The bit, frame and symbol
        /// counter getters subtract it from a fresh reading, so their results cover only the time
        /// since the last reset. It is null until the first reset.
        /// </summary>
        private Counters m_StartCounters;

        /// <summary>
        /// Chosen by SetSinInterferenceFrequency from the requested frequency: low-frequency source
        /// up to 1e9, high-frequency above. UpdateInterference applies it as the source of
        /// whichever interference mode is active.
        /// </summary>
        private M8000InterferenceFrequenceSourceE m_InterferenceFrequencySource;
        /// <summary>
        /// Set by SetSinInterferenceMode. UpdateInterference drives common mode when this is CMI
        /// and differential mode for any other value.
        /// </summary>
        private InterferenceModeE m_InterferenceMode;
        /// <summary>
        /// Every de-emphasis and pre-shoot overload without an output argument passes this field
        /// on. Nothing in this class assigns it, so it holds the enum's default value.
        /// </summary>
        private readonly JBertDeemphasisOutputE m_DefaultDeEmphasisChannel;
        /// <summary>
        /// Cursor indices handed to the data channels: pre-cursor 1 carries pre-shoot, post-cursor
        /// 1 carries de-emphasis, and post-cursor 2 carries the second de-emphasis value.
        /// </summary>
        private readonly int m_PreCursor1 = 1;
        private readonly int m_PostCursor1 = 1;
        private readonly int m_PostCursor2 = 2;
        /// <summary>
        /// Both interference flags must be true before UpdateInterference switches a mode on.
        /// SetSinInterferenceState writes this one and SetInterferenceState writes the other.
        /// </summary>
        private bool m_SinInterferenceState;
        private bool m_InterferenceState;
        /// <summary>
        /// Amplitude written by UpdateInterference to the active interference mode, while the
        /// inactive mode's amplitude is set to zero on the same call.
        /// </summary>
        private double m_InterferenceVoltage;
        /// <summary>
        /// Chosen by SetErrorAdditionChannel. ErrorAdd inserts into output 1 for CH1, output 2 for
        /// CH2, and both outputs for any other value.
        /// </summary>
        private JBertErrorAdditionChannelE m_ErrorAddChannel;

        /// <summary>
        /// Remembered so that SetRandomJitterLowPassState(true) can reapply the filter type last
        /// given to EnableRandomJitterLowPass.
        /// </summary>
        private JBertRjLowPassE m_RjLowPassFilterType;

        /// <summary>
        /// Only AUXD, together with the second-generator option, lets interference settings be
        /// copied to data output 2. SetAuxDataMode refuses DIV2 and INV before storing, so this
        /// field never takes those values through that method.
        /// </summary>
        private JBertAuxDataModeE m_Channel2DataOutMode;

        /// <summary>
        /// These channels are found with an as cast, so each stays null when the lookup returns
        /// nothing or a channel of another type. Any later member call on a null channel throws
        /// NullReferenceException.
        /// </summary>
        private M8041ADataOutChannel m_DataOut1;
        private M8041ADataOutChannel m_DataOut2;
        private M8041ADataInChannel m_DataIn1;
        private M8041AClkGenChannel m_ClkGen;

        /// <summary>
        /// Clock plus data outputs. Residual SSC and LF periodic jitter settings go here, and this
        /// group also carries any source whose distribution mode is neither DATA nor CLOCK.
        /// </summary>
        private CyroDexJBertJitterOutGroup m_AllJitterChannelGroup;
        /// <summary>
        /// The clock-only and data-only groups let the distribution modes route a jitter source to
        /// one side while forcing it off on the other.
        /// </summary>
        private CyroDexJBertJitterOutGroup m_ClockJitterChannelGroup;
        private CyroDexJBertDataJitterOutGroup m_DataJitterChannelGroup;

        /// <summary>
        /// Record of which HF jitter sources are on. SetHFJitterSourceState writes each flag after
        /// its group call, and UpdateHFJitterDistributionMode reads the flags to restore sources
        /// after a routing change. The HF_* properties return these values without a device query.
        /// </summary>
        protected bool m_HF_ExtEnabled;
        protected bool m_HF_sRJEnabled;
        protected bool m_HF_PJ1Enabled;
        protected bool m_HF_PJ2Enabled;
        protected bool m_HF_RJEnabled;
        protected bool m_HF_BUJEnabled;
        /// <summary>
        /// Current HF routing. DATA sends HF sources to the data outputs only, CLOCK sends them to
        /// the clock output only, and any other value sends them to both through the all-channels
        /// group.
        /// </summary>
        protected JBertJitterDistributionModeE m_HFJitterDist;

        /// <summary>
        /// Record and routing of the LF sources. Both SetLFJitterSourceState and the rSSC and PJ
        /// cases of SetHFJitterSourceState write these flags.
        /// </summary>
        protected bool m_LF_rSSCEnabled;
        protected bool m_LF_PJEnabled;
        protected JBertJitterDistributionModeE m_LFJitterDist;
        /// <summary>
        /// Sweep and SSC states as last set through this class. JitterSweepEnabled,
        /// PeriodicJitter2SweepEnabled and SSCEnabled return these flags without querying the
        /// device.
        /// </summary>
        protected bool m_JitterSweepEnabled;
        protected bool m_SSCEnabled;

        /// <summary>
        /// Named generator sequence. SetGeneratorSequence and UsePatternFromFile write it; Start,
        /// ResetSequenceState and SequenceEvent restart it.
        /// </summary>
        private readonly string m_DataOutSequenceName = "VFDataOutSequence";

        /// <summary>
        /// Named analyzer sequence, bound to data input 1 only. The two SetAnalyzerPattern
        /// overloads and SetAnalyzerPrbs each replace it.
        /// </summary>
        private readonly string m_DataInSequenceName = "VFDataInSequence";

        /// <inheritdoc />
        protected override IEnumerable<Type> SupportedModuleTypes { get; } = new List<Type> { typeof(M8041AModule), typeof(M8051AModule), typeof(M8062AModule), typeof(M8195AModule), typeof(M8054AModule) };

        /// <summary>
        /// Initializes a new instance of the <see cref="CyroDexJBert"/> class.
        /// </summary>
        public CyroDexJBert()
        {
            // Channel lookup has to come first because InitJitterChannels builds its groups from
            // ClkOutChannel and m_DataOut1. ConnectSpecific and Preset repeat both steps once the
            // device is reachable.
            InitChannels();

            InitJitterChannels();
        }

        /// <inheritdoc />
        protected override IEnumerable<(string options, string identifiers)> OfflineOptionsAndIdentifiers
        {
            get
            {
                // Yields one options/identifiers pair per supported module type, each from its own
                // module class with a distinct label argument, in the same order as
                // SupportedModuleTypes.
                yield return M8041AModule.GetOfflineOptionsAndIdentifiers("M1");
                yield return M8051AModule.GetOfflineOptionsAndIdentifiers("M2");
                yield return M8062AModule.GetOfflineOptionsAndIdentifiers("M3");
                yield return M8195AModule.GetOfflineOptionsAndIdentifiers("M4");
                yield return M8054AModule.GetOfflineOptionsAndIdentifiers("M5");
            }
        }

        /// <summary>
        /// Resolves every channel and stores it in a field or private-set property. Each call
        /// replaces all earlier channel references, so the groups built by InitJitterChannels must
        /// be rebuilt after it, as ConnectSpecific and Preset do.
        /// </summary>
        private void InitChannels()
        {
            m_DataOut1 = GetDataOutChannel(0) as M8041ADataOutChannel;
            m_DataOut2 = GetDataOutChannel(1) as M8041ADataOutChannel;

            ClkOutChannel = GetClkOutChannel();
            TrigOutChannel = GetTrigOutChannel();

            m_DataIn1 = GetDataInChannel(0) as M8041ADataInChannel;
            m_ClkGen = GetClkGenChannel() as M8041AClkGenChannel;

            // SystemChannel carries the global jitter and output switches. ConnectSpecific and
            // Preset skip jitter setup when it or data output 1 is null.
            SystemChannel = GetPrimarySystemChannel();

            CtrlInChannelA = GetCtrlInChannel(0);
            SysInChannelA = GetSysInChannel(0);
        }

        private void InitJitterChannels()
        {
            // The all-channels group is built from the same two lists as the clock-only and
            // data-only groups, so it always equals their union.
            var clockChannels = new List<M8000ClkOutChannel>();
            var dataChannels = new List<M8041ADataOutChannel>();

            // The clock list holds ClkOutChannel alone, and the data list always starts with data
            // output 1.
            clockChannels.Add(ClkOutChannel);
            dataChannels.Add(m_DataOut1);

            // A second HS module (i.e. M81040C or M8113A) may not be installed
            if (m_DataOut2 != null && IsOptionInstalled(M8000OptionE.SecondGeneratorChannel))
            {
                // With output 2 in the list, every call on the data or all-channels group reaches
                // both data outputs. Without it, only output 1 changes.
                dataChannels.Add(m_DataOut2);
            }

            m_AllJitterChannelGroup = CyroDexJBertJitterOutGroup.Create(this, clockChannels, dataChannels);
            m_ClockJitterChannelGroup = CyroDexJBertJitterOutGroup.Create(this, clockChannels);
            m_DataJitterChannelGroup = CyroDexJBertDataJitterOutGroup.Create(this, dataChannels);
        }

        /// <summary>
        /// Resets only the stored jitter flags and sets both distributions to DATA; no device
        /// command is sent. ConnectSpecific and Preset call it right after connecting or
        /// presetting, so the flags start out matching the device.
        /// </summary>
        protected void InitJitterSettings()
        {
            // reset jitter source states
            m_HFJitterDist = JBertJitterDistributionModeE.DATA;
            m_HF_ExtEnabled = false;
            m_HF_sRJEnabled = false;
            m_HF_PJ1Enabled = false;
            m_HF_PJ2Enabled = false;
            m_HF_RJEnabled = false;
            m_HF_BUJEnabled = false;

            m_LFJitterDist = JBertJitterDistributionModeE.DATA;
            m_LF_rSSCEnabled = false;
            m_LF_PJEnabled = false;

            m_JitterSweepEnabled = false;
            m_SSCEnabled = false;
        }

        /// <summary>
        /// Switch all jitter sources to the specified state using the current HF distribution mode.
        /// </summary>
        /// <param name="jitterSource">The jitter source.</param>
        /// <param name="enable">The state.</param>
        public void UpdateHFJitterSourceState(HfJitterSourceE jitterSource, bool enable)
        {
            // Example in DATA mode with PJ1 and enable true: the clock group switches PJ1 off,
            // then the data group switches it on. Both calls write m_HF_PJ1Enabled, and the later
            // call leaves it true.
            try
            {
                // Routing follows the stored HF distribution, so a routing change must update
                // m_HFJitterDist before sources are switched on under it, as
                // UpdateHFJitterDistributionMode does.
                switch (m_HFJitterDist)
                {
                    case JBertJitterDistributionModeE.DATA:
                        SetHFJitterSourceState(m_ClockJitterChannelGroup, jitterSource, false);
                        SetHFJitterSourceState(m_DataJitterChannelGroup, jitterSource, enable);
                        break;

                    case JBertJitterDistributionModeE.CLOCK:
                        SetHFJitterSourceState(m_DataJitterChannelGroup, jitterSource, false);
                        SetHFJitterSourceState(m_ClockJitterChannelGroup, jitterSource, enable);
                        break;

                    default:
                        SetHFJitterSourceState(m_AllJitterChannelGroup, jitterSource, enable);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure in either group call is rethrown with the source and target state in
                // the message, such as "Unable to switch RJ off", and the device error is kept as
                // InnerException.
                string enableString = enable ? "on" : "off";

                throw new Exception("Unable to switch " + jitterSource.ToString() + " " + enableString, ex);
            }
        }

        /// <summary>
        /// Switch all jitter sources to the specified state using the current LF distribution mode.
        /// </summary>
        /// <param name="jitterSource">The jitter source.</param>
        /// <param name="enable">The state.</param>
        private void UpdateLFJitterSourceState(LfJitterSourceE jitterSource, bool enable)
        {
            try
            {
                // Same routing as the HF version but driven by the LF distribution. The stored
                // flag ends up equal to enable, because the target group's call runs last.
                switch (m_LFJitterDist)
                {
                    case JBertJitterDistributionModeE.DATA:
                        SetLFJitterSourceState(m_ClockJitterChannelGroup, jitterSource, false);
                        SetLFJitterSourceState(m_DataJitterChannelGroup, jitterSource, enable);
                        break;

                    case JBertJitterDistributionModeE.CLOCK:
                        SetLFJitterSourceState(m_DataJitterChannelGroup, jitterSource, false);
                        SetLFJitterSourceState(m_ClockJitterChannelGroup, jitterSource, enable);
                        break;

                    default:
                        SetLFJitterSourceState(m_AllJitterChannelGroup, jitterSource, enable);
                        break;
                }
            }
            catch (Exception ex)
            {
                string enableString = enable ? "on" : "off";

                throw new Exception("Unable to switch " + jitterSource.ToString() + " " + enableString, ex);
            }
        }

        /// <summary>
        /// Switch Jitter Sweep on/off.
        /// </summary>
        public void UpdateJitterSweepState(bool enable)
        {
            try
            {
                // The flag changes only after the device call returns, so a failed switch leaves
                // m_JitterSweepEnabled at its old value.
                m_DataJitterChannelGroup.SetJitterSweepState(enable);
                m_JitterSweepEnabled = enable;
            }
            catch (Exception ex)
            {
                string enableString = enable ? "on" : "off";

                throw new Exception("Unable to switch Jitter Sweep " + enableString, ex);
            }
        }

        /// <summary>
        /// Switch SSC on/off.
        /// </summary>
        public void UpdateSscState(bool enable)
        {
            try
            {
                // Unlike EnableSSC, this does not wait for the generator to run again. The flag is
                // written only if the device call does not throw.
                m_ClkGen.SetSscState(enable);
                m_SSCEnabled = enable;
            }
            catch (Exception ex)
            {
                string enableString = enable ? "on" : "off";

                throw new Exception("Unable to switch SSC " + enableString, ex);
            }
        }

        /// <summary>
        /// Change the jitter distribution mode for all HF (except for SSC) jitter sources.
        /// </summary>
        /// <param name="mode">The jitter distribution mode.</param>
        public void UpdateHFJitterDistributionMode(JBertJitterDistributionModeE mode)
        {
            // a jitter distribution mode must only be set when jitter sources are 
            // disabled. We therefore remember the jitter source states, disable the
            // jitter sources, set the new jitter distribution mode, and enable the
            // jitter sources again.

            if (m_HF_ExtEnabled)
            {
                // Switching a source off through UpdateHFJitterSourceState also clears its flag.
                // The flag is set back to true so the restore step below switches the source on
                // again under the new routing.
                UpdateHFJitterSourceState(HfJitterSourceE.Ext, false);
                m_HF_ExtEnabled = true;
            }

            if (m_HF_sRJEnabled)
            {
                UpdateHFJitterSourceState(HfJitterSourceE.sRJ, false);
                m_HF_sRJEnabled = true;
            }

            if (m_HF_PJ1Enabled)
            {
                UpdateHFJitterSourceState(HfJitterSourceE.PJ1, false);
                m_HF_PJ1Enabled = true;
            }

            if (m_HF_PJ2Enabled)
            {
                UpdateHFJitterSourceState(HfJitterSourceE.PJ2, false);
                m_HF_PJ2Enabled = true;
            }

            if (m_HF_RJEnabled)
            {
                UpdateHFJitterSourceState(HfJitterSourceE.RJ, false);
                m_HF_RJEnabled = true;
            }

            if (m_HF_BUJEnabled)
            {
                UpdateHFJitterSourceState(HfJitterSourceE.BUJ, false);
                m_HF_BUJEnabled = true;
            }

            // The new mode is stored only after every active source is off. The off calls above
            // therefore used the old routing and reached the channels that actually had the source
            // on.
            m_HFJitterDist = mode;

            // Every source is rewritten, including those that were off, which get an explicit off
            // on both sides. Example: RJ on with DATA changed to CLOCK gives RJ off on clock and
            // data, then off on data and on on clock.
            UpdateHFJitterSourceState(HfJitterSourceE.Ext, m_HF_ExtEnabled);
            UpdateHFJitterSourceState(HfJitterSourceE.sRJ, m_HF_sRJEnabled);
            UpdateHFJitterSourceState(HfJitterSourceE.PJ1, m_HF_PJ1Enabled);
            UpdateHFJitterSourceState(HfJitterSourceE.PJ2, m_HF_PJ2Enabled);
            UpdateHFJitterSourceState(HfJitterSourceE.RJ, m_HF_RJEnabled);
            UpdateHFJitterSourceState(HfJitterSourceE.BUJ, m_HF_BUJEnabled);
        }

        /// <summary>
        /// Change the jitter distribution mode for all LF (SSC and PJ) jitter sources.
        /// </summary>
        /// <param name="mode">The jitter distribution mode.</param>
        public void UpdateLFJitterDistributionMode(JBertJitterDistributionModeE mode)
        {
            // a jitter distribution mode must only be set when jitter sources are 
            // disabled. We therefore remember the jitter source states, disable the
            // jitter sources, set the new jitter distribution mode, and enable the
            // jitter sources again.

            if (m_LF_rSSCEnabled)
            {
                // The flag is set back to true after the off call cleared it, as in the HF
                // version, so the restore step below switches rSSC on again.
                UpdateLFJitterSourceState(LfJitterSourceE.rSSC, false);
                m_LF_rSSCEnabled = true;
            }

            if (m_LF_PJEnabled)
            {
                UpdateLFJitterSourceState(LfJitterSourceE.PJ, false);
                m_LF_PJEnabled = true;
            }

            // Stored after the off calls so they used the old routing; the two restore calls below
            // use the new one.
            m_LFJitterDist = mode;

            UpdateLFJitterSourceState(LfJitterSourceE.rSSC, m_LF_rSSCEnabled);
            UpdateLFJitterSourceState(LfJitterSourceE.PJ, m_LF_PJEnabled);
        }

        /// <summary>
        /// Maps one HF source to its group setter and records the result. The rSSC and PJ members
        /// of this enum write the LF flags, so this setter can also reach the LF sources. Any other
        /// value does nothing.
        /// </summary>
        private void SetHFJitterSourceState(CyroDexJBertJitterOutGroup channels, HfJitterSourceE jitterSource, bool enable)
        {
            switch (jitterSource)
            {
                case HfJitterSourceE.Ext:
                    channels.SetExternalJitterState(enable);
                    m_HF_ExtEnabled = enable;
                    break;

                case HfJitterSourceE.sRJ:
                    channels.SetSpectralRandomJitterState(enable);
                    m_HF_sRJEnabled = enable;
                    break;

                case HfJitterSourceE.PJ1:
                    channels.SetHighFrequencyPeriodicJitter1State(enable);
                    m_HF_PJ1Enabled = enable;
                    break;

                case HfJitterSourceE.PJ2:
                    channels.SetHighFrequencyPeriodicJitter2State(enable);
                    m_HF_PJ2Enabled = enable;
                    break;

                case HfJitterSourceE.RJ:
                    channels.SetRandomJitterState(enable);
                    m_HF_RJEnabled = enable;
                    break;

                case HfJitterSourceE.BUJ:
                    channels.SetBoundedUncorrelatedJitterState(enable);
                    m_HF_BUJEnabled = enable;
                    break;

                case HfJitterSourceE.rSSC:
                    channels.SetResidualSscState(enable);
                    m_LF_rSSCEnabled = enable;
                    break;

                case HfJitterSourceE.PJ:
                    channels.SetLowFrequencyPeriodicJitterState(enable);
                    m_LF_PJEnabled = enable;
                    break;
            }
        }

        /// <summary>
        /// LF counterpart that handles only rSSC and PJ; any other value passes through without a
        /// device call or flag change.
        /// </summary>
        private void SetLFJitterSourceState(CyroDexJBertJitterOutGroup channels, LfJitterSourceE jitterSource, bool enable)
        {
            switch (jitterSource)
            {
                case LfJitterSourceE.rSSC:
                    channels.SetResidualSscState(enable);
                    m_LF_rSSCEnabled = enable;
                    break;

                case LfJitterSourceE.PJ:
                    channels.SetLowFrequencyPeriodicJitterState(enable);
                    m_LF_PJEnabled = enable;
                    break;
            }
        }

        #region IVFJBertMCustomizable

        /// <inheritdoc />
        public bool IsJBertB => true;

        /// <inheritdoc />
        public CyroDexChannel DataOutChannel1 => m_DataOut1;

        /// <inheritdoc />
        public CyroDexChannel DataOutChannel2 => m_DataOut2;

        /// <inheritdoc />
        public M8000ClkOutChannel ClkOutChannel { get; private set; }

        /// <inheritdoc />
        public M8000TrigOutChannel TrigOutChannel { get; private set; }

        /// <inheritdoc />
        public IM8000ClkGenChannel ClkGenChannel => m_ClkGen;

        /// <inheritdoc />
        public M8000DataInChannel DataInChannel1 => m_DataIn1;

        /// <inheritdoc />
        public IM8000PrimarySystemChannel SystemChannel { get; private set; }

        /// <inheritdoc />
        public CyroDexInChannel CtrlInChannelA { get; private set; }

        /// <inheritdoc />
        public CyroDexInChannel SysInChannelA { get; private set; }

        /// <inheritdoc />
        public int LogicalAnalyzerChannel { get; set; }

        #endregion IVFJBertMCustomizable

        #region IVFInstrument

        /// <inheritdoc />
        protected override void ConnectSpecific(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)
        {
            // When DoNotConnect is set, nothing is sent and the channel references taken in the
            // constructor are kept.
            if (DoNotConnect)
                return;

            base.ConnectSpecific(address, timeOut, queryIdentity, performReset);

            // Channels are looked up again now that the base class has connected, replacing the
            // references the constructor resolved.
            InitChannels();

            // Jitter groups and flags are rebuilt only when the primary data output and system
            // channel were both found.
            if (m_DataOut1 != null && SystemChannel != null)
            {
                InitJitterChannels();
                InitJitterSettings();
            }
        }

        #endregion IVFInstrument

        #region IVFJBert

        /// <inheritdoc />
        public void ConnectDeEmphasisSignalConverter(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)
        {
            //NOT_SUPPORTED
        }

        /// <inheritdoc />
        public IVFAgEyeDiagram CreateEyeDiagramMeasurement()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public JBertAutoAlignStateE AutoAlign(TimeSpan timeout)
        {
            // Passes an abort callback that always returns false, so only the timeout can end a
            // running alignment early.
            return AutoAlign(timeout, () => false);
        }

        /// <inheritdoc />
        public JBertAutoAlignStateE AutoAlign(TimeSpan timeout, Func<bool> abort)
        {
            // Full alignment. TimeCenter and VoltageThresholdCenter share Align and differ only in
            // the AlignType they pass.
            return Align(timeout, abort, AlignType.AutoAlign);
        }

        /// <inheritdoc />
        public void CapturePattern(string filename, int patternLength)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public string DefaultPatternFolder { get => ""; set { } }

        /// <inheritdoc />
        public double DelayLine200psMaxAmplitude(double dataRate, double modulationFreq)
        {
            // Fixed values whatever the arguments: 200 for the 200 ps line here and 0 for the 500
            // ps line below.
            return 200.0;
        }

        /// <inheritdoc />
        public double DelayLine500psMaxAmplitude(double dataRate, double modulationFreq)
        {
            return 0.0;
        }

        /// <inheritdoc />
        public void DisconnectDeEmphasisSignalConverter()
        {
            //NOT_SUPPORTED
        }

        /// <inheritdoc />
        public void EnableBitRecoveryMode()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void EnableBoundedUncorrelatedJitter(bool enable)
        {
            // BUJ follows the HF distribution mode like the other HF sources.
            UpdateHFJitterSourceState(HfJitterSourceE.BUJ, enable);
        }

        /// <inheritdoc />
        public void EnableBoundedUncorrelatedJitterLowPass(JBertBUjLowPassE lowPassType)
        {
            // LP50 is the fallback for any enum value not listed below. The filter is sent only to
            // the data group, whatever the HF distribution mode.
            M8000BUJFilterTypeE filterType = M8000BUJFilterTypeE.LP50;

            switch (lowPassType)
            {
                case JBertBUjLowPassE.LP50:
                    filterType = M8000BUJFilterTypeE.LP50;
                    break;

                case JBertBUjLowPassE.LP100:
                    filterType = M8000BUJFilterTypeE.LP100;
                    break;

                case JBertBUjLowPassE.LP200:
                    filterType = M8000BUJFilterTypeE.LP200;
                    break;
            }

            m_DataJitterChannelGroup.SetBoundedUncorrelatedFilter(filterType);
        }

        /// <inheritdoc />
        public void SetBoundedUncorrelatedJitterPRBS(JBertBUjPRBSTypeE prbsType)
        {
            // PRBS31 is the fallback for unlisted values. The result is sent to the data group
            // only.
            M8000BUJPrbsTypeE M8000prbsType = M8000BUJPrbsTypeE.PRBS31;

            switch (prbsType)
            {
                case JBertBUjPRBSTypeE.PRBS7:
                    M8000prbsType = M8000BUJPrbsTypeE.PRBS7;
                    break;

                case JBertBUjPRBSTypeE.PRBS8:
                    M8000prbsType = M8000BUJPrbsTypeE.PRBS8;
                    break;

                case JBertBUjPRBSTypeE.PRBS9:
                    M8000prbsType = M8000BUJPrbsTypeE.PRBS9;
                    break;

                case JBertBUjPRBSTypeE.PRBS10:
                    M8000prbsType = M8000BUJPrbsTypeE.PRBS11;
                    break;

                case JBertBUjPRBSTypeE.PRBS11:
                    M8000prbsType = M8000BUJPrbsTypeE.PRBS11;
                    break;

                case JBertBUjPRBSTypeE.PRBS15:
                    M8000prbsType = M8000BUJPrbsTypeE.PRBS15;
                    break;

                case JBertBUjPRBSTypeE.PRBS23:
                    M8000prbsType = M8000BUJPrbsTypeE.PRBS23;
                    break;

                case JBertBUjPRBSTypeE.PRBS31:
                    M8000prbsType = M8000BUJPrbsTypeE.PRBS31;
                    break;
            }

            m_DataJitterChannelGroup.SetBoundedUncorrelatedPrbsPolynom(M8000prbsType);
        }

        /// <inheritdoc />
        public void SetBoundedUncorrelatedJitterPRBSDataRate(JBertBUjPRBSDataRateE prbsDataRate)
        {
            // Only RATE625 and RATE2500 are mapped explicitly. Every other value, RATE1250
            // included, keeps the RATE1250 default.
            M8000BUJPRBSDataRateTypeE M8000prbDataRateType = M8000BUJPRBSDataRateTypeE.RATE1250;

            switch (prbsDataRate)
            {
                case JBertBUjPRBSDataRateE.RATE625:
                    M8000prbDataRateType = M8000BUJPRBSDataRateTypeE.RATE625;
                    break;

                case JBertBUjPRBSDataRateE.RATE2500:
                    M8000prbDataRateType = M8000BUJPRBSDataRateTypeE.RATE2500;
                    break;
            }

            m_DataJitterChannelGroup.SetBoundedUncorrelatedPrbsDataRate(M8000prbDataRateType);
        }

        /// <inheritdoc />
        public void EnableCDR(bool enable)
        {
            // The loop order is set to second order on every call, whether CDR is being switched
            // on or off.
            m_DataIn1.SetInputCdrState(enable);
            m_DataIn1.SetInputCdrLoopOrder(M8000CdrLoopOrderE.SECond);
        }

        /// <inheritdoc />
        public void EnableCdrSscTracking(bool enable)
        {
            //NOT_SUPPORTED
        }

        /// <inheritdoc />
        public void EnableCdrThresholdAutoTracking(bool enable)
        {
            //NOT_SUPPORTED
        }

        /// <inheritdoc />
        public void EnableDeEmphasis(bool enable)
        {
            //NOT_SUPPORTED
        }

        /// <inheritdoc />
        public void EnableDeEmphasis(bool enable, JBertDeemphasisOutputE output)
        {
            //NOT_SUPPORTED
        }

        /// <inheritdoc />
        public void EnableEIDL(JBertGeneratorOutputE output, bool enable)
        {
            //NOT_SUPPORTED
        }

        /// <inheritdoc />
        public void EnableErrorCounter(bool enable)
        {
            // The flag is ignored: enabling and disabling both take a new counter baseline, so
            // later counter reads start from this moment.
            ResetErrorCounter();
        }

        /// <inheritdoc />
        public void EnableExternalJitter(bool enable)
        {
            // External jitter is routed by the HF distribution. EnableJitter below is the single
            // global switch on the system channel.
            UpdateHFJitterSourceState(HfJitterSourceE.Ext, enable);
        }

        /// <inheritdoc />
        public void EnableJitter(bool enable)
        {
            // Global switch over all jitter sources. The per-source flags are left unchanged, so
            // the HF_* and LF_* properties still report the individual settings.
            SystemChannel.SetGlobalJitterState(enable);
        }

        /// <inheritdoc />
        public void EnableOutput(bool enable)
        {
            SystemChannel.SetGlobalOutputState(enable);
        }

        /// <inheritdoc />
        public void EnablePeriodicJitter(bool enable)
        {
            UpdateHFJitterSourceState(HfJitterSourceE.PJ1, enable);
        }

        /// <inheritdoc />
        public void EnablePeriodicJitter2(bool enable)
        {
            // An active jitter sweep is stopped before PJ2 changes, whether PJ2 is being switched
            // on or off. The code never leaves both on at once.
            if (m_JitterSweepEnabled)
            {
                UpdateJitterSweepState(false);
            }
            UpdateHFJitterSourceState(HfJitterSourceE.PJ2, enable);
        }

        /// <inheritdoc />
        public void EnablePeriodicJitter2Sweep(bool enable)
        {
            // Before the sweep state changes, LF PJ and HF PJ2 are turned off if their flags say
            // they are on. They are not turned back on when the sweep is later disabled.
            if (m_LF_PJEnabled)
            {
                UpdateLFJitterSourceState(LfJitterSourceE.PJ, false);
            }
            if (m_HF_PJ2Enabled)
            {
                UpdateHFJitterSourceState(HfJitterSourceE.PJ2, false);
            }
            UpdateJitterSweepState(enable);
        }

        /// <inheritdoc />
        public void EnableRandomJitter(bool enable)
        {
            UpdateHFJitterSourceState(HfJitterSourceE.RJ, enable);
        }

        /// <inheritdoc />
        public void EnableRandomJitterLowPass(JBertRjLowPassE lowPassType, bool enable)
        {
            // The type is stored before any early return, so SetRandomJitterLowPassState(true) can
            // reapply it later.
            m_RjLowPassFilterType = lowPassType;
            double bitrate = GetGeneratorBitrate();

            // Disabling turns the filter off only at 7.5e9 or more. Below that, the call falls
            // through to the type checks: at 5e9 with enable false and LP100, LP100 is still
            // selected.
            if (!enable && bitrate >= 7.5e9)
            {
                m_DataJitterChannelGroup.SetRandomJitterLowPassFilter(M8000RjLowPassFilterTypeE.OFF);
                return;
            }

            // LP100 is applied at any rate. LP500 is applied only from 3.75e9 upward; below that,
            // or for any other type, nothing is sent.
            if (m_RjLowPassFilterType == JBertRjLowPassE.LP100)
            {
                m_DataJitterChannelGroup.SetRandomJitterLowPassFilter(M8000RjLowPassFilterTypeE.LP100);
            }
            else if (m_RjLowPassFilterType == JBertRjLowPassE.LP500 && bitrate >= 3.75e9)
            {
                m_DataJitterChannelGroup.SetRandomJitterLowPassFilter(M8000RjLowPassFilterTypeE.LP500);
            }
        }

        /// <inheritdoc />
        public void EnableResidualSsc(bool enable)
        {
            // Residual SSC is routed by the LF distribution mode, the same way as LF PJ.
            UpdateLFJitterSourceState(LfJitterSourceE.rSSC, enable);
        }

        /// <inheritdoc />
        public void EnableSinusoidalJitter(bool enable)
        {
            // An active jitter sweep is stopped before LF PJ changes, matching
            // EnablePeriodicJitter2.
            if (m_JitterSweepEnabled)
            {
                UpdateJitterSweepState(false);
            }
            UpdateLFJitterSourceState(LfJitterSourceE.PJ, enable);
        }

        /// <inheritdoc />
        public void EnableSpectralJitter(bool enable)
        {
            UpdateHFJitterSourceState(HfJitterSourceE.sRJ, enable);
        }

        /// <inheritdoc />
        public void EnableSpectralJitterLowPassFilter(bool enable)
        {
            // At 3.75e9 or below, a request to switch the filter off is ignored. Switching it on
            // is always passed to the data group.
            if (GetGeneratorBitrate() <= 3.75e9 && !enable)
            {
                return;
            }
            m_DataJitterChannelGroup.SetSpectralRandomJitterLowPassFilterState(enable);
        }

        /// <inheritdoc />
        public void EnableSSC(bool enable)
        {
            // Same device call and flag update as UpdateSscState, but this method then blocks in
            // WaitForRunning for up to RunningStateTimeOut.
            m_ClkGen.SetSscState(enable);
            m_SSCEnabled = enable;
            WaitForRunning(RunningStateTimeOut);
        }

        /// <inheritdoc />
        public void EnableSynchronizationAutoMode(bool enable)
        {
            if (enable)
            {
                // true maps to the AUTO sync type and false to MANual. Synchronize below requests
                // a single synchronization on the same channel.
                m_DataIn1.SetSyncType(M8000SyncTypeE.AUTO);
            }
            else
            {
                m_DataIn1.SetSyncType(M8000SyncTypeE.MANual);
            }
        }

        /// <inheritdoc />
        public void ErrorAdd()
        {
            // Any value other than CH1 or CH2 inserts a single error into each output in turn. The
            // false argument is passed unchanged to each channel.
            if (m_ErrorAddChannel == JBertErrorAdditionChannelE.CH1)
            {
                m_DataOut1.InsertSingleBitError(false);
            }
            else if (m_ErrorAddChannel == JBertErrorAdditionChannelE.CH2)
            {
                m_DataOut2.InsertSingleBitError(false);
            }
            else
            {
                m_DataOut1.InsertSingleBitError(false);
                m_DataOut2.InsertSingleBitError(false);
            }
        }

        /// <inheritdoc />
        public bool ExternalJitterEnabled()
        {
            // The state is read from data output 1 only, whatever the distribution mode or the
            // second output's state.
            return m_DataOut1.GetExternalJitterState();
        }

        /// <inheritdoc />
        public JBertDelayLineE FindOptimumDelayLine(double dataRate, double modulationFreq)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetAccumulatedBER()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetAccumulatedFER()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetAccumulatedSER()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public JBertClockEdgeE GetAnalyserClockEdge()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetAnalyserSweepDelay()
        {
            // Returns the data-in sampling edge delay that SetAnalyserSweepDelay writes.
            return m_DataIn1.GetInputSamplingEdgeDelay();
        }

        /// <inheritdoc />
        public double GetAnalyserVoltageThreshold()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetAnalyzerCdrBitrate()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetAnalyzerInternalBitrate()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public String GetAutoAlignMessage()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public JBertAuxDataModeE GetAuxDataMode()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetBoundedUncorrelatedJitter()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public bool GetBoundedUncorrelatedJitterState()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetCdrSscDeviation()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public bool GetCdrSscTrackingState()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetCdrThreshold()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetCurrentBer()
        {
            // Instantaneous ratios come straight from the channel and ignore the m_StartCounters
            // baseline, unlike the counter getters.
            return m_DataIn1.GetInstantaneousBer();
        }

        /// <inheritdoc />
        public double GetCurrentFer()
        {
            return m_DataIn1.GetInstantaneousFer();
        }

        /// <inheritdoc />
        public double GetCurrentSer()
        {
            return m_DataIn1.GetInstantaneousSer();
        }

        /// <inheritdoc />
        public String GetDeEmphasisBoxIDN()
        {
            // Each parameterless de-emphasis getter forwards m_DefaultDeEmphasisChannel to its
            // overload.
            return GetDeEmphasisBoxIDN(m_DefaultDeEmphasisChannel);
        }
        /// <inheritdoc />
        public String GetDeEmphasisBoxIDN(JBertDeemphasisOutputE output)
        {
            // Fixed string returned for every output, with no device query.
            return "N4916B";
        }

        /// <inheritdoc />
        public JBertDeModeE GetDeEmphasisMode()
        {
            return GetDeEmphasisMode(m_DefaultDeEmphasisChannel);
        }

        /// <inheritdoc />
        public JBertDeModeE GetDeEmphasisMode(JBertDeemphasisOutputE output)
        {
            // When disconnected, DB is reported. When connected, any unit other than DB maps to
            // PCT, and any output other than CH1 is read from data output 2.
            if (this.Connected)
            {
                M8000DeEmphasisUnitE unit;

                if (output == JBertDeemphasisOutputE.CH1)
                {
                    unit = m_DataOut1.GetDeEmphasisUnit();
                }
                else
                {
                    unit = m_DataOut2.GetDeEmphasisUnit();
                }

                if (unit == M8000DeEmphasisUnitE.DB)
                    return JBertDeModeE.DB;
                else
                    return JBertDeModeE.PCT;
            }
            return JBertDeModeE.DB;
        }

        /// <inheritdoc />
        public bool GetDeEmphasisState()
        {
            return GetDeEmphasisState(m_DefaultDeEmphasisChannel);
        }

        /// <inheritdoc />
        public bool GetDeEmphasisState(JBertDeemphasisOutputE output)
        {
            // Reported as on for every output, with no device query.
            return true;
        }

        /// <inheritdoc />
        public double GetDeEmphasisValueDB()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetDeEmphasisValueDB(JBertDeemphasisOutputE output)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetDeEmphasisValuePercent()
        {
            return GetDeEmphasisValuePercent(m_DefaultDeEmphasisChannel);
        }

        /// <inheritdoc />
        public double GetDeEmphasisValuePercent(JBertDeemphasisOutputE output)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public int GetEDPatternLength()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public string GetEDPatternName()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void GetErrorCounters(out double receivedBits, out double errorBits)
        {
            // When disconnected, fixed figures of 1e12 received bits and 0 errors are returned.
            if (this.Connected)
            {
                // Counters are read before the null check. On a first call with no baseline, the
                // differences below therefore compare two readings taken moments apart.
                Counters counters = m_DataIn1.GetCounters();

                if (m_StartCounters == null)
                {
                    ResetErrorCounter();
                }

                // Both values are differences from the baseline, so they cover only bits counted
                // since the last ResetErrorCounter.
                receivedBits = counters.CountedBits - m_StartCounters.CountedBits;
                errorBits = counters.ErroneousBits - m_StartCounters.ErroneousBits;

                double timeDiff = counters.TimeStamp - m_StartCounters.TimeStamp;
                double bitRate = GetGeneratorBitrate();
                // Expected bits are the elapsed time multiplied by the generator rate, then
                // rounded. A 2 s difference at 10e9 gives 2e10.
                double expectedCountedBits = Math.Round(timeDiff * bitRate, MidpointRounding.AwayFromZero);

                double countedBitsCurrent = counters.CountedBits;
                double countedBitsInitial = m_StartCounters.CountedBits;

                // if wrap around detected, resulting number of received counted bits are not reliable
                if (expectedCountedBits > receivedBits * 1.2)
                {
                    // If the expected count is more than 1.2 times the counted difference, for
                    // example 2e10 expected against 1e10 counted, the result becomes 2e10 received
                    // bits and 1e10 errors. That reports an error ratio of 0.5.
                    receivedBits = expectedCountedBits;
                    errorBits = receivedBits / 2;
                }
            }
            else
            {
                receivedBits = 1e12;
                errorBits = 0;
            }
        }

        /// <inheritdoc />
        public void GetFrameCounters(out double receivedCounter, out double errorCounter)
        {
            // When disconnected, 1e12 and 0 are returned, as for the bit counters.
            if (this.Connected)
            {
                Counters counters = m_DataIn1.GetCounters();

                if (m_StartCounters == null)
                {
                    ResetErrorCounter();
                }

                receivedCounter = counters.Frames.Value - m_StartCounters.Frames.Value;
                errorCounter = counters.ErroredFrames.Value - m_StartCounters.ErroredFrames.Value;

                // The wrap check still compares counted bits, not frames, because the expected
                // count is derived from time and bit rate.
                double countedBits = counters.CountedBits - m_StartCounters.CountedBits;

                double timeDiff = counters.TimeStamp - m_StartCounters.TimeStamp;
                double bitRate = GetGeneratorBitrate();
                double expectedCountedBits = Math.Round(timeDiff * bitRate, MidpointRounding.AwayFromZero);

                double countedBitsCurrent = counters.CountedBits;
                double countedBitsInitial = m_StartCounters.CountedBits;

                // if wrap around detected, resulting number of received counted bits are not reliable
                if (expectedCountedBits > countedBits * 1.2)
                {
                    double symbolsPerBit = 1.0;

                    // The frames-per-counted-bit ratio rescales the expected bit count. 1e6 frames
                    // over 1e10 bits gives 1e-4, so 2e10 expected bits become 2e6 frames with 1e6
                    // errored. If the frame count is about zero, the ratio stays 1.
                    if (!counters.Frames.Value.AlmostEqual(0))
                        symbolsPerBit = counters.Frames.Value / counters.CountedBits;

                    receivedCounter = symbolsPerBit * expectedCountedBits;
                    errorCounter = receivedCounter / 2;
                }
            }
            else
            {
                receivedCounter = 1e12;
                errorCounter = 0;
            }
        }

        /// <inheritdoc />
        public double GetGeneratorBitrate()
        {
            // Every rate-dependent conversion in this class reads this live value from the clock
            // generator channel.
            return m_ClkGen.GetDataRate();
        }

        /// <inheritdoc />
        public JBertGenClockSourceE GetGeneratorClockSource()
        {
            // Disconnected reports INT. A connected source outside the four mapped cases reaches
            // the InvalidOperationException below.
            if (!this.Connected)
                return JBertGenClockSourceE.INT;

            switch (m_ClkGen.GetSource())
            {
                // SetGeneratorClockSource writes both direct inputs as DIRect and both multiplier
                // choices as CMULtiplier. Reading back therefore gives EXTDir1 or EXTCM.
                case M8000ClockSourceE.DIRect:
                    return JBertGenClockSourceE.EXTDir1;
                case M8000ClockSourceE.INTernal:
                    return JBertGenClockSourceE.INT;
                case M8000ClockSourceE.REFerence:
                    return JBertGenClockSourceE.EXT10MHz;
                case M8000ClockSourceE.CMULtiplier:
                    return JBertGenClockSourceE.EXTCM;
            }

            throw new InvalidOperationException("No case found for the queried trigger source type.");
        }

        /// <inheritdoc />
        public double GetLongDelayLineLength()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetMaxSinusoidalJitterUI()
        {
            if (this.Connected)
            {
                // The result is converted only when the device unit is not UI, by multiplying
                // amplitude by bit rate: 100e-12 s at 10e9 gives 1.0 UI. Disconnected returns 1.0.
                var amplitude = m_DataOut1.GetLowFrequencyPeriodicJitter1AmplitudeMax();
                if (m_DataOut1.GetLowFrequencyJitterUnit() == M8000JitterUnitE.UINTerval)
                {
                    return amplitude;
                }
                return GetGeneratorBitrate() * amplitude;
            }

            return 1.0;
        }

        /// <inheritdoc />
        public double GetMinSinusoidalJitterFrequency()
        {
            if (this.Connected)
            {
                // Frequency limits come from data output 1. Disconnected defaults are 0 Hz for
                // minima and 1e9 for maxima.
                return m_DataOut1.GetLowFrequencyPeriodicJitter1FrequencyMin();
            }

            return 0.0;
        }

        /// <inheritdoc />
        public double GetMaxSinusoidalJitterFrequency()
        {
            if (this.Connected)
            {
                return m_DataOut1.GetLowFrequencyPeriodicJitter1FrequencyMax();
            }

            return 1e9;
        }

        /// <inheritdoc />
        public double GetMaxPeriodicJitterUI()
        {
            if (this.Connected)
            {
                // Checks the HF unit, which SetPeriodicJitter leaves at TIME and the UI setters
                // leave at UI. Which branch runs therefore depends on the last HF setter called.
                var amplitude = m_DataOut1.GetHighFrequencyPeriodicJitterAmplitudeMax();
                if (m_DataOut1.GetHighFrequencyJitterUnit() == M8000JitterUnitE.UINTerval)
                {
                    return amplitude;
                }
                return GetGeneratorBitrate() * amplitude;
            }

            return 1.0;
        }

        /// <inheritdoc />
        public double GetMinPeriodicJitterFrequency()
        {
            if (this.Connected)
            {
                return m_DataOut1.GetHighFrequencyPeriodicJitterFrequencyMin();
            }
            
            return 0.0;
        }

        /// <inheritdoc />
        public double GetMaxPeriodicJitterFrequency()
        {
            if (this.Connected)
            {
                return m_DataOut1.GetHighFrequencyPeriodicJitterFrequencyMax();
            }

            return 1e9;
        }

        /// <inheritdoc />
        public double GetMaxPeriodicJitter2UI()
        {
            if (this.Connected)
            {
                // PJ2 maximum uses the same HF unit check and rate conversion as PJ1.
                var amplitude = m_DataOut1.GetHighFrequencyPeriodicJitter2AmplitudeMax();
                if (m_DataOut1.GetHighFrequencyJitterUnit() == M8000JitterUnitE.UINTerval)
                {
                    return amplitude;
                }
                return GetGeneratorBitrate() * amplitude;
            }

            return 1.0;
        }

        /// <inheritdoc />
        public double GetMinPeriodicJitter2Frequency()
        {
            if (this.Connected)
            {
                return m_DataOut1.GetHighFrequencyPeriodicJitter2FrequencyMin();
            }

            // 1 GHz is taken from M8040A-manual as minimum for C1L,C2L,C3L modules
            // minimum for CTL module is given as 2 MHz
            return 1e9;
        }

        /// <inheritdoc />
        public double GetMaxPeriodicJitter2Frequency()
        {
            if (this.Connected)
            {
                return m_DataOut1.GetHighFrequencyPeriodicJitter2FrequencyMax();
            }
            return 1e9;
        }

        /// <inheritdoc />
        public double GetMaxRandomJitterUI()
        {
            if (this.Connected)
            {
                // Note: The value given by the device is affected by the current distribution mode
                var amplitude = m_DataOut1.GetRandomJitterAmplitudeMax();
                // RJ amplitude uses the same HF unit conversion. The disconnected fallback here
                // and for BUJ is 1e9, not 1.0 as for the PJ maxima.
                if (m_DataOut1.GetHighFrequencyJitterUnit() == M8000JitterUnitE.UINTerval)
                {
                    return amplitude;
                }
                return GetGeneratorBitrate() * amplitude;
            }

            return 1e9;
        }

        /// <inheritdoc />
        public double GetMaxBoundedUncorrelatedJitterUI()
        {
            if (this.Connected)
            {
                // BUJ maximum uses the same HF unit check and rate conversion as RJ.
                var amplitude = m_DataOut1.GetBoundedUncorrelatedJitterMaxAmplitude();
                if (m_DataOut1.GetHighFrequencyJitterUnit() == M8000JitterUnitE.UINTerval)
                {
                    return amplitude;
                }
                return GetGeneratorBitrate() * amplitude;
            }

            return 1e9;
        }

        /// <inheritdoc />
        public String GetPattern(String patternName, PatternFormatE format)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public override int GetPatternLength(string filePath)
        {
            // Only forwards to the base implementation.
            return base.GetPatternLength(filePath);
        }

        /// <inheritdoc />
        public PjShapeE GetPeriodicJitter2Function()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public JitterSweepLevelE GetPeriodicJitter2SweepLevel()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public int GetPeriodicJitter2SweepNoSteps()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public JitterSweepStandardE GetPeriodicJitter2SweepStandard()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetPeriodicJitter2SweepStartFrequency()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public JitterSweepDistE GetPeriodicJitter2SweepStepDistance()
        {
            // Disconnected reports DIV. AUTOmatic maps to LOG and every other distance to DIV,
            // mirroring the mapping in SetPeriodicJitter2SweepStepDistance.
            if (!this.Connected)
                return JitterSweepDistE.DIV;

            if (m_DataOut1.GetJitterSweepStepDistance() == M8000JitterSweepDistanceE.AUTOmatic)
                return JitterSweepDistE.LOG;
            else
                return JitterSweepDistE.DIV;
        }

        /// <inheritdoc />
        public double GetPeriodicJitter2SweepStopFrequency()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetPeriodicJitter2SweepTime()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public PjShapeE GetPeriodicJitterFunction()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public JBertDelayLineE GetPJDelayLine()
        {
            // Always SHORT; SetPJDelayLine accepts a value and sends nothing.
            return JBertDelayLineE.SHORT;
        }

        /// <inheritdoc />
        public double GetRandomJitter()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public bool GetRandomJitterHighPassState()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public JBertRjLowPassE GetRandomJitterLowPassFreq()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public bool GetRandomJitterLowPassState()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public bool GetRandomJitterState()
        {
            // Queries data output 1 directly, whereas HF_RJEnabled returns the stored flag.
            return m_DataOut1.GetRandomJitterState();
        }

        /// <inheritdoc />
        public String GetRawPatternData(String patternName, PatternFormatE format)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetResidualSscAmplitude()
        {
            return m_DataOut1.GetResidualSscAmplitude();
        }

        /// <inheritdoc />
        public String GetSequence()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public int GetSequenceState()
        {
            // Block number that data output 1's sequencer is currently playing.
            return m_DataOut1.GetCurrentSequenceBlockNumber();
        }

        /// <inheritdoc />
        public double GetShortDelayLineLength()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetSinusoidalJitterAmplitude()
        {
            // Reads the LF PJ amplitude from data output 1 in whatever LF unit is set;
            // SetSinusoidalJitter sets that unit to UI.
            return m_DataOut1.GetLowFrequencyPeriodicJitter1Amplitude();
        }

        /// <inheritdoc />
        public JBertJitterDistributionModeE GetSinusoidalJitterDistribution()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetSSCDeviation()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public JBertSscTypeE GetSSCDeviationType()
        {
            // Any type other than OFF or CENTerspread is reported as DOWN_SPREAD.
            M8000SscTypeE deviationType = m_ClkGen.GetSscType();

            switch (deviationType)
            {
                case M8000SscTypeE.OFF:
                    return JBertSscTypeE.OFF;

                case M8000SscTypeE.CENTerspread:
                    return JBertSscTypeE.CENTER_SPREAD;

                default:
                    return JBertSscTypeE.DOWN_SPREAD;
            }
        }

        /// <inheritdoc />
        public JBertJitterDistributionModeE GetSSCDistributuionMode()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetSSCFrequency()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public JBertSscProfileE GetSSCProfile()
        {
            // Disconnected reports TRI. Only ARBitrary maps to ARB; every other profile reads as
            // TRI.
            if (!this.Connected)
                return JBertSscProfileE.TRI;

            if (m_ClkGen.GetSscProfile() == M8000SscProfileE.ARBitrary)
                return JBertSscProfileE.ARB;
            else
                return JBertSscProfileE.TRI;
        }

        /// <inheritdoc />
        public String GetSSCArbitraryShape()
        {
            return m_ClkGen.GetSscArbitraryShape();
        }

        /// <inheritdoc />
        public bool GetStatus(JBertStatusE status)
        {
            // ALIGN is true while the generator is not running. Any status not listed throws
            // NotSupportedException.
            switch (status)
            {
                case JBertStatusE.DLOS:
                    return m_DataIn1.IsDataLoss();

                case JBertStatusE.FOSS:
                    return m_DataIn1.IsSyncLoss();

                case JBertStatusE.CLKLOS:
                    return m_DataIn1.IsClockLoss();

                case JBertStatusE.ALIGN:
                    return !IsGeneratorRunning();
            }

            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public int GetStatusClockLoss()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void GetSymbolCounters(out double receivedCounter, out double errorCounter)
        {
            if (this.Connected)
            {
                // Symbol counters use the same baseline and wrap check as the frame counters,
                // scaled by compared symbols per counted bit.
                Counters counters = m_DataIn1.GetCounters();

                if (m_StartCounters == null)
                {
                    ResetErrorCounter();
                }

                receivedCounter = counters.ComparedSymbols.Value - m_StartCounters.ComparedSymbols.Value;
                errorCounter = counters.ErroredSymbols.Value - m_StartCounters.ErroredSymbols.Value;

                double countedBits = counters.CountedBits - m_StartCounters.CountedBits;

                double timeDiff = counters.TimeStamp - m_StartCounters.TimeStamp;
                double bitRate = GetGeneratorBitrate();
                double expectedCountedBits = Math.Round(timeDiff * bitRate, MidpointRounding.AwayFromZero);

                double countedBitsCurrent = counters.CountedBits;
                double countedBitsInitial = m_StartCounters.CountedBits;

                // if wrap around detected, resulting number of received counted bits are not reliable
                if (expectedCountedBits > countedBits * 1.2)
                {
                    double symbolsPerBit = 1.0;

                    // Example: 5e9 compared symbols over 1e10 counted bits gives 0.5, so 2e10
                    // expected bits become 1e10 symbols with 5e9 errored. Near-zero symbol counts
                    // keep a scale of 1.
                    if (!counters.ComparedSymbols.Value.AlmostEqual(0))
                        symbolsPerBit = counters.ComparedSymbols.Value / counters.CountedBits;

                    receivedCounter = symbolsPerBit * expectedCountedBits;
                    errorCounter = receivedCounter / 2;
                }
            }
            else
            {
                receivedCounter = 1e12;
                errorCounter = 0;
            }
        }

        /// <inheritdoc />
        public double GetVoltageAmplitude(JBertGeneratorOutputE output)
        {
            // CLK and TRIG read the clock and trigger outputs. Any other output value reaches the
            // NotImplementedException below.
            switch (output)
            {
                case JBertGeneratorOutputE.CH1:
                    return m_DataOut1.GetAmplitude();
                case JBertGeneratorOutputE.CH2:
                    return m_DataOut2.GetAmplitude();
                case JBertGeneratorOutputE.CLK:
                    return ClkOutChannel.GetAmplitude();
                case JBertGeneratorOutputE.TRIG:
                    return TrigOutChannel.GetAmplitude();
            }

            // not implemented: CLK_TRIG;
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double GetVoltageOffset(JBertGeneratorOutputE output)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public JBertJitterDistributionModeE HFJitterDist => m_HFJitterDist;

        /// <inheritdoc />
        public bool HF_BUJEnabled => m_HF_BUJEnabled;

        /// <inheritdoc />
        public bool HF_ExtEnabled => m_HF_ExtEnabled;

        /// <inheritdoc />
        public bool HF_PJ1Enabled => m_HF_PJ1Enabled;

        /// <inheritdoc />
        public bool HF_PJ2Enabled => m_HF_PJ2Enabled;

        /// <inheritdoc />
        public bool HF_RJEnabled => m_HF_RJEnabled;

        /// <inheritdoc />
        public bool HF_sRJEnabled => m_HF_sRJEnabled;

        /// <inheritdoc />
        public bool IsOptionInstalled(JBertOptionE option)
        {
            // Maps interface options to device options. OPT002 and OPT003 both test the
            // jitter-source option, G26G tests the 16G option, OPT004 reports installed without a
            // query, and unlisted values return false.
            switch (option)
            {
                case JBertOptionE.OPT002: return IsOptionInstalled(M8000OptionE.JitterSources);
                case JBertOptionE.OPT003: return IsOptionInstalled(M8000OptionE.JitterSources);
                case JBertOptionE.OPT109: return IsOptionInstalled(M8000OptionE.SerFer);
                case JBertOptionE.OPT111: return IsOptionInstalled(M8000OptionE.InterferenceSources);
                case JBertOptionE.OPT180: return IsOptionInstalled(M8000OptionE.SecondGeneratorChannel);
                case JBertOptionE.G8G: return IsOptionInstalled(M8000OptionE.Generator8G);
                case JBertOptionE.G16G: return IsOptionInstalled(M8000OptionE.Generator16G);

                // JBert-A only
                case JBertOptionE.G26G: return IsOptionInstalled(M8000OptionE.Generator16G);
                case JBertOptionE.OPT004: return true;
            }

            return false;
        }

        /// <inheritdoc />
        public bool JitterEnabled()
        {
            // Reads the global jitter state from the device, not from a stored flag.
            return SystemChannel.GetGlobalJitterState();
        }

        /// <inheritdoc />
        public bool JitterSweepEnabled => m_JitterSweepEnabled;

        /// <inheritdoc />
        public JBertJitterDistributionModeE LFJitterDist => m_LFJitterDist;

        /// <inheritdoc />
        public bool LF_PJEnabled => m_LF_PJEnabled;

        /// <inheritdoc />
        public bool LF_rSSCEnabled => m_LF_rSSCEnabled;

        /// <inheritdoc />
        public void LoadSequenceFromFile(String fileName, String patternPath1, String patternPath2, String patternPath3, String patternPath4)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void LoadSequenceFromFile(String fileName, String[] patternPathList)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double MeasureCdrInputDcLevel()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double MeasureCdrThreshold()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double MeasureCdrTransitionDensity()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public double ModulatedClockMaxAmplitude(double dataRate, double modulationFreq)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void NextSequenceState()
        {
            // Moving to the next sequence state is done with a sequence break.
            BreakSequence();
        }

        /// <inheritdoc />
        public bool PeriodicJitter2Enabled()
        {
            // True when PJ2 or the jitter sweep is on at data output 1, so an active sweep also
            // counts as PJ2 enabled.
            return m_DataOut1.GetHighFrequencyPeriodicJitter2State() || m_DataOut1.GetJitterSweepState();
        }

        /// <inheritdoc />
        public bool PeriodicJitter2SweepEnabled()
        {
            return m_JitterSweepEnabled;
        }

        /// <inheritdoc />
        public bool PeriodicJitterEnabled()
        {
            return m_DataOut1.GetHighFrequencyPeriodicJitter1State();
        }

        /// <inheritdoc />
        public override void Preset()
        {
            // Disconnected: nothing is sent and no stored state is reset.
            if (!this.Connected)
                return;

            // After the base preset, channels and jitter groups are rebuilt and the jitter flags
            // reset, as in ConnectSpecific, so the flags match the preset device.
            base.Preset();
            InitChannels();

            if (m_DataOut1 != null && SystemChannel != null)
            {
                InitJitterChannels();
                InitJitterSettings();
            }
        }

        /// <inheritdoc />
        public bool RandomJitterEnabled()
        {
            return m_DataOut1.GetRandomJitterState();
        }

        /// <inheritdoc />
        public void ResetErrorCounter()
        {
            // The only writer of m_StartCounters. Align, IsDataReceived and EnableErrorCounter
            // call it so that later counts start afterwards.
            m_StartCounters = m_DataIn1.GetCounters();
        }

        /// <inheritdoc />
        public void ResetSequenceState()
        {
            // Restarts the generator sequence only when the sequence-name query returns at least
            // one name.
            if (GetSequenceNames.Invoke().IsNullOrEmpty() == false)
            {
                RestartSequence(m_DataOutSequenceName);
            }
        }

        /// <inheritdoc />
        public bool ResidualSscEnabled()
        {
            return m_DataOut1.GetResidualSscState();
        }

        /// <inheritdoc />
        public void SelectInterSymbolInterferenceTrace(JBertIsiTraceE trace)
        {
        }

        /// <inheritdoc />
        public void SequenceEvent(JBertSequenceEventE value)
        {
            // PrimaryChannelB restarts the generator sequence; every other event value breaks it.
            if (value == JBertSequenceEventE.PrimaryChannelB)
            {
                RestartSequence(m_DataOutSequenceName);
            }
            else
            {
                BreakSequence();
            }
        }

        /// <inheritdoc />
        public void Set10bAlignmentMode(JBert10bAlignmentModeE mode)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void Set10bAlignmentSymbol(JBert10bAlignmentSymbolE symbol)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetAnalyserSweepDelay(double delay)
        {
            // Sampling delay and voltage threshold are passed unchanged to data input 1.
            m_DataIn1.SetInputSamplingEdgeDelay(delay);
        }

        /// <inheritdoc />
        public void SetAnalyserVoltageTreshold(double threshold)
        {
            m_DataIn1.SetInputVoltageTreshold(threshold);
        }

        /// <inheritdoc />
        public void SetAnalyzerCdrBitrate(double targetBitRate)
        {
        }

        /// <inheritdoc />
        public void SetAnalyzerErrorBitLocation(UInt32 location)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetAnalyzerErrorBlockLocation(UInt32 start, UInt32 length)
        {
        }

        /// <inheritdoc />
        public void SetAnalyzerErrorLocationMode(JBertErrorLocationModeE mode)
        {
        }

        /// <inheritdoc />
        public void SetAnalyzerPattern(string pattern, string patternName, PatternFormatE format)
        {
            // Length in bits: binary text counts one per character, and any other format four per
            // character, so four characters in a non-binary format give 16. A result below
            // Granularity is raised to it, so 16 with a Granularity of 128 becomes 128.
            UInt32 patternLen = (UInt32)((format == PatternFormatE.BINARY) ? pattern.Length : pattern.Length * 4);
            if (patternLen < (uint)Granularity)
            {
                patternLen = (uint)Granularity;
            }

            // The pattern is stored under the default path, then bound to the analyzer by the name
            // overload below, which reads the stored length back.
            SetPattern(m_DefaultPatternPath + patternName, pattern, format, PatternEncodingE.ASCII, patternLen, false, false);
            SetAnalyzerPattern(patternName);
        }

        /// <inheritdoc />
        public void SetAnalyzerPattern(String patternName)
        {
            // The stored file's length becomes the sync-and-loop block length, so the pattern must
            // already exist under the default path.
            var patternLen = GetPatternLength(m_DefaultPatternPath + patternName);

            var sequence = string.Format(SequenceXmlHeader +
                                         "<symbolWidth>{0}</symbolWidth>" +
                                         "<sequence>" +
                                         "<syncAndLoopBlock length=\"{1}\" name=\"Block 1\">" +
                                         "<pattern source=\"{2}\" />" +
                                         "</syncAndLoopBlock>" +
                                         "</sequence>" +
                                         "</sequenceDefinition>",
                                         SymbolWidth, patternLen, m_DefaultPatternPath + patternName);

            // Binds the analyzer sequence to data input 1 only, replacing any earlier analyzer
            // sequence.
            SetSequence(m_DataInSequenceName, sequence, new[] { m_DataIn1.Identifier });
        }

        /// <inheritdoc />
        public void SetAnalyzerPolarity(JBertPolarityE polarity)
        {
            M8000PolarityE polarityType = (polarity == JBertPolarityE.NORMAL) ?
                                M8000PolarityE.NORMal : M8000PolarityE.INVerted;

            m_DataIn1.SetInputPolarity(polarityType);
        }

        /// <inheritdoc />
        public void SetAnalyzerPrbs(int prbs)
        {
            // Disconnected: no sequence is sent.
            if (!this.Connected)
                return;

            // Orders outside the accepted set fall back to 7: 9 gives the polynomial text 2^7-1,
            // while 31 gives 2^31-1.
            if (prbs != 10 && prbs != 11 && prbs != 15 && prbs != 23 && prbs != 31)
            {
                prbs = 7;
            }

            var polynomial = $"2^{prbs.ToString()}-1";
            // The PRBS block length is a single granularity unit.
            int patternLen = (int)Granularity;
            var sequence = string.Format(SequenceXmlHeader +
                                         "<symbolWidth>{0}</symbolWidth>" +
                                         "<sequence>" +
                                         "<syncAndLoopBlock length=\"{1}\" name=\"Block 1\">" +
                                         "<prbs polynomial=\"{2}\" />" +
                                         "</syncAndLoopBlock>" +
                                         "</sequence>" +
                                         "</sequenceDefinition>",
                                         SymbolWidth, patternLen, polynomial);

            SetSequence(m_DataInSequenceName, sequence, new[] { m_DataIn1.Identifier });
        }

        /// <inheritdoc />
        public void SetAnalyzerTracPatternState(bool state)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetAutoAlignBerThreshold(JBertAlignmentBerThresholdE threshold)
        {
            // Each enum value maps to the matching power of ten, from 1e-1 down to 1e-9. Unlisted
            // values send nothing.
            switch (threshold)
            {
                case JBertAlignmentBerThresholdE.B1E_1:
                    m_DataIn1.SetAlignBerThreshold(1e-1);
                    break;

                case JBertAlignmentBerThresholdE.B1E_2:
                    m_DataIn1.SetAlignBerThreshold(1e-2);
                    break;

                case JBertAlignmentBerThresholdE.B1E_3:
                    m_DataIn1.SetAlignBerThreshold(1e-3);
                    break;

                case JBertAlignmentBerThresholdE.B1E_4:
                    m_DataIn1.SetAlignBerThreshold(1e-4);
                    break;

                case JBertAlignmentBerThresholdE.B1E_5:
                    m_DataIn1.SetAlignBerThreshold(1e-5);
                    break;

                case JBertAlignmentBerThresholdE.B1E_6:
                    m_DataIn1.SetAlignBerThreshold(1e-6);
                    break;

                case JBertAlignmentBerThresholdE.B1E_7:
                    m_DataIn1.SetAlignBerThreshold(1e-7);
                    break;

                case JBertAlignmentBerThresholdE.B1E_8:
                    m_DataIn1.SetAlignBerThreshold(1e-8);
                    break;

                case JBertAlignmentBerThresholdE.B1E_9:
                    m_DataIn1.SetAlignBerThreshold(1e-9);
                    break;
            }
        }

        /// <inheritdoc />
        public void SetAuxDataMode(JBertAuxDataModeE mode)
        {
            // Rejected modes throw before storing, so m_Channel2DataOutMode keeps its previous
            // value.
            if (mode == JBertAuxDataModeE.DIV2 || mode == JBertAuxDataModeE.INV)
            {
                throw new NotImplementedException();
            }
            m_Channel2DataOutMode = mode;
        }

        /// <inheritdoc />
        public void SetAUXSequence(String sequence)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetBoundedUncorrelatedJitter(double jitterValuePeakPeak)
        {
            // The HF unit is switched to UI first so the amplitude is taken in UI. That unit is
            // shared by every HF source on the data group and changes what the GetMax*UI methods
            // convert.
            m_DataJitterChannelGroup.SetHighFrequencyJitterUnit(M8000JitterUnitE.UINTerval);
            m_DataJitterChannelGroup.SetBoundedUncorrelatedJitterAmplitude(jitterValuePeakPeak);
        }

        /// <inheritdoc />
        public void SetCalculatedBerMode(JBertErrorRatioModeE mode)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetCdrFineAdjust(double fineAdjust)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetCdrLoopBandwidth(double loopbandWidth)
        {
            // Loop bandwidth and transition density are passed as given. Peaking below is sent
            // only where the channel reports support and is otherwise skipped without error.
            m_DataIn1.SetInputCdrSecondOrderLoopBandwidth(loopbandWidth);
        }

        /// <inheritdoc />
        public void SetCdrPeaking(double peaking)
        {
            if (m_DataIn1.CanSetInputCdrSecondOrderPeaking)
            {
                m_DataIn1.SetInputCdrSecondOrderPeaking(peaking);
            }
        }

        /// <inheritdoc />
        public void SetCdrSscDeviation(double deviation)
        {
        }

        /// <inheritdoc />
        public void SetCdrSscDeviationType(JBertSscTypeE sscType)
        {
        }

        /// <inheritdoc />
        public void SetCdrThreshold(double threshold)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetCdrTransitionDensity(double transitionDensity)
        {
            m_DataIn1.SetInputCdrSecondOrderTransitionDensity(transitionDensity);
        }

        /// <inheritdoc />
        public void SetCoupling(JBertGeneratorOutputE output, JBertCouplingE coupling)
        {
            // Any coupling value other than AC maps to DC.
            M8000CouplingE coup = (coupling == JBertCouplingE.AC) ? M8000CouplingE.AC : M8000CouplingE.DC;

            IM8000AmplifierOutChannel outputChannel = null;
            switch (output)
            {
                case JBertGeneratorOutputE.CH1:
                    outputChannel = m_DataOut1;
                    break;
                case JBertGeneratorOutputE.CH2:
                    outputChannel = m_DataOut2;
                    break;
                case JBertGeneratorOutputE.CLK:
                // Clock and trigger outputs are accepted and left unchanged, because outputChannel
                // stays null for them.
                case JBertGeneratorOutputE.TRIG:
                    break;

                default:
                    throw new InvalidOperationException("No case found for the queried output type.");
            }

            if (outputChannel != null)
            {
                // Nothing is sent when the coupling already matches, so the output is never
                // toggled without need.
                if (outputChannel.GetCoupling() != coup)
                {
                    if (outputChannel.GetOutput())
                    {
                        // Changing coupling while the output is enabled will cause the channel
                        // to return an error. Therefore we need to disable the output if it is
                        // on, set the coupling, and restore the output state afterwards.
                        outputChannel.SetOutput(false);
                        outputChannel.SetCoupling(coup);
                        outputChannel.SetOutput(true);
                    }
                    else
                    {
                        outputChannel.SetCoupling(coup);
                    }
                }
            }
        }

        /// <inheritdoc />
        public void SetDataInputCoupling(JBertCouplingE coupling)
        {
            // Disconnected: nothing is sent. Values other than AC or DC also send nothing.
            if (!this.Connected)
                return;

            switch (coupling)
            {
                case JBertCouplingE.AC:
                    m_DataIn1.SetInputCoupling(M8000CouplingE.AC);
                    break;

                case JBertCouplingE.DC:
                    m_DataIn1.SetInputCoupling(M8000CouplingE.DC);
                    break;
            }
        }

        /// <inheritdoc />
        public void SetDataInputTerminationVoltage(double voltage)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetDataOutputAmplitudeAndOffset(double amplitude, double offset)
        {
            // These data-output shortcuts all target CH1.
            SetVoltageAmplitudeAndOffset(JBertGeneratorOutputE.CH1, amplitude, offset);
        }

        /// <inheritdoc />
        public void SetDataOutputCouling(JBertCouplingE coupling)
        {
            SetCoupling(JBertGeneratorOutputE.CH1, coupling);
        }

        /// <inheritdoc />
        public void SetDataOutputTerminationVoltage(double voltage)
        {
            SetTerminationVoltage(JBertGeneratorOutputE.CH1, voltage);
        }

        /// <inheritdoc />
        public void SetDeEmphasis2ValueDB(double value)
        {
            SetDeEmphasis2ValueDB(value, m_DefaultDeEmphasisChannel);
        }

        /// <inheritdoc />
        public void SetDeEmphasis2ValueDB(double value, JBertDeemphasisOutputE output)
        {
            // The unit mode is saved, forced to DB for the write, then restored, so the device's
            // unit setting is unchanged afterwards.
            JBertDeModeE oldMode = GetDeEmphasisMode(output);
            SetDeEmphasisMode(JBertDeModeE.DB, output);

            SetDeEmphasis2Value(value, output);

            SetDeEmphasisMode(oldMode, output);
        }

        /// <inheritdoc />
        public void SetDeEmphasis2ValuePercent(double value)
        {
            SetDeEmphasis2ValuePercent(value, m_DefaultDeEmphasisChannel);
        }

        /// <inheritdoc />
        public void SetDeEmphasis2ValuePercent(double value, JBertDeemphasisOutputE output)
        {
            JBertDeModeE oldMode = GetDeEmphasisMode(output);
            SetDeEmphasisMode(JBertDeModeE.PCT, output);

            // The percentage is inverted before writing: 20 gives 80, which SetDeEmphasis2Value
            // writes as -80 on post-cursor 2.
            SetDeEmphasis2Value(100.0 - value, output);

            SetDeEmphasisMode(oldMode, output);
        }

        /// <inheritdoc />
        public void SetDeEmphasisClockEdge(JBertPolarityE edge)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetDeEmphasisInputFrequency(double frequency)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetDeEmphasisMode(JBertDeModeE mode)
        {
            SetDeEmphasisMode(mode, m_DefaultDeEmphasisChannel);
        }

        /// <inheritdoc />
        public void SetDeEmphasisMode(JBertDeModeE mode, JBertDeemphasisOutputE output)
        {
            // Any mode other than DB maps to PCT, and any output other than CH1 targets data
            // output 2.
            M8000DeEmphasisUnitE deEmUnit;
            if (mode == JBertDeModeE.DB)
                deEmUnit = M8000DeEmphasisUnitE.DB;
            else
                deEmUnit = M8000DeEmphasisUnitE.PCT;

            if (output == JBertDeemphasisOutputE.CH1)
            {
                m_DataOut1.SetDeEmphasisUnit(deEmUnit);
            }
            else
            {
                m_DataOut2.SetDeEmphasisUnit(deEmUnit);
            }
        }

        /// <inheritdoc />
        public void SetDeEmphasisValue(double value)
        {
            SetDeEmphasisValue(value, m_DefaultDeEmphasisChannel);
        }

        /// <inheritdoc />
        public void SetDeEmphasisValue(double value, JBertDeemphasisOutputE output)
        {
            if (output == JBertDeemphasisOutputE.CH1)
            {
                // The value is negated onto post-cursor 1, so 3.5 is sent as -3.5.
                m_DataOut1.SetDeEmphasisPostCursor(m_PostCursor1, -value);
            }
            else
            {
                m_DataOut2.SetDeEmphasisPostCursor(m_PostCursor1, -value);
            }
        }

        /// <inheritdoc />
        public void SetDeEmphasisValueDB(double value)
        {
            SetDeEmphasisValueDB(value, m_DefaultDeEmphasisChannel);
        }

        /// <inheritdoc />
        public void SetDeEmphasisValueDB(double value, JBertDeemphasisOutputE output)
        {
            JBertDeModeE oldMode = GetDeEmphasisMode(output);
            SetDeEmphasisMode(JBertDeModeE.DB, output);

            SetDeEmphasisValue(value, output);

            SetDeEmphasisMode(oldMode, output);
        }

        /// <inheritdoc />
        public void SetDeEmphasisValuePercent(double value)
        {
            SetDeEmphasisValuePercent(value, m_DefaultDeEmphasisChannel);
        }

        /// <inheritdoc />
        public void SetDeEmphasisValuePercent(double value, JBertDeemphasisOutputE output)
        {
            JBertDeModeE oldMode = GetDeEmphasisMode(output);
            SetDeEmphasisMode(JBertDeModeE.PCT, output);

            // de-emphasis %: x=100/(1-a/100) -> a=100-100/x
            var dbValue = 100 / (1 - value / 100);
            // Example: value 50 gives 100 / (1 - 0.5) = 200, sent as -200 on post-cursor 1 while
            // in PCT mode. A value of 100 divides by zero and yields positive infinity.
            SetDeEmphasisValue(dbValue, output);

            SetDeEmphasisMode(oldMode, output);
        }

        /// <inheritdoc />
        public void SetDefaultDeEmphasisChannel(JBertDeemphasisOutputE channel)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetDelay(JBertGeneratorOutputE output, double delay)
        {
            // CLK and any other unlisted output throw NotImplementedException.
            switch (output)
            {
                case JBertGeneratorOutputE.CH1:
                    m_DataOut1.SetDelay(delay);
                    break;

                case JBertGeneratorOutputE.CH2:
                    m_DataOut2.SetDelay(delay);
                    break;

                case JBertGeneratorOutputE.TRIG:
                    TrigOutChannel.SetOutputTriggerDelay(delay);
                    break;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <inheritdoc />
        public void SetErrorAdditionChannel(JBertErrorAdditionChannelE channel)
        {
            m_ErrorAddChannel = channel;
        }

        /// <inheritdoc />
        public void SetErrorAdditionSource(JBertErrorAdditionSourceE source)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetErrorAdditionState(Boolean enable)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetErrorRatioMode(JBertErrorRatioModeE mode)
        {
        }

        /// <inheritdoc />
        public void SetExternalClockmultiplierMode(JBertExtClkMultMode mode, double refClkIn, double clkOut)
        {
            // The divider stays 1 for all three fixed ratios and only the multiplier changes:
            // ONE_TO_50 sends divider 1 and multiplier 50. CUSTOM and unknown modes throw before
            // anything is sent.
            int divider = 1;
            int multiplier = 1;

            switch (mode)
            {
                case JBertExtClkMultMode.ONE_TO_25:
                    divider = 1;
                    multiplier = 25;
                    break;

                case JBertExtClkMultMode.ONE_TO_50:
                    divider = 1;
                    multiplier = 50;
                    break;

                case JBertExtClkMultMode.ONE_TO_80:
                    divider = 1;
                    multiplier = 80;
                    break;

                case JBertExtClkMultMode.CUSTOM:
                    throw new NotImplementedException();

                default:
                    throw new System.InvalidOperationException("Unsupported external clock multiplier mode");
            }

            SetExternalGeneratorClockPllDivider(divider);
            SetExternalGeneratorClockPllMultiplier(multiplier);
        }

        /// <inheritdoc />
        public void SetExternalGeneratorClockDivider(int divider)
        {
            //M8000 does not seem to have any external divider. So we do nothing here.
        }

        /// <inheritdoc />
        public void SetExternalGeneratorClockPllDivider(int divider)
        {
            m_ClkGen.SetClkMultFrequencyDivider(divider);
        }

        /// <inheritdoc />
        public void SetExternalGeneratorClockPllMultiplier(int multiplier)
        {
            m_ClkGen.SetClkMultFrequencyMultiplier(multiplier);
        }

        /// <inheritdoc />
        public void SetFillerSymbols(String fillerSymbols)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetGeneratorBitrate(double bitRate)
        {
            // Skips both the write and the wait when the rate already matches within AlmostEqual
            // tolerance.
            if (GetGeneratorBitrate().AlmostEqual(bitRate))
            {
                return;
            }
            m_ClkGen.SetDataRate(bitRate);
            // Blocks until the generator runs again at the new rate, up to RunningStateTimeOut.
            WaitForRunning(RunningStateTimeOut);
        }

        /// <inheritdoc />
        public void SetGeneratorClockSource(JBertGenClockSourceE clockSource)
        {
            switch (clockSource)
            {
                case JBertGenClockSourceE.INT:
                    m_ClkGen.SetSource(M8000ClockSourceE.INTernal);
                    break;

                case JBertGenClockSourceE.EXT10MHz:
                    m_ClkGen.SetSource(M8000ClockSourceE.REFerence);
                    // The external 10 MHz choice sets both the source and the reference frequency.
                    m_ClkGen.SetRefClockFrequency(RefClkFrequencyE.REF10);
                    break;

                case JBertGenClockSourceE.EXTDir1:
                case JBertGenClockSourceE.EXTDir2:
                    m_ClkGen.SetSource(M8000ClockSourceE.DIRect);
                    break;

                case JBertGenClockSourceE.EXTCM:
                case JBertGenClockSourceE.EXTDirWithCM:
                    m_ClkGen.SetSource(M8000ClockSourceE.CMULtiplier);
                    // After the multiplier source is selected, the incoming clock frequency is
                    // detected. Both multiplier choices take this path.
                    m_ClkGen.DetectClkMultFrequency();
                    break;

                default:
                    throw new InvalidOperationException("No case found for the queried clockSource type.");
            }
        }

        /// <inheritdoc />
        public void SetGeneratorPrbs(int prbs)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetInputMode(JBertInputModeE mode)
        {
            switch (mode)
            {
                case JBertInputModeE.SingleEndedTrue:
                    // Each interface mode maps to one compare mode; unlisted modes throw
                    // InvalidOperationException.
                    m_DataIn1.SetInputCompareMode(M8000InputCompareModeE.SENormal);
                    break;

                case JBertInputModeE.SingleEndedComplement:
                    m_DataIn1.SetInputCompareMode(M8000InputCompareModeE.SEComplement);
                    break;

                case JBertInputModeE.Differential:
                    m_DataIn1.SetInputCompareMode(M8000InputCompareModeE.DIFFerential);
                    break;

                default:
                    throw new InvalidOperationException("No case found for the queried input mode.");
            }
        }

        /// <inheritdoc />
        public void SetInputState(bool state)
        {
        }

        /// <inheritdoc />
        public void SetInterferenceState(bool state)
        {
            // Turning off disables both interference modes on data output 1 only, even when output
            // 2 mirrors it. Turning on pushes the full cached setup through UpdateInterference.
            m_InterferenceState = state;

            if (m_InterferenceState)
            {
                UpdateInterference();
            }
            else
            {
                m_DataOut1.SetInterferenceDifferentialModeState(false);
                m_DataOut1.SetInterferenceCommonModeState(false);
            }
        }

        /// <inheritdoc />
        public void SetJitterDistributionMode(JBertJitterDistributionModeE mode)
        {
            // Waits for the generator to run again after the HF sources are redistributed.
            UpdateHFJitterDistributionMode(mode);
            WaitForRunning(RunningStateTimeOut);
        }

        /// <inheritdoc />
        public void SetPattern(String pattern, String patternName)
        {
            SetPattern(pattern, patternName, PatternFormatE.ASCII);
        }

        /// <inheritdoc />
        public void SetPattern(String patternA, String patternB, String patternName, PatternFormatE format)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetPeriodicJitter(double jitterValuePeakPeak, double frequency)
        {
            // Negative amplitudes are clamped to 0. The HF unit is set to TIME, so the amplitude
            // is taken as a time value.
            if (jitterValuePeakPeak < 0) jitterValuePeakPeak = 0;

            m_DataJitterChannelGroup.SetHighFrequencyJitterUnit(M8000JitterUnitE.TIME);

            m_DataJitterChannelGroup.SetHighFrequencyPeriodicJitter1Amplitude(jitterValuePeakPeak);
            m_DataJitterChannelGroup.SetHighFrequencyPeriodicJitter1Frequency(frequency);
        }

        /// <inheritdoc />
        public void SetPeriodicJitter2(double jitterValuePeakPeak, double frequency)
        {
            if (jitterValuePeakPeak < 0) jitterValuePeakPeak = 0;

            // Same clamping and TIME unit as PJ1. Amplitude is written before frequency.
            m_DataJitterChannelGroup.SetHighFrequencyJitterUnit(M8000JitterUnitE.TIME);

            m_DataJitterChannelGroup.SetHighFrequencyPeriodicJitter2Amplitude(jitterValuePeakPeak);
            m_DataJitterChannelGroup.SetHighFrequencyPeriodicJitter2Frequency(frequency);
        }

        /// <inheritdoc />
        public void SetPeriodicJitter2Frequency(double frequency)
        {
            // Changes only the PJ2 frequency; amplitude and unit stay as they were.
            m_DataJitterChannelGroup.SetHighFrequencyPeriodicJitter2Frequency(frequency);
        }

        /// <inheritdoc />
        public void SetPeriodicJitter2Function(PjShapeE function)
        {
            // Only SIN is accepted, and nothing is sent for it.
            if (function != PjShapeE.SIN)
                throw new NotSupportedException("M8000 only supports Sinusoidal PJ Shape, not " + function.ToString());
        }

        /// <inheritdoc />
        public void SetPeriodicJitter2SweepData(double[] frequencies, double[] levels)
        {
            // With an empty levels array the loop does not run, and levels[0] below throws
            // IndexOutOfRangeException.
            bool allLevelsAreEqual = true;

            foreach (double level in levels)
            {
                if (!level.AlmostEqual(levels[0]))
                {
                    allLevelsAreEqual = false;
                    break;
                }
            }

            if (allLevelsAreEqual)
            {
                // Equal levels produce a constant sweep from the first to the last frequency. The
                // frequencies in between are not sent.
                m_DataJitterChannelGroup.SetJitterSweepLevelMode(M8000JitterSweepAmplitudeModeE.CONStant);
                m_DataJitterChannelGroup.SetJitterSweepLevel(levels[0]);

                m_DataJitterChannelGroup.SetJitterSweepStartFrequency(frequencies[0]);
                m_DataJitterChannelGroup.SetJitterSweepStopFrequency(frequencies[frequencies.Length - 1]);
            }
            else
            {
                // Reference level tables for the two factory sweep files. Each of the first four
                // levels must lie within 1 % of its table entry, so levels must hold at least four
                // values on this path.
                double[] JitterValuesCC = new[] { 1, 1, 0.1, 0.1 };
                double[] JitterValuesSRIS_SRNS = new[] { 2.8, 1, 0.1, 0.1 };

                bool levelsMatchCC = true;
                bool levelsMatchSRIS_SRNS = true;

                for (int i = 0; i < JitterValuesCC.Length; i++)
                {
                    if (JitterValuesCC[i] * 0.99 > levels[i] || JitterValuesCC[i] * 1.01 < levels[i])
                        levelsMatchCC = false;
                }

                for (int i = 0; i < JitterValuesSRIS_SRNS.Length; i++)
                {
                    if (JitterValuesSRIS_SRNS[i] * 0.99 > levels[i] || JitterValuesSRIS_SRNS[i] * 1.01 < levels[i])
                        levelsMatchSRIS_SRNS = false;
                }

                // {1, 1, 0.1, 0.1} matches the first table and {2.8, 1, 0.1, 0.1} matches the
                // second. Their first entries differ by far more than 1 %, so at most one table
                // can match.
                if (levelsMatchCC || levelsMatchSRIS_SRNS)
                {
                    string jitterSweepFile = levelsMatchCC ? "Factory/PCIe_8G_CC.jcs" : "Factory/PCIe_8G_SRIS_and_SRNS.jcs";
                    // Clock output PJ2 is switched off before the variable sweep file is loaded on
                    // the data group.
                    ClkOutChannel.SetHighFrequencyPeriodicJitter2State(false);
                    m_DataJitterChannelGroup.SetJitterSweepLevelMode(M8000JitterSweepAmplitudeModeE.VARiable);
                    m_DataJitterChannelGroup.SelectJitterSweepDataFile(jitterSweepFile);
                }
                else
                {
                    //not supported by Keysight hardware, use highest level as proxy
                    m_DataJitterChannelGroup.SetJitterSweepLevelMode(M8000JitterSweepAmplitudeModeE.CONStant);
                    // For shapes matching neither table, a constant sweep is set and the PJ2
                    // amplitude is taken from the last level.
                    m_DataJitterChannelGroup.SetHighFrequencyPeriodicJitter2Amplitude(levels[levels.Length - 1]);
                }
            }
        }

        /// <inheritdoc />
        public void SetPeriodicJitter2SweepLevel(JitterSweepLevelE level)
        {
            M8000JitterSweepAmplitudeModeE llvl;
            if (level == JitterSweepLevelE.CONST)
                llvl = M8000JitterSweepAmplitudeModeE.CONStant;
            else
                llvl = M8000JitterSweepAmplitudeModeE.VARiable;

            // Any level other than CONST maps to VARiable.
            m_DataJitterChannelGroup.SetJitterSweepLevelMode(llvl);
        }

        /// <inheritdoc />
        public void SetPeriodicJitter2SweepNoSteps(int steps)
        {
            m_DataJitterChannelGroup.SetJitterSweepNumberOfSteps(steps);
        }

        /// <inheritdoc />
        public void SetPeriodicJitter2SweepStandard(JitterSweepStandardE stand)
        {
            string file;

            // Any standard other than CC loads the second factory file.
            if (stand == JitterSweepStandardE.CC)
                file = "Factory/PCIe_8G_CC.jcs";
            else
                file = "Factory/PCIe_8G_SRIS_and_SRNS.jcs";

            m_DataJitterChannelGroup.SelectJitterSweepDataFile(file);
        }

        /// <inheritdoc />
        public void SetPeriodicJitter2SweepStartFrequency(double frequency)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetPeriodicJitter2SweepStepDistance(JitterSweepDistE dist)
        {
            M8000JitterSweepDistanceE sweepdist;

            // DIV maps to EQUidistant and anything else to AUTOmatic.
            if (dist == JitterSweepDistE.DIV)
                sweepdist = M8000JitterSweepDistanceE.EQUidistant;
            else
                sweepdist = M8000JitterSweepDistanceE.AUTOmatic;

            m_DataJitterChannelGroup.SetJitterSweepStepDistance(sweepdist);
        }

        /// <inheritdoc />
        public void SetPeriodicJitter2SweepStopFrequency(double frequency)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetPeriodicJitter2SweepTime(double time)
        {
            m_DataJitterChannelGroup.SetJitterSweepTime(time);
        }

        /// <inheritdoc />
        public void SetPeriodicJitter2UI(double jitterValuePeakPeak, double frequency)
        {
            if (jitterValuePeakPeak < 0) jitterValuePeakPeak = 0;

            // Unlike SetPeriodicJitter2, this uses UI and writes frequency before amplitude.
            m_DataJitterChannelGroup.SetHighFrequencyJitterUnit(M8000JitterUnitE.UINTerval);

            m_DataJitterChannelGroup.SetHighFrequencyPeriodicJitter2Frequency(frequency);
            m_DataJitterChannelGroup.SetHighFrequencyPeriodicJitter2Amplitude(jitterValuePeakPeak);
        }

        /// <inheritdoc />
        public void SetPeriodicJitterFrequency(double frequency)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetPeriodicJitterFunction(PjShapeE function)
        {
            if (function != PjShapeE.SIN)
                throw new NotSupportedException("M8000 only supports Sinusoidal PJ Shape, not " + function.ToString());
        }

        /// <inheritdoc />
        public void SetPeriodicJitterUI(double jitterValuePeakPeak, double frequency)
        {
            if (jitterValuePeakPeak < 0) jitterValuePeakPeak = 0;

            m_DataJitterChannelGroup.SetHighFrequencyJitterUnit(M8000JitterUnitE.UINTerval);
            // PJ1 amplitude and frequency go in a single group call in UI, after negative
            // amplitudes are clamped to 0.
            m_DataJitterChannelGroup.SetHighFrequencyPeriodicJitter(jitterValuePeakPeak, frequency);
        }

        /// <inheritdoc />
        public void SetPJDelayLine(JBertDelayLineE delayLine)
        {
        }

        /// <inheritdoc />
        public void SetPolarity(JBertPolarityE polarity)
        {
            M8000PolarityE polarityType = (polarity == JBertPolarityE.NORMAL) ?
                                M8000PolarityE.NORMal : M8000PolarityE.INVerted;

            // Only data output 1's polarity changes.
            m_DataOut1.SetPolarity(polarityType);
        }

        /// <inheritdoc />
        public void SetPreShootValueDB(double value)
        {
            SetPreShootValueDB(value, m_DefaultDeEmphasisChannel);
        }

        /// <inheritdoc />
        public void SetPreShootValueDB(double value, JBertDeemphasisOutputE output)
        {
            JBertDeModeE oldMode = GetDeEmphasisMode(output);
            SetDeEmphasisMode(JBertDeModeE.DB, output);

            SetPreShootValue(value, output);

            SetDeEmphasisMode(oldMode, output);
        }

        /// <inheritdoc />
        public void SetPreShootValuePercent(double value)
        {
            SetPreShootValuePercent(value, m_DefaultDeEmphasisChannel);
        }

        /// <inheritdoc />
        public void SetPreShootValuePercent(double value, JBertDeemphasisOutputE output)
        {
            JBertDeModeE oldMode = GetDeEmphasisMode(output);
            SetDeEmphasisMode(JBertDeModeE.PCT, output);

            // Percent pre-shoot is offset by 100, so 10 is sent as 110 on pre-cursor 1, with no
            // sign change.
            SetPreShootValue(100.0 + value, output);

            SetDeEmphasisMode(oldMode, output);
        }

        /// <inheritdoc />
        public void SetRandomJitter(double jitterValuePeakPeak)
        {
            // Peak-to-peak is divided by 14: 0.28 UI peak-to-peak becomes 0.02 UI RMS.
            double jitterValueRMS = jitterValuePeakPeak / 14;
            SetRandomJitterRMS(jitterValueRMS);
        }

        /// <inheritdoc />
        public void SetRandomJitterRMS(double jitterValueRMS)
        {
            // The RMS value is taken in UI on the data group, which switches the shared HF unit.
            m_DataJitterChannelGroup.SetHighFrequencyJitterUnit(M8000JitterUnitE.UINTerval);
            m_DataJitterChannelGroup.SetRandomJitterAmplitude(jitterValueRMS);
        }

        /// <inheritdoc />
        public void SetRandomJitterHighPassState(bool state)
        {
            if (state)
            {
                // On selects the HP10 filter and off disables it. SetRandomJitter(bool) below
                // applies the same mapping.
                m_DataJitterChannelGroup.SetRandomJitterHighPassFilter(M8000RjHighPassFilterTypeE.HP10);
            }
            else
            {
                m_DataJitterChannelGroup.SetRandomJitterHighPassFilter(M8000RjHighPassFilterTypeE.OFF);
            }
        }

        /// <inheritdoc />
        public void SetRandomJitter(bool state)
        {
            if (state)
            {
                m_DataJitterChannelGroup.SetRandomJitterHighPassFilter(M8000RjHighPassFilterTypeE.HP10);
            }
            else
            {
                m_DataJitterChannelGroup.SetRandomJitterHighPassFilter(M8000RjHighPassFilterTypeE.OFF);
            }
        }

        /// <inheritdoc />
        public void SetRandomJitterLowPassFreq(JBertRjLowPassE frequency)
        {
            // Sets the filter directly without storing the type, so
            // SetRandomJitterLowPassState(true) still uses the type last given to
            // EnableRandomJitterLowPass.
            if (frequency == JBertRjLowPassE.LP500)
            {
                m_DataJitterChannelGroup.SetRandomJitterLowPassFilter(M8000RjLowPassFilterTypeE.LP500);
            }
            else if (frequency == JBertRjLowPassE.LP100)
            {
                m_DataJitterChannelGroup.SetRandomJitterLowPassFilter(M8000RjLowPassFilterTypeE.LP100);
            }
        }

        /// <inheritdoc />
        public void SetRandomJitterLowPassState(bool state)
        {
            // true reapplies the stored type through EnableRandomJitterLowPass with its bit-rate
            // rules; false turns the filter off at any rate.
            if (state)
            {
                EnableRandomJitterLowPass(m_RjLowPassFilterType, state);
            }
            else
            {
                m_DataJitterChannelGroup.SetRandomJitterLowPassFilter(M8000RjLowPassFilterTypeE.OFF);
            }
        }

        /// <inheritdoc />
        public void SetResidualSsc(double jitterValuePeakPeakUI, double frequency)
        {
            // Residual SSC goes to the all-channels group, clock and data, in UI, whatever the LF
            // distribution mode.
            m_AllJitterChannelGroup.SetLowFrequencyJitterUnit(M8000JitterUnitE.UINTerval);

            m_AllJitterChannelGroup.SetResidualSscAmplitude(jitterValuePeakPeakUI);
            m_AllJitterChannelGroup.SetResidualSscFrequency(frequency);
        }

        /// <inheritdoc />
        public void SetResidualSscDistributionMode(JBertJitterDistributionModeE mode)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetResultDisplayMode(JBertErrorRatioModeE mode)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetSequence(String sequence)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetSerBerConversionFactor(UInt32 factor)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetSerBerConversionFactorMode(JBertSerBerConversionFactorMode mode)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetSinInterferenceFrequency(double frequency)
        {
            // 500e6 is at most 1e9, so it uses the low-frequency setter and LF source; 2e9 uses
            // the high-frequency pair. Output 2 follows only in AUXD mode with the
            // second-generator option.
            if (frequency <= 1e9)
            {
                m_DataOut1.SetInterferenceLowFrequency(frequency);
                if (m_Channel2DataOutMode == JBertAuxDataModeE.AUXD && IsOptionInstalled(M8000OptionE.SecondGeneratorChannel))
                {
                    m_DataOut2.SetInterferenceLowFrequency(frequency);
                }
                m_InterferenceFrequencySource = M8000InterferenceFrequenceSourceE.LFRequency;
            }
            else
            {
                m_DataOut1.SetInterferenceHighFrequency(frequency);
                if (m_Channel2DataOutMode == JBertAuxDataModeE.AUXD && IsOptionInstalled(M8000OptionE.SecondGeneratorChannel))
                {
                    m_DataOut2.SetInterferenceHighFrequency(frequency);
                }
                m_InterferenceFrequencySource = M8000InterferenceFrequenceSourceE.HFRequency;
            }

            // The chosen source takes effect through UpdateInterference on every call.
            UpdateInterference();
        }

        /// <inheritdoc />
        public void SetSinInterferenceMode(JBertSinInterferenceModeE mode)
        {
            // CMI_STR is treated as CMI. DMI_STR throws before UpdateInterference runs, so the
            // stored mode stays unchanged, and unlisted values also keep the previous mode.
            switch (mode)
            {
                case JBertSinInterferenceModeE.CMI:
                    m_InterferenceMode = InterferenceModeE.CMI;
                    break;

                case JBertSinInterferenceModeE.CMI_STR:
                    m_InterferenceMode = InterferenceModeE.CMI;
                    break;

                case JBertSinInterferenceModeE.DMI:
                    m_InterferenceMode = InterferenceModeE.DMI;
                    break;

                case JBertSinInterferenceModeE.DMI_STR:
                    throw new NotImplementedException();
            }
            UpdateInterference();
        }

        /// <inheritdoc />
        public void SetSinInterferenceState(bool state)
        {
            // The flag is stored and the cached setup pushed. When it is false, both modes are
            // also switched off explicitly on output 1, and on output 2 in AUXD mode with the
            // option.
            m_SinInterferenceState = state;
            UpdateInterference();

            if (m_SinInterferenceState)
            {
                UpdateInterference();
            }
            else
            {
                m_DataOut1.SetInterferenceDifferentialModeState(false);
                m_DataOut1.SetInterferenceCommonModeState(false);

                if (m_Channel2DataOutMode == JBertAuxDataModeE.AUXD && IsOptionInstalled(M8000OptionE.SecondGeneratorChannel))
                {
                    m_DataOut2.SetInterferenceDifferentialModeState(false);
                    m_DataOut2.SetInterferenceCommonModeState(false);
                }
            }
        }

        /// <inheritdoc />
        public void SetSinInterferenceVoltage(double voltage)
        {
            // The new voltage goes to whichever mode is active when UpdateInterference runs here.
            m_InterferenceVoltage = voltage;
            UpdateInterference();
        }

        /// <inheritdoc />
        public void SetSJandSscDistribution(JBertJitterDistributionModeE mode)
        {
            // Waits for the generator to run again after the LF sources are redistributed.
            UpdateLFJitterDistributionMode(mode);
            WaitForRunning(RunningStateTimeOut);
        }

        /// <inheritdoc />
        public void SetSinusoidalJitter(double jitterValuePeakPeak, double Frequency)
        {
            // The LF unit is set to UI on all channels, then the current amplitude and frequency
            // are read back to choose the write order.
            m_AllJitterChannelGroup.SetLowFrequencyJitterUnit(M8000JitterUnitE.UINTerval);

            double currentPJAmplitude = m_AllJitterChannelGroup.GetLowFrequencyPeriodicJitterAmplitude();
            double currentPJFrequency = m_AllJitterChannelGroup.GetLowFrequencyPeriodicJitterFrequency();

            if (jitterValuePeakPeak > currentPJAmplitude && Frequency < currentPJFrequency)
            {
                // only change pj frequency only if target frequency is lower than current one. upper frequency limit is depending on pj amplitude
                m_AllJitterChannelGroup.SetLowFrequencyPeriodicJitterFrequency(Frequency);
                m_AllJitterChannelGroup.SetLowFrequencyPeriodicJitterAmplitude(jitterValuePeakPeak);
            }
            else
            {
                // In every other case amplitude goes first, for example lowering 1 UI to 0.5 UI
                // before raising the frequency.
                m_AllJitterChannelGroup.SetLowFrequencyPeriodicJitterAmplitude(jitterValuePeakPeak);
                m_AllJitterChannelGroup.SetLowFrequencyPeriodicJitterFrequency(Frequency);
            }
        }

        /// <inheritdoc />
        public bool SetSinusoidalJitterToBestSource(double jitterAmplitude, double jitterFrequency)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetSpectralJitter(double amplitudeLF, double amplitudeHF)
        {
            // Low- and high-band spectral RJ amplitudes are set in UI on the data group.
            m_DataJitterChannelGroup.SetHighFrequencyJitterUnit(M8000JitterUnitE.UINTerval);
            m_DataJitterChannelGroup.SetSpectralRandomJitterAmplitude1(amplitudeLF);
            m_DataJitterChannelGroup.SetSpectralRandomJitterAmplitude2(amplitudeHF);
        }

        /// <inheritdoc />
        public void SetSSCDeviation(double deviationPerCent)
        {
            var ssctype = GetSSCDeviationType();

            // The type is read from the device. Center spread doubles the value, so 0.25 is sent
            // as 0.5; down spread is sent unchanged.
            if (m_ClkGen.GetSscType() == M8000SscTypeE.CENTerspread)
            {
                deviationPerCent *= 2;
            }

            m_ClkGen.SetSscDeviation(deviationPerCent);
            WaitForRunning(RunningStateTimeOut);
        }

        /// <inheritdoc />
        public void SetSSCDeviationType(JBertSscTypeE deviationType)
        {
            // OFF and CENTER_SPREAD map directly; every other type becomes DOWNspread. The call
            // then waits for the generator to run again.
            m_ClkGen.SetSscType(deviationType == JBertSscTypeE.OFF ? M8000SscTypeE.OFF : deviationType == JBertSscTypeE.CENTER_SPREAD ? M8000SscTypeE.CENTerspread : M8000SscTypeE.DOWNspread);
            WaitForRunning(RunningStateTimeOut);
        }

        /// <inheritdoc />
        public void SetSSCFrequency(double frequency)
        {
            // Every SSC setter here waits for the running state after writing.
            m_ClkGen.SetSscFrequency(frequency);
            WaitForRunning(RunningStateTimeOut);
        }

        /// <inheritdoc />
        public void SetSSCArbitraryShape(String sscShapeFilePath)
        {
            m_ClkGen.SetSscArbitraryShape(sscShapeFilePath);
            WaitForRunning(RunningStateTimeOut);
        }

        /// <inheritdoc />
        public void SetSSCProfile(JBertSscProfileE profile)
        {
            if (profile == JBertSscProfileE.ARB)
                m_ClkGen.SetSscProfile(M8000SscProfileE.ARBitrary);
            else
                m_ClkGen.SetSscProfile(M8000SscProfileE.TRIangular);

            WaitForRunning(RunningStateTimeOut);
        }

        /// <inheritdoc />
        public void SetSubrateClockDivider(int divider)
        {
        }

        /// <inheritdoc />
        public void SetSynchronizationThreshold(double threshold)
        {
            m_DataIn1.SetSyncLossThreshold(threshold);
        }

        /// <inheritdoc />
        public void SetTerminationVoltage(JBertGeneratorOutputE output, double voltage)
        {
            // Outputs not listed below fall back to data output 1.
            IM8000AmplifierOutChannel outputChannel = m_DataOut1;

            switch (output)
            {
                case JBertGeneratorOutputE.CH1:
                    outputChannel = m_DataOut1;
                    break;

                case JBertGeneratorOutputE.CLK:
                    outputChannel = ClkOutChannel;
                    break;

                case JBertGeneratorOutputE.CH2:
                    outputChannel = m_DataOut2;
                    break;

                case JBertGeneratorOutputE.TRIG:
                    outputChannel = TrigOutChannel;
                    break;
            }

            // Channels that are CyroDexChannel get the termination voltage only when AC coupled;
            // other channel types always receive it.
            if (outputChannel is CyroDexChannel)
            {
                if (outputChannel.GetCoupling() == M8000CouplingE.AC)
                {
                    outputChannel.SetTerminationVoltage(voltage);
                }
            }
            else
            {
                outputChannel.SetTerminationVoltage(voltage);
            }
        }

        /// <inheritdoc />
        public void SetTriggerLevels(double vil, double vih)
        {
            // vil 0 and vih 0.8 give amplitude 0.8 and offset 0.4. The absolute value keeps the
            // amplitude positive if the levels are swapped.
            double amplitude = Math.Abs(vih - vil);
            double offset = vil + amplitude / 2;

            TrigOutChannel.SetAmplitude(amplitude);
            TrigOutChannel.SetOffset(offset);
        }

        /// <inheritdoc />
        public void SetTriggerOutput(int divider)
        {
            // Puts the trigger output in clock mode with the given divider and switches the output
            // on.
            TrigOutChannel.SetOutputTriggerMode(M8000OutTrigModeE.CLOCk);
            TrigOutChannel.SetOutputTriggerDivider(divider);
            TrigOutChannel.SetOutput(true);
        }

        /// <inheritdoc />
        public void SetTriggerPosition(int positionInPattern)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetTriggerSequence()
        {
            // Changes only the trigger mode; the output on/off state is left as it is.
            TrigOutChannel.SetOutputTriggerMode(M8000OutTrigModeE.SEQuencer);
        }

        /// <inheritdoc />
        public void SetupSequenceAndPattern(String sequence, String analyzerPatternPath)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void SetVoltageAmplitudeAndOffset(JBertGeneratorOutputE output, double amplitude, double offset)
        {
            // An unlisted output gives null from GetOutChannel, and then nothing is sent.
            IM8000AmplifierOutChannel outputChannel = GetOutChannel(output);

            if (outputChannel != null)
            {
                outputChannel.SetAmplitude(amplitude);
                // Offset is written to an M8041ADataOutChannel only when AC coupled; other channel
                // types always get it.
                if (outputChannel is M8041ADataOutChannel)
                {
                    if (outputChannel.GetCoupling() == M8000CouplingE.AC)
                    {
                        outputChannel.SetOffset(offset);
                    }
                }
                else
                {
                    outputChannel.SetOffset(offset);
                }
            }
        }

        /// <inheritdoc />
        public void SetVoltageAmplitudeAndOffsetToMinimum(JBertGeneratorOutputE output)
        {
            IM8000AmplifierOutChannel outputChannel = GetOutChannel(output);

            if (outputChannel != null)
            {
                var minAmplitude = outputChannel.GetMinAmplitude();
                outputChannel.SetAmplitude(minAmplitude);

                // This minimum variant tests for CyroDexChannel, not M8041ADataOutChannel, when
                // deciding whether to write the zero offset.
                if (outputChannel is CyroDexChannel)
                {
                    if (outputChannel.GetCoupling() == M8000CouplingE.AC)
                    {
                        outputChannel.SetOffset(0);
                    }
                }
                else
                {
                    outputChannel.SetOffset(0);
                }
            }
        }

        /// <summary>
        /// Shared output lookup. Any value other than CH1, CH2, CLK or TRIG returns null.
        /// </summary>
        private IM8000AmplifierOutChannel GetOutChannel(JBertGeneratorOutputE output)
        {
            switch (output)
            {
                case JBertGeneratorOutputE.CH1:
                    return m_DataOut1;

                case JBertGeneratorOutputE.CLK:
                    return ClkOutChannel;

                case JBertGeneratorOutputE.CH2:
                    return m_DataOut2;

                case JBertGeneratorOutputE.TRIG:
                    return TrigOutChannel;
            }

            return null;
        }

        /// <inheritdoc />
        public bool SinusoidalJitterEnabled()
        {
            // When disconnected this returns false without touching the channel.
            return this.Connected && m_DataOut1.GetLowFrequencyPeriodicJitter1State();
        }

        /// <inheritdoc />
        public bool SSCEnabled()
        {
            return m_SSCEnabled;
        }
        /// <inheritdoc />
        public void Start()
        {
            // Restarts the generator sequence and then breaks it straight away.
            RestartSequence(m_DataOutSequenceName);
            BreakSequence();
        }

        /// <inheritdoc />
        public void Stop()
        {
            // Stop restarts the generator sequence through ResetSequenceState when any sequence
            // exists.
            ResetSequenceState();
        }

        /// <inheritdoc />
        public void Synchronize()
        {
            // Requests one synchronization of data input 1.
            m_DataIn1.SynchronizeOnce();
        }

        /// <inheritdoc />
        public JBertAutoAlignStateE TimeCenter(TimeSpan timeout)
        {
            return TimeCenter(timeout, () => false);
        }

        /// <inheritdoc />
        public JBertAutoAlignStateE TimeCenter(TimeSpan timeout, Func<bool> abort)
        {
            return Align(timeout, abort, AlignType.TCenter);
        }

        /// <inheritdoc />
        public void UsePatternFromFile(String patternName)
        {
            var patternLen = GetPatternLength(m_DefaultPatternPath + patternName);

            var sequence = string.Format(SequenceXmlHeader +
                                         "<symbolWidth>{0}</symbolWidth>" +
                                         "<sequence>" +
                                         "<loop>" +
                                         "<block length=\"{1}\" name=\"Block 1\">" +
                                         "<pattern source=\"{2}\" />" +
                                         "</block>" +
                                         "</loop>" +
                                         "</sequence>" +
                                         "</sequenceDefinition>",
                                         SymbolWidth, patternLen, m_DefaultPatternPath + patternName);

            SetSequence(m_DataOutSequenceName, sequence, new[] { m_DataOut1.Identifier });
        }

        /// <inheritdoc />
        public JBertAutoAlignStateE VoltageThresholdCenter(TimeSpan timeout)
        {
            return VoltageThresholdCenter(timeout, () => false);
        }

        /// <inheritdoc />
        public JBertAutoAlignStateE VoltageThresholdCenter(TimeSpan timeout, Func<bool> abort)
        {
            return Align(timeout, abort, AlignType.VCenter);
        }

        /// <inheritdoc />
        public override bool WaitForOperationComplete(int timeout)
        {
            // When disconnected, completion is reported without calling the base class.
            return Connected == false || base.WaitForOperationComplete(timeout);
        }

        #endregion IVFJBert

        #region IVFJBertM

        public bool IsDataReceived()
        {
            // A fresh baseline is taken, then after 500 ms any counted bits mean data is arriving.
            EnableErrorCounter(true);
            ResetErrorCounter();

            Thread.Sleep(500);

            double receivedBits, bitErrors;

            GetErrorCounters(out receivedBits, out bitErrors);

            // Disabling also resets the baseline, so bits counted during this check are not
            // carried into later reads.
            EnableErrorCounter(false);

            // A received count within AlmostEqual tolerance of zero reports no data.
            if (receivedBits.AlmostEqual(0))
            {
                return false;
            }

            return true;
        }

        public JBertAutoAlignStateE Align(TimeSpan timeout, Func<bool> abort, AlignType alignType)
        {
            VFLogger.Instance.Internal("Align start");
            try
            {
                // These checks return FALIGNED without starting any alignment on the device.
                if (!IsAnalyzerRunningStable())
                {
                    VFLogger.Instance.Internal("Align stopped because the analyzer was not running");
                    return JBertAutoAlignStateE.FALIGNED;
                }

                if (!IsDataReceived())
                {
                    VFLogger.Instance.Internal("Align stopped because no data was received");
                    return JBertAutoAlignStateE.FALIGNED;
                }

                VFLogger.Instance.Internal("Align pre-checks done");

                // The deadline is wall-clock time, checked once per poll.
                DateTime targetTime = DateTime.Now + timeout;

                StartAlign(alignType);
                // Short pause before the first state poll.
                Thread.Sleep(50);

                var state = GetAlignState(alignType);
                // When connected, each GetAlignState call sleeps at least 50 ms, so the loop does
                // not spin.
                while (state == JBertAutoAlignStateE.INPROGRESS)
                {
                    if (DateTime.Now > targetTime || abort.Invoke())
                    {
                        StopAlign(alignType);
                        Thread.Sleep(100);
                        state = GetAlignState(alignType);
                        // After a timeout or abort, the state read once alignment has stopped is
                        // overwritten, so TIMEOUT is always reported.
                        state = JBertAutoAlignStateE.TIMEOUT;
                        break;
                    }
                    state = GetAlignState(alignType);
                }
                
                Thread.Sleep(100);
                // The counters are rebaselined after a short wait so errors caused by alignment
                // are excluded from later reads.
                ResetErrorCounter();
                VFLogger.Instance.Internal("Align end");

                return state;
            }
            catch (Exception e)
            {
                // Any exception is logged and reported as FALIGNED instead of being rethrown.
                VFLogger.Instance.Internal("Align failed with exception: " + e.ToString());
                return JBertAutoAlignStateE.FALIGNED;
            }
        }

        /// <inheritdoc />
        public int CreateEyeDiagramMeasurementHandle()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public JBertAutoAlignStateE GetAlignState(AlignType alignType)
        {
            // When disconnected, ALIGNED is reported without a query.
            if (!this.Connected)
                return JBertAutoAlignStateE.ALIGNED;

            Thread.Sleep(50);
            if (m_DataIn1.IsAlignmentInProgress() == true)
            {
                return JBertAutoAlignStateE.INPROGRESS;
            }

            // A further pause before the error ratios are read once alignment has finished.
            Thread.Sleep(300);
            var errorRatios = m_DataIn1.GetInstantaneousErrorRatios();
            double symbolErrorRatio = 0.0;
            // The symbol error ratio is used when the device supplies one; otherwise the bit error
            // ratio is compared against the threshold.
            if (errorRatios.SymbolErrorRatio != null)
            {
                symbolErrorRatio = errorRatios.SymbolErrorRatio.Value;
            }
            else
            {
                symbolErrorRatio = errorRatios.BitErrorRatio;
            }

            // RxAlignModeBerThreshold is the instrument's default value for validating the alignment result.
            if (symbolErrorRatio < m_BerThresholdForStatusEval)
            {
                return JBertAutoAlignStateE.ALIGNED;
            }

            return JBertAutoAlignStateE.FALIGNED;
        }

        /// <inheritdoc />
        public bool IsDeEmphasisInverted()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public bool IsDeEmphasisInverted(JBertDeemphasisOutputE output)
        {
            // Reported as inverted for every output, with no device query.
            return true;
        }

        /// <inheritdoc />
        public void SetDeEmphasis2Value(double value)
        {
            SetDeEmphasis2Value(value, m_DefaultDeEmphasisChannel);
        }

        /// <inheritdoc />
        public void SetDeEmphasis2Value(double value, JBertDeemphasisOutputE output)
        {
            if (output == JBertDeemphasisOutputE.CH1)
            {
                // The value is negated onto post-cursor 2, so 4 is sent as -4.
                m_DataOut1.SetDeEmphasisPostCursor(m_PostCursor2, -value);
            }
            else
            {
                m_DataOut2.SetDeEmphasisPostCursor(m_PostCursor2, -value);
            }
        }

        /// <inheritdoc />
        public void SetPreShootValue(double value)
        {
            SetPreShootValue(value, m_DefaultDeEmphasisChannel);
        }

        /// <inheritdoc />
        public void SetPreShootValue(double value, JBertDeemphasisOutputE output)
        {
            if (output == JBertDeemphasisOutputE.CH1)
            {
                // Pre-shoot goes to pre-cursor 1 with its sign unchanged.
                m_DataOut1.SetDeEmphasisPreCursor(m_PreCursor1, value);
            }
            else
            {
                m_DataOut2.SetDeEmphasisPreCursor(m_PreCursor1, value);
            }
        }

        /// <inheritdoc />
        public void StartAlign(AlignType alignType)
        {
            // TCenter maps to Time, VCenter to Voltage, and any other type to Full.
            m_DataIn1.StartAlign(alignType == AlignType.TCenter ? M8000AlignTypeE.Time : alignType == AlignType.VCenter ? M8000AlignTypeE.Voltage : M8000AlignTypeE.Full);
        }

        /// <inheritdoc />
        public void StopAlign(AlignType alignType)
        {
            // The align type is ignored; one stop command ends any running alignment.
            m_DataIn1.StopAlign();
        }

        /// <inheritdoc />
        public void SetGeneratorSequence(String sequence, bool useTwoChannels = false)
        {
            //deletion of automatically enabled channels 3-8
            var channelsToBeUsed = new List<string> { m_DataOut1.Identifier };
            // The second output is added only when asked, and the channel list restricts which
            // outputs the sequence drives.
            if (useTwoChannels) { channelsToBeUsed.Add(m_DataOut2.Identifier); }
            SetSequence(m_DataOutSequenceName, sequence, channelsToBeUsed);
        }

        #endregion IVFJBertM

        #region private methods

        /// <summary>
        /// Update both interference channel to keep the configuration in synch, e.g. then using
        /// option 180 channel 2 is used to generate interference taken from the DataOut1 only the
        /// command to add the interference with the first channel is sent.
        /// </summary>
        private void UpdateInterference()
        {
            // Output 1 is always updated. Output 2 is updated only in AUXD mode with the
            // second-generator option.
            UpdateInterference(m_DataOut1);

            if (m_Channel2DataOutMode == JBertAuxDataModeE.AUXD && IsOptionInstalled(M8000OptionE.SecondGeneratorChannel))
            {
                UpdateInterference(m_DataOut2);
            }
        }

        private void UpdateInterference(IM8000InterferenceSource channel)
        {
            if (m_InterferenceMode == InterferenceModeE.CMI)
            {
                // The source and amplitude go to common mode, and differential amplitude is zeroed
                // so only one mode carries interference.
                channel.SetInterferenceCommonModeSource(m_InterferenceFrequencySource);
                channel.SetInterferenceDifferentialModeAmplitude(0.0);
                channel.SetInterferenceCommonModeAmplitude(m_InterferenceVoltage);

                // Both interference flags must be true to switch a mode on. Otherwise only this
                // mode is switched off and the other mode's state is left alone.
                if (m_SinInterferenceState && m_InterferenceState)
                {
                    channel.SetInterferenceDifferentialModeState(false);
                    channel.SetInterferenceCommonModeState(true);
                }
                else
                {
                    channel.SetInterferenceCommonModeState(false);
                }
            }
            else
            {
                // The differential-mode path mirrors the common-mode one: common amplitude is
                // zeroed and the cached voltage goes to differential mode.
                channel.SetInterferenceDifferentialModeSource(m_InterferenceFrequencySource);
                channel.SetInterferenceCommonModeAmplitude(0.0);
                channel.SetInterferenceDifferentialModeAmplitude(m_InterferenceVoltage);

                if (m_SinInterferenceState && m_InterferenceState)
                {
                    channel.SetInterferenceCommonModeState(false);
                    channel.SetInterferenceDifferentialModeState(true);
                }
                else
                {
                    channel.SetInterferenceDifferentialModeState(false);
                }
            }
        }

        #endregion private methods
    }
}
