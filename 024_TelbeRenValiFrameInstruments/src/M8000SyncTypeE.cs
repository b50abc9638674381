/*
 * Sync types: automatic or manual.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000SyncTypeE
    {
        AUTO,
        MANual
    }
}
