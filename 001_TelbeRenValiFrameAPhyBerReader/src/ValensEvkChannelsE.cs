namespace TelbeRen.ValiFrame.APhyBerReader
{
    /// <summary>
    /// Lists valens chanels the extension can work with.
    /// </summary>
    internal enum ValensEvkChannelsE
    {
        /// <summary>
        /// First channel.
        /// </summary>
        Channel0,

        /// <summary>
        /// Second channel.
        /// </summary>
        Channel1,

        /// <summary>
        /// Third channel.
        /// </summary>
        Channel2,

        /// <summary>
        /// Fourth channel.
        /// </summary>
        Channel3
    }
}
