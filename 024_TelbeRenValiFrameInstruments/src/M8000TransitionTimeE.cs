/*
 * Transition times: steep, moderate or smooth.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000TransitionTimeE
    {
        STEep,
        MODerate,
        SMOoth
    }
}
