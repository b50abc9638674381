using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.APhyBerReader
{
    /// <summary>
    /// Lists possible register access types.
    /// </summary>
    public enum AccessTypeE
    {
        /// <summary>
        /// Read a register.
        /// </summary>
        [EnumDisplayName("read")]
        Read,

        /// <summary>
        /// Write a register.
        /// </summary>
        [EnumDisplayName("write")]
        Write
    }
}
