namespace TelbeRen.ValiFrame.APhyBerReader
{
    using Base;

    /// <summary>
    /// List of MLPhy BER registers of interest.
    /// </summary>
    public enum RegistersE
    {
        /// <summary>
        /// DIAG_CTRL
        /// </summary>
        [EnumDisplayName("DIAG_CTRL")]
        DiagCtrl,

        /// <summary>
        /// DIAG_CNT1
        /// </summary>
        [EnumDisplayName("DIAG_CNT1")]
        DiagCnt1,

        /// <summary>
        /// DIAG_CNT2
        /// </summary>
        [EnumDisplayName("DIAG_CNT2")]
        DiagCnt2,

        /// <summary>
        /// DIAG_CNT3
        /// </summary>
        [EnumDisplayName("DIAG_CNT3")]
        DiagCnt3,

        /// <summary>
        /// DIAG_CNT4
        /// </summary>
        [EnumDisplayName("DIAG_CNT4")]
        DiagCnt4,

        /// <summary>
        /// DIAG_CNT5
        /// </summary>
        [EnumDisplayName("DIAG_CNT5")]
        DiagCnt5,

        /// <summary>
        /// DIAG_CNT6
        /// </summary>
        [EnumDisplayName("DIAG_CNT6")]
        DiagCnt6,

        /// <summary>
        /// DIAG_CNT7
        /// </summary>
        [EnumDisplayName("DIAG_CNT7")]
        DiagCnt7,

        /// <summary>
        /// DIAG_CNT8
        /// </summary>
        [EnumDisplayName("DIAG_CNT8")]
        DiagCnt8,

        /// <summary>
        /// DIAG_CNT9
        /// </summary>
        [EnumDisplayName("DIAG_CNT9")]
        DiagCnt9,

        /// <summary>
        /// DIAG_CNT10
        /// </summary>
        [EnumDisplayName("DIAG_CNT10")]
        DiagCnt10,
        /// <summary>
        /// DIAG_CNT11
        /// </summary>
        [EnumDisplayName("DIAG_CNT11")]
        DiagCnt11,

        /// <summary>
        /// DIAG_CNT12
        /// </summary>
        [EnumDisplayName("DIAG_CNT12")]
        DiagCnt12,

        /// <summary>
        /// PORT_CONFIG, also known as PCS_CTRL. Sets the PCS gearshifting and sets selected Gear.
        /// </summary>
        [EnumDisplayName("PORT_CONFIG")]
        PortConfig
    }
}
