/*
 * De-emphasis correction modes DEF and NONE.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000DeEmphasisCorrectionE
    {
        DEF,
        NONE,
    }
}
