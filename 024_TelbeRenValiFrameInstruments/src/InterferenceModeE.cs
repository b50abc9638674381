/*
 * Names the two interference modes, CMI and DMI.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum InterferenceModeE
    {
        CMI,
        DMI
    }
}
