/*
 * Exposes one instrument channel as typed properties, each binding a fixed text command to the
 * system and channel identifier given to the constructor and kept by the base class. Settings come
 * back as parameter objects, status checks as parameterless functions that return a value, and
 * one-shot commands as actions. The caller reads, writes or invokes whatever comes back. Every
 * getter builds a fresh object, so the class keeps no cache or state of its own. Members are
 * grouped into regions that match the interfaces the class implements.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Adds to the clock-generator base the members its listed interfaces require, so callers can
    /// reach any of them through those interface types as well as through this class.
    /// </summary>
    public class M8009AScpiChannel : M8000ClkGenScpiChannel,
                                     IAmplifierWithoutCouplingScpiChannel,
                                     IJitterScpiChannel,
                                     IDelayScpiChannel,
                                     IM8009ClkDividerScpiChannel,
                                     IPrimarySystemScpiChannel,
                                     ISignalStateScpiChannel,
                                     IInputSignalStateScpiChannel,
                                     ISegmentedArbitrarySscProfileScpiChannel
    {
        /// <summary>
        /// Keeps no fields of its own: system and identifier go to the base, and every member below
        /// reads them back through System and Identifier, so all commands here target that one
        /// channel.
        /// </summary>
        public M8009AScpiChannel(CyroDex system, String identifier) : base(system, identifier)
        {
        }

        #region Trigger Input channel

        #region State registers

        /// <summary>
        /// Status queries come back as Func&lt;bool&gt;. Reading the property yields only the
        /// delegate, and the bool appears when the caller invokes it. Each query uses its own
        /// subcommand under :STAT:INST.
        /// </summary>
        public Func<bool> IsRunning => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier,
                                                                                 ":STAT:INST:RUN", false);

        /// <summary>
        /// Has the same shape as IsRunning but is bound to the RUN:WAIT subcommand, so it is a
        /// separate query and not a loop around IsRunning.
        /// </summary>
        public Func<bool> WaitForRunning => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier,
                                                                                      ":STAT:INST:RUN:WAIT", false);

        /// <summary>
        /// Clock loss, overload, data loss, sync loss, symbol-alignment loss, error and CDR unlock
        /// each map to one status subcommand. No member here combines them, so a caller wanting an
        /// overall picture must invoke each query in turn.
        /// </summary>
        public Func<bool> HasClockLoss => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier,
                                                                                    ":STAT:INST:CLOS", false);

        public Func<bool> HasOverload => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:OVER", false);

        public Func<bool> HasDataLoss => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:DLOS", false);

        public Func<bool> HasSyncLoss => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier,
                                                                                   ":STAT:INST:SLOS", false);

        public Func<bool> HasSymbolAlignmentLoss => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier,
                                                                                              ":STAT:INST:SAL", false);

        public Func<bool> HasError => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier, ":STAT:INST:ERR", false);

        public Func<bool> IsCdrUnlocked => ScpiQueryWithIdentifier.GetInstance<bool>(System, Identifier,
                                                                                     ":STAT:INST:CDR:ULOC", false);

        #endregion

        #endregion

        #region Primary, IPrimarySystemScpiChannel

        /// <summary>
        /// These are the global jitter, output and SSC switches. Each access builds a new parameter
        /// object, but every one built is bound to the same command and channel.
        /// </summary>
        public IInstrumentParameter<Boolean> GlobalJitterState =>
            new ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":SOUR:JITT:GLOB:STAT", false);

        public IInstrumentParameter<Boolean> GlobalOutputState =>
            new ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":OUTP:GLOB:STAT", false);

        public IInstrumentParameter<Boolean> GlobalSscState =>
            new ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":SOUR:SSCL:GLOB:STAT", false);

        #endregion

        #region Clock State, ISignalStateScpiChannel

        /// <summary>
        /// Despite its name, this property is bound to the SSC locking state command, the same
        /// subsystem as the segmented settings below.
        /// </summary>
        public IInstrumentParameter<bool> ClockOutputState => new ScpiParameterWithIdentifier<bool>(
            System,
            Identifier,
            ":SOURce:SSCLocking:STATe",
            false);


        /// <summary>
        /// Unlike its boolean neighbours, this passes true as the last constructor argument, while
        /// the others in this group pass false.
        /// </summary>
        public IInstrumentParameter<bool> ClockShapeTriangularModulationState => new ScpiParameterWithIdentifier<bool>(
            System,
            Identifier,
            ":SOURce:SSCLocking:SEGMented:SSCProfile:TRIangular:STATe",
            true);

        /// <summary>
        /// Shape is an enum parameter whose last argument is USB10.
        /// </summary>
        public IInstrumentParameter<M8000ClockShapeE> ClockShape => new ScpiParameterWithIdentifier<M8000ClockShapeE>(
            System,
            Identifier,
            ":SOURce:SSCLocking:SEGMented:SHAPe",
            M8000ClockShapeE.USB10);

        public IInstrumentParameter<bool> SegmentLoop => new ScpiParameterWithIdentifier<bool>(
            System,
            Identifier,
            ":SOURce:SSCLocking:SEGMented:LOOP:STATe",
            false);

        /// <summary>
        /// Test point follows the same enum pattern, with TP3P as its last argument.
        /// </summary>
        public IInstrumentParameter<M8000TestPointE> TestPoint => new
            ScpiParameterWithIdentifier<M8000TestPointE>(
                System,
                Identifier,
                ":SOURce:SSCLocking:SEGMented:TP",
                M8000TestPointE.TP3P);

        // Modulation group
        public IInstrumentParameter<Double> InitialSscDeviation => new
            ScpiParameterWithIdentifier<Double>(
                System,
                Identifier,
                ":SOURce:SSCLocking:SEGMented:INTDeviation ",
                0.0003);

        /// <summary>
        /// Peak-to-peak deviation, minimum deviation and overshoot are plain doubles on the
        /// segmented subsystem. The numbers passed here (0.0056, -0.0053, 0.0016) are each
        /// property's last constructor argument, and this class does not check them against each
        /// other.
        /// </summary>
        public IInstrumentParameter<Double> SscDeviationPeakToPeak => new
            ScpiParameterWithIdentifier<Double>(
                System,
                Identifier,
                ":SOURce:SSCLocking:SEGMented:DEViation ",
                0.0056);

        public IInstrumentParameter<Double> MinSscDeviation => new
            ScpiParameterWithIdentifier<Double>(
                System,
                Identifier,
                ":SOURce:SSCLocking:SEGMented:MINDeviation ",
                -0.0053);

        public IInstrumentParameter<Double> Overshoot => new
            ScpiParameterWithIdentifier<Double>(
                System,
                Identifier,
                ":SOURce:SSCLocking:SEGMented:OVERshoot",
                0.0016);

        /// <summary>
        /// Delta200ns is bound to DELTa1 and Delta1000ns to DELTa2. Only these two properties
        /// record the pairing of name to command, so keep it intact if either is renamed.
        /// </summary>
        public IInstrumentParameter<double> Delta200ns => new
            ScpiParameterWithIdentifier<double>(
                System,
                Identifier,
                ":SOURce:SSCLocking:SEGMented:DELTa1",
                -0.0014);

        public IInstrumentParameter<double> Delta1000ns => new
            ScpiParameterWithIdentifier<double>(
                System,
                Identifier,
                ":SOURce:SSCLocking:SEGMented:DELTa2",
                -0.0022);

        /// <summary>
        /// Restart and advance are one-shot commands returned as Action delegates, and they take
        /// effect only when the caller invokes the delegate.
        /// </summary>
        public Action RestartClockState => ScpiCommandWithIdentifier.GetInstance(
            System,
            Identifier,
            ":SOURce:SSCLocking:SEGMented:RESTart");

        public Action ForceEvent => ScpiCommandWithIdentifier.GetInstance(
            System,
            Identifier,
            ":SOURce:SSCLocking:SEGMented:ADVance");


        /// <summary>
        /// SSC frequency passes 32000 as its last argument. That integer literal converts
        /// implicitly to double for the Double parameter.
        /// </summary>
        public IInstrumentParameter<Double> ModulatedClockSscFrequency => new
            ScpiParameterWithIdentifier<Double>(
                System,
                Identifier,
                ":SOURce:SSCLocking:SEGMented:SSCFrequency ",
                32000);

        /// <summary>
        /// Segment count is an int parameter whose last argument is 1.
        /// </summary>
        public IInstrumentParameter<int> ModulatedClockCustomSscSegmentCount => new
            ScpiParameterWithIdentifier<int>(
                System,
                Identifier,
                ":SOURce:SSCLocking:SEGMented:SEGMent",
                1);


        // Custom Shape control group
        public IInstrumentParameter<String> ModulatedClockCustomShapeFile1 => new
            ScpiParameterWithIdentifier<String>(
                System,
                Identifier,
                ":SOURce:SSCLocking:SEGMented:CUSTom:FILE1",
                "Factory/shape1.txt");

        /// <summary>
        /// The two custom-shape slots run in parallel: FILE1 pairs with ONCE1 and FILE2 with ONCE2.
        /// A change to one slot's commands should be mirrored in the other.
        /// </summary>
        public IInstrumentParameter<String> ModulatedClockCustomShapeFile2 => new
            ScpiParameterWithIdentifier<String>(
                System,
                Identifier,
                ":SOURce:SSCLocking:SEGMented:CUSTom:FILE2",
                "Factory/shape2.txt");

        /// <summary>
        /// This is the play-once flag for slot 1, paired with the FILE1 path above.
        /// </summary>
        public IInstrumentParameter<Boolean> ModulatedClockCustomPlayOnceFile1 => new
            ScpiParameterWithIdentifier<Boolean>(
                System,
                Identifier,
                ":SOURce:SSCLocking:SEGMented:CUSTom:ONCE1",
                false);

        public IInstrumentParameter<Boolean> ModulatedClockCustomPlayOnceFile2 => new
            ScpiParameterWithIdentifier<Boolean>(
                System,
                Identifier,
                ":SOURce:SSCLocking:SEGMented:CUSTom:ONCE2",
                false);


        /// <summary>
        /// Trigger output state sits under the segmented SSC subsystem, not under OUTPut.
        /// </summary>
        public IInstrumentParameter<Boolean> TriggerOutputState => new
            ScpiParameterWithIdentifier<Boolean>(
                System,
                Identifier,
                ":SOURce:SSCLocking:SEGMented:TRIGger:STATe",
                false);

        #endregion

        #region Jitter

        /// <summary>
        /// The low- and high-frequency bands each have their own unit parameter, so the units for
        /// the two bands' amplitudes are set independently.
        /// </summary>
        public IInstrumentParameter<M8000JitterUnitE> LowFrequencyJitterUnit => new
            ScpiParameterWithIdentifier<M8000JitterUnitE>(
                System,
                Identifier,
                ":SOUR:JITT:LFR:UNIT",
                M8000JitterUnitE.UINTerval);

        /// <summary>
        /// The first low-frequency tone uses the bare PER node and the second uses PER2. The
        /// high-frequency tones below use PER1 and PER2.
        /// </summary>
        public IInstrumentParameter<bool> LowFrequencyPeriodicJitter1State => new
            ScpiParameterWithIdentifier<Boolean>(
                System,
                Identifier,
                ":SOUR:JITT:LFR:PER:STAT",
                false);

        /// <summary>
        /// Jitter amplitude and frequency use the range-aware parameter type with three trailing
        /// numbers, all zero here. RandomJitterAmplitude is the only jitter entry whose third
        /// number differs.
        /// </summary>
        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter1Amplitude => new
            ScpiParameterWithRangeAndIdentifier<Double>(
                System,
                Identifier,
                ":SOUR:JITT:LFR:PER:AMPL",
                0, 0, 0);

        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter1Frequency => new
            ScpiParameterWithRangeAndIdentifier<Double>(
                System,
                Identifier,
                ":SOUR:JITT:LFR:PER:FREQ",
                0, 0, 0);

        /// <summary>
        /// The second low-frequency tone has its own state, amplitude and frequency commands,
        /// independent of the first tone's.
        /// </summary>
        public IInstrumentParameter<bool> LowFrequencyPeriodicJitter2State => new
            ScpiParameterWithIdentifier<Boolean>(
                System,
                Identifier,
                ":SOUR:JITT:LFR:PER2:STAT",
                false);

        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter2Amplitude => new
            ScpiParameterWithRangeAndIdentifier<Double>(
                System,
                Identifier,
                ":SOUR:JITT:LFR:PER2:AMPL",
                0, 0, 0);

        public IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter2Frequency => new
            ScpiParameterWithRangeAndIdentifier<Double>(
                System,
                Identifier,
                ":SOUR:JITT:LFR:PER2:FREQ",
                0, 0, 0);


        /// <summary>
        /// The high-frequency band mirrors the low-frequency group member for member, with HFR in
        /// place of LFR.
        /// </summary>
        public IInstrumentParameter<M8000JitterUnitE> HighFrequencyJitterUnit => new
            ScpiParameterWithIdentifier<M8000JitterUnitE>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:UNIT",
                M8000JitterUnitE.UINTerval);

        public IInstrumentParameter<bool> HighFrequencyPeriodicJitter1State => new
            ScpiParameterWithIdentifier<Boolean>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:PER1:STAT",
                false);

        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter1Amplitude => new
            ScpiParameterWithRangeAndIdentifier<Double>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:PER1:AMPL",
                0, 0, 0);

        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter1Frequency => new
            ScpiParameterWithRangeAndIdentifier<Double>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:PER1:FREQ",
                0, 0, 0);

        public IInstrumentParameter<bool> HighFrequencyPeriodicJitter2State => new
            ScpiParameterWithIdentifier<Boolean>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:PER2:STAT",
                false);

        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter2Amplitude => new
            ScpiParameterWithRangeAndIdentifier<Double>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:PER2:AMPL",
                0, 0, 0);

        public IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter2Frequency => new
            ScpiParameterWithRangeAndIdentifier<Double>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:PER2:FREQ",
                0, 0, 0);

        /// <summary>
        /// Bounded uncorrelated jitter adds enum settings for its PRBS polynomial, PRBS data rate
        /// and filter, each with its own command under HFR:BUNC.
        /// </summary>
        public IInstrumentParameter<bool> BoundedUncorrelatedJitterState => new
            ScpiParameterWithIdentifier<Boolean>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:BUNC:STAT",
                false);

        public IInstrumentParameterWithRange<double> BoundedUncorrelatedJitterAmplitude => new
            ScpiParameterWithRangeAndIdentifier<Double>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:BUNC:AMPL",
                0, 0, 0);

        public IInstrumentParameterWithRange<double> BoundedUncorrelatedJitterFrequency => new
            ScpiParameterWithRangeAndIdentifier<Double>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:BUNC:FREQ",
                0, 0, 0);

        public IInstrumentParameter<M8000BUJPrbsTypeE> BoundedUncorrelatedJitterPolynom => new
            ScpiParameterWithIdentifier<M8000BUJPrbsTypeE>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:BUNC:PRBS",
                M8000BUJPrbsTypeE.PRBS7);

        public IInstrumentParameter<M8000BUJPRBSDataRateTypeE> BoundedUncorrelatedJitterPrbsDataRate => new
            ScpiParameterWithIdentifier<M8000BUJPRBSDataRateTypeE>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:BUNC:DRAT",
                M8000BUJPRBSDataRateTypeE.RATE625);

        public IInstrumentParameter<M8000BUJFilterTypeE> BoundedUncorrelatedJitterFilter => new
            ScpiParameterWithIdentifier<M8000BUJFilterTypeE>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:BUNC:FILT",
                M8000BUJFilterTypeE.LP50);

        public IInstrumentParameter<bool> RandomJitterState => new
            ScpiParameterWithIdentifier<Boolean>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:RAND:STAT",
                false);

        /// <summary>
        /// This is the only jitter amplitude with a non-zero third range argument (0.0787).
        /// </summary>
        public IInstrumentParameterWithRange<double> RandomJitterAmplitude => new
            ScpiParameterWithRangeAndIdentifier<Double>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:RAND:AMPL",
                0, 0, 0.0787);

        /// <summary>
        /// The low-pass filter is a range-aware enum parameter with all three enum arguments set to
        /// OFF. The high-pass filter below uses the plain parameter type instead.
        /// </summary>
        public IInstrumentParameterWithRange<M8000RjLowPassFilterTypeE> RandomJitterLowPassFilter => new
            ScpiParameterWithRangeAndIdentifier<M8000RjLowPassFilterTypeE>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:RAND:FILT:LPAS",
                M8000RjLowPassFilterTypeE.OFF, M8000RjLowPassFilterTypeE.OFF, M8000RjLowPassFilterTypeE.OFF);

        public IInstrumentParameter<M8000RjHighPassFilterTypeE> RandomJitterHighPassFilter => new
            ScpiParameterWithIdentifier<M8000RjHighPassFilterTypeE>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:RAND:FILT:HPAS",
                M8000RjHighPassFilterTypeE.OFF);

        /// <summary>
        /// Spectral random jitter has one on/off state, two separate range-aware amplitudes (AMPL1
        /// and AMPL2) and a low-pass filter switch.
        /// </summary>
        public IInstrumentParameter<bool> SRjState => new
            ScpiParameterWithIdentifier<Boolean>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:SPEC",
                false);

        public IInstrumentParameterWithRange<double> SRjAmplitude1 => new
            ScpiParameterWithRangeAndIdentifier<Double>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:SPEC:AMPL1",
                0, 0, 0);

        public IInstrumentParameterWithRange<double> SRjAmplitude2 => new
            ScpiParameterWithRangeAndIdentifier<Double>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:SPEC:AMPL2",
                0, 0, 0);

        public IInstrumentParameter<bool> SRjLowPassFilterState => new
            ScpiParameterWithIdentifier<Boolean>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:SPEC:FILT:LPAS:STAT",
                false);

        /// <summary>
        /// External jitter exposes only a state, with no amplitude or frequency.
        /// </summary>
        public IInstrumentParameter<bool> ExternalJitterState => new
            ScpiParameterWithIdentifier<Boolean>(
                System,
                Identifier,
                ":SOUR:JITT:HFR:EXT:STAT",
                false);

        #endregion

        #region Clock Divider, IM8009ClkDividerScpiChannel

        /// <summary>
        /// The divider is an int range parameter whose three numbers are 2, 0 and 0.
        /// </summary>
        public IInstrumentParameterWithRange<int> ClockOutputDivider => new
            ScpiParameterWithRangeAndIdentifier<int>(
                System,
                Identifier,
                ":OUTPut:CLock:DIVider ",
                2, 0, 0);

        /// <summary>
        /// Returns a delegate that queries :OUTPut:FREQuency only when invoked, with 0.0 as the
        /// last argument passed.
        /// </summary>
        public Func<double> GetSubrateFrequency => ScpiQueryWithIdentifier.GetInstance<double>(
            System,
            Identifier,
            ":OUTPut:FREQuency", 0.0);

        #endregion

        #region Amplitude channel control, IAmplifierWithoutCouplingScpiChannel

        /// <summary>
        /// Output enable, coupling, termination model and polarity are plain parameters. The
        /// voltage-valued settings below use the range type instead.
        /// </summary>
        public IInstrumentParameter<Boolean> OutputState => new
            ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":OUTP:STAT", false);

        public IInstrumentParameter<M8000CouplingE> OutputCoupling => new
            ScpiParameterWithIdentifier<M8000CouplingE>(System, Identifier, ":OUTP:COUP", M8000CouplingE.DC);

        public IInstrumentParameter<M8000TerminationModelE> TerminationModel =>
            new ScpiParameterWithIdentifier<M8000TerminationModelE>(System, Identifier, ":OUTP:TCON",
                                                                    M8000TerminationModelE.BALanced);

        public IInstrumentParameterWithRange<Double> TerminationVoltage => new
            ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":OUTP:TVOL", 0, 0, 0);

        public IInstrumentParameter<M8000PolarityE> OutputPolarity => new
            ScpiParameterWithIdentifier<M8000PolarityE>(System, Identifier, ":OUTP:POL", M8000PolarityE.NORMal);

        /// <summary>
        /// Amplitude is the only level here with non-zero range numbers: 0.05 and 0.9 after the
        /// leading 0. Offset, high, low and termination voltage pass zeros throughout.
        /// </summary>
        public IInstrumentParameterWithRange<double> Amplitude => new
            ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:VOLT:AMPL", 0,
                                                        0.05, 0.9);

        /// <summary>
        /// Offset, High and Low are separate commands under :SOUR:VOLT, and this class does not tie
        /// them to Amplitude or to each other.
        /// </summary>
        public IInstrumentParameterWithRange<Double> Offset => new
            ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:VOLT:OFFS", 0, 0, 0);

        public IInstrumentParameterWithRange<Double> High => new
            ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:VOLT:HIGH", 0, 0, 0);

        public IInstrumentParameterWithRange<Double> Low => new
            ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:VOLT:LOW", 0, 0, 0);

        #endregion

        // the member of IDelayScpiChannel that this channel lacked, with the header of the other channels' delay
        public IInstrumentParameterWithRange<double> Delay => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:PULS:DEL", 0, 0, 0);
    }
}
