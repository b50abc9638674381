/*
 * Line styles: None, Dash, DashDot and Dot alias NoLine (0), Dashed (2), DashDotted (3) and Dotted
 * (4).
 */
namespace TelbeRen.ValiFrame.Data
{
    public enum LineStyleType
    {
        NoLine,
        Continuous,
        Dashed,
        DashDotted,
        Dotted,
        None = NoLine,
        Dash = Dashed,
        DashDot = DashDotted,
        Dot = Dotted,
    }
}
