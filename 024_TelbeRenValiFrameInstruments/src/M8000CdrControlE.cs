/*
 * CDR control modes: manual or sequence.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000CdrControlE
    {
        MANual,
        SEQuence
    }
}
