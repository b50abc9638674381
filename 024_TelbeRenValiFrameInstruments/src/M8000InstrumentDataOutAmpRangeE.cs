/*
 * Amplitude ranges R1 to R8, valued 1 to 8.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000InstrumentDataOutAmpRangeE
    {
        R1 = 1,
        R2 = 2,
        R3 = 3,
        R4 = 4,
        R5 = 5,
        R6 = 6,
        R7 = 7,
        R8 = 8
    }
}
