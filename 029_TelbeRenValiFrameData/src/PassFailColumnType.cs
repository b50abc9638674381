/*
 * Pass/fail column layouts numbered 0 to 3, from None up to one column for all Y plus one for each
 * Y.
 */
namespace TelbeRen.ValiFrame.Data
{
    public enum PassFailColumnType
    {
        None,
        OneForAllY,
        OneForAllYPlusOneForAllY1PlusOneForAllY2,
        OneForAllYPlusOneForEachY
    }
}
