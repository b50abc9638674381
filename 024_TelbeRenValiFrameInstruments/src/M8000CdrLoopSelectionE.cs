/*
 * Selects one of four CDR loops, valued 0 to 3.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000CdrLoopSelectionE
    {
        Loop1,
        Loop2,
        Loop3,
        Loop4
    }
}
