/*
 * Clock-generator channel for M8041A modules that installs an M8041AClkGenScpiChannel as its
 * inherited SCPI channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    internal class M8041AClkGenChannel : M8000ClkGenChannel
    {
        internal M8041AClkGenChannel(M8000Module module, string identifier) : base(module, identifier)
        {
            m_ScpiChannel = new M8041AClkGenScpiChannel(System, identifier);
        }
    }
}
