/*
 * Output trigger modes: clock or sequencer.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000OutTrigModeE
    {
        CLOCk,
        SEQuencer,
    }
}
