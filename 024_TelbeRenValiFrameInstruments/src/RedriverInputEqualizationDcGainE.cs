/*
 * Redriver input equalization DC gain: high or low.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum RedriverInputEqualizationDcGainE
    {
        HIGH,
        LOW
    }
}
