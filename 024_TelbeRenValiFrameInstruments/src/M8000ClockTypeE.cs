/*
 * Clock kinds: CDR, CLK, SYS, AUXCLK and ECRecovery.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000ClockTypeE
    {
        CDR,
        CLK,
        SYS,
        AUXCLK,
        ECRecovery
    }
}
