/*
 * Sequence types: generator or analyzer.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000SequenceTypeE
    {
        Generator,
        Analyzer
    }
}
