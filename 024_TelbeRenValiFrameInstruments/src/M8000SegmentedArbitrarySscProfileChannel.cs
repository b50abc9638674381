/*
 * Extension methods that expose every setting of a segmented arbitrary SSC profile channel as a
 * getter and setter pair on SegmentedArbitrarySscProfileChannel: clock output and triangular
 * modulation flags, clock shape, test point, segment loop, several SSC deviation and delta values,
 * SSC frequency, two custom shape files with play-once flags, and a read-only segment count. Two
 * further methods, RestartClockState and ForceEvent, run actions through Invoke instead of setting
 * a value. Each method makes exactly one call; the class stores nothing and enforces no order, so
 * related values are each written in their own call.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    //============================================================================

    public static class M8000SegmentedArbitrarySscProfileChannel
    {
        //============================================================================

        public static bool GetClockOutputState(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            // Every getter here reads from the parameter on each call; nothing is cached by this
            // class.
            return channel.SegmentedArbitrarySscProfileChannel.ClockOutputState.Get();
        }

        public static void SetClockOutputState(this IM8000SegmentedArbitrarySscProfileChannel channel, bool enable)
        {
            // The enable flag goes through unchanged to ClockOutputState.
            channel.SegmentedArbitrarySscProfileChannel.ClockOutputState.Set( enable );
        }

        /// <summary>
        /// The triangular modulation flag is a separate boolean from ClockShape, and reading one
        /// does not read the other.
        /// </summary>
        public static bool GetClockShapeTriangularModulationState(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.ClockShapeTriangularModulationState.Get();
        }

        /// <summary>
        /// Setting this flag does not call SetClockShape, nor the reverse; a caller changing both
        /// makes two calls.
        /// </summary>
        public static void SetClockShapeTriangularModulationState(this IM8000SegmentedArbitrarySscProfileChannel channel, bool enable)
        {
            channel.SegmentedArbitrarySscProfileChannel.ClockShapeTriangularModulationState.Set(enable);
        }

        public static M8000ClockShapeE GetClockShape(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.ClockShape.Get();
        }

        /// <summary>
        /// The shape is an M8000ClockShapeE value passed unchanged.
        /// </summary>
        public static void SetClockShape(this IM8000SegmentedArbitrarySscProfileChannel channel, M8000ClockShapeE shape)
        {
            channel.SegmentedArbitrarySscProfileChannel.ClockShape.Set(shape);
        }

        public static M8000TestPointE GetTestPoint(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.TestPoint.Get();
        }

        /// <summary>
        /// The test point is an M8000TestPointE value, set independently of shape and deviation.
        /// </summary>
        public static void SetTestPoint(this IM8000SegmentedArbitrarySscProfileChannel channel, M8000TestPointE testPoint)
        {
            channel.SegmentedArbitrarySscProfileChannel.TestPoint.Set(testPoint);
        }

        public static bool GetSegmentLoop(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.SegmentLoop.Get();
        }

        /// <summary>
        /// Writes the SegmentLoop flag only; the play-once flags for the shape files are separate
        /// parameters.
        /// </summary>
        public static void SetSegmentLoop(this IM8000SegmentedArbitrarySscProfileChannel channel, bool enable)
        {
            channel.SegmentedArbitrarySscProfileChannel.SegmentLoop.Set( enable );
        }

        public static double GetInitialSscDeviation(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.InitialSscDeviation.Get();
        }


        /// <summary>
        /// Initial, peak-to-peak and minimum SSC deviation are three separate doubles; no relation
        /// between them, such as minimum not above initial, is checked here.
        /// </summary>
        public static void SetInitialSscDeviation(this IM8000SegmentedArbitrarySscProfileChannel channel, double initialSscDeviation)
        {
            channel.SegmentedArbitrarySscProfileChannel.InitialSscDeviation.Set( initialSscDeviation );
        }

        public static double GetSscDeviationPeakToPeak(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.SscDeviationPeakToPeak.Get();
        }


        /// <summary>
        /// Peak-to-peak deviation goes through unchanged, with no range test.
        /// </summary>
        public static void SetSscDeviationPeakToPeak(this IM8000SegmentedArbitrarySscProfileChannel channel, double sscDeviation)
        {
            channel.SegmentedArbitrarySscProfileChannel.SscDeviationPeakToPeak.Set(sscDeviation );
        }

        public static double GetMinSscDeviation(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.MinSscDeviation.Get();
        }


        /// <summary>
        /// Minimum deviation is written alone; the other deviation values are not adjusted to match
        /// it.
        /// </summary>
        public static void SetMinSscDeviation(this IM8000SegmentedArbitrarySscProfileChannel channel, double minSscDeviation)
        {
            channel.SegmentedArbitrarySscProfileChannel.MinSscDeviation.Set(minSscDeviation );
        }

        public static double GetOvershoot(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.Overshoot.Get();
        }

        /// <summary>
        /// Overshoot is a plain double set without checks.
        /// </summary>
        public static void SetOvershoot(this IM8000SegmentedArbitrarySscProfileChannel channel, double overshoot)
        {
            channel.SegmentedArbitrarySscProfileChannel.Overshoot.Set(overshoot );
        }

        /// <summary>
        /// Delta200ns and Delta1000ns are independent values with their own parameters.
        /// </summary>
        public static double GetDelta200ns(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.Delta200ns.Get();
        }

        /// <summary>
        /// Writes only Delta200ns; Delta1000ns keeps whatever value it had.
        /// </summary>
        public static void SetDelta200ns(this IM8000SegmentedArbitrarySscProfileChannel channel, double delta200ns)
        {
            channel.SegmentedArbitrarySscProfileChannel.Delta200ns.Set(delta200ns );
        }

        public static double GetDelta1000ns(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.Delta1000ns.Get();
        }

        /// <summary>
        /// Writes only Delta1000ns, the counterpart of SetDelta200ns.
        /// </summary>
        public static void SetDelta1000ns(this IM8000SegmentedArbitrarySscProfileChannel channel, double delta1000ns)
        {
            channel.SegmentedArbitrarySscProfileChannel.Delta1000ns.Set(delta1000ns );
        }

        public static double GetModulatedClockSscFrequency(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.ModulatedClockSscFrequency.Get();
        }

        /// <summary>
        /// SSC frequency is passed unchanged; no bounds are read for it in this class.
        /// </summary>
        public static void SetModulatedClockSscFrequency(this IM8000SegmentedArbitrarySscProfileChannel channel, double sscFrequency)
        {
            channel.SegmentedArbitrarySscProfileChannel.ModulatedClockSscFrequency.Set(sscFrequency);
        }

        /// <summary>
        /// The custom segment count can only be read through this class; no method here sets it.
        /// </summary>
        public static int GetModulatedClockCustomSscSegmentCount(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.ModulatedClockCustomSscSegmentCount.Get();
        }

        public static string GetModulatedClockCustomShapeFile1(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.ModulatedClockCustomShapeFile1.Get();
        }


        /// <summary>
        /// Each shape file has a path string and a play-once flag, set by four independent methods,
        /// so pairing a file with its flag is up to the caller.
        /// </summary>
        public static void SetModulatedClockCustomShapeFile1(this IM8000SegmentedArbitrarySscProfileChannel channel, string shapeFile1)
        {
            channel.SegmentedArbitrarySscProfileChannel.ModulatedClockCustomShapeFile1.Set(shapeFile1);
        }

        public static string GetModulatedClockCustomShapeFile2(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.ModulatedClockCustomShapeFile2.Get();
        }

        /// <summary>
        /// Writes the file 2 path string as given; empty or null strings are not screened.
        /// </summary>
        public static void SetModulatedClockCustomShapeFile2(this IM8000SegmentedArbitrarySscProfileChannel channel, string shapeFile2)
        {
            channel.SegmentedArbitrarySscProfileChannel.ModulatedClockCustomShapeFile2.Set(shapeFile2);
        }

        public static bool GetModulatedClockCustomPlayOnceFile1(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.ModulatedClockCustomPlayOnceFile1.Get();
        }

        /// <summary>
        /// Writes the play-once flag for file 1 only; file 2 has its own setter.
        /// </summary>
        public static void SetModulatedClockCustomPlayOnceFile1(this IM8000SegmentedArbitrarySscProfileChannel channel, bool playOnlyOnce)
        {
            channel.SegmentedArbitrarySscProfileChannel.ModulatedClockCustomPlayOnceFile1.Set( playOnlyOnce);
        }

        public static bool GetModulatedClockCustomPlayOnceFile2(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            return channel.SegmentedArbitrarySscProfileChannel.ModulatedClockCustomPlayOnceFile2.Get();
        }

        /// <summary>
        /// Play-once flag for file 2, independent of the file 1 flag.
        /// </summary>
        public static void SetModulatedClockCustomPlayOnceFile2(this IM8000SegmentedArbitrarySscProfileChannel channel, bool playOnlyOnce)
        {
            channel.SegmentedArbitrarySscProfileChannel.ModulatedClockCustomPlayOnceFile2.Set( playOnlyOnce );
        }

        /// <summary>
        /// An argument-free Invoke on RestartClockState that returns nothing; no value is set.
        /// </summary>
        public static void RestartClockState(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            channel.SegmentedArbitrarySscProfileChannel.RestartClockState.Invoke();
        }

        public static void ForceEvent(this IM8000SegmentedArbitrarySscProfileChannel channel)
        {
            // Also an argument-free Invoke; nothing is set or read back.
            channel.SegmentedArbitrarySscProfileChannel.ForceEvent.Invoke();
        }
    }
}
