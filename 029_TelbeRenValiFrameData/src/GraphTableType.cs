/*
 * Graph table layouts: None is an alias of NoPlots, and both are 0.
 */
namespace TelbeRen.ValiFrame.Data
{
    public enum GraphTableType
    {
        NoPlots,
        None = NoPlots,
        OneXMultipleY,
        XYPairs,
    }
}
