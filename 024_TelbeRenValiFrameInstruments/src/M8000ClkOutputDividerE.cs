/*
 * Clock output divider ratios whose value equals the ratio. Div1 aliases DIV1, so both share the
 * value 1.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000ClkOutputDividerE
    {
        DIV1 = 1,
        DIV2 = 2,
        DIV4 = 4,
        DIV8 = 8,
        DIV10 = 10,
        DIV16 = 16,
        DIV20 = 20,
        DIV24 = 24,
        DIV30 = 30,
        DIV32 = 32,
        DIV40 = 40,
        DIV50 = 50,
        DIV64 = 64,
        DIV66 = 66,
        DIV80 = 80,
        Div1 = DIV1
    }
}
