/*
 * Crest factor units, linear or logarithmic, used by RandomInterferenceCrestFactorUnit.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000CrestFactorUnitE
    {
        LIN,
        LOG
    }
}
