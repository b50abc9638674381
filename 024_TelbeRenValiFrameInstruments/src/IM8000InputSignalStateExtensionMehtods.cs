/*
 * Turns a channel's connection and run state into a data-loss or sync-loss verdict. Both methods
 * test in the same order: a disconnected channel reports no loss, a connected but stopped one
 * reports loss, and only a running channel asks the instrument's loss flag.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class IM8000InputSignalStateExtensionMehtods
    {
        public static bool IsDataLoss(this IM8000InputSignalState channel)
        {
            // Returning here skips both instrument queries below for a disconnected channel.
            if (!channel.Connected)
            {
                return false;
            }
            // A stopped channel counts as a loss, so HasDataLoss is only invoked while running.
            if (!channel.SignalStateScpiChannel.IsRunning.Invoke())
            {
                return true;
            }
            return channel.InputSignalStateScpiChannel.HasDataLoss.Invoke();
        }

        public static bool IsSyncLoss(this IM8000InputSignalState channel)
        {
            if (!channel.Connected)
            {
                return false;
            }
            if (!channel.SignalStateScpiChannel.IsRunning.Invoke())
            {
                return true;
            }
            return channel.InputSignalStateScpiChannel.HasSyncLoss.Invoke();
        }
    }
}
