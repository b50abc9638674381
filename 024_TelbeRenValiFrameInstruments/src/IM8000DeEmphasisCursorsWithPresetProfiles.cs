/*
 * Adds a SCPI channel with preset profiles on top of the de-emphasis cursors contract.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000DeEmphasisCursorsWithPresetProfiles : IM8000DeEmphasisCursors, ITransaction
    {
        IDeEmphasisCursorsWithPresetProfilesScpiChannel DeEmphasisCursorsWithPresetProfilesChannel { get; }
    }
}
