/*
 * Exposes the SCPI channel used for error insertion.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000ErrorInsertion
    {
        IErrorInsertionScpiChannel ErrorInsertionChannel { get; }
    }
}
