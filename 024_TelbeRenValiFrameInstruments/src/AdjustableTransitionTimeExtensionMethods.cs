/*
 * Extension methods for channels with an adjustable transition time, reading and writing the
 * TransitionTime parameter of the channel's TransitionTimeChannel. Availability is tested with a
 * trial read, and SetTransitionTimeIfAvailable chains that test with the write so callers need not
 * handle the failure.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
    public static class AdjustableTransitionTimeExtensionMethods
    {
        public static bool IsTransitionAdjustmentAvailable(this IM8000AdjustableTransitionTime channel)
        {
            var available = true;
            try
            {
                // The value read is discarded; any exception from this read, of any type, makes
                // the channel count as not adjustable.
                channel.TransitionTimeChannel.TransitionTime.Get();
            }
            catch (Exception)
            {
                available = false;
            }

            return available;
        }

        public static M8000TransitionTimeE GetTransionTime(this IM8000AdjustableTransitionTime channel)
        {
            return channel.TransitionTimeChannel.TransitionTime.Get();
        }

        public static void SetTransitionTime(this IM8000AdjustableTransitionTime channel, M8000TransitionTimeE transTime)
        {
            channel.TransitionTimeChannel.TransitionTime.Set(transTime);
        }

        public static void SetTransitionTimeIfAvailable(this IM8000AdjustableTransitionTime channel, M8000TransitionTimeE transTime)
        {
            // When the probe fails the call does nothing, with no exception and no write.
            if (channel.IsTransitionAdjustmentAvailable())
            {
                channel.SetTransitionTime(transTime);
            }
        }
    }
}
