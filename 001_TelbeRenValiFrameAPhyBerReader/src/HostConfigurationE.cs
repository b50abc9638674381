namespace TelbeRen.ValiFrame.APhyBerReader
{
    /// <summary>
    /// Seciefies which configuration of the tool is desired.
    /// </summary>
    public enum HostConfigurationE
    {
        /// <summary>
        /// The tool is configured for Gearshifting tests
        /// </summary>
        ForLp,

        /// <summary>
        /// The tool is configured for BER tests.
        /// </summary>
        ForDut 
    }
}
