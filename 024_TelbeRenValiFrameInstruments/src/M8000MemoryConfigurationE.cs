/*
 * Memory configurations SINGle, DUAL, FOUR, IFO, INT and MOD.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000MemoryConfigurationE
    {
        SINGle,
        DUAL,
        FOUR,
        IFO,
        INT,
        MOD
    }
}
