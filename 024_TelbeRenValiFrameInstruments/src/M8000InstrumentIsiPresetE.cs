/*
 * ISI presets P1 to P17, valued 1 to 17, with CUSTom as 0 and therefore the default.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000InstrumentIsiPresetE
    {
        CUSTom = 0,
        P1 = 1,
        P2 = 2,
        P3 = 3,
        P4 = 4,
        P5 = 5,
        P6 = 6,
        P7 = 7,
        P8 = 8,
        P9 = 9,
        P10 = 10,
        P11 = 11,
        P12 = 12,
        P13 = 13,
        P14 = 14,
        P15 = 15,
        P16 = 16,
        P17 = 17
    }
}
