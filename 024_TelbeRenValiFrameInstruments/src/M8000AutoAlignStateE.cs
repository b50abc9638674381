/*
 * Auto-align states: in progress, or finished as aborted, failed or successful.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000AutoAlignStateE
    {
        InProgress,
        Aborted,
        Failed,
        Successful
    }
}
