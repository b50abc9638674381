using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> A pattern to play: its blocks and the steps that play them. </summary>
    public class PatternSequence
    {
        public PatternBlock[] Blocks { get; set; }
        public SequenceStep[] Sequence { get; set; }

        /// <summary>
        /// The part that the analyzer compares against: the top-level steps from the first one that repeats
        /// forever to the end (none where no step does).
        /// </summary>
        public SequenceStep[] GetAnalyzerSequence()
        {
            var steps = Sequence ?? new SequenceStep[0];
            return steps.SkipWhile(step => step.LoopType != SequenceStepLoopE.InfiniteLoop).ToArray();
        }
    }

    /// <summary> A named block of pattern data; a container of channels holds one block per channel. </summary>
    public class PatternBlock
    {
        public string Name { get; set; }
        public List<PatternBlockDescription> Descriptions { get; } = new List<PatternBlockDescription>();
    }

    /// <summary> What a block holds. </summary>
    public abstract class PatternBlockDescription
    {
    }

    /// <summary> One block per channel of a multi-channel pattern. </summary>
    public class MultiblockContainerDescription : PatternBlockDescription
    {
        public List<PatternBlock> Channels { get; } = new List<PatternBlock>();
    }

    /// <summary> Bits given one by one, first bit first. </summary>
    public class RawdataDescription : PatternBlockDescription
    {
        private readonly string m_Bits;

        /// <param name="bits"> The bits as the characters '0' and '1'. </param>
        public RawdataDescription(string bits)
        {
            m_Bits = bits;
        }

        public int LengthInBits => m_Bits.Length;

        public string GetBinData()
        {
            return m_Bits;
        }

        /// <summary> Each 4 bits as one hex digit, first bit most significant; a last short group is filled with zeros. </summary>
        public string GetHexData()
        {
            var hex = new StringBuilder();
            for (int i = 0; i < m_Bits.Length; i += 4)
            {
                string nibble = m_Bits.Substring(i, System.Math.Min(4, m_Bits.Length - i)).PadRight(4, '0');
                hex.Append(System.Convert.ToInt32(nibble, 2).ToString("X"));
            }
            return hex.ToString();
        }
    }

    /// <summary> A PRBS that the instrument generates itself. </summary>
    public class HardwarePrbsDescription : PatternBlockDescription
    {
        public int Order { get; set; }
        public int Length { get; set; }
        public bool Invert { get; set; }
    }

    /// <summary> Link training, which a block may ask for. </summary>
    public class ILTDescription : PatternBlockDescription
    {
    }

    /// <summary> How a step repeats; FiniteLoop and Infinite are other drivers' names for FixedLoop and InfiniteLoop. </summary>
    public enum SequenceStepLoopE
    {
        FixedLoop,
        InfiniteLoop,
        SWTrigger,
        HWTrigger,
        FiniteLoop = FixedLoop,
        Infinite = InfiniteLoop
    }

    /// <summary> A step of a sequence and how it repeats. </summary>
    public abstract class SequenceStep
    {
        public SequenceStepLoopE LoopType { get; set; }
        public long LoopCount { get; set; } = 1;
    }

    /// <summary> Plays one block of the sequence's blocks. </summary>
    public class PatternSequenceStep : SequenceStep
    {
        public int BlockIndex { get; set; }
        /// <summary> An explicit synchronization point of the sequence. </summary>
        public bool Sync { get; set; }
        public bool TriggerOut { get; set; }
        public string BranchCondition { get; set; }
        public int OriginalStepNumber { get; set; }
    }

    /// <summary> Repeats the steps it holds. </summary>
    public class LoopSequenceStep : SequenceStep
    {
        public SequenceStep[] SubSequence { get; set; }
    }
}
