/*
 * BUJ PRBS data rate choices RATE625, RATE1250 and RATE2500.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000BUJPRBSDataRateTypeE
    {
        RATE625,
        RATE1250,
        RATE2500
    }
}
