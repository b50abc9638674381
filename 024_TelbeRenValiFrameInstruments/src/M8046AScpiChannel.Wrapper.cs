/*
 * Exposes one analyzer channel of the M8000 system as typed remote-control members, each tied to a
 * SCPI header such as ":INP:SENS" or ":CLOC:SOUR". Most members pass the shared System and this
 * channel's Identifier to a parameter, query or command wrapper, so reads, writes and commands
 * reach this channel. The event-status, status-byte and operation-complete members pass straight
 * through to System, so they are instrument-wide and shared by all channels. Every member is
 * expression-bodied, so each read builds a fresh wrapper. The class holds no state beyond what its
 * constructor hands to the base, and nothing here enforces an order of calls.
 */
using System;
using TelbeRen.ValiFrame.Visa;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// DataPackedBitsPerByte and DataPattern are built from System alone, without Identifier,
    /// unlike the other channel settings. The PAM4 thresholds map top-down onto numbered headers:
    /// UpperThreshold is THR3, MiddleThreshold is THR2 and LowerThreshold is THR1. Changing a name
    /// therefore needs the matching header kept. The equalization detect and mode members use
    /// long-form mnemonics while the rest use short forms. SCPI accepts either form for the same
    /// node. CustomSymbolMapping is built with a string that lists the four two-bit symbols in
    /// ascending order.
    /// </summary>
    public class M8046AScpiChannel :
        //
        // From M8000
        //
        M8000ScpiWrapperGroup,
        //
        // From M8046A
        //
        ISignalStateScpiChannel,
        IInputSignalStateScpiChannel,
        IDataInScpiChannel,
        IComparatorScpiChannel,
        IInputEqualizationIntegerScpiChannel,
        IAnalyzerClockScpiChannel,
        ICdrCustomizableScpiChannel,
        IComparatorSensitivityScpiChannel,
        IComparatorTerminatedScpiChannel,
        IPam4InScpiChannel,
        IPam4ScpiChannel,
        ISelectableLineCodingScpiChannel

    {
        #region Constructors

        /// <inheritdoc/>
        public M8046AScpiChannel(CyroDex system, string identifier)
            : base(system, identifier)
        {
        }

        #endregion

        #region ISignalStateScpiChannel implementation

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

        /// <inheritdoc/>
        public Func<bool> IsRunning => ScpiQueryWithIdentifier.
            GetInstance<bool>(System, Identifier, ":STAT:INST:RUN", false);

        /// <inheritdoc/>
        public Func<bool> WaitForRunning => ScpiQueryWithIdentifier.
            GetInstance<bool>(System, Identifier, ":STAT:INST:RUN:WAIT", false);

        /// <inheritdoc/>
        public Func<bool> HasClockLoss => ScpiQueryWithIdentifier.
            GetInstance<bool>(System, Identifier, ":STAT:INST:CLOS", false);

        /// <inheritdoc/>
        public Func<bool> HasOverload => ScpiQueryWithIdentifier.
            GetInstance<bool>(System, Identifier, ":STAT:INST:OVER", false);

        /// <inheritdoc/>
        public Func<bool> HasDataLoss => ScpiQueryWithIdentifier.
            GetInstance<bool>(System, Identifier, ":STAT:INST:DLOS", false);

        /// <inheritdoc/>
        public Func<bool> HasSyncLoss => ScpiQueryWithIdentifier.
            GetInstance<bool>(System, Identifier, ":STAT:INST:SLOS", false);

        /// <inheritdoc/>
        public Func<bool> HasSymbolAlignmentLoss => ScpiQueryWithIdentifier.
            GetInstance<bool>(System, Identifier, ":STAT:INST:SAL", false);

        /// <inheritdoc/>
        public Func<bool> HasError => ScpiQueryWithIdentifier.
            GetInstance<bool>(System, Identifier, ":STAT:INST:ERR", false);

        /// <inheritdoc/>
        public Func<bool> IsCdrUnlocked => ScpiQueryWithIdentifier.
            GetInstance<bool>(System, Identifier, ":STAT:INST:CDR:ULOC", false);

        #endregion

        #region IInputSignalStateScpiChannel

        /// <inheritdoc/>
        public IInstrumentParameter<M8000SensitivityE> InputSensitivity => new ScpiParameterWithIdentifier<M8000SensitivityE>(
            System, Identifier, ":INP:SENS", M8000SensitivityE.NORMal);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> InputSamplingEdgeDelay => new ScpiParameterWithRangeAndIdentifier<double>(
            System, Identifier, ":INP:DEL", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameter<M8000PolarityE> InputPolarity => new ScpiParameterWithIdentifier<M8000PolarityE>(
            System, Identifier, ":INP:POL", M8000PolarityE.NORMal);

        /// <inheritdoc/>
        public IInstrumentParameter<M8000CouplingE> InputCoupling => new ScpiParameterWithIdentifier<M8000CouplingE>(
            System, Identifier, ":INP:COUP", M8000CouplingE.DC);

        /// <inheritdoc/>
        public IInstrumentParameter<M8000InputCompareModeE> InputCompareMode => new ScpiParameterWithIdentifier<M8000InputCompareModeE>(
            System, Identifier, ":INP:CMOD", M8000InputCompareModeE.SENormal);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> InputCommonModeVoltage => new ScpiParameterWithRangeAndIdentifier<double>(
            System, Identifier, ":INP:CMV", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameter<M8000TerminationModelE> InputTerminationModel => new ScpiParameterWithIdentifier<M8000TerminationModelE>(
            System, Identifier, ":INP:TCON", M8000TerminationModelE.BALanced);

        /// <inheritdoc/>
        public Action AutoAlignFull => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":INP:ALIG:EYE:AUTO");

        /// <inheritdoc/>
        public Action AutoAlignVoltage => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":INP:ALIG:EYE:ACEN");

        /// <inheritdoc/>
        public Action AutoAlignTime => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":INP:ALIG:EYE:TCEN");

        /// <inheritdoc/>
        public Action AutoAlignAbort => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":INP:ALIG:EYE:ABOR");

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> AlignmentBerThreshold => new ScpiParameterWithRangeAndIdentifier<double>(
            System, Identifier, ":INP:ALIG:EYE:THR", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameter<ErrorRatios> InstantaneousBitErrorRate => new ScpiParameterWithIdentifier<ErrorRatios>(
            System, Identifier, ":FETCH:IBER", null);

        /// <inheritdoc/>
        public IInstrumentParameter<Counters> BitCounter => new ScpiParameterWithIdentifier<Counters>(
            System, Identifier, ":FETCH:BCO", null);

        #endregion

        #region IDataInScpiChannel

        /// <inheritdoc/>
        public Action SynchronizeOnce => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":DATA:SYNC:ONCE");

        /// <inheritdoc/>
        public IInstrumentParameter<M8000SyncTypeE> SyncType => new ScpiParameterWithIdentifier<M8000SyncTypeE>(
            System, Identifier, ":DATA:SYNC:TYPE", M8000SyncTypeE.AUTO);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> SyncLossThreshold => new ScpiParameterWithRangeAndIdentifier<double>(
            System, Identifier, ":DATA:SYNC:THR", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameter<M8000SyncModeE> SyncMode => new ScpiParameterWithIdentifier<M8000SyncModeE>(
            System, Identifier, ":DATA:SYNC:MODE", M8000SyncModeE.NORMal);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<int> DataPackedBitsPerByte => new ScpiParameterWithRange<int>(
            System, ":DATA:PATT:PACK", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameter<string, int, int, byte[]> DataPattern => new ScpiParameter<string, int, int, byte[]>(
            System, ":DATA:PATT:IDAT", null);
        #endregion

        #region IComparatorScpiChannel

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> InputEqualization => new ScpiParameterWithRangeAndIdentifier<double>(
            System, Identifier, ":INP:EQU:PRES:LEV", 0, 0, 0);

        /// <inheritdoc/>
        public Action InputAutoEqualization =>
            ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":INPut:EQUalization:CURSor:DETect");

        /// <inheritdoc/>
        public IInstrumentParameter<M8000AnalyzerEqualizationModeE> InputEqualizationMode =>
            new ScpiParameterWithIdentifier<M8000AnalyzerEqualizationModeE>(
                System, Identifier, ":INPut:EQUalization:CURSor:MODE",
                M8000AnalyzerEqualizationModeE.PRESet);
        #endregion

        #region IAnalyzerClockScpiChannel

        /// <inheritdoc/>
        public IInstrumentParameter<M8000ClockTypeE> ClockSource => new ScpiParameterWithIdentifier<M8000ClockTypeE>(
             System, Identifier, ":CLOC:SOUR", M8000ClockTypeE.CDR);

        /// <inheritdoc/>
        public IInstrumentParameter<bool> FollowSystemClock => new ScpiParameterWithIdentifier<bool>(
             System, Identifier, ":CLOC:TRAC:STAT", false);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> SymbolRate => new ScpiParameterWithRangeAndIdentifier<double>(
             System, Identifier, ":SENS:SRAT", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> ClockInFrequency => new ScpiParameterWithRangeAndIdentifier<double>(
             System, Identifier, ":CLOC:FREQ", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> ClockInMultiplier => new ScpiParameterWithRangeAndIdentifier<double>(
             System, Identifier, ":CLOC:FREQ:MULT", 0, 0, 0);

        #endregion

        #region IDataInScpiChannel

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> InputRange => new ScpiParameterWithRangeAndIdentifier<double>(
            System, Identifier, ":INP:VOLT:WIND", 0, 0, 0);

        #endregion

        #region ICdrCustomizableScpiChannel

        /// <inheritdoc/>
        public IInstrumentParameter<M8000CdrLoopOrderE> CdrLoopOrder =>
            new ScpiParameterWithIdentifier<M8000CdrLoopOrderE>(
                System, Identifier, ":INP:CDR:LORD", M8000CdrLoopOrderE.FIRSt);

        /// <inheritdoc/>
        public IInstrumentParameter<M8000CdrControlE> CdrControl =>
            new ScpiParameterWithIdentifier<M8000CdrControlE>(
                System, Identifier, ":INP:CDR:CTRL", M8000CdrControlE.MANual);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> CdrFirstOrderTransitionTimeDensity =>
            new ScpiParameterWithRangeAndIdentifier<double>(
                System, Identifier, ":INP:CDR:FIRS:TDEN", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> CdrFirstOrderLoopBandwidth =>
            new ScpiParameterWithRangeAndIdentifier<double>(
                System, Identifier, ":INP:CDR:FIRS:LBAN", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> CdrSecondOrderTransitionDensity =>
            new ScpiParameterWithRangeAndIdentifier<double>(
                System, Identifier, ":INP:CDR:SEC:TDEN", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> CdrSecondOrderLoopBandwidth =>
            new ScpiParameterWithRangeAndIdentifier<double>(
                System, Identifier, ":INP:CDR:SEC:LBAN", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameter<M8000CdrParameterDomainE> CdrSecondOrderParameterDomain =>
            new ScpiParameterWithIdentifier<M8000CdrParameterDomainE>(
                System, Identifier, ":INP:CDR:SEC:PDOM", M8000CdrParameterDomainE.TIME);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> CdrSecondOrderPeaking =>
            new ScpiParameterWithRangeAndIdentifier<double>(
                System, Identifier, ":INP:CDR:SEC:PEAK", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameter<M8000CdrLoopSelectionE> CdrSecondOrderLoopSelection =>
            new ScpiParameterWithIdentifier<M8000CdrLoopSelectionE>(
                System, Identifier, ":INP:CDR:JTF:SEC:LSEL", M8000CdrLoopSelectionE.Loop1);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> CdrSecondOrderNaturalFrequency =>
            new ScpiParameterWithRangeAndIdentifier<double>(
                System, Identifier, ":INP:CDR:SEC:NFR", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> CdrSecondOrderDampingFactor =>
            new ScpiParameterWithRangeAndIdentifier<double>(
                System, Identifier, ":INP:CDR:SEC:DFAC", 0, 0, 0);

        #endregion

        #region ISelectableLineCodingScpiChannel

        /// <inheritdoc/>
        public IInstrumentParameter<M8000LineCodingE> LineCoding =>
            new ScpiParameterWithIdentifier<M8000LineCodingE>(
                System, Identifier, ":DATA:LIN:VAL", M8000LineCodingE.NRZ);
        #endregion

        #region IPam4InScpiChannel

        /// <inheritdoc/>
        public IInstrumentParameter<M8000SymbolMappingE> SymbolMapping =>
            new ScpiParameterWithIdentifier<M8000SymbolMappingE>(
                System, Identifier, ":DATA:LIN:PAM4:MAPP", M8000SymbolMappingE.NONE);

        /// <inheritdoc/>
        public IInstrumentParameter<string> CustomSymbolMapping =>
            new ScpiParameterWithIdentifier<string>(
                System, Identifier, ":DATA:LIN:PAM4:MAPP:CUST", "00, 01, 10, 11");

        #endregion

        #region IPam4ScpiChannel

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> UpperThreshold =>
            new ScpiParameterWithRangeAndIdentifier<double>(
                System, Identifier, ":INP:VOLT:PAM4:SYMB:THR3", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> MiddleThreshold =>
            new ScpiParameterWithRangeAndIdentifier<double>(
                System, Identifier, ":INP:VOLT:PAM4:SYMB:THR2", 0, 0, 0);

        /// <inheritdoc/>
        public IInstrumentParameterWithRange<double> LowerThreshold =>
            new ScpiParameterWithRangeAndIdentifier<double>(
                System, Identifier, ":INP:VOLT:PAM4:SYMB:THR1", 0, 0, 0);

        #endregion
    }
}
