/*
 * Extension method that writes an electrical idle state to the ElectricalIdleState parameter of
 * channel.ElectricalIdleChannel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000ElectricalIdleOutChannelExtensionMethods
    {
        public static void SetElectricalIdleState(this IM8000ElectricalIdleOutChannel channel, ElectricalIdleStateE state)
        {
            channel.ElectricalIdleChannel.ElectricalIdleState.Set(state);
        }
    }
}
