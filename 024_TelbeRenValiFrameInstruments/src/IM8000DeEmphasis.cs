/*
 * Declares de-emphasis access through a SCPI channel and indexed getters and setters for
 * pre-cursor and post-cursor values.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000DeEmphasis
    {
        IDeEmphasisScpiChannel DeEmphasisChannel { get; }

        double GetDeEmphasisPreCursor(int preCursor);

        void SetDeEmphasisPreCursor(int preCursor, double value);

        double GetDeEmphasisPostCursor(int postCursor);

        void SetDeEmphasisPostCursor(int postCursor, double value);
    }
}
