/*
 * Extension methods that set the squelch threshold mode and value of an
 * IM8000ComparatorSquelchThreshold channel through ComparatorSquelchThresholdChannel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    //============================================================================

    public static class M8000ComparatorSquelchThresholdExtensionMethods
    {
        //============================================================================

        public static void SetInputSquelchThresholdMode(this IM8000ComparatorSquelchThreshold channel, M8000SquelchThresholdModeE squelchThresholdMode)
        {
            // The mode is an enum passed unchanged.
            channel.ComparatorSquelchThresholdChannel.InputSquelchThresholdMode.Set( squelchThresholdMode );
        }

        /// <summary>
        /// Mode and value are two separate Set calls; no transaction groups them and no order is
        /// enforced between them.
        /// </summary>
        public static void SetInputSquelchThresholdValue(this IM8000ComparatorSquelchThreshold channel, double squelchThresholdValue)
        {
            channel.ComparatorSquelchThresholdChannel.InputSquelchThresholdValue.Set( squelchThresholdValue );
        }
    }
}
