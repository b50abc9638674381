namespace TelbeRen.ValiFrame.Instruments
{
    // Settings of the J-BERT drivers. Where a driver sends a value's name as SCPI, the name is the SCPI mnemonic;
    // an enum holds the values that the drivers name (none, where a driver only passes a value on).

    public enum AlignType
    {
        Align,
        Amplitude,
        CDR
    }

    public enum JBert10bAlignmentModeE
    {
    }

    public enum JBert10bAlignmentSymbolE
    {
        Symbol_K28_1,
        Symbol_K28_1_K28_1
    }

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
        E9
    }

    public enum JBertAutoAlignStateE
    {
        Aborted,
        Failed,
        InProgress,
        Successful
    }

    public enum JBertAuxDataModeE
    {
        DEEMPHASIS,
        MULTIPLEX,
        SCHEDULED_ERR,
        SUBRATE_CLK,
        SubrateClock
    }

    public enum JBertBUjLowPassE
    {
    }

    public enum JBertBUjPRBSDataRateE
    {
    }

    public enum JBertBUjPRBSTypeE
    {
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
        Relative
    }

    public enum JBertDeemphasisOutputE
    {
        DataOutput
    }

    public enum JBertDelayLineE
    {
        Delay200ps,
        Delay500ps
    }

    public enum JBertErrorAdditionChannelE
    {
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

    public enum JBertExtClkMultMode
    {
        External,
        Internal,
        SelfExtern,
        SelfIntern
    }

    public enum JBertGenClockSourceE
    {
        External,
        ExternalManual,
        ExternalPll,
        ExternalPllManual,
        Internal,
        Reference
    }

    public enum JBertGeneratorOutputE
    {
        ClockOut,
        DataOut,
        SubrateClockOut,
        TriggerOut
    }

    public enum JBertInputModeE
    {
    }

    public enum JBertIsiTraceE
    {
        Disable
    }

    public enum JBertJitterDistributionModeE
    {
        BothClocks,
        ClockOnly,
        DataOnly
    }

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
        SpectralJitterInjection
    }

    public enum JBertRjLowPassE
    {
        Lpass125Hz,
        Lpass7kHz
    }

    public enum JBertSequenceEventE
    {
    }

    public enum JBertSerBerConversionFactorMode
    {
        Manual
    }

    public enum JBertSinInterferenceModeE
    {
    }

    public enum JBertSscProfileE
    {
        Arbitrary,
        Triangle
    }

    public enum JBertSscTypeE
    {
        CenterSpread,
        Down,
        UpSpread
    }

    public enum JBertStatusE
    {
        OtherClockLoss,
        RecClockLoss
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
        USB30_EYE
    }

    public enum JitterSweepDistE
    {
        Automatic,
        Equational
    }

    public enum JitterSweepLevelE
    {
        Constant,
        Variable
    }

    public enum JitterSweepStandardE
    {
        PCI3,
        User
    }

    public enum PatternFormatE
    {
        Binary,
        Dual,
        Hex,
        HexaDecimal
    }

    public enum PjShapeE
    {
        Sine,
        Square,
        Triangle
    }

    public enum TriggerTypeE
    {
        FallingEdge,
        Hi,
        RisingEdge
    }
}
