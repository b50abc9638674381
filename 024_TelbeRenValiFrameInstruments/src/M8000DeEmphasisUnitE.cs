/*
 * De-emphasis units: decibels or percent.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000DeEmphasisUnitE
    {
        DB,
        PCT,
    }
}
