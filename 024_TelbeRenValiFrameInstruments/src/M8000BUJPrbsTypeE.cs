/*
 * BUJ PRBS types from PRBS7 to PRBS31, including PRBS8 and PRBS9.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000BUJPrbsTypeE
    {
        PRBS7,
        PRBS8,
        PRBS9,
        PRBS10,
        PRBS11,
        PRBS15,
        PRBS23,
        PRBS31
    }
}
