/*
 * ISI modes PONE and PTWO.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000IsiModeE
    {
        PONE,
        PTWO
    }
}
