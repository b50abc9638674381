namespace TelbeRen.ValiFrame.APhyBerReader
{
    using Base;

    /// <summary>
    /// Lists fields used to control BER and MLPhy functionality.
    /// The matching register is embedded in the attributes of an enum value.
    /// </summary>
    public enum FieldsE
    {
        /// <summary>
        /// Forces DIAG_CNT_1 through DIAG_CNT_12 to freeze.
        /// </summary>
        [EnumDisplayName("StopCounting")]
        [Register(RegistersE.DiagCtrl)]
        StopCounting,

        /// <summary>
        /// Resets the DIAG_CNT_1 through DIAG_CNT_12 counters when STOP_COUNT bit is set.
        /// </summary>
        [EnumDisplayName("ClearCounters")]
        [Register(RegistersE.DiagCtrl)]
        ClearCounters,

        /// <summary>
        /// Forces DIAG_CNT_1 through DIAG_CNT_12 to latch the current value.
        /// </summary>
        [EnumDisplayName("LatchCount")]
        [Register(RegistersE.DiagCtrl)]
        LatchCount,

        /// <summary>
        /// Total count of all "delivered" packets in PROM. 
        /// </summary>
        [EnumDisplayName("GoodDelivered")]
        [Register(RegistersE.DiagCnt1)]
        GoodDelivered,

        /// <summary>
        /// Total count of the "received" packets with no error and that passes the filtering functionality. 
        /// </summary>
        [EnumDisplayName("GoodReceived")]
        [Register(RegistersE.DiagCnt2)]
        GoodReceived,

        /// <summary>
        /// Total count of "delivered" packets with the forced error, according to Tx Bist CRC RANDOM MODE value. 
        /// </summary>
        [EnumDisplayName("BadDelivered")]
        [Register(RegistersE.DiagCnt3)]
        BadDelivered,

        /// <summary>
        /// Total count of received packets with error or that does not pass the filtering functionality. 
        /// </summary>
        [EnumDisplayName("BadReceived")]
        [Register(RegistersE.DiagCnt4)]
        BadReceived,

        /// <summary>
        /// Total count of received "original data" packets with no error and that passes the filtering functionality. 
        /// </summary>
        [EnumDisplayName("GoodOriginalReceived")]
        [Register(RegistersE.DiagCnt5)]
        GoodOriginalReceived,

        /// <summary>
        /// Total count of received "retransmit request" packets with no error and that passes the filtering functionality. 
        /// </summary>
        [EnumDisplayName("GoodRtsReceived")]
        [Register(RegistersE.DiagCnt6)]
        GoodRtsReceived,

        /// <summary>
        /// Total count of the received "original data" packets with error or that does not pass the filtering functionality. 
        /// </summary>
        [EnumDisplayName("BadOriginalReceived")]
        [Register(RegistersE.DiagCnt7)]
        BadOriginalReceived,

        /// <summary>
        /// Total count of the received "retransmit request" packets with error or that does not pass the filtering functionality. 
        /// </summary>
        [EnumDisplayName("BadRtsReceived")]
        [Register(RegistersE.DiagCnt8)]
        BadRtsReceived,

        /// <summary>
        /// Total count of all the "retransmit request" packets sent to PROM regardless their association to any specific PID. 
        /// </summary>
        [EnumDisplayName("RtsRequestsSent")]
        [Register(RegistersE.DiagCnt9)]
        RtsRequestsSent,

        /// <summary>
        /// Total count of the detected gaps in the received expected PIDs. Illegal PIDs do not increment this counter. 
        /// </summary>
        [EnumDisplayName("Gaps")]
        [Register(RegistersE.DiagCnt10)]
        Gaps,

        /// <summary>
        /// Total count of detected dropped PIDs in the received expected PIDs. Illegal PIDs do not increment this counter. 
        /// </summary>
        [EnumDisplayName("Drops")]
        [Register(RegistersE.DiagCnt11)]
        Drops,

        /// <summary>
        /// Total count of possibly legal but still unexpected PIDs per RTS protocol. This is not specific to any PID number. 
        /// </summary>
        [EnumDisplayName("RtsPIDRequested")]
        [Register(RegistersE.DiagCnt12)]
        RtsPidRequested,

        /// <summary>
        /// Sets the PCS Gear.
        /// </summary>
        [EnumDisplayName("GearSelect")]
        [Register(RegistersE.PortConfig)]
        GearSelect,

        /// <summary>
        /// Level 3 gearshift protocol
        /// </summary>
        [EnumDisplayName("GL3P2")]
        [Register(RegistersE.PortConfig)]
        Gl3P2,

        /// <summary>
        /// Level 3 gearshift protocol
        /// </summary>
        [EnumDisplayName("G3P1")]
        [Register(RegistersE.PortConfig)]
        G3P1
    }
}
