/*
 * Rj high-pass filter choices: OFF or HP10.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000RjHighPassFilterTypeE
    {
        OFF,
        HP10
    }
}
