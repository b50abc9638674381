
/*
 * Extension methods that read and write the jitter sweep settings of an IM8000JitterSweep channel
 * through JitterSweepChannel: on/off state, sweep time, step count, step distance, level mode and
 * level, start and stop frequency, and a sweep data file. Each method forwards one value, and the
 * class keeps no state and enforces no order, so a caller configuring a sweep makes one call per
 * setting.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    //============================================================================

    public static class M8000JitterSweepExtensionMethods
    {
        /// <summary>
        /// Reads the sweep on/off flag from the parameter each time.
        /// </summary>
        public static bool GetJitterSweepState(this IM8000JitterSweep channel)
        {
            return channel.JitterSweepChannel.JitterSweepState.Get();
        }

        public static void SetJitterSweepState(this IM8000JitterSweep channel, bool enable)
        {
            channel.JitterSweepChannel.JitterSweepState.Set(enable);
        }

        /// <summary>
        /// Sweep time is a plain double handed on unchanged.
        /// </summary>
        public static void SetJitterSweepTime(this IM8000JitterSweep channel, double time)
        {
            channel.JitterSweepChannel.JitterSweepTime.Set(time);
        }

        /// <summary>
        /// Step count is an int passed unchanged; zero or negative counts are not rejected here.
        /// </summary>
        public static void SetJitterSweepNumberOfSteps(this IM8000JitterSweep channel, int steps)
        {
            channel.JitterSweepChannel.JitterSweepSteps.Set(steps);
        }

        /// <summary>
        /// Level mode and level are separate parameters; the level setter below does not consult
        /// the mode.
        /// </summary>
        public static void SetJitterSweepLevelMode(this IM8000JitterSweep channel, M8000JitterSweepAmplitudeModeE amplitudeMode)
        {
            channel.JitterSweepChannel.JitterSweepLevelMode.Set(amplitudeMode);
        }


        public static void SetJitterSweepLevel(this IM8000JitterSweep channel, double level)
        {
            channel.JitterSweepChannel.JitterSweepLevel.Set(level);
        }

        /// <summary>
        /// Start and stop frequency are set independently; nothing here checks that start is below
        /// stop.
        /// </summary>
        public static void SetJitterSweepStartFrequency(this IM8000JitterSweep channel, double frequency)
        {
            channel.JitterSweepChannel.JitterSweepStartFrequency.Set(frequency);
        }


        /// <summary>
        /// Stop frequency can be read back, while start frequency has only a setter in this class.
        /// </summary>
        public static double GetJitterSweepStopFrequency(this IM8000JitterSweep channel)
        {
            return channel.JitterSweepChannel.JitterSweepStopFrequency.Get();
        }

        public static void SetJitterSweepStopFrequency(this IM8000JitterSweep channel, double frequency)
        {
            channel.JitterSweepChannel.JitterSweepStopFrequency.Set(frequency);
        }

        /// <summary>
        /// Stores the given file name on JitterSweepDataFile; this method neither opens nor checks
        /// the file.
        /// </summary>
        public static void SelectJitterSweepDataFile(this IM8000JitterSweep channel, string profileFile)
        {
            channel.JitterSweepChannel.JitterSweepDataFile.Set(profileFile);
        }


        public static M8000JitterSweepDistanceE GetJitterSweepStepDistance(this IM8000JitterSweep channel)
        {
            return channel.JitterSweepChannel.JitterSweepDistance.Get();
        }

        /// <summary>
        /// Step distance is an M8000JitterSweepDistanceE value, set apart from the step count.
        /// </summary>
        public static void SetJitterSweepStepDistance(this IM8000JitterSweep channel, M8000JitterSweepDistanceE stepDistance)
        {
            channel.JitterSweepChannel.JitterSweepDistance.Set(stepDistance);
        }
    }
}
