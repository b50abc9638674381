/*
 * Declares enums for segment resolution mode and connector selection.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum SegmentResolutionModeE
    {
        AUTomatic, MANual
    }

    public enum ConnectorE
    {
        Normal, Complement, Both
    }
}
