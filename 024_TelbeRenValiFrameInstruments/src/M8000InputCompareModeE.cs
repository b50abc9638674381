/*
 * Input compare modes SENormal, SEComplement and DIFFerential, in SCPI mixed case.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000InputCompareModeE
    {
        SENormal,
        SEComplement,
        DIFFerential
    }
}
