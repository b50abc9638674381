using System;
using System.Diagnostics.CodeAnalysis;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// M8062Aモジュールのチャネルです。
    /// </summary>
    public class M8062AScpiChannel : M8000ScpiWrapperGroup,
        ISignalStateScpiChannel,
        IInputSignalStateScpiChannel,
        IJitterScpiChannel,
        IRSscScpiChannel,
        ISRjScpiChannel,
        IAmplifierScpiChannel,
        IAmplifierWithoutCouplingScpiChannel,
        IInterferenceAmplifierScpiChannel,
        IAdjustableTransitionTimeScpiChannel,
        IIsiScpiChannel,
        IDeEmphasisScpiChannel,
        IDeEmphasisPresetsScpiChannel,
        IAmplitudeRangeScpiChannel,
        IF2JitterScpiChannel,
        IDelayScpiChannel,
        IElectricalIdleScpiChannel,
        IErrorInsertionScpiChannel,
        IInputEqualizationPresetsScpiChannel,
        IComparatorScpiChannel,
        IComparatorSensitivityScpiChannel,
        IDataInScpiChannel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public M8062AScpiChannel(CyroDex system, string identifier) : base(system, identifier)
        {
        }

        #region 規定義コマンド／クエリ／パラメータ

        /// <inheritdoc/>
        public IInstrumentParameter<double> EventStatusEnable => System.EventStatusEnable;

        /// <inheritdoc/>
        public IInstrumentParameter<int> EventStatusRegister => System.EventStatusRegister;

        /// <inheritdoc/>
        public Action OperationCompleteCommand => System.OperationCompleteCommand;

        /// <inheritdoc/>
        public Func<bool> OperationComplete => System.OperationComplete;

        /// <inheritdoc/>
        public IInstrumentParameter<int> StatusByte => System.StatusByte;

        #endregion

        #region VED1114F-322

        /// <inheritdoc/>
        [NotNull]
        public Func<bool> IsRunning => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:RUN", false);

        /// <inheritdoc/>
        [NotNull]
        public Func<bool> WaitForRunning => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:RUN:WAIT", false);

        /// <inheritdoc/>
        [NotNull]
        public Func<bool> HasClockLoss => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:CLOS", false);

        /// <inheritdoc/>
        [NotNull]
        public Func<bool> HasOverload => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:OVER", false);

        /// <inheritdoc/>
        [NotNull]
        public Func<bool> HasDataLoss => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:DLOS", false);

        /// <inheritdoc/>
        [NotNull]
        public Func<bool> HasSyncLoss => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:SLOS", false);

        /// <inheritdoc/>
        [NotNull]
        public Func<bool> HasSymbolAlignmentLoss => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:SAL", false);

        /// <inheritdoc/>
        [NotNull]
        public Func<bool> HasError => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:ERR", false);

        /// <inheritdoc/>
        [NotNull]
        public Func<bool> IsCdrUnlocked => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:CDR:ULOC", false);

        #endregion

        #region VED1114F-314

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> OutputState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000CouplingE> OutputCoupling => new ScpiParameterWithIdentifier<M8000CouplingE>(System, Identifier, ":OUTP:COUP", M8000CouplingE.DC);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000TerminationModelE> TerminationModel => new ScpiParameterWithIdentifier<M8000TerminationModelE>(System, Identifier, ":OUTP:TCON", M8000TerminationModelE.BALanced);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> TerminationVoltage => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:TVOL", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000PolarityE> OutputPolarity => new ScpiParameterWithIdentifier<M8000PolarityE>(System, Identifier, ":OUTP:POL", M8000PolarityE.NORMal);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> Amplitude => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:AMPL", 0, 0, 1.2);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> Offset => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:OFFS", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> High => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:HIGH", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> Low => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:LOW", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> AmplitudeAutoRange => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:VOLT:RANG:AUTO", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000InstrumentDataOutAmpRangeE> AmplitudeRange => new ScpiParameterWithIdentifier<M8000InstrumentDataOutAmpRangeE>(System, Identifier, ":SOUR:VOLT:RANG", default);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> CrossoverPoint => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DATA:XOV", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<M8000TransitionTimeE> TransitionTime => new ScpiParameterWithRangeAndIdentifier<M8000TransitionTimeE>(System, Identifier, ":SOUR:PULS:TRAN:FIX", M8000TransitionTimeE.STEep, M8000TransitionTimeE.STEep, M8000TransitionTimeE.STEep);

        #endregion

        #region VED1114F-316

        /// <inheritdoc/>
        public bool CanSetF2JitterState => false;

        /// <inheritdoc/>
        public IInstrumentParameter<bool> F2JitterState => throw new NotSupportedException();

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> F2JitterAmplitude => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DATA:F2J", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000JitterUnitE> LowFrequencyJitterUnit => new ScpiParameterWithIdentifier<M8000JitterUnitE>(System, Identifier, ":SOUR:JITT:LFR:UNIT", M8000JitterUnitE.UINTerval);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> LowFrequencyPeriodicJitter1State => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:LFR:PER:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter1Amplitude => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:PER:AMPL", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter1Frequency => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:PER:FREQ", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> LowFrequencyPeriodicJitter2State => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:LFR:PER2:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter2Amplitude => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:PER2:AMPL", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter2Frequency => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:PER2:FREQ", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> RSscState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:LFR:RSSC:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<double> RSscAmplitude => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:RSSC:AMPL", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<double> RSscFrequency => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:LFR:RSSC:FREQ", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000JitterUnitE> HighFrequencyJitterUnit => new ScpiParameterWithIdentifier<M8000JitterUnitE>(System, Identifier, ":SOUR:JITT:HFR:UNIT", M8000JitterUnitE.UINTerval);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> HighFrequencyPeriodicJitter1State => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:PER1:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter1Amplitude => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER1:AMPL", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter1Frequency => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER1:FREQ", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> HighFrequencyPeriodicJitter2State => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:PER2:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter2Amplitude => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER2:AMPL", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter2Frequency => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:PER2:FREQ", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> BoundedUncorrelatedJitterState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:BUNC:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> BoundedUncorrelatedJitterAmplitude => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:BUNC:AMPL", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> BoundedUncorrelatedJitterFrequency => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:BUNC:FREQ", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000BUJPrbsTypeE> BoundedUncorrelatedJitterPolynom => new ScpiParameterWithIdentifier<M8000BUJPrbsTypeE>(System, Identifier, ":SOUR:JITT:HFR:BUNC:PRBS", M8000BUJPrbsTypeE.PRBS7);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000BUJPRBSDataRateTypeE> BoundedUncorrelatedJitterPrbsDataRate => new ScpiParameterWithIdentifier<M8000BUJPRBSDataRateTypeE>(System, Identifier, ":SOUR:JITT:HFR:BUNC:DRAT", M8000BUJPRBSDataRateTypeE.RATE625);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000BUJFilterTypeE> BoundedUncorrelatedJitterFilter => new ScpiParameterWithIdentifier<M8000BUJFilterTypeE>(System, Identifier, ":SOUR:JITT:HFR:BUNC:FILT", M8000BUJFilterTypeE.LP50);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> RandomJitterState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:RAND:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> RandomJitterAmplitude => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:RAND:AMPL", 0, 0, 0.0783);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<M8000RjLowPassFilterTypeE> RandomJitterLowPassFilter => new ScpiParameterWithRangeAndIdentifier<M8000RjLowPassFilterTypeE>(System, Identifier, ":SOUR:JITT:HFR:RAND:FILT:LPAS", M8000RjLowPassFilterTypeE.OFF, M8000RjLowPassFilterTypeE.OFF, M8000RjLowPassFilterTypeE.OFF);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000RjHighPassFilterTypeE> RandomJitterHighPassFilter => new ScpiParameterWithIdentifier<M8000RjHighPassFilterTypeE>(System, Identifier, ":SOUR:JITT:HFR:RAND:FILT:HPAS", M8000RjHighPassFilterTypeE.OFF);

        /// <inheritdoc/>
        public IInstrumentParameter<bool> SRjState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:SPEC", false);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> SRjAmplitude1 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:SPEC:AMPL1", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> SRjAmplitude2 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:HFR:SPEC:AMPL2", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameter<bool> SRjLowPassFilterState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:SPEC:FILT:LPAS:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> ExternalJitterState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:HFR:EXT:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> JitterSweepState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:JITT:SWE:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> JitterSweepTime => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:SWE:TIME", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<int> JitterSweepSteps => new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":SOUR:JITT:SWE:STEP", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000JitterSweepAmplitudeModeE> JitterSweepLevelMode => new ScpiParameterWithIdentifier<M8000JitterSweepAmplitudeModeE>(System, Identifier, ":SOUR:JITT:SWE:AMPL:MODE", M8000JitterSweepAmplitudeModeE.CONStant);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> JitterSweepLevel => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:SWE:AMPL", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> JitterSweepStartFrequency => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:SWE:FREQ:STAR", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> JitterSweepStopFrequency => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:JITT:SWE:FREQ:STOP", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<string> JitterSweepDataFile => new ScpiParameterWithIdentifier<string>(System, Identifier, ":SOUR:JITT:SWE:DATA:FILE", null);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000JitterSweepDistanceE> JitterSweepDistance => new ScpiParameterWithIdentifier<M8000JitterSweepDistanceE>(System, Identifier, ":SOUR:JITT:SWE:STEP:DIST", M8000JitterSweepDistanceE.EQUidistant);

        #endregion

        #region VED1114F-317

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> ErrorInsertionState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:EINS:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000ErrorAddRatio> ErrorInsertionRatio => new ScpiParameterWithIdentifier<M8000ErrorAddRatio>(System, Identifier, ":OUTP:EINS:RAT", M8000ErrorAddRatio.RM1);

        /// <inheritdoc/>
        [NotNull]
        public Action InsertSingleBitError => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":OUTP:EINS:ONCE");

        /// <inheritdoc/>
        [NotNull]
        public Action InsertSingleBitErrorWithoutErrorQuery => ScpiCommandWithIdentifierWithoutErrorQuery.GetInstance(System, Identifier, ":OUTP:EINS:ONCE");

        #endregion

        #region VED1114F-319

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000ClkOutputDividerE> ClockOutputDivider => new ScpiParameterWithIdentifier<M8000ClkOutputDividerE>(System, Identifier, ":OUTP:DIV", default);

        #endregion

        #region VED1114F-321

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> Delay => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:PULS:DEL", 0, 0, 0);

        #endregion

        #region VED1114F-323

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> IsiState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:INT:ISYM:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000IsiModeE> IsiMode => new ScpiParameterWithIdentifier<M8000IsiModeE>(System, Identifier, ":SOUR:INT:ISYM:MODE", M8000IsiModeE.PONE);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> IsiFrequency1 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:ISYM:FREQ1", 0, 1e9, 1.6e10);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> IsiFrequency2 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:ISYM:FREQ2", 0, 1e9, 1.6e10);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> IsiInsertionLoss1 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:ISYM:ILOS1", 0, -25, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> IsiInsertionLoss2 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:ISYM:ILOS2", 0, -25, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000InstrumentIsiPresetE> IsiPreset => new ScpiParameterWithIdentifier<M8000InstrumentIsiPresetE>(System, Identifier, ":SOUR:INT:ISYM:PRES", M8000InstrumentIsiPresetE.CUSTom);

        #endregion

        #region VED1114F-324

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> DeEmphasisPresetEnable => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":OUTP:DEEM:PRES:ENAB", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<int> DeEmphasisPreset => new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":OUTP:DEEM:SEL:PRES", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000DeEmphasisUnitE> DeEmphasisUnit => new ScpiParameterWithIdentifier<M8000DeEmphasisUnitE>(System, Identifier, ":OUTP:DEEM:UNIT", M8000DeEmphasisUnitE.DB);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> DeEmphasisPreCursor1 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:PREC1", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> DeEmphasisPreCursor2 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:PREC2", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor1 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST1", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor2 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST2", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor3 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST3", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor4 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST4", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> DeEmphasisPostCursor5 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":OUTP:DEEM:POST5", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<int, double[]> DeEmphasisPresetRegister => new ScpiParameterWithIdentifier<int, double[]>(System, Identifier, ":OUTP:DEEM:PRES", null);

        #endregion

        #region VED1114F-325

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> CommonModeInterferenceState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:INT:CMOD:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> CommonInterferenceGain => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:CMOD:GAIN", 1, 0, 1);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<bool> DifferentialModeInterferenceState => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:INT:DMOD:STAT", false);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> DifferentialModeInterferenceGain => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:DMOD:GAIN", 0, 0, 0);

        #endregion

        #region VED1114F-326

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<ElectricalIdleStateE> ElectricalIdleState => new ScpiParameterWithIdentifier<ElectricalIdleStateE>(System, Identifier, ":OUTP:EIDL:STAT", ElectricalIdleStateE.OFF);

        #endregion

        #region VED1114F-328

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> InputSamplingEdgeDelay => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":INP:DEL", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000PolarityE> InputPolarity => new ScpiParameterWithIdentifier<M8000PolarityE>(System, Identifier, ":INP:POL", M8000PolarityE.NORMal);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000InputCompareModeE> InputCompareMode => new ScpiParameterWithIdentifier<M8000InputCompareModeE>(System, Identifier, ":INP:CMOD", M8000InputCompareModeE.SENormal);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000SensitivityE> InputSensitivity => new ScpiParameterWithIdentifier<M8000SensitivityE>(System, Identifier, ":INP:SENS", M8000SensitivityE.NORMal);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<ErrorRatios> InstantaneousBitErrorRate => new ScpiParameterWithIdentifier<ErrorRatios>(System, Identifier, ":FETCH:IBER", null);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<Counters> BitCounter => new ScpiParameterWithIdentifier<Counters>(System, Identifier, ":FETCH:BCO", null);

        #endregion

        #region VED1114F-330

        /// <inheritdoc/>
        [NotNull]
        public Action SynchronizeOnce => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":DATA:SYNC:ONCE");

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000SyncTypeE> SyncType => new ScpiParameterWithIdentifier<M8000SyncTypeE>(System, Identifier, ":DATA:SYNC:TYPE", M8000SyncTypeE.AUTO);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> SyncLossThreshold => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":DATA:SYNC:THR", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000SyncModeE> SyncMode => new ScpiParameterWithIdentifier<M8000SyncModeE>(System, Identifier, ":DATA:SYNC:MODE", M8000SyncModeE.NORMal);

        #endregion

        #region VED1114F-331

        /// <inheritdoc/>
        [NotNull]
        public Action AutoAlignFull => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":INP:ALIG:EYE:AUTO");

        /// <inheritdoc/>
        [NotNull]
        public Action AutoAlignVoltage => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":INP:ALIG:EYE:ACEN");

        /// <inheritdoc/>
        [NotNull]
        public Action AutoAlignTime => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":INP:ALIG:EYE:TCEN");

        /// <inheritdoc/>
        [NotNull]
        public Action AutoAlignAbort => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":INP:ALIG:EYE:ABOR");

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<double> AlignmentBerThreshold => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":INP:ALIG:EYE:THR", 0, 0, 0);

        #endregion

        #region VED1114F-333

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameterWithRange<int> DataPackedBitsPerByte => new ScpiParameterWithRange<int>(System, ":DATA:PATT:PACK", 0, 0, 0);

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<string, int, int, byte[]> DataPattern => new ScpiParameter<string, int, int, byte[]>(System, ":DATA:PATT:IDAT", null);

        #endregion

        #region VED1114F-336

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000InputEqualizationE> InputEqualization => new ScpiParameterWithIdentifier<M8000InputEqualizationE>(System, Identifier, ":INP:EQU", M8000InputEqualizationE.OFF);

        #endregion

        #region VED1114F-337

        /// <inheritdoc/>
        [NotNull]
        public IInstrumentParameter<M8000ClockTypeE> ClockSource => new ScpiParameterWithIdentifier<M8000ClockTypeE>(System, Identifier, ":CLOC:SOUR", M8000ClockTypeE.CDR);

        /// <inheritdoc/>
        [NotNull]
        public Action OptimizeCdr => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":INP:CDR:JTF:OPT");

        #endregion
    }
}
