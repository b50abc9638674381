namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// IM8000SignalStateChannelExtension methods for auto completion support
    /// </summary>
    public static class IM8000SignalStateChannelExtensionMehtods
    {
        /// <summary>
        /// True if there's a Clock (symbol rate) loss or if the device is not running
        /// </summary>
        /// <param name="channel">the channel</param>
        public static bool IsClockLoss(this IM8000SignalState channel)
        {
            bool clockLoss = false;
            if (!channel.Connected)
            {
                return false;
            }
            var running = channel.SignalStateScpiChannel.IsRunning();
            if (!running)
            {
                return true; //If the device is not running, there is no data , so clockLoss is true.
            }
            clockLoss = channel.SignalStateScpiChannel.HasClockLoss();

            return clockLoss;
        }
    }
}
