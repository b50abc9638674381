/*
 * De-emphasis sign: positive or negative.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000DeEmphasisSignE
    {
        pos,
        neg,
    }
}
