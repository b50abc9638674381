/*
 * Exposes the SCPI channel for segmented arbitrary SSC profiles.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000SegmentedArbitrarySscProfileChannel
    {
        ISegmentedArbitrarySscProfileScpiChannel SegmentedArbitrarySscProfileChannel { get; }
    }
}
