/*
 * Polarity: normal or inverted.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000PolarityE
    {
        NORMal,
        INVerted
    }
}
