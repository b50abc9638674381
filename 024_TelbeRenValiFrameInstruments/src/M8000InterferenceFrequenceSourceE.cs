/*
 * Interference frequency sources: low or high frequency.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000InterferenceFrequenceSourceE
    {
        LFRequency,
        HFRequency
    }
}
