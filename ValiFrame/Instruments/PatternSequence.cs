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
        /// <summary> How the generator's and the analyzer's blocks are coded. </summary>
        public PatternEncodingE GeneratorBlocksEncoding { get; set; }
        public PatternEncodingE AnalyzerBlocksEncoding { get; set; }
        /// <summary> The events that conditional steps wait for, by name. </summary>
        public List<SequenceEvent> Events { get; } = new List<SequenceEvent>();
        /// <summary> Start value of the scrambler, where the sequence sets one. </summary>
        public uint? ScramblerSeed { get; set; }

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
        /// <summary> Whether the generator's precoder is applied to the block. </summary>
        public bool Precoder { get; set; }
    }

    /// <summary> An event that a conditional step waits for: its name and the macro that says where it comes from (source, edge). </summary>
    public class SequenceEvent
    {
        public string Name { get; set; }
        public MacroDescription EventDetail { get; set; }
    }

    /// <summary> Where a step's control signal goes. </summary>
    public enum SequenceBlockControlTargetE
    {
        None,
        CtrlOutA,
        SysOutA,
        SysOutB
    }

    /// <summary> A pattern that the instrument holds in its own memory, under a root (for example "factory") and a name. </summary>
    public class HardwarePatternDescription : PatternBlockDescription
    {
        public enum RootNodeE { Factory, User }

        public RootNodeE RootNode { get; set; }
        public string PatternName { get; set; }
        public int Length { get; set; }
    }

    /// <summary> A pseudo-random ternary sequence (PRTS) that the instrument generates itself. </summary>
    public class HardwarePrtsDescription : PatternBlockDescription
    {
        public int Order { get; set; }
        public int Length { get; set; }
        public bool Invert { get; set; }
        public uint? Seed { get; set; }
    }

    /// <summary> A clock pattern: the bit rate divided by Divider. </summary>
    public class HardwareClockDescription : PatternBlockDescription
    {
        public int Length { get; set; }
        public int Divider { get; set; }
    }

    /// <summary> A block during which the output is squelched (electrical idle). </summary>
    public class SquelchDescription : PatternBlockDescription
    {
        public int Length { get; set; }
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
        public enum DirectionE { Up, Down }

        /// <summary> What ends the link training: the partner's request, or the time running out. </summary>
        public enum LinkTrainingBranchSourceE { Done, Timeout }

        public DirectionE Direction { get; set; }
        public LinkTrainingBranchSourceE Source { get; set; }
        public int Length { get; set; }
    }

    /// <summary> A macro call inside a block's data (for example SetM8000Param with its arguments). </summary>
    public class MacroDescription : PatternBlockDescription
    {
        public string MacroName { get; set; }
        public List<MacroArgumentDescription> Arguments { get; } = new List<MacroArgumentDescription>();
    }

    public class MacroArgumentDescription
    {
        public string ArgumentName { get; set; }
        public string ArgumentValue { get; set; }
    }

    /// <summary> How the symbols of a pattern are coded; the names are the instrument's SCPI values. </summary>
    public enum PatternEncodingE
    {
        NRZ,
        B8b10b,
        B128b130b,
        B128b132b,
        SIGned,
        ASCII
    }

    /// <summary> How a step repeats; FiniteLoop and Infinite are other drivers' names for FixedLoop and InfiniteLoop. </summary>
    public enum SequenceStepLoopE
    {
        FixedLoop,
        InfiniteLoop,
        SWTrigger,
        HWTrigger,
        /// <summary> Repeats while a condition the sequence names holds. </summary>
        Conditional_Until,
        FiniteLoop = FixedLoop,
        Infinite = InfiniteLoop,
        // the M8000 sequence generator's names
        Counted = FixedLoop,
        Until_Stop = SWTrigger,
        Until_ExtTrigger = HWTrigger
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
        public SequenceBlockControlTargetE BlockControlTarget { get; set; }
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
