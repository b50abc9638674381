/*
 * Extension methods for an IM8000Comparator channel that forward the sampling-edge delay, input
 * polarity and compare mode to ComparatorChannel. Only the delay can be read back in this class;
 * polarity and compare mode are set-only.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    //============================================================================

    public static class M8000ComparatorExtensionMethods
    {
        //============================================================================

        public static void SetInputSamplingEdgeDelay( this IM8000Comparator channel, double delay )
        {
            // The delay double goes through unchanged; no range check is made here.
            channel.ComparatorChannel.InputSamplingEdgeDelay.Set( delay );
        }

        public static double GetInputSamplingEdgeDelay(this IM8000Comparator channel)
        {
            return channel.ComparatorChannel.InputSamplingEdgeDelay.Get();
        }

        /// <summary>
        /// Polarity is an M8000PolarityE value handed on as given.
        /// </summary>
        public static void SetInputPolarity(this IM8000Comparator channel, M8000PolarityE polarity)
        {
            channel.ComparatorChannel.InputPolarity.Set( polarity );
        }

        /// <summary>
        /// Compare mode is set independently of polarity; neither setter calls the other.
        /// </summary>
        public static void SetInputCompareMode(this IM8000Comparator channel, M8000InputCompareModeE compareMode)
        {
            channel.ComparatorChannel.InputCompareMode.Set( compareMode );
        }
    }
}
