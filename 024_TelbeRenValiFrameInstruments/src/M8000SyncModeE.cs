/*
 * Sync modes: normal or burst.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000SyncModeE
    {
        NORMal,
        BURSt
    }
}
