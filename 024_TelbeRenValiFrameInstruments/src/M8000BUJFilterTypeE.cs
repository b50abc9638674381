/*
 * BUJ filter types LP50, LP100 and LP200.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000BUJFilterTypeE
    {
        LP50,
        LP100,
        LP200
    }
}
