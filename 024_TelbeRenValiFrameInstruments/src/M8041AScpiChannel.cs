/*
 * Maps each setting, status flag and action of one instrument channel to a SCPI command path, and
 * hands out a wrapper that carries the owning system, this channel's identifier and that path.
 * Every property is expression-bodied, so each read of a parameter property constructs a new
 * wrapper. Status queries and actions come from GetInstance factories on each read. The wrappers
 * do the reads and writes; this class keeps no state beyond what the base stores. Event-status
 * members forward to the system, the two data-pattern members omit the identifier, and the F2
 * jitter state throws when read.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Implements many narrow channel interfaces at once, so a caller holding the channel through
    /// one of them sees only that interface's members. A member added to any of these interfaces
    /// needs a matching property here with its own SCPI path.
    /// </summary>
    public class M8041AScpiChannel : M8000ScpiWrapperGroup,
        ISignalStateScpiChannel, IInputSignalStateScpiChannel,
        IJitterScpiChannel, IRSscScpiChannel, ISRjScpiChannel,
        IAmplifierScpiChannel, IAmplifierWithoutCouplingScpiChannel,
        IInterferenceSourceScpiChannel, IAdjustableTransitionTimeScpiChannel,
        IIsiScpiChannel, IDeEmphasisScpiChannel, IDeEmphasisPresetsScpiChannel,
        IAmplitudeRangeScpiChannel, IF2JitterScpiChannel,
        IDelayScpiChannel, IErrorInsertionScpiChannel, IInputEqualizationPresetsScpiChannel,
        IComparatorScpiChannel, IComparatorSensitivityScpiChannel,
        IComparatorSquelchThresholdScpiChannel, IComparatorTerminatedScpiChannel,
        IDataInScpiChannel, IJitterSweepScpiChannel, ICdrCustomizableScpiChannel
    {
        /// <summary>
        /// Passes the system and identifier unchanged to the base. Every property below reads them
        /// back as System and Identifier when it builds its wrapper, so the identifier given here
        /// goes into each identifier-bound wrapper.
        /// </summary>
        public M8041AScpiChannel(CyroDex system, string identifier)
            : base(system, identifier)
        {
        }

        /// <summary>
        /// The event-status members read System's own members rather than building an
        /// identifier-bound wrapper. The channel identifier plays no part in them, and reading them
        /// through this channel goes through the same System getter as reading them from the system
        /// itself.
        /// </summary>
        public IInstrumentParameter<double> EventStatusEnable => System.EventStatusEnable;

        public IInstrumentParameter<int> EventStatusRegister => System.EventStatusRegister;

        /// <summary>
        /// OperationCompleteCommand is an Action and OperationComplete a Func&lt;bool&gt;. Both are
        /// fetched from System on each read of the property, and callers invoke the returned
        /// delegate to send the command or run the query.
        /// </summary>
        public Action OperationCompleteCommand => System.OperationCompleteCommand;

        public Func<bool> OperationComplete => System.OperationComplete;

        public IInstrumentParameter<int> StatusByte => System.StatusByte;

        /// <summary>
        /// Always false. F2JitterState below throws NotSupportedException on every read, so code
        /// holding an IF2JitterScpiChannel should check this flag before touching the state
        /// property. F2JitterAmplitude is built normally.
        /// </summary>
        public bool CanSetF2JitterState => false;


        //! ISignalStateScpiChannel
        public Func<bool> IsRunning =>
            ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:RUN");

        /// <summary>
        /// Each status flag is a Func&lt;bool&gt; from ScpiQueryWithIdentifier.GetInstance, built
        /// from the system, this channel's identifier and a path under STAT:INST. Callers get the
        /// boolean by invoking the returned delegate. WaitForRunning differs from IsRunning only by
        /// its trailing WAIT node.
        /// </summary>
        public Func<bool> WaitForRunning =>
            ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:RUN:WAIT");

        public Func<bool> HasClockLoss =>
            ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:CLOS");

        public Func<bool> HasOverload =>
            ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:OVER");

        public Func<bool> HasDataLoss =>
            ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:DLOS");

        public Func<bool> HasSyncLoss =>
            ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:SLOS");

        public Func<bool> HasSymbolAlignmentLoss =>
            ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:SAL");

        /// <summary>
        /// HasError closes the ISignalStateScpiChannel flags. IsCdrUnlocked just below uses the
        /// same STAT:INST subtree, extended with CDR:ULOC, but it belongs to the input-signal-state
        /// interface.
        /// </summary>
        public Func<bool> HasError =>
            ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:ERR");

        //! IInputSignalStateScpiChannel
        public Func<bool> IsCdrUnlocked =>
            ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:CDR:ULOC");

        //~

        public IInstrumentParameter<bool> OutputState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:STAT");

        /// <summary>
        /// Enum parameters pass one extra enum value after the path, DC here. Every non-ranged enum
        /// parameter in this class does this except AmplitudeRange and ClockOutputDivider, which
        /// pass none. The two ranged enum parameters pass three values.
        /// </summary>
        public IInstrumentParameter<M8000CouplingE> OutputCoupling =>
            new ScpiParameterWithIdentifier<M8000CouplingE>(System, Identifier, ":OUTP:COUP", M8000CouplingE.DC);

        /// <summary>
        /// TerminationModel and InputTerminationModel share the enum type and both pass BALanced,
        /// but they use OUTP:TCON and INP:TCON respectively. OutputPolarity and InputPolarity split
        /// in the same way between OUTP:POL and INP:POL. Keep each pair's paths distinct when
        /// editing.
        /// </summary>
        public IInstrumentParameter<M8000TerminationModelE> TerminationModel =>
            new ScpiParameterWithIdentifier<M8000TerminationModelE>(System, Identifier, ":OUTP:TCON", M8000TerminationModelE.BALanced);

        /// <summary>
        /// Ranged doubles built with only a path, like TerminationVoltage, pass no numbers after
        /// it. Amplitude is different: it passes 0, 0 and 1.2 after its path.
        /// </summary>
        public IInstrumentParameterWithRange<double> TerminationVoltage =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:TVOL");

        public IInstrumentParameter<M8000PolarityE> OutputPolarity =>
            new ScpiParameterWithIdentifier<M8000PolarityE>(System, Identifier, ":OUTP:POL", M8000PolarityE.NORMal);

        //! IAmplifierScpiChannel
        public IInstrumentParameterWithRange<double> Amplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:AMPL", 0d, 0d, 1.2);

        /// <summary>
        /// Offset, High and Low use the same ranged wrapper type as Amplitude above, with no
        /// numbers after the path. Only the constructor overload differs between them and
        /// Amplitude.
        /// </summary>
        public IInstrumentParameterWithRange<double> Offset =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:OFFS");

        public IInstrumentParameterWithRange<double> High =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:HIGH");

        public IInstrumentParameterWithRange<double> Low =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:LOW");
        //~

        //! IAmplifierWithoutCouplingScpiChannel
        public IInstrumentParameter<bool> AmplitudeAutoRange =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:VOLT:RANG:AUTO");

        /// <summary>
        /// AmplitudeRange is one of the two non-ranged enum parameters that pass no enum value.
        /// AmplitudeAutoRange above uses the same SOUR:VOLT:RANG path with an AUTO node appended.
        /// </summary>
        public IInstrumentParameter<M8000InstrumentDataOutAmpRangeE> AmplitudeRange =>
            new ScpiParameterWithIdentifier<M8000InstrumentDataOutAmpRangeE>(System, Identifier, ":SOUR:VOLT:RANG");

        /// <summary>
        /// CrossoverPoint sits in the OUTP:DATA subtree, as F2JitterAmplitude does, rather than
        /// under SOUR:VOLT with the level settings above. TransitionTime, which follows, passes
        /// STEep for all three of its values.
        /// </summary>
        public IInstrumentParameterWithRange<double> CrossoverPoint =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DATA:XOV");
        //~

        //! IAdjustableTransitionTimeScpiChannel

        public IInstrumentParameterWithRange<M8000TransitionTimeE> TransitionTime =>
            new ScpiParameterWithRangeAndIdentifier<M8000TransitionTimeE>(System, Identifier, ":SOUR:PULS:TRAN:FIX",
                M8000TransitionTimeE.STEep, M8000TransitionTimeE.STEep, M8000TransitionTimeE.STEep);

        //~

        //! IF2JitterScpiChannel
        public IInstrumentParameter<bool> F2JitterState => throw new NotSupportedException();

        /// <summary>
        /// Built normally, unlike F2JitterState just above, so amplitude access does not depend on
        /// the state property that throws.
        /// </summary>
        public IInstrumentParameterWithRange<double> F2JitterAmplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DATA:F2J");
        //~

        //! IJitterScpiChannel
        public IInstrumentParameter<M8000JitterUnitE> LowFrequencyJitterUnit =>
            new ScpiParameterWithIdentifier<M8000JitterUnitE>(System, Identifier, ":SOUR:JITT:LFR:UNIT", M8000JitterUnitE.UINTerval);

        /// <summary>
        /// The first low-frequency periodic tone uses the bare PER node and the second uses PER2.
        /// The high-frequency tones below use PER1 and PER2, so the paths cannot be derived from
        /// each other by swapping LFR and HFR. LowFrequencyJitterUnit above passes UINTerval.
        /// </summary>
        public IInstrumentParameter<bool> LowFrequencyPeriodicJitter1State =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:LFR:PER:STAT");

        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter1Amplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:PER:AMPL");

        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter1Frequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:PER:FREQ");

        public IInstrumentParameter<bool> LowFrequencyPeriodicJitter2State =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:LFR:PER2:STAT");

        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter2Amplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:PER2:AMPL");

        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter2Frequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:PER2:FREQ");

        /// <summary>
        /// The RSSC members share the LFR subtree with the low-frequency periodic tones, under
        /// their own RSSC node.
        /// </summary>
        public IInstrumentParameter<bool> RSscState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:LFR:RSSC:STAT");

        /// <summary>
        /// RSscAmplitude and RSscFrequency construct ranged wrappers but are declared as plain
        /// IInstrumentParameter&lt;double&gt;. Callers going through these properties see no range
        /// members without a cast.
        /// </summary>
        public IInstrumentParameter<double> RSscAmplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:RSSC:AMPL");

        public IInstrumentParameter<double> RSscFrequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:RSSC:FREQ");

        /// <summary>
        /// The high-frequency unit is set through its own HFR:UNIT path, separate from
        /// LowFrequencyJitterUnit. Both pass UINTerval after their paths.
        /// </summary>
        public IInstrumentParameter<M8000JitterUnitE> HighFrequencyJitterUnit =>
            new ScpiParameterWithIdentifier<M8000JitterUnitE>(System, Identifier, ":SOUR:JITT:HFR:UNIT", M8000JitterUnitE.UINTerval);

        public IInstrumentParameter<bool> HighFrequencyPeriodicJitter1State =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:PER1:STAT");

        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter1Amplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER1:AMPL");

        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter1Frequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER1:FREQ");

        public IInstrumentParameter<bool> HighFrequencyPeriodicJitter2State =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:PER2:STAT");

        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter2Amplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER2:AMPL");

        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter2Frequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER2:FREQ");

        /// <summary>
        /// The bounded uncorrelated jitter group sits under HFR:BUNC. It has a state, an amplitude
        /// and a frequency, plus three enum settings below for the polynomial, the PRBS data rate
        /// and the filter, which pass PRBS7, RATE625 and LP50.
        /// </summary>
        public IInstrumentParameter<bool> BoundedUncorrelatedJitterState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:BUNC:STAT");

        public IInstrumentParameterWithRange<double> BoundedUncorrelatedJitterAmplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:BUNC:AMPL");

        public IInstrumentParameterWithRange<double> BoundedUncorrelatedJitterFrequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:BUNC:FREQ");

        public IInstrumentParameter<M8000BUJPrbsTypeE> BoundedUncorrelatedJitterPolynom =>
            new ScpiParameterWithIdentifier<M8000BUJPrbsTypeE>(System, Identifier, ":SOUR:JITT:HFR:BUNC:PRBS", M8000BUJPrbsTypeE.PRBS7);

        public IInstrumentParameter<M8000BUJPRBSDataRateTypeE> BoundedUncorrelatedJitterPrbsDataRate =>
            new ScpiParameterWithIdentifier<M8000BUJPRBSDataRateTypeE>(System, Identifier, ":SOUR:JITT:HFR:BUNC:DRAT", M8000BUJPRBSDataRateTypeE.RATE625);

        public IInstrumentParameter<M8000BUJFilterTypeE> BoundedUncorrelatedJitterFilter =>
            new ScpiParameterWithIdentifier<M8000BUJFilterTypeE>(System, Identifier, ":SOUR:JITT:HFR:BUNC:FILT", M8000BUJFilterTypeE.LP50);

        public IInstrumentParameter<bool> RandomJitterState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:RAND:STAT");

        /// <summary>
        /// Random jitter amplitude passes 0, 0 and 0.0787 after its path, in the same positions as
        /// Amplitude's 0, 0 and 1.2.
        /// </summary>
        public IInstrumentParameterWithRange<double> RandomJitterAmplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:RAND:AMPL", 0d, 0d, 0.0787);

        /// <summary>
        /// All three enum values passed here are OFF, in the way TransitionTime passes STEep three
        /// times. The high-pass filter below is not ranged and passes a single OFF.
        /// </summary>
        public IInstrumentParameterWithRange<M8000RjLowPassFilterTypeE> RandomJitterLowPassFilter =>
            new ScpiParameterWithRangeAndIdentifier<M8000RjLowPassFilterTypeE>(System, Identifier, ":SOUR:JITT:HFR:RAND:FILT:LPAS",
                M8000RjLowPassFilterTypeE.OFF, M8000RjLowPassFilterTypeE.OFF, M8000RjLowPassFilterTypeE.OFF);

        public IInstrumentParameter<M8000RjHighPassFilterTypeE> RandomJitterHighPassFilter =>
            new ScpiParameterWithIdentifier<M8000RjHighPassFilterTypeE>(System, Identifier, ":SOUR:JITT:HFR:RAND:FILT:HPAS", M8000RjHighPassFilterTypeE.OFF);

        /// <summary>
        /// SRjState uses the HFR:SPEC node itself. Its amplitudes append AMPL1 and AMPL2, and its
        /// low-pass filter state appends FILT:LPAS:STAT.
        /// </summary>
        public IInstrumentParameter<bool> SRjState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:SPEC");

        public IInstrumentParameterWithRange<double> SRjAmplitude1 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:SPEC:AMPL1");

        public IInstrumentParameterWithRange<double> SRjAmplitude2 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:SPEC:AMPL2");

        public IInstrumentParameter<bool> SRjLowPassFilterState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:SPEC:FILT:LPAS:STAT");

        public IInstrumentParameter<bool> ExternalJitterState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:EXT:STAT");

        /// <summary>
        /// The jitter sweep members all sit under SOUR:JITT:SWE. JitterSweepSteps is a ranged int
        /// rather than a double, JitterSweepDataFile is a plain string parameter, and
        /// JitterSweepLevelMode passes CONStant.
        /// </summary>
        public IInstrumentParameter<bool> JitterSweepState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:SWE:STAT");

        public IInstrumentParameterWithRange<double> JitterSweepTime =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:SWE:TIME");

        public IInstrumentParameterWithRange<int> JitterSweepSteps =>
            new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":SOUR:JITT:SWE:STEP");

        public IInstrumentParameter<M8000JitterSweepAmplitudeModeE> JitterSweepLevelMode =>
            new ScpiParameterWithIdentifier<M8000JitterSweepAmplitudeModeE>(System, Identifier, ":SOUR:JITT:SWE:AMPL:MODE", M8000JitterSweepAmplitudeModeE.CONStant);

        public IInstrumentParameterWithRange<double> JitterSweepLevel =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:SWE:AMPL");

        public IInstrumentParameterWithRange<double> JitterSweepStartFrequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:SWE:FREQ:STAR");

        public IInstrumentParameterWithRange<double> JitterSweepStopFrequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:SWE:FREQ:STOP");

        public IInstrumentParameter<string> JitterSweepDataFile =>
            new ScpiParameterWithIdentifier<string>(System, Identifier, ":SOUR:JITT:SWE:DATA:FILE");

        /// <summary>
        /// JitterSweepDistance appends DIST to the STEP node that JitterSweepSteps uses, so the two
        /// share a path prefix. It passes EQUidistant after its path.
        /// </summary>
        public IInstrumentParameter<M8000JitterSweepDistanceE> JitterSweepDistance =>
            new ScpiParameterWithIdentifier<M8000JitterSweepDistanceE>(System, Identifier, ":SOUR:JITT:SWE:STEP:DIST", M8000JitterSweepDistanceE.EQUidistant);
        //~

        //! IErrorInsertionScpiChannel
        public IInstrumentParameter<bool> ErrorInsertionState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:EINS:STAT");

        /// <summary>
        /// ErrorInsertionRatio shares OUTP:EINS with the state above and passes RM1 after its path.
        /// </summary>
        public IInstrumentParameter<M8000ErrorAddRatio> ErrorInsertionRatio =>
            new ScpiParameterWithIdentifier<M8000ErrorAddRatio>(System, Identifier, ":OUTP:EINS:RAT", M8000ErrorAddRatio.RM1);

        /// <summary>
        /// Returns an Action from ScpiCommandWithIdentifier.GetInstance. Invoking the returned
        /// delegate is what issues OUTP:EINS:ONCE for this channel; reading the property alone does
        /// not.
        /// </summary>
        public Action InsertSingleBitError =>
            ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":OUTP:EINS:ONCE");

        /// <summary>
        /// Uses the same OUTP:EINS:ONCE path as InsertSingleBitError. The only difference is the
        /// factory class, ScpiCommandWithIdentifierWithoutErrorQuery, so choose between the two by
        /// that factory's behaviour, because the path gives no distinction.
        /// </summary>
        public Action InsertSingleBitErrorWithoutErrorQuery =>
            ScpiCommandWithIdentifierWithoutErrorQuery.GetInstance(System, Identifier, ":OUTP:EINS:ONCE");
        //~

        public IInstrumentParameter<M8000ClkOutputDividerE> ClockOutputDivider =>
            new ScpiParameterWithIdentifier<M8000ClkOutputDividerE>(System, Identifier, ":OUTP:DIV");
            
        //! IDelayScpiChannel
        public IInstrumentParameterWithRange<double> Delay =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:PULS:DEL");
        //~

        //! IIsiScpiChannel

        public IInstrumentParameter<bool> IsiState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:INT:ISYM:STAT");


        /// <summary>
        /// IsiState above and the ISI members down to IsiPreset all sit under SOUR:INT:ISYM.
        /// IsiMode passes PONE.
        /// </summary>
        public IInstrumentParameter<M8000IsiModeE> IsiMode =>
            new ScpiParameterWithIdentifier<M8000IsiModeE>(System, Identifier, ":SOUR:INT:ISYM:MODE", M8000IsiModeE.PONE);

        /// <summary>
        /// IsiFrequency1 and IsiFrequency2 pass identical numbers: 0, 1e9 and 1.6e10. Unlike the
        /// other ranged doubles here, their second number is not zero, and their first number, 0,
        /// is below it.
        /// </summary>
        public IInstrumentParameterWithRange<double> IsiFrequency1 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:ISYM:FREQ1", 0d, 1e9, 1.6e10);

        public IInstrumentParameterWithRange<double> IsiFrequency2 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:ISYM:FREQ2", 0d, 1e9, 1.6e10);

        /// <summary>
        /// The insertion losses pass 0, -25 and 0. Here the second number is negative and the third
        /// is zero, the opposite of the amplitudes' 0, 0 and a positive value.
        /// </summary>
        public IInstrumentParameterWithRange<double> IsiInsertionLoss1 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:ISYM:ILOS1", 0d, -25d, 0d);

        public IInstrumentParameterWithRange<double> IsiInsertionLoss2 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:ISYM:ILOS2", 0d, -25d, 0d);

        /// <summary>
        /// IsiPreset passes CUSTom after its path.
        /// </summary>
        public IInstrumentParameter<M8000InstrumentIsiPresetE> IsiPreset =>
            new ScpiParameterWithIdentifier<M8000InstrumentIsiPresetE>(System, Identifier, ":SOUR:INT:ISYM:PRES", M8000InstrumentIsiPresetE.CUSTom);

        //~

        //! IDeEmphasisScpiChannel

        public IInstrumentParameter<bool> DeEmphasisPresetEnable =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:DEEM:PRES:ENAB");

        /// <summary>
        /// DeEmphasisPreset is a ranged int that goes through DEEM:SEL:PRES.
        /// DeEmphasisPresetRegister below uses DEEM:PRES itself, with an int and a double[] as its
        /// type arguments, so the two preset paths are not interchangeable.
        /// </summary>
        public IInstrumentParameterWithRange<int> DeEmphasisPreset =>
            new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":OUTP:DEEM:SEL:PRES");

        public IInstrumentParameter<M8000DeEmphasisUnitE> DeEmphasisUnit =>
            new ScpiParameterWithIdentifier<M8000DeEmphasisUnitE>(System, Identifier, ":OUTP:DEEM:UNIT", M8000DeEmphasisUnitE.DB);

        /// <summary>
        /// Two pre-cursor taps and five post-cursor taps each have their own ranged double and
        /// numbered path. DeEmphasisUnit above passes DB after its path.
        /// </summary>
        public IInstrumentParameterWithRange<double> DeEmphasisPreCursor1 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:PREC1");

        public IInstrumentParameterWithRange<double> DeEmphasisPreCursor2 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:PREC2");

        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor1 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST1");

        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor2 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST2");

        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor3 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST3");

        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor4 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST4");

        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor5 =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST5");


        //~

        //! IDeEmphasisPresetsScpiChannel

        public IInstrumentParameter<int, double[]> DeEmphasisPresetRegister =>
            new ScpiParameterWithIdentifier<int, double[]>(System, Identifier, ":OUTP:DEEM:PRES");

        /// <summary>
        /// DeEmphasisPresetRegister just above is the only identifier-bound parameter here with two
        /// type arguments. The sign list is a string array reached through DEEM:CONF:SIGN.
        /// </summary>
        public IInstrumentParameter<string[]> DeEmphasisSignList =>
            new ScpiParameterWithIdentifier<string[]>(System, Identifier, ":OUTP:DEEM:CONF:SIGN");

        //~

        //! IInterferenceSourceScpiChannel
        public IInstrumentParameter<bool> CommonModeInterferenceState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:INT:CMOD:STAT");

        /// <summary>
        /// Common-mode amplitude passes 0, 0 and 0.6, and differential-mode amplitude below passes
        /// 0, 0 and 0.36. Both source settings pass LFRequency.
        /// </summary>
        public IInstrumentParameterWithRange<double> CommonModeInterferenceAmplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:CMOD:AMPL", 0d, 0d, 0.6);

        public IInstrumentParameter<M8000InterferenceFrequenceSourceE> CommonModeInterferenceSource =>
            new ScpiParameterWithIdentifier<M8000InterferenceFrequenceSourceE>(System, Identifier, ":SOUR:INT:CMOD:SOUR", M8000InterferenceFrequenceSourceE.LFRequency);

        public IInstrumentParameter<bool> DifferentialModeInterferenceState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:INT:DMOD:STAT");

        public IInstrumentParameterWithRange<double> DifferentialModeInterferenceAmplitude =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:DMOD:AMPL", 0d, 0d, 0.36);

        public IInstrumentParameter<M8000InterferenceFrequenceSourceE> DifferentialModeInterferenceSource =>
            new ScpiParameterWithIdentifier<M8000InterferenceFrequenceSourceE>(System, Identifier, ":SOUR:INT:DMOD:SOUR", M8000InterferenceFrequenceSourceE.LFRequency);

        /// <summary>
        /// InterferenceHighFrequency and InterferenceLowFrequency sit directly under SOUR:INT. The
        /// mode-specific members above carry a CMOD or DMOD node, but these two do not.
        /// </summary>
        public IInstrumentParameterWithRange<double> InterferenceHighFrequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:HFR");

        public IInstrumentParameterWithRange<double> InterferenceLowFrequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:LFR");
        //~

        public IInstrumentParameterWithRange<double> InputSamplingEdgeDelay =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":INP:DEL");

        /// <summary>
        /// InputSamplingEdgeDelay above and the comparator settings from here to
        /// InputTerminationModel all use the INP subtree. They mirror output-side members such as
        /// OutputPolarity and OutputCoupling, which use OUTP.
        /// </summary>
        public IInstrumentParameter<M8000PolarityE> InputPolarity =>
            new ScpiParameterWithIdentifier<M8000PolarityE>(System, Identifier, ":INP:POL", M8000PolarityE.NORMal);

        public IInstrumentParameter<M8000SensitivityE> InputSensitivity =>
            new ScpiParameterWithIdentifier<M8000SensitivityE>(System, Identifier, ":INP:SENS", M8000SensitivityE.NORMal);

        public IInstrumentParameter<M8000SquelchThresholdModeE> InputSquelchThresholdMode =>
            new ScpiParameterWithIdentifier<M8000SquelchThresholdModeE>(System, Identifier, ":INP:SQUE:MOD", M8000SquelchThresholdModeE.AUTO);

        /// <summary>
        /// InputSquelchThresholdValue is a plain double parameter with no range members.
        /// InputSquelchThresholdMode just above passes AUTO after its path.
        /// </summary>
        public IInstrumentParameter<double> InputSquelchThresholdValue =>
            new ScpiParameterWithIdentifier<double>(System, Identifier, ":INP:SQUE:VAL");

        public IInstrumentParameter<M8000CouplingE> InputCoupling =>
            new ScpiParameterWithIdentifier<M8000CouplingE>(System, Identifier, ":INP:COUP", M8000CouplingE.DC);

        /// <summary>
        /// InputCompareMode passes SENormal. InputCoupling above reuses the coupling enum and the
        /// DC value of OutputCoupling, but with the INP:COUP path.
        /// </summary>
        public IInstrumentParameter<M8000InputCompareModeE> InputCompareMode =>
            new ScpiParameterWithIdentifier<M8000InputCompareModeE>(System, Identifier, ":INP:CMOD", M8000InputCompareModeE.SENormal);

        public IInstrumentParameterWithRange<double> InputCommonModeVoltage =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":INP:CMV");

        public IInstrumentParameter<M8000TerminationModelE> InputTerminationModel =>
            new ScpiParameterWithIdentifier<M8000TerminationModelE>(System, Identifier, ":INP:TCON", M8000TerminationModelE.BALanced);

        //! IDataInScpiChannel
        public IInstrumentParameter<ErrorRatios> InstantaneousBitErrorRate =>
            new ScpiParameterWithIdentifier<ErrorRatios>(System, Identifier, ":FETCH:IBER");

        /// <summary>
        /// InstantaneousBitErrorRate above and BitCounter here are typed as ErrorRatios and
        /// Counters. This class does no parsing, so the FETCH replies reach callers as those types
        /// through the wrappers.
        /// </summary>
        public IInstrumentParameter<Counters> BitCounter =>
            new ScpiParameterWithIdentifier<Counters>(System, Identifier, ":FETCH:BCO");
        //~

        public Action SynchronizeOnce =>
            ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":DATA:SYNC:ONCE");

        /// <summary>
        /// SynchronizeOnce above is an Action for DATA:SYNC:ONCE. SyncType passes AUTO, SyncMode
        /// passes NORMal, and SyncLossThreshold is a ranged double under the same DATA:SYNC prefix.
        /// </summary>
        public IInstrumentParameter<M8000SyncTypeE> SyncType =>
            new ScpiParameterWithIdentifier<M8000SyncTypeE>(System, Identifier, ":DATA:SYNC:TYPE", M8000SyncTypeE.AUTO);

        public IInstrumentParameterWithRange<double> SyncLossThreshold =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":DATA:SYNC:THR");

        public IInstrumentParameter<M8000SyncModeE> SyncMode =>
            new ScpiParameterWithIdentifier<M8000SyncModeE>(System, Identifier, ":DATA:SYNC:MODE", M8000SyncModeE.NORMal);

        /// <summary>
        /// The four alignment actions share INP:ALIG:EYE and differ in their final nodes: AUTO,
        /// ACEN, TCEN and ABOR. AlignmentBerThreshold uses the same prefix with THR.
        /// </summary>
        public Action AutoAlignFull =>
            ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":INP:ALIG:EYE:AUTO");

        public Action AutoAlignVoltage =>
            ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":INP:ALIG:EYE:ACEN");

        public Action AutoAlignTime =>
            ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":INP:ALIG:EYE:TCEN");

        public Action AutoAlignAbort =>
            ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":INP:ALIG:EYE:ABOR");

        public IInstrumentParameterWithRange<double> AlignmentBerThreshold =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":INP:ALIG:EYE:THR");

        /// <summary>
        /// DataPackedBitsPerByte and DataPattern are built from System alone, with no Identifier,
        /// using ScpiParameterWithRange and ScpiParameter. This channel's identifier is in neither
        /// wrapper, so every channel of the same system builds the same two from the same
        /// arguments.
        /// </summary>
        public IInstrumentParameterWithRange<int> DataPackedBitsPerByte =>
            new ScpiParameterWithRange<int>(System, ":DATA:PATT:PACK");

        /// <summary>
        /// DataPattern's wrapper has four type arguments: a string, two ints and a byte[].
        /// DataPackedBitsPerByte above is a ranged int under the same DATA:PATT prefix.
        /// InputEqualization, which follows, passes OFF.
        /// </summary>
        public IInstrumentParameter<string, int, int, byte[]> DataPattern =>
            new ScpiParameter<string, int, int, byte[]>(System, ":DATA:PATT:IDAT");

        //! IInputEqualizationPresetsScpiChannel

        public IInstrumentParameter<M8000InputEqualizationE> InputEqualization =>
            new ScpiParameterWithIdentifier<M8000InputEqualizationE>(System, Identifier, ":INP:EQU", M8000InputEqualizationE.OFF);

        //~

        //! ICdrCustomizableScpiChannel

        public IInstrumentParameter<bool> CdrState =>
            new ScpiParameterWithIdentifier<bool>(System, Identifier, ":INP:CDR:STAT");

        /// <summary>
        /// CdrState above and the clock-recovery members that follow all sit under INP:CDR.
        /// CdrLoopOrder passes FIRSt and CdrControl passes MANual after their paths.
        /// </summary>
        public IInstrumentParameter<M8000CdrLoopOrderE> CdrLoopOrder =>
            new ScpiParameterWithIdentifier<M8000CdrLoopOrderE>(System, Identifier, ":INP:CDR:LORD", M8000CdrLoopOrderE.FIRSt);

        public IInstrumentParameter<M8000CdrControlE> CdrControl =>
            new ScpiParameterWithIdentifier<M8000CdrControlE>(System, Identifier, ":INP:CDR:CTRL", M8000CdrControlE.MANual);

        /// <summary>
        /// First-order members use the FIRS node and second-order members use SEC. The property
        /// names differ, TransitionTimeDensity against TransitionDensity, although both paths end
        /// in TDEN.
        /// </summary>
        public IInstrumentParameterWithRange<double> CdrFirstOrderTransitionTimeDensity =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":INP:CDR:FIRS:TDEN");

        public IInstrumentParameterWithRange<double> CdrFirstOrderLoopBandwidth =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":INP:CDR:FIRS:LBAN");

        public IInstrumentParameterWithRange<double> CdrSecondOrderTransitionDensity =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":INP:CDR:SEC:TDEN");

        public IInstrumentParameterWithRange<double> CdrSecondOrderLoopBandwidth =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":INP:CDR:SEC:LBAN");

        /// <summary>
        /// The second-order parameter domain passes TIME. Peaking, natural frequency and damping
        /// factor below are separate ranged doubles under SEC, ending in PEAK, NFR and DFAC.
        /// </summary>
        public IInstrumentParameter<M8000CdrParameterDomainE> CdrSecondOrderParameterDomain =>
            new ScpiParameterWithIdentifier<M8000CdrParameterDomainE>(System, Identifier, ":INP:CDR:SEC:PDOM", M8000CdrParameterDomainE.TIME);

        public IInstrumentParameterWithRange<double> CdrSecondOrderPeaking =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":INP:CDR:SEC:PEAK");

        public IInstrumentParameterWithRange<double> CdrSecondOrderNaturalFrequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":INP:CDR:SEC:NFR");

        public IInstrumentParameterWithRange<double> CdrSecondOrderDampingFactor =>
            new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":INP:CDR:SEC:DFAC");

        //~
    }
}
