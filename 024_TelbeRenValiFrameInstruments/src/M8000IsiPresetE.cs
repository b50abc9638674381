/*
 * Named ISI presets valued 0 to 17, the same range as M8000InstrumentIsiPresetE, so a cast between
 * the two keeps the number. CUSTom is 0 in both.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000IsiPresetE
    {
        CUSTom = 0,
        PCIe3Short = 1,
        PCIe3Long = 2,
        MPHY_G3A_Ch1 = 3,
        MPHY_G3A_Ch2 = 4,
        MPHY_G3B_Ch1 = 5,
        MPHY_G3B_Ch2 = 6,
        M8048A_7_7inch = 7,
        M8048A_9_4inch = 8,
        M8048A_11_1inch = 9,
        M8048A_12_8inch = 10,
        M8048A_14_4inch = 11,
        M8048A_16_1inch = 12,
        M8048A_24_4inch = 13,
        SAS3_12Gbps = 14,
        MIPI_Short = 15,
        MIPI_Standard = 16,
        MIPI_Long = 17
    }
}
