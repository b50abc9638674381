/*
 * Data output amplitude ranges valued 1 to 8, named in 150 mV steps.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000DataOutAmpRangeE
    {
        R1_150mV = 1,
        R2_300mV = 2,
        R3_450mV = 3,
        R4_600mV = 4,
        R5_750mV = 5,
        R6_900mV = 6,
        R7_1050mV = 7,
        R8_1200mV = 8
    }
}
