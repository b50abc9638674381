/*
 * PRBS types from PRBS7 to PRBS31.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000PrbsTypeE
    {
        PRBS7,
        PRBS10,
        PRBS11,
        PRBS15,
        PRBS23,
        PRBS31
    }
}
