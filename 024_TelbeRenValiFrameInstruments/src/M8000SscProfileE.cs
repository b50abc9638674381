/*
 * SSC profile shapes: triangular, arbitrary or segmented.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000SscProfileE
    {
        TRIangular,
        ARBitrary,
        SEGMented
    }
}
