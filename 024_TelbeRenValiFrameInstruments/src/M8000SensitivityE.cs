/*
 * Sensitivity settings: normal or high.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000SensitivityE
    {
        NORMal,
        HIGH
    }
}
