/*
 * Maps each setting and command of one generator channel onto a remote-control command header, and
 * adds no logic of its own on top. The constructor hands the owning system and a channel
 * identifier to the base class. Every member then wraps the inherited System and Identifier
 * together with a fixed header in a new parameter, query or command object, and that object does
 * the reading and writing. Status checks come back as Func<bool> delegates and error insertion as
 * Action delegates. The LTSSM members are methods that build their header from an enum argument.
 * Nothing here orders the calls or stores anything between them.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Each interface this class implements lets callers see one slice of the channel (jitter,
    /// de-emphasis, PAM coding and so on). The one set of properties below serves all of these
    /// interfaces.
    /// </summary>
    public class M8045AScpiChannel : M8000ScpiWrapperGroup, 
        ISignalStateScpiChannel,
        IJitterScpiChannel,
        IRSscScpiChannel,
        IAmplifierScpiChannel,
        IAmplifierWithoutCouplingScpiChannel,
        IInterferenceSourceScpiChannel,
        IIsiScpiChannel,
        IDeEmphasisScpiChannel,
        IDeEmphasisCursorsScpiChannel,
        IDeEmphasisCursorsWithPresetProfilesScpiChannel,
        IDeEmphasisPresetsScpiChannel,
        IDeEmphasisCorrectionChannel,
        IDeEmphasisLtssmScpiChannel,
        IF2JitterScpiChannel,
        ISRjScpiChannel,
        IDelayScpiChannel,
        IErrorInsertionScpiChannel,
        IPam3OutScpiChannel,
        IPam3ScpiChannel,
        ISelectableLineCodingScpiChannel,
        IPam4OutScpiChannel,
        IPam4ScpiChannel
    {
        /// <summary>
        /// No extra state is kept. Every property reads System and Identifier back from the base on
        /// each access, so every wrapper it creates is bound to the pair given here.
        /// </summary>
        public M8045AScpiChannel(CyroDex system, string identifier)
            : base(system, identifier) { }

        #region Status

        /// <summary>
        /// The property returns a delegate, not a bool, so callers read it as IsRunning().
        /// GetInstance is called again on each access of the property, with the header and false as
        /// its last argument.
        /// </summary>
        public Func<bool> IsRunning => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:RUN", false);

        /// <summary>
        /// Uses the RUN header with a WAIT suffix and the same delegate pattern, so the call only
        /// takes effect when the returned delegate is invoked.
        /// </summary>
        public Func<bool> WaitForRunning => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:RUN:WAIT", false);

        /// <summary>
        /// This status delegate and the next one differ from IsRunning only in the header they
        /// pass, CLOS and OVER under :STAT:INST.
        /// </summary>
        public Func<bool> HasClockLoss => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:CLOS", false);

        public Func<bool> HasOverload => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:OVER", false);

        #endregion

        #region Output

        // OUTPUT

        public IInstrumentParameter<bool> OutputState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:STAT", false);

        /// <summary>
        /// Enum-typed parameters pass an enum member where bool ones pass false; here that member
        /// is DC.
        /// </summary>
        public IInstrumentParameter<M8000CouplingE> OutputCoupling =>
            new ScpiParameterWithIdentifier<M8000CouplingE>(System, Identifier, ":OUTP:COUP", M8000CouplingE.DC);

        /// <summary>
        /// Passes the BALanced member of the termination enum as its fourth argument.
        /// </summary>
        public IInstrumentParameter<M8000TerminationModelE> TerminationModel =>
            new ScpiParameterWithIdentifier<M8000TerminationModelE>(System, Identifier, ":OUTP:TCON", M8000TerminationModelE.BALanced);

        /// <summary>
        /// Like most range-typed doubles in this class, it passes 0, 0.0 and 0.0 after the header.
        /// </summary>
        public IInstrumentParameterWithRange<double> TerminationVoltage =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:TVOL", 0, 0.0, 0.0);

        /// <summary>
        /// Polarity is a plain parameter with no range values, and it gets the NORMal member.
        /// </summary>
        public IInstrumentParameter<M8000PolarityE> OutputPolarity =>
            new ScpiParameterWithIdentifier<M8000PolarityE>(System, Identifier, ":OUTP:POL", M8000PolarityE.NORMal);

        // SOURCE VOLTAGE

        public IInstrumentParameterWithRange<double> Amplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:AMPL", 0, 0.05, 0.9);

        /// <summary>
        /// Amplitude above gets 0.05 and 0.9 after its 0, while Offset, High and Low get zeros.
        /// These are four separate headers, and nothing in this class keeps the four voltage
        /// settings consistent with one another.
        /// </summary>
        public IInstrumentParameterWithRange<double> Offset =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:OFFS", 0, 0.0, 0.0);

        /// <summary>
        /// The high level is reached through :SOUR:VOLT:HIGH, independently of Amplitude and
        /// Offset.
        /// </summary>
        public IInstrumentParameterWithRange<double> High =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:HIGH", 0, 0.0, 0.0);

        /// <summary>
        /// The low level is reached through :SOUR:VOLT:LOW and passes the same zero values as High.
        /// </summary>
        public IInstrumentParameterWithRange<double> Low =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:LOW", 0, 0.0, 0.0);

        #endregion

        #region F2Jitter

        /// <summary>
        /// Turning this state on or off does not change the amplitude value, which lives at a
        /// separate header.
        /// </summary>
        public IInstrumentParameter<bool> F2JitterState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:DATA:F2J:STAT", false);

        /// <summary>
        /// The amplitude is read and written at the bare F2J node, while its on/off state uses the
        /// F2J:STAT child above.
        /// </summary>
        public IInstrumentParameterWithRange<double> F2JitterAmplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DATA:F2J", 0, 0.0, 0.0);

        #endregion

        #region Jitter

        /// <summary>
        /// The low-frequency jitter unit has its own header, separate from the high-frequency unit
        /// set further down.
        /// </summary>
        public IInstrumentParameter<M8000JitterUnitE> LowFrequencyJitterUnit =>
            new ScpiParameterWithIdentifier<M8000JitterUnitE>(System, Identifier, ":SOUR:JITT:LFR:UNIT", M8000JitterUnitE.UINTerval);

        /// <summary>
        /// Low-frequency tone 1 is addressed as PER with no digit, while tone 2 below is PER2; the
        /// high-frequency tones use PER1 and PER2.
        /// </summary>
        public IInstrumentParameter<bool> LowFrequencyPeriodicJitter1State =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:LFR:PER:STAT", false);

        /// <summary>
        /// Amplitude for low-frequency tone 1, under the same PER node as its state.
        /// </summary>
        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter1Amplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:PER:AMPL", 0, 0.0, 0.0);

        /// <summary>
        /// Frequency for low-frequency tone 1, passing the usual zero range values.
        /// </summary>
        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter1Frequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:PER:FREQ", 0, 0.0, 0.0);

        /// <summary>
        /// State of low-frequency tone 2, the first member under the PER2 node.
        /// </summary>
        public IInstrumentParameter<bool> LowFrequencyPeriodicJitter2State =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:LFR:PER2:STAT", false);

        /// <summary>
        /// Amplitude for low-frequency tone 2.
        /// </summary>
        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter2Amplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:PER2:AMPL", 0, 0.0, 0.0);

        /// <summary>
        /// Frequency for low-frequency tone 2, the last member of the low-frequency tone group.
        /// </summary>
        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter2Frequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:PER2:FREQ", 0, 0.0, 0.0);

        /// <summary>
        /// Separate from LowFrequencyJitterUnit. Changing one unit leaves the other unchanged as
        /// far as this class is concerned.
        /// </summary>
        public IInstrumentParameter<M8000JitterUnitE> HighFrequencyJitterUnit =>
            new ScpiParameterWithIdentifier<M8000JitterUnitE>(System, Identifier, ":SOUR:JITT:HFR:UNIT", M8000JitterUnitE.UINTerval);

        /// <summary>
        /// The high-frequency tones carry an explicit digit in both names, PER1 and PER2.
        /// </summary>
        public IInstrumentParameter<bool> HighFrequencyPeriodicJitter1State =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:PER1:STAT", false);

        /// <summary>
        /// Amplitude for high-frequency tone 1, under PER1.
        /// </summary>
        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter1Amplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER1:AMPL", 0, 0.0, 0.0);

        /// <summary>
        /// Frequency for high-frequency tone 1.
        /// </summary>
        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter1Frequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER1:FREQ", 0, 0.0, 0.0);

        /// <summary>
        /// State of high-frequency tone 2, under PER2.
        /// </summary>
        public IInstrumentParameter<bool> HighFrequencyPeriodicJitter2State =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:PER2:STAT", false);

        /// <summary>
        /// Amplitude for high-frequency tone 2.
        /// </summary>
        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter2Amplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER2:AMPL", 0, 0.0, 0.0);

        /// <summary>
        /// Frequency for high-frequency tone 2.
        /// </summary>
        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter2Frequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER2:FREQ", 0, 0.0, 0.0);

        /// <summary>
        /// The BUNC group starts here: its state, amplitude and frequency, followed by three enum
        /// settings for its PRBS source and filter.
        /// </summary>
        public IInstrumentParameter<bool> BoundedUncorrelatedJitterState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:BUNC:STAT", false);

        /// <summary>
        /// Amplitude of the BUNC group, passing zeros for its range values.
        /// </summary>
        public IInstrumentParameterWithRange<double> BoundedUncorrelatedJitterAmplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:BUNC:AMPL", 0, 0.0, 0.0);

        /// <summary>
        /// Frequency of the BUNC group.
        /// </summary>
        public IInstrumentParameterWithRange<double> BoundedUncorrelatedJitterFrequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:BUNC:FREQ", 0, 0.0, 0.0);

        /// <summary>
        /// Passes the PRBS7 member as its fourth argument.
        /// </summary>
        public IInstrumentParameter<M8000BUJPrbsTypeE> BoundedUncorrelatedJitterPolynom =>
            new ScpiParameterWithIdentifier<M8000BUJPrbsTypeE>(System, Identifier, ":SOUR:JITT:HFR:BUNC:PRBS", M8000BUJPrbsTypeE.PRBS7);

        /// <summary>
        /// Passes the RATE625 member as its fourth argument.
        /// </summary>
        public IInstrumentParameter<M8000BUJPRBSDataRateTypeE> BoundedUncorrelatedJitterPrbsDataRate =>
            new ScpiParameterWithIdentifier<M8000BUJPRBSDataRateTypeE>(System, Identifier, ":SOUR:JITT:HFR:BUNC:DRAT", M8000BUJPRBSDataRateTypeE.RATE625);

        /// <summary>
        /// Passes the LP50 member as its fourth argument.
        /// </summary>
        public IInstrumentParameter<M8000BUJFilterTypeE> BoundedUncorrelatedJitterFilter =>
            new ScpiParameterWithIdentifier<M8000BUJFilterTypeE>(System, Identifier, ":SOUR:JITT:HFR:BUNC:FILT", M8000BUJFilterTypeE.LP50);

        /// <summary>
        /// On/off state for the RAND group under :SOUR:JITT:HFR.
        /// </summary>
        public IInstrumentParameter<bool> RandomJitterState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:RAND:STAT", false);

        /// <summary>
        /// This is the one jitter amplitude that passes a non-zero value, 78.7e-3, after its 0 and
        /// 0.0.
        /// </summary>
        public IInstrumentParameterWithRange<double> RandomJitterAmplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:RAND:AMPL", 0, 0.0, 78.7e-3);

        /// <summary>
        /// An enum type wrapped in the range-capable class, with OFF passed for all three trailing
        /// values.
        /// </summary>
        public IInstrumentParameterWithRange<M8000RjLowPassFilterTypeE> RandomJitterLowPassFilter =>
            new ScpiParameterWithRangeAndIdentifier<M8000RjLowPassFilterTypeE>(System, Identifier, ":SOUR:JITT:HFR:RAND:FILT:LPAS", M8000RjLowPassFilterTypeE.OFF, M8000RjLowPassFilterTypeE.OFF, M8000RjLowPassFilterTypeE.OFF);

        /// <summary>
        /// Unlike the low-pass filter above, the high-pass filter uses the plain parameter class,
        /// with OFF as its enum member.
        /// </summary>
        public IInstrumentParameter<M8000RjHighPassFilterTypeE> RandomJitterHighPassFilter =>
            new ScpiParameterWithIdentifier<M8000RjHighPassFilterTypeE>(System, Identifier, ":SOUR:JITT:HFR:RAND:FILT:HPAS", M8000RjHighPassFilterTypeE.OFF);

        /// <summary>
        /// The state sits on the bare SPEC node with no :STAT suffix, unlike the other jitter
        /// states here.
        /// </summary>
        public IInstrumentParameter<bool> SRjState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:SPEC", false);

        /// <summary>
        /// Two separate amplitude headers, AMPL1 and AMPL2, both under SPEC.
        /// </summary>
        public IInstrumentParameterWithRange<double> SRjAmplitude1 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:SPEC:AMPL1", 0, 0.0, 0.0);

        /// <summary>
        /// Second amplitude under SPEC, passing the same zeros as the first.
        /// </summary>
        public IInstrumentParameterWithRange<double> SRjAmplitude2 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:SPEC:AMPL2", 0, 0.0, 0.0);

        /// <summary>
        /// The only SPEC child with a filter state, reached at FILT:LPAS:STAT.
        /// </summary>
        public IInstrumentParameter<bool> SRjLowPassFilterState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:SPEC:FILT:LPAS:STAT", false);

        /// <summary>
        /// Only a state is exposed for external jitter; no amplitude or frequency header is
        /// wrapped.
        /// </summary>
        public IInstrumentParameter<bool> ExternalJitterState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:EXT:STAT", false);

        #endregion

        #region RSsc

        /// <summary>
        /// These headers sit under the low-frequency jitter node, LFR:RSSC.
        /// </summary>
        public IInstrumentParameter<bool> RSscState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:LFR:RSSC:STAT", false);

        /// <summary>
        /// Built as a range-capable wrapper but declared as IInstrumentParameter&lt;double&gt;, so
        /// callers using this property see no range members.
        /// </summary>
        public IInstrumentParameter<double> RSscAmplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:RSSC:AMPL", 0, 0.0, 0.0);

        /// <summary>
        /// Declared with the same narrower type as RSscAmplitude.
        /// </summary>
        public IInstrumentParameter<double> RSscFrequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:RSSC:FREQ", 0, 0.0, 0.0);

        #endregion

        #region Error Insertion

        /// <summary>
        /// State and ratio are separate headers, so the ratio can be set with insertion off.
        /// </summary>
        public IInstrumentParameter<bool> ErrorInsertionState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:EINS:STAT", false);

        /// <summary>
        /// Passes the RM1 member as its fourth argument.
        /// </summary>
        public IInstrumentParameter<M8000ErrorAddRatio> ErrorInsertionRatio =>
            new ScpiParameterWithIdentifier<M8000ErrorAddRatio>(System, Identifier, ":OUTP:EINS:RAT", M8000ErrorAddRatio.RM1);

        /// <summary>
        /// The Action sends :OUTP:EINS:ONCE each time it is invoked. GetInstance is called again on
        /// each property access.
        /// </summary>
        public Action InsertSingleBitError =>
            ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":OUTP:EINS:ONCE");

        /// <summary>
        /// Sends the same header as InsertSingleBitError, but through a different wrapper type.
        /// </summary>
        public Action InsertSingleBitErrorWithoutErrorQuery =>
            ScpiCommandWithIdentifierWithoutErrorQuery.GetInstance(System, Identifier, ":OUTP:EINS:ONCE");

        #endregion

        #region Clock Output

        /// <summary>
        /// The clock output divider passes Div1 as its enum member.
        /// </summary>
        public IInstrumentParameter<M8000ClkOutputDividerE> ClockOutputDivider =>
            new ScpiParameterWithIdentifier<M8000ClkOutputDividerE>(System, Identifier, ":OUTP:DIV", M8000ClkOutputDividerE.Div1);

        #endregion

        #region Delay

        /// <summary>
        /// Delay uses the pulse delay header and the usual zero range values.
        /// </summary>
        public IInstrumentParameterWithRange<double> Delay =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:PULS:DEL", 0, 0.0, 0.0);

        #endregion

        #region Isi

        /// <summary>
        /// The ISI group under :SOUR:INT:ISYM has a state, a mode, two frequency and loss pairs,
        /// and a preset.
        /// </summary>
        public IInstrumentParameter<bool> IsiState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:INT:ISYM:STAT", false);

        /// <summary>
        /// Passes the PONE member as its fourth argument.
        /// </summary>
        public IInstrumentParameter<M8000IsiModeE> IsiMode =>
            new ScpiParameterWithIdentifier<M8000IsiModeE>(System, Identifier, ":SOUR:INT:ISYM:MODE", M8000IsiModeE.PONE);

        /// <summary>
        /// Passes 1e9 and 16e9 after its 0. The frequencies at index 1 and index 2 receive
        /// identical values.
        /// </summary>
        public IInstrumentParameterWithRange<double> IsiFrequency1 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:ISYM:FREQ1", 0, 1e9, 16e9);

        /// <summary>
        /// Second ISI frequency, with the same values as the first.
        /// </summary>
        public IInstrumentParameterWithRange<double> IsiFrequency2 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:ISYM:FREQ2", 0, 1e9, 16e9);

        /// <summary>
        /// Passes -25.0 and 0.0 after its 0, so the two values straddle zero from below, unlike the
        /// frequency pair.
        /// </summary>
        public IInstrumentParameterWithRange<double> IsiInsertionLoss1 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:ISYM:ILOS1", 0, -25.0, 0.0);

        /// <summary>
        /// Second insertion loss, with the same values as the first.
        /// </summary>
        public IInstrumentParameterWithRange<double> IsiInsertionLoss2 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:ISYM:ILOS2", 0, -25.0, 0.0);

        /// <summary>
        /// Passes CUSTom as its enum member.
        /// </summary>
        public IInstrumentParameter<M8000InstrumentIsiPresetE> IsiPreset =>
            new ScpiParameterWithIdentifier<M8000InstrumentIsiPresetE>(System, Identifier, ":SOUR:INT:ISYM:PRES", M8000InstrumentIsiPresetE.CUSTom);

        #endregion

        #region DeEmphasis

        /// <summary>
        /// Passes the DEF member as its fourth argument.
        /// </summary>
        public IInstrumentParameter<M8000DeEmphasisCorrectionE> DeEmphasisCorrection =>
            new ScpiParameterWithIdentifier<M8000DeEmphasisCorrectionE>(System, Identifier, ":OUTP:DEEM:CORR", M8000DeEmphasisCorrectionE.DEF);

        /// <summary>
        /// Lives at :OUTP:DEEM:PRES:ENAB, a child of the header that DeEmphasisPresetRegister
        /// wraps.
        /// </summary>
        public IInstrumentParameter<bool> DeEmphasisPresetEnable =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:DEEM:PRES:ENAB", false);

        /// <summary>
        /// Shares :OUTP:DEEM:SEL:PRES with DeEmphasisPresetRegisterValueOnly. Both reach the same
        /// header through different wrapper types, range-capable here and plain there.
        /// </summary>
        public IInstrumentParameterWithRange<int> DeEmphasisPreset =>
            new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":OUTP:DEEM:SEL:PRES", 0, 0, 0);

        /// <summary>
        /// Passes the DB member as its fourth argument.
        /// </summary>
        public IInstrumentParameter<M8000DeEmphasisUnitE> DeEmphasisUnit =>
            new ScpiParameterWithIdentifier<M8000DeEmphasisUnitE>(System, Identifier, ":OUTP:DEEM:UNIT", M8000DeEmphasisUnitE.DB);

        /// <summary>
        /// The cursor taps run PREC1 to PREC2 and POST1 to POST5, each a separate header.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisPreCursor1 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:PREC1", 0, 0.0, 0.0);

        /// <summary>
        /// Second pre-cursor tap.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisPreCursor2 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:PREC2", 0, 0.0, 0.0);

        /// <summary>
        /// First post-cursor tap.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor1 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST1", 0, 0.0, 0.0);

        /// <summary>
        /// Second post-cursor tap.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor2 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST2", 0, 0.0, 0.0);

        /// <summary>
        /// Third post-cursor tap.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor3 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST3", 0, 0.0, 0.0);

        /// <summary>
        /// Fourth post-cursor tap.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor4 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST4", 0, 0.0, 0.0);

        /// <summary>
        /// Fifth post-cursor tap, the last of the PREC and POST headers.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor5 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST5", 0, 0.0, 0.0);

        /// <summary>
        /// State for the automatic main cursor under CURS:MAIN.
        /// </summary>
        public IInstrumentParameter<bool> DeEmphasisAutomaticMainCursor =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:DEEM:CURS:MAIN:AUTO", false);

        /// <summary>
        /// This is the one int parameter here that passes 2, not 0, as the value after its header.
        /// </summary>
        public IInstrumentParameterWithRange<int> MainCursorSuffix =>
            new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":OUTP:DEEM:CURS:MAIN:SUFF", 2, 0, 0);

        /// <summary>
        /// Eight magnitude headers follow, MAGN0 through MAGN7, which makes this list independent
        /// of the PREC and POST list above.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude0 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:CURS:MAGN0", 0, 0.0, 0.0);

        /// <summary>
        /// Magnitude at index 1.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude1 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:CURS:MAGN1", 0, 0.0, 0.0);

        /// <summary>
        /// Magnitude at index 2.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude2 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:CURS:MAGN2", 0, 0.0, 0.0);

        /// <summary>
        /// Magnitude at index 3.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude3 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:CURS:MAGN3", 0, 0.0, 0.0);

        /// <summary>
        /// Magnitude at index 4.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude4 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:CURS:MAGN4", 0, 0.0, 0.0);

        /// <summary>
        /// Magnitude at index 5.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude5 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:CURS:MAGN5", 0, 0.0, 0.0);

        /// <summary>
        /// Magnitude at index 6.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude6 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:CURS:MAGN6", 0, 0.0, 0.0);

        /// <summary>
        /// Magnitude at index 7, the last in the list.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude7 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:CURS:MAGN7", 0, 0.0, 0.0);

        /// <summary>
        /// Typed on both an int and a double array, with null as its last argument. The
        /// :OUTP:DEEM:PRES header is also the prefix of the ENAB and FILE headers.
        /// </summary>
        public IInstrumentParameter<int, double[]> DeEmphasisPresetRegister =>
            new ScpiParameterWithIdentifier<int, double[]>(System, Identifier, ":OUTP:DEEM:PRES", null);

        /// <summary>
        /// Same header as DeEmphasisPreset, but with a plain int parameter and 0 as its last
        /// argument.
        /// </summary>
        public IInstrumentParameter<int> DeEmphasisPresetRegisterValueOnly =>
            new ScpiParameterWithIdentifier<int>(System, Identifier, ":OUTP:DEEM:SEL:PRES", 0);

        /// <summary>
        /// String-valued, with null as its last argument, like the LTSSM file method below.
        /// </summary>
        public IInstrumentParameter<string> DeEmphasisProfile =>
            new ScpiParameterWithIdentifier<string>(System, Identifier, ":OUTP:DEEM:PRES:FILE", null);

        /// <summary>
        /// The enum value is interpolated by name, so the member name becomes the header keyword. A
        /// member named X yields :OUTP:DEEM:X:PRES:FILE, and renaming a member changes the command
        /// that is sent.
        /// </summary>
        public IInstrumentParameter<string> LtssmPresetsFileFor(M8040LtssmStandard ltssmStandard)
            => new ScpiParameterWithIdentifier<string>(System, Identifier, $":OUTP:DEEM:{ltssmStandard}:PRES:FILE", null);

        /// <summary>
        /// Each call builds a new wrapper for the given standard, so values for different standards
        /// go to different headers.
        /// </summary>
        public IInstrumentParameterWithRange<int> LtssmPreCursor2For(M8040LtssmStandard ltssmStandard)
            => new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, $":OUTP:DEEM:{ltssmStandard}:PREC2", 0, 0, 0);

        /// <summary>
        /// Note PREC here against PREC2 above. The two differ only by that suffix.
        /// </summary>
        public IInstrumentParameterWithRange<int> LtssmPreCursorFor(M8040LtssmStandard ltssmStandard)
            => new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, $":OUTP:DEEM:{ltssmStandard}:PREC", 0, 0, 0);

        /// <summary>
        /// Completes the per-standard cursor set with POST, using the same 0, 0, 0 values.
        /// </summary>
        public IInstrumentParameterWithRange<int> LtssmPostCursorFor(M8040LtssmStandard ltssmStandard)
            => new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, $":OUTP:DEEM:{ltssmStandard}:POST", 0, 0, 0);

        #endregion

        #region Interference

        /// <summary>
        /// Common-mode and differential-mode interference each get a state, an amplitude and a
        /// frequency source enum.
        /// </summary>
        public IInstrumentParameter<bool> CommonModeInterferenceState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:INT:CMOD:STAT", false);

        /// <summary>
        /// Amplitude for common-mode interference.
        /// </summary>
        public IInstrumentParameterWithRange<double> CommonModeInterferenceAmplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:CMOD:AMPL", 0, 0.0, 0.0);

        /// <summary>
        /// Passes LFRequency as its enum member. The differential-mode source passes the same
        /// member.
        /// </summary>
        public IInstrumentParameter<M8000InterferenceFrequenceSourceE> CommonModeInterferenceSource =>
            new ScpiParameterWithIdentifier<M8000InterferenceFrequenceSourceE>(System, Identifier, ":SOUR:INT:CMOD:SOUR", M8000InterferenceFrequenceSourceE.LFRequency);

        /// <summary>
        /// Differential mode mirrors the common-mode trio under DMOD.
        /// </summary>
        public IInstrumentParameter<bool> DifferentialModeInterferenceState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:INT:DMOD:STAT", false);

        /// <summary>
        /// Amplitude for differential-mode interference.
        /// </summary>
        public IInstrumentParameterWithRange<double> DifferentialModeInterferenceAmplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:DMOD:AMPL", 0, 0.0, 0.0);

        /// <summary>
        /// Source for differential-mode interference, with the same enum member as common mode.
        /// </summary>
        public IInstrumentParameter<M8000InterferenceFrequenceSourceE> DifferentialModeInterferenceSource =>
            new ScpiParameterWithIdentifier<M8000InterferenceFrequenceSourceE>(System, Identifier, ":SOUR:INT:DMOD:SOUR", M8000InterferenceFrequenceSourceE.LFRequency);

        /// <summary>
        /// These two frequency headers sit directly under :SOUR:INT, not under CMOD or DMOD. They
        /// pass 0.0 for all three trailing values.
        /// </summary>
        public IInstrumentParameterWithRange<double> InterferenceHighFrequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:HFR", 0.0, 0.0, 0.0);

        /// <summary>
        /// Low-frequency counterpart of the header above, with the same values.
        /// </summary>
        public IInstrumentParameterWithRange<double> InterferenceLowFrequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:LFR", 0.0, 0.0, 0.0);

        #endregion

        #region LineCoding

        /// <summary>
        /// Passes NRZ as its enum member. The PAM3 and PAM4 headers below sit under this same
        /// :DATA:LIN node.
        /// </summary>
        public IInstrumentParameter<M8000LineCodingE> LineCoding =>
            new ScpiParameterWithIdentifier<M8000LineCodingE>(System, Identifier, ":DATA:LIN:VAL", M8000LineCodingE.NRZ);

        #endregion

        #region PAM3 Out

        /// <summary>
        /// The PAM3 precoder passes OFF as its enum member.
        /// </summary>
        public IInstrumentParameter<M8000PrecoderStateE> Pam3PreCoder =>
            new ScpiParameterWithIdentifier<M8000PrecoderStateE>(System, Identifier, ":DATA:LIN:PAM3:PREC:VAL", M8000PrecoderStateE.OFF);

        #endregion

        #region PAM3

        /// <summary>
        /// A double-typed level for PAM3, unlike the int-typed PAM4 levels below.
        /// </summary>
        public IInstrumentParameterWithRange<double> Pam3Symbol1Level =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":DATA:LIN:PAM3:SYMB:LEV1", 0, 0.0, 0.0);

        #endregion

        #region Pam4

        /// <summary>
        /// Passes NONE as its enum member. The custom mapping string below has its own header.
        /// </summary>
        public IInstrumentParameter<M8000SymbolMappingE> SymbolMapping =>
            new ScpiParameterWithIdentifier<M8000SymbolMappingE>(System, Identifier, ":DATA:LIN:PAM4:MAPP", M8000SymbolMappingE.NONE);

        /// <summary>
        /// Passes the string "00, 01, 10, 11" as its last argument.
        /// </summary>
        public IInstrumentParameter<string> CustomSymbolMapping =>
            new ScpiParameterWithIdentifier<string>(System, Identifier, ":DATA:LIN:PAM4:MAPP:CUST", "00, 01, 10, 11");

        #endregion

        #region PAM4 Out

        /// <summary>
        /// The PAM4 precoder mirrors the PAM3 one, with OFF as its enum member.
        /// </summary>
        public IInstrumentParameter<M8000PrecoderStateE> Pam4PreCoder =>
            new ScpiParameterWithIdentifier<M8000PrecoderStateE>(System, Identifier, ":DATA:LIN:PAM4:PREC:VAL", M8000PrecoderStateE.OFF);

        #endregion

        #region PAM4

        /// <summary>
        /// The PAM4 levels are int-typed with zeros. LEV2 is declared before LEV1, which has no
        /// effect on how each header is built.
        /// </summary>
        public IInstrumentParameterWithRange<int> Pam4Symbol2Level =>
            new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":DATA:LIN:PAM4:SYMB:LEV2", 0, 0, 0);

        /// <summary>
        /// Level 1 for PAM4, with the same int type and zero values as level 2.
        /// </summary>
        public IInstrumentParameterWithRange<int> Pam4Symbol1Level =>
            new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":DATA:LIN:PAM4:SYMB:LEV1", 0, 0, 0);

        #endregion
    }
}
