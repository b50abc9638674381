/*
 * Sets input sensitivity on a comparator, but only for channels that are also terminated
 * comparators.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    //============================================================================

    public static class M8000ComparatorSesitivityExtensionMethods
    {
        //============================================================================

        public static void SetInputSensitivity(this IM8000ComparatorSensitivity channel, M8000SensitivityE sensitivity)
        {
            // For a channel that does not implement IM8000ComparatorTerminated the method returns
            // with nothing set and no error.
            if (channel is IM8000ComparatorTerminated)
            {
                channel.ComparatorSensitivityChannel.InputSensitivity.Set(sensitivity);
            }
        }
    }
}
