/*
 * Declares the setting values, states and options that the J-BERT drivers pass around, one enum
 * per setting. No member has an explicit value except the aliases, so each enum is numbered from
 * zero in declaration order and an unset field of any of these types holds its first member.
 * Several enums carry two spellings of a setting (CenterSpread and CENTER_SPREAD, Sine and SIN),
 * and these spellings are separate values that never compare equal.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    // Settings of the J-BERT drivers. Where a driver sends a value's name as SCPI, the name is the SCPI mnemonic;
    // an enum holds the values that the drivers name (none, where a driver only passes a value on).

    public enum AlignType
    {
        Align,
        Amplitude,
        CDR,
        AutoAlign,
        TCenter,
        VCenter
    }

    public enum JBert10bAlignmentModeE
    {
    }

    public enum JBert10bAlignmentSymbolE
    {
        Symbol_K28_1,
        Symbol_K28_1_K28_1
    }

    /// <summary>
    /// E1 to E9 take the values 0 to 8 and B1E_1 to B1E_9 take 9 to 17, so E3 (2) and B1E_3 (11)
    /// are different values; a switch over this enum needs a case in each group to cover a
    /// threshold.
    /// </summary>
    public enum JBertAlignmentBerThresholdE
    {
        E1,
        E2,
        E3,
        E4,
        E5,
        E6,
        E7,
        E8,
        E9,
        B1E_1,
        B1E_2,
        B1E_3,
        B1E_4,
        B1E_5,
        B1E_6,
        B1E_7,
        B1E_8,
        B1E_9
    }

    public enum JBertAutoAlignStateE
    {
        Aborted,
        Failed,
        InProgress,
        Successful,
        ALIGNED,
        FALIGNED,
        INPROGRESS = InProgress,
        TIMEOUT
    }

    public enum JBertAuxDataModeE
    {
        DEEMPHASIS,
        MULTIPLEX,
        SCHEDULED_ERR,
        SUBRATE_CLK,
        SubrateClock,
        AUXD,
        DIV2,
        INV
    }

    public enum JBertBUjLowPassE
    {
        LP100,
        LP200,
        LP50
    }

    public enum JBertBUjPRBSDataRateE
    {
        RATE2500,
        RATE625
    }

    public enum JBertBUjPRBSTypeE
    {
        PRBS10,
        PRBS11,
        PRBS15,
        PRBS23,
        PRBS31,
        PRBS7,
        PRBS8,
        PRBS9
    }

    public enum JBertCdrPeakingE
    {
        Small,
        Zero
    }

    public enum JBertClockEdgeE
    {
        Falling,
        Rising
    }

    public enum JBertDeModeE
    {
        Absolute,
        Relative,
        DB,
        PCT
    }

    public enum JBertDeemphasisOutputE
    {
        DataOutput,
        CH1
    }

    public enum JBertDelayLineE
    {
        Delay200ps,
        Delay500ps,
        SHORT
    }

    public enum JBertErrorAdditionChannelE
    {
        CH1,
        CH2
    }

    public enum JBertErrorAdditionSourceE
    {
    }

    public enum JBertErrorLocationModeE
    {
        BitNumber,
        ErrorGroup,
        FullPattern
    }

    public enum JBertErrorRatioModeE
    {
        BitErrorRatio,
        BitErrorRatio3664,
        FrameErrorRatio,
        PCI3BER,
        SymbolErrorRatio,
        USB3BER
    }

    /// <summary>
    /// Values run from External (0) to ONE_TO_80 (7) in the order shown; moving a member changes
    /// the number of every member after it.
    /// </summary>
    public enum JBertExtClkMultMode
    {
        External,
        Internal,
        SelfExtern,
        SelfIntern,
        CUSTOM,
        ONE_TO_25,
        ONE_TO_50,
        ONE_TO_80
    }

    /// <summary>
    /// Of the twelve members, Internal is 4 and INT is 11, so code that checks for the internal
    /// source by value has to name both.
    /// </summary>
    public enum JBertGenClockSourceE
    {
        External,
        ExternalManual,
        ExternalPll,
        ExternalPllManual,
        Internal,
        Reference,
        EXT10MHz,
        EXTCM,
        EXTDir1,
        EXTDir2,
        EXTDirWithCM,
        INT
    }

    public enum JBertGeneratorOutputE
    {
        ClockOut,
        DataOut,
        SubrateClockOut,
        TriggerOut,
        CH1,
        CH2,
        CLK,
        TRIG
    }

    public enum JBertInputModeE
    {
        Differential,
        SingleEndedComplement,
        SingleEndedTrue
    }

    public enum JBertIsiTraceE
    {
        Disable
    }

    public enum JBertJitterDistributionModeE
    {
        BothClocks,
        ClockOnly,
        DataOnly,
        CLOCK,
        DATA
    }

    /// <summary>
    /// The options are numbered by position, so OPT002 is 15 and OPT180 is 20; inserting a member
    /// before them shifts their values, which matters wherever an option is kept or compared as a
    /// number rather than by name.
    /// </summary>
    public enum JBertOptionE
    {
        AUXDataOutput,
        CTR,
        ErrorDetector_1,
        ErrorDetector_10_BERT_scan,
        ErrorDetector_10_BERT_scan2,
        ErrorDetector_12,
        ErrorDetector_12Gbps,
        ErrorDetector_12Gbps_BERT_scan,
        FrameErrorRatio,
        JitterInjection,
        ResidualSSC,
        SpectralJitterInjection,
        G16G,
        G26G,
        G8G,
        OPT002,
        OPT003,
        OPT004,
        OPT109,
        OPT111,
        OPT180
    }

    public enum JBertRjLowPassE
    {
        Lpass125Hz,
        Lpass7kHz,
        LP100,
        LP500
    }

    public enum JBertSequenceEventE
    {
        PrimaryChannelB
    }

    public enum JBertSerBerConversionFactorMode
    {
        Manual
    }

    public enum JBertSinInterferenceModeE
    {
        CMI,
        CMI_STR,
        DMI,
        DMI_STR
    }

    /// <summary>
    /// Arbitrary (0) and ARB (2), and Triangle (1) and TRI (3), are distinct values even though
    /// they pair up by name.
    /// </summary>
    public enum JBertSscProfileE
    {
        Arbitrary,
        Triangle,
        ARB,
        TRI
    }

    /// <summary>
    /// CenterSpread is 0 and CENTER_SPREAD is 3, Down is 1 and DOWN_SPREAD is 4; OFF, at 5, comes
    /// last, so a field left at its default reads CenterSpread, not OFF.
    /// </summary>
    public enum JBertSscTypeE
    {
        CenterSpread,
        Down,
        UpSpread,
        CENTER_SPREAD,
        DOWN_SPREAD,
        OFF
    }

    public enum JBertStatusE
    {
        OtherClockLoss,
        RecClockLoss,
        ALIGN,
        CLKLOS,
        DLOS,
        FOSS
    }

    public enum JBertSymbolFramePresetE
    {
        BCR10b1eos,
        BCR10b2eos,
        NoFrame,
        PCIE_G1_G2,
        PCIE_G3,
        SATA_Leading,
        SATA_Trailing,
        USB30_ALIGNMENT,
        USB30_EYE,
        Align_Only,
        IEEE8023_Start_Sequence,
        None,
        PCIeGen3_Training,
        PCIeGen4_Training,
        PCIe_Idle,
        PCIe_Training,
        SATA,
        SATA_Drop_Out_Only,
        SATA_NP,
        SIG_SINGLE_LANE,
        USB_Training
    }

    /// <summary>
    /// Automatic (0) is the default of an unset field; DIV and LOG follow at 2 and 3.
    /// </summary>
    public enum JitterSweepDistE
    {
        Automatic,
        Equational,
        DIV,
        LOG
    }

    public enum JitterSweepLevelE
    {
        Constant,
        Variable,
        CONST
    }

    public enum JitterSweepStandardE
    {
        PCI3,
        User,
        CC
    }

    public enum PatternFormatE
    {
        Binary,
        Dual,
        Hex,
        HexaDecimal,
        ASCII,
        BINARY = Binary,
        Bin,
        Text
    }

    public enum PjShapeE
    {
        /// <summary>
        /// SIN is 3, not 0, so it never equals Sine.
        /// </summary>
        Sine,
        Square,
        Triangle,
        SIN
    }

    public enum TriggerTypeE
    {
        /// <summary>
        /// FallingEdge (0) and NegativeEdge (4), and RisingEdge (2) and PositiveEdge (5), are
        /// separate values, as are Hi (1) and HighLevel (3).
        /// </summary>
        FallingEdge,
        Hi,
        RisingEdge,
        HighLevel,
        NegativeEdge,
        PositiveEdge
    }
}
