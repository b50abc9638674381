/*
 * Analyzer equalization modes, spelled in SCPI mixed case where the capitals mark the short form.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000AnalyzerEqualizationModeE
    {
        PRESet,
        MCABle,
        MANual
    }
}
