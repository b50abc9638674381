namespace TelbeRen.ValiFrame.APhyBerReader
{
    using Base;

    /// <summary>
    /// Lists possible arguments to <see cref="VfxCommand"/>.
    /// </summary>
    public enum ArgumentsE
    {
        /// <summary>
        ///  Displays names of the BER registers. 
        /// </summary>
        [EnumDisplayName("register")]
        Register,

        /// <summary>
        /// Displays names of the fields used in the BER registers.
        /// </summary>
        [EnumDisplayName("field")]
        Field,

        /// <summary>
        /// Value of the significant BER register bits is decoded before shown in the register window.
        /// </summary>
        [EnumDisplayName("value")]
        Value,

        [EnumDisplayName("version")]
        Version,
    }
}
