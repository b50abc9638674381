namespace TelbeRen.ValiFrame.Data
{
    public enum LineStyleType
    {
        NoLine,
        Continuous,
        Dashed,
        DashDotted,
        Dotted,
    }
}
