/*
 * Multi-channel coupling choices NONe, ONET, ONEF and THR.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000MultiChannelCouplingE
    {
        NONe ,
        ONET,
        ONEF,
        THR
    }
}
