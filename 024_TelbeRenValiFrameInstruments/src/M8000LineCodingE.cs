/*
 * Line coding choices NRZ, PAM3 and PAM4.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000LineCodingE
    {
        NRZ,
        PAM3,
        PAM4
    }
}
