/*
 * M8070 software versions A and B.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8070VersionE
    {
        M8070A,
        M8070B
    }
}
