/*
 * Exposes a de-emphasis cursors SCPI channel on a member that also takes part in transactions.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000DeEmphasisCursors : ITransaction
    {
        IDeEmphasisCursorsScpiChannel DeEmphasisCursorsChannel { get; }
    }
}
