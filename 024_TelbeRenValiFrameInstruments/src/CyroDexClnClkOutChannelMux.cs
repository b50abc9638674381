/*
 * Sets a clean clock output's divider by sending one :OUTP:DIV command naming this channel's
 * identifier and the divider.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    internal class CyroDexClnClkOutChannelMux : CyroDexChannel
    {
        public CyroDexClnClkOutChannelMux(M8000Module module, string identifier)
            : base(module, identifier) { }

        public void SetClkOutputDivider(int clkOutputDivider)
        {
            SendCommand($":OUTP:DIV '{Identifier}',{clkOutputDivider}");
        }
    }
}
