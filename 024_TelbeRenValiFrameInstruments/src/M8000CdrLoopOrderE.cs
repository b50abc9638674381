/*
 * CDR loop order: first or second.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000CdrLoopOrderE
    {
        FIRSt,
        SECond
    }
}
