/*
 * Marker shapes: Diamond is 6 and Dot is 10, while None and X alias NoMarker (0) and Cross (1).
 */
namespace TelbeRen.ValiFrame.Data
{
    public enum MarkerType
    {
        NoMarker = 0,
        Cross = 1,
        Plus = 2,
        Triangle = 3,
        Square = 4,
        Circle = 5,
        Dot = 10,
        None = NoMarker,
        X = Cross,
        Diamond = 6,
    }
}
