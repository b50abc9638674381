namespace TelbeRen.ValiFrame.Data
{
    public enum GraphTableType
    {
        NoPlots,
        OneXMultipleY,
        XYPairs,
    }
}
