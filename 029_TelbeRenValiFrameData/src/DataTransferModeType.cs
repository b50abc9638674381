/*
 * Data transfer modes: Synchronous shares value 0 with Instantaneous, and LargeGraph shares value
 * 1 with WaitForRowCompletion.
 */
namespace TelbeRen.ValiFrame.Data
{
    public enum DataTransferModeType
    {
        Instantaneous,
        WaitForRowCompletion,
        Synchronous = Instantaneous,
        LargeGraph = WaitForRowCompletion,
    }
}
