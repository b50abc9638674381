/*
 * A SCPI channel for segmented and arbitrary SSC clock profiles. It holds switches for clock
 * output and triangular modulation, a shape and a test point choice, and SSC deviation, overshoot
 * and timing deltas. It also holds a segment count, two custom shape files with play-once flags,
 * and actions that restart the clock state and force an event.
 */
using System;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface ISegmentedArbitrarySscProfileScpiChannel
    {
        IInstrumentParameter<bool> ClockOutputState { get; }

        IInstrumentParameter<bool> ClockShapeTriangularModulationState { get; }

        /// <summary>
        /// ClockShape takes M8000ClockShapeE, where USER and CUSTom sit beside the fixed USB4 and
        /// DP shapes.
        /// </summary>
        IInstrumentParameter<M8000ClockShapeE> ClockShape { get; }

        IInstrumentParameter<M8000TestPointE> TestPoint { get; }

        IInstrumentParameter<bool> SegmentLoop { get; }

        IInstrumentParameter<double> InitialSscDeviation { get; }

        IInstrumentParameter<double> SscDeviationPeakToPeak { get; }

        IInstrumentParameter<double> MinSscDeviation { get; }

        IInstrumentParameter<double> Overshoot { get; }

        IInstrumentParameter<double> Delta200ns { get; }

        IInstrumentParameter<double> Delta1000ns { get; }

        IInstrumentParameter<double> ModulatedClockSscFrequency { get; }

        IInstrumentParameter<int> ModulatedClockCustomSscSegmentCount { get; }

        /// <summary>
        /// There are two shape files, and each has its own play-once flag with the same number.
        /// </summary>
        IInstrumentParameter<string> ModulatedClockCustomShapeFile1 { get; }

        IInstrumentParameter<string> ModulatedClockCustomShapeFile2 { get; }

        IInstrumentParameter<bool> ModulatedClockCustomPlayOnceFile1 { get; }

        IInstrumentParameter<bool> ModulatedClockCustomPlayOnceFile2 { get; }

        Action RestartClockState { get; }

        Action ForceEvent { get; }
    }
}
