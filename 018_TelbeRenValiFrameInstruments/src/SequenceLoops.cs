/*
 * Describes how sequenced playback repeats. LoopConditionE lists the ways a segment or block range
 * can repeat, and Forever shares Counted's value. SegmentLoop pairs a condition with a count for
 * one segment, while SequenceLoop adds start and end block indices. Markers start off for segment
 * loops and on for sequence loops.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum LoopConditionE
    {
        /// <summary>
        /// Counted is 0 and Forever below is assigned the same value, so the two compare equal and
        /// cannot be told apart at run time.
        /// </summary>
        Counted = 0,
        UntilEvent,
        UntilRisingEdge,
        UntilFallingEdge,
        UntilHighLevel,
        UntilLowLevel,
        Auto,
        /// <summary> The segment waits for a trigger before it plays (the M8190A's name). </summary>
        Triggered,
        /// <summary> The M8190A's name for Counted. </summary>
        Forever = Counted,
    }

    public class SegmentLoop
    {
        /// <summary>
        /// Shortcut for a counted loop with markers off.
        /// </summary>
        public SegmentLoop(long count)
        {
            Condition = LoopConditionE.Counted;
            Count = count;
            MarkerOn = false;
        }

        public SegmentLoop(LoopConditionE condition, long count)
        {
            Condition = condition;
            Count = count;
            MarkerOn = false;
        }

        public LoopConditionE Condition { get; set; }

        public long Count { get; set; }

        public bool MarkerOn { get; set; }
    }

    public class SequenceLoop
    {
        public LoopConditionE Condition { get; set; }

        public long Count { get; set; }

        public bool MarkerOn { get; set; }

        public int Start { get; set; }

        public int End { get; set; }


        /// <summary>
        /// Unlike SegmentLoop, markers start on here.
        /// </summary>
        public SequenceLoop(int startBlock, int endBlock, LoopConditionE condition, long count)
        {
            MarkerOn = true;
            Start = startBlock;
            End = endBlock;
            Condition = condition;
            Count = count;
        }
    }

}
