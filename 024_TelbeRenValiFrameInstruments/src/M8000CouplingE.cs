/*
 * Coupling modes DC and AC.
 */
namespace TelbeRen.ValiFrame.Instruments
{ 
    public enum M8000CouplingE
    {
        DC,
        AC
    }
}
