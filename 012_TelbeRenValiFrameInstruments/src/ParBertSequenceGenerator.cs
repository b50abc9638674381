/*
 * Builds text commands for a pattern-sequencing instrument and writes them to a TextWriter. The
 * commands describe a sequence of nested loop and block groups, plus the pattern memory segments
 * those blocks use. Configuration properties decide how channels and replicas map onto ports and
 * onto terminals within a port, and whether a reference-clock loop comes first.
 * GenerateSequenceData walks the step tree through the recursive EmitSequence and collects each
 * distinct block it references. GenerateSegmentData writes the vector definition for one block and
 * port, using the same names the sequence refers to. The analyzer path reduces the sequence to one
 * pattern step, then writes a counted filler loop, a SYNC block and an endless loop.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TelbeRen.ValiFrame.Instruments
{
    public class ParBertSequenceGenerator
    {
        /// <summary>
        /// Offset added to every channel index in GetRawdataDescription, so requested channel 0
        /// reads Channels[m_SourceChannelNumber].
        /// </summary>
        int m_SourceChannelNumber;
        public int SourceChannelNumber
        {
            get { return m_SourceChannelNumber; }
            set { m_SourceChannelNumber = value; }
        }

        int m_NumberOfChannels;
        public int NumberOfChannels
        {
            get { return m_NumberOfChannels; }
            set
            {
                // Zero or negative counts are rejected, because the port and terminal counts below
                // are taken straight from this value.
                if (value < 1)
                    throw new ArgumentException();
                m_NumberOfChannels = value;
            }
        }

        int m_NumberOfReplicas;
        public int NumberOfReplicas
        {
            get { return m_NumberOfReplicas; }
            set
            {
                if (value < 1)
                    throw new ArgumentException();
                m_NumberOfReplicas = value;
            }
        }

        /// <summary>
        /// When true, each channel gets its own terminal within a port and replicas become ports;
        /// when false, each channel becomes a port and its replicas fill that port's terminals.
        /// </summary>
        bool m_DistributeChannelsAcrossTerminals;
        public bool DistributeChannelsAcrossTerminals
        {
            get { return m_DistributeChannelsAcrossTerminals; }
            set { m_DistributeChannelsAcrossTerminals = value; }
        }

        bool m_AddRefClockBlock;
        public bool AddRefClockBlock
        {
            get { return m_AddRefClockBlock; }
            set { m_AddRefClockBlock = value; }
        }

        int m_RefClockBlockLoops;
        public int RefClockBlockLoops
        {
            get { return m_RefClockBlockLoops; }
            set { m_RefClockBlockLoops = value; }
        }

        int m_BlockLengthGranularity;
        public int BlockLengthGranularity
        {
            get { return m_BlockLengthGranularity; }
            set { m_BlockLengthGranularity = value; }
        }

        /// <summary>
        /// Length of the reference-clock block; values under 128 are doubled until they reach at
        /// least 128 before use.
        /// </summary>
        int m_MinBlockLength;
        public int MinBlockLength
        {
            get { return m_MinBlockLength; }
            set { m_MinBlockLength = value; }
        }

        /// <summary>
        /// Example with 3 channels and 2 replicas: distributed gives 2 ports of 3 terminals each,
        /// otherwise 3 ports of 2 terminals each.
        /// </summary>
        int NumberOfPorts
        {
            get
            {
                if (m_DistributeChannelsAcrossTerminals)
                    return m_NumberOfReplicas;
                else
                    return m_NumberOfChannels;
            }
        }

        int NumberOfTerminalsPerPort
        {
            get
            {
                if (m_DistributeChannelsAcrossTerminals)
                    return m_NumberOfChannels;
                else
                    return m_NumberOfReplicas;
            }
        }

        /// <summary>
        /// m_BlockLengthGranularity stays 0, which turns off granularity rounding in the analyzer
        /// path.
        /// </summary>
        public ParBertSequenceGenerator()
        {
            m_SourceChannelNumber = 0;
            m_NumberOfChannels = 1;
            m_NumberOfReplicas = 1;
            m_DistributeChannelsAcrossTerminals = true;
            m_AddRefClockBlock = false;
            m_RefClockBlockLoops = 2000;
            m_MinBlockLength = 512;
        }

        public PatternBlock[] GenerateSequenceData(TextWriter output, PatternSequence sequence, bool sendToParBert, bool deEmphasis)
        {
            // Distributed mapping combined with the reference-clock block is refused before
            // anything is written.
            if (m_DistributeChannelsAcrossTerminals && m_AddRefClockBlock)
                throw new NotImplementedException("This ParBERT configuration is not supported yet");

            List<PatternBlock> blockList = new List<PatternBlock>();

            // The command header is written only when the text is not being sent directly;
            // otherwise output starts at the opening bracket.
            if (!sendToParBert)
                output.Write(":SGEN:GLOB:SEQ ");

            // The outer group names its first element, which is either the reference-clock block
            // or the first pattern step found depth-first.
            String firstStepName;
            if (m_AddRefClockBlock)
                firstStepName = "RefClk";
            else
                firstStepName = GetNextStepName(sequence.Sequence);

            output.Write("(3.0,\"" + firstStepName + "\"");
            output.Write(",(SEQ");

            // Nesting starts at level 4, and each finite loop body is one level lower, so finite
            // loops nest as LOOP4, LOOP3, LOOP2, LOOP1 before a fifth level throws.
            EmitSequence(output, sequence, sequence.Sequence, blockList, 4, true, deEmphasis);

            output.Write(")");
            output.Write(")");

            return blockList.ToArray();
        }

        public PatternBlock[] GenerateAnalyzerSequenceData(TextWriter output, PatternSequence sequence, bool sendToParBert, double dataRate, int loopedLine = 0)
        {
            if (m_DistributeChannelsAcrossTerminals && m_AddRefClockBlock)
                throw new NotImplementedException("This ParBERT configuration is not supported yet");
            List<PatternBlock> blockList = new List<PatternBlock>();

            if (!sendToParBert)
                output.Write(":SGEN:GLOB:SEQ ");

            // The analyzer sequence starts with an empty first-step name instead of a step label.
            output.Write("(3.0,\"\"");
            
            output.Write(",(SEQ");

            EmitAnalyzerSequence(output, sequence, dataRate, loopedLine);

            output.Write(")");
            output.Write(")");

            return blockList.ToArray();
        }

        /// <summary>
        /// Takes a block with exactly one description. PRBS blocks produce only a parameter
        /// definition, while multiblock raw data produces a memory vector table; in direct-send
        /// mode the definition is wrapped in parentheses.
        /// </summary>
        public void GenerateSegmentData(TextWriter output, PatternBlock block, int port, bool sendToParBert)
        {
            if (m_DistributeChannelsAcrossTerminals && m_AddRefClockBlock)
                throw new NotImplementedException("This ParBERT configuration is not supported yet");

            if (block.Descriptions.Count != 1)
                throw new Exception("Invalid block definition for \"" + block.Name + "\"");

            if (sendToParBert)
                output.Write("(");

            PatternBlockDescription blockDescr = block.Descriptions[0];
            if (blockDescr is HardwarePrbsDescription)
            {
                HardwarePrbsDescription PrbsDescr = (HardwarePrbsDescription)blockDescr;

                output.WriteLine(":vectorVariablesDefinitions:");
                output.WriteLine("{");
                output.WriteLine("  :paraPatternVar:");
                output.WriteLine("  {");
                output.WriteLine("    :name: " + block.Name);
                output.WriteLine("    :parameters:");
                output.WriteLine("    {");
                output.WriteLine("      { _Type (PRBS) }");
                output.WriteLine("      { _Rotating () }");
                output.WriteLine("      { _PRxSType (PURE) }");
                // An order of 7, for example, is written as "2^7-1".
                output.WriteLine("      { _Polynom (\"" + "2^" + PrbsDescr.Order.ToString() + "-1\"" + ") }");
                output.WriteLine("      { _Logic (NORMAL) }");
                output.WriteLine("    }");
                output.WriteLine("  }");
                if (sendToParBert)
                    output.WriteLine("})");
                else
                    output.WriteLine("}");
            }
            else if (blockDescr is ILTDescription)
            {
                throw new Exception("Link Training feature not supported for ParBERT");
            }
            else if (blockDescr is MultiblockContainerDescription)
            {
                MultiblockContainerDescription multiDescr = (MultiblockContainerDescription)blockDescr;

                // Channel 0, after the source offset, sets the number of vector rows for the whole
                // block.
                int blockLength = GetRawdataDescription(multiDescr, 0).LengthInBits;

                if (blockLength <= 0)
                    throw new Exception("Invalid block in the sequence (\"" + block.Name + "\" contains no data)");

                String blockName;
                // Only the per-channel layout gets a port suffix, matching the names EmitSequence
                // references; blocks whose name contains RefClk keep one shared name.
                if (m_DistributeChannelsAcrossTerminals || block.Name.Contains("RefClk"))
                    blockName = block.Name;
                else
                    blockName = block.Name + port.ToString();


                output.WriteLine(":vectorVariablesDefinitions:");
                output.WriteLine("{");
                output.WriteLine("  :paraPatternVar:");
                output.WriteLine("  {");
                output.WriteLine("    :name: " + blockName);
                output.WriteLine("    :statePar: {  {A \"01\"}  }");
                output.WriteLine("    :stateSet: A");
                output.WriteLine("    :vectorWidth: " + NumberOfTerminalsPerPort.ToString());


                output.WriteLine("    :vectors:");
                output.WriteLine("    {");

                if (m_DistributeChannelsAcrossTerminals)
                {
                    // Each row holds one bit per channel, with the highest channel leftmost;
                    // channel 0 "01" and channel 1 "11" give the rows "10" and "11".
                    String[] data = new String[NumberOfTerminalsPerPort];
                    for (int channel = NumberOfTerminalsPerPort - 1; channel >= 0; channel--)
                        data[channel] = GetRawdataDescription(multiDescr, channel).GetBinData();

                    for (int block_i = 0; block_i < blockLength; block_i++)
                    {
                        for (int channel = NumberOfTerminalsPerPort - 1; channel >= 0; channel--)
                            output.Write(data[channel][block_i]);
                        output.WriteLine();
                    }
                }
                else
                {
                    // The port's single channel bit is repeated across every terminal, so bit '1'
                    // with 3 terminals gives the row "111".
                    String data = GetRawdataDescription(multiDescr, port).GetBinData();
                    for (int block_i = 0; block_i < data.Length; block_i++)
                    {
                        for (int replica = 0; replica < NumberOfTerminalsPerPort - 1; replica++)
                            output.Write(data[block_i]);
                        output.WriteLine(data[block_i]);
                    }
                }

                output.WriteLine("    }");
                output.WriteLine("    :parameters:");
                output.WriteLine("    {");
                output.WriteLine("      { _Type (MEMORY) }");
                output.WriteLine("    }");

                output.WriteLine("  }");
                if (sendToParBert)
                    output.WriteLine("})");
                else
                    output.WriteLine("}");
            }
            else
            {
                throw new Exception("Invalid block in the sequence (\"" + block.Name + "\" doesn't contain PRBS or raw data)");
            }
        }

        /// <summary>
        /// Returns null when GetAnalyzerStep finds no single usable pattern step.
        /// </summary>
        public PatternBlock GetAnalyzerBlock(PatternSequence sequence)
        {
            PatternSequenceStep lastStep = GetAnalyzerStep(sequence);
            if (lastStep == null)
            {
                return null;
            }
            return sequence.Blocks[lastStep.BlockIndex];
        }

        /// <summary>
        /// Between elements it writes the name of the next pattern step at or after that element,
        /// found by GetNextStepName; the first element's name is left to the caller, which is why
        /// isFirst suppresses it.
        /// </summary>
        void EmitSequence(TextWriter output, PatternSequence patternSequence, SequenceStep[] sequence, List<PatternBlock> blockList, int loopLevel, bool top, bool deEmphasis)
        {
            bool isFirst = true;
            int numOfOutputs = 1;

            // De-emphasis doubles the outputs per port, so every port entry appears twice.
            if (deEmphasis)
                numOfOutputs = 2;

            if (m_AddRefClockBlock && top)
            {
                String blockCommand;

                // Example: 48 becomes 96, then 192; 512 stays unchanged.
                int minLength = m_MinBlockLength;
                while (minLength < 128)
                    minLength <<= 1;

                blockCommand = ",(LOOP4,0," + m_RefClockBlockLoops.ToString() + ",\"00\"";
                blockCommand += ",(BLOCK,0," + minLength.ToString() + ",0,\"00\",(),";

                blockCommand += "\"RefClkStart\",0,0,";

                // One PAUSE0 entry per port output; 2 ports with de-emphasis give 4 entries.
                for (int port = 0; port < NumberOfPorts * numOfOutputs; port++)
                    blockCommand += "PAUSE0,0,0,";

                // Remove the comma and add closing bracket
                blockCommand = blockCommand.Substring(0, blockCommand.Length - 1) + ")";
                // Closes the LOOP4 group opened above.
                blockCommand += ")";
                
                output.Write(blockCommand);

                // The reference-clock loop occupies the first slot, so the first real step gets a
                // name label.
                isFirst = false;
            }

            for (int step_i = 0; step_i < sequence.Length; step_i++)
            {
                if (!isFirst)
                    output.Write(",\"" + GetNextStepName(sequence, step_i) + "\"");

                SequenceStep step = sequence[step_i];
                if (step is PatternSequenceStep)
                {
                    PatternSequenceStep patternStep = (PatternSequenceStep)step;

                    if (patternStep.BranchCondition != null)
                        throw new Exception("Sequence branching is not implemented for ParBERT");
                    if (patternStep.Sync)
                        throw new Exception("Explicit sequence synchronization is not supported with ParBERT");

                    // Only a finite loop with count 1 is written as a bare block; any other loop
                    // type or count is wrapped, and unsupported loop types throw in
                    // GetLoopCommand.
                    bool requiresLoop =
                        !(patternStep.LoopType == SequenceStepLoopE.FiniteLoop &&
                        patternStep.LoopCount == 1);

                    if (requiresLoop)
                    {
                        if (loopLevel < 1) throw new Exception("Loop nesting level too deep for ParBERT");
                        output.Write(GetLoopCommand(patternStep, loopLevel));
                    }

                    PatternBlock block = patternSequence.Blocks[patternStep.BlockIndex];
                    PatternBlockDescription blockDescr = block.Descriptions[0];

                    int blockLength;
                    if (blockDescr is HardwarePrbsDescription)
                    {
                        blockLength = ((HardwarePrbsDescription)blockDescr).Length;
                    }
                    else if (blockDescr is ILTDescription)
                    {
                        throw new Exception("Link Training feature not supported for ParBERT");
                    }
                    else if (blockDescr is MultiblockContainerDescription)
                    {
                        MultiblockContainerDescription multiDescr = (MultiblockContainerDescription)blockDescr;
                        blockLength = GetRawdataDescription(multiDescr, 0).LengthInBits;
                    }
                    else
                    {
                        throw new Exception("Invalid block in the sequence (\"" + block.Name + "\" doesn't contain PRBS or raw data)");
                    }

                    String trigOut = patternStep.TriggerOut ? "1" : "0";
                    // The trigger field is 1 only for steps with TriggerOut; the length is in
                    // bits, from the PRBS length or from raw channel 0.
                    output.Write(",(BLOCK," + trigOut + "," + blockLength.ToString() + ",0,\"00\",()");

                    // With the reference clock enabled, each block first refers to a segment whose
                    // name is RefClk followed by the block name.
                    if (m_AddRefClockBlock)
                        output.Write(",\"RefClk" + block.Name + "\",0,0");
                    // One segment reference per port, named the way GenerateSegmentData names it:
                    // a shared name when distributed, otherwise the name plus the port number.
                    for (int port = 0; port < NumberOfPorts; port++)
                    {
                        String blockName;
                        if (m_DistributeChannelsAcrossTerminals)
                        {
                            blockName = ",\"" + block.Name + "\",0,0";
                            if (deEmphasis)
                            {
                                blockName = blockName + ",\"" + block.Name + "\",0,0";
                            }
                        }
                        else
                        {
                            blockName = ",\"" + block.Name + port.ToString() + "\",0,0";
                            if (deEmphasis)
                            {
                                blockName = blockName + ",\"" + block.Name + port.ToString() + "\",0,0";
                            }
                        }
                        output.Write(blockName);
                    }
                    output.Write(")");

                    // Each block is kept once in first-use order, even when several steps reuse
                    // it, so its segment is defined only once.
                    if (!blockList.Contains(block)) blockList.Add(block);

                    if (requiresLoop)
                        output.Write(")");
                }
                else if (step is LoopSequenceStep)
                {
                    LoopSequenceStep loopStep = (LoopSequenceStep)step;

                    if (loopLevel < 1) throw new Exception("Loop nesting level too deep");
                    output.Write(GetLoopCommand(loopStep, loopLevel));

                    // A body with more than one element needs its own SEQ group; a single element
                    // sits directly inside the loop.
                    if (loopStep.SubSequence.Length > 1)
                        output.Write(",(SEQ");

                    int innerLoopLevel = loopLevel;
                    // Infinite loops use the fixed LOOP5 command and do not use up a finite
                    // nesting level.
                    if (loopStep.LoopType != SequenceStepLoopE.Infinite)
                        innerLoopLevel--;

                    EmitSequence(output, patternSequence, loopStep.SubSequence, blockList, innerLoopLevel, false, deEmphasis);

                    if (loopStep.SubSequence.Length > 1)
                        output.Write(")");

                    output.Write(")");
                }
                else
                {
                    throw new Exception("Internal error: invalid sequence element");
                }

                isFirst = false;
            }
        }

         /// <summary>
         /// Writes a counted loop of a filler block, then a SYNC block that plays the looped line's
         /// segment once, then an endless loop of that same segment.
         /// </summary>
         void EmitAnalyzerSequence(TextWriter output, PatternSequence patternSequence, double dataRate, int loopedLine = 0)
        {
            PatternBlock analyzerBlock = GetAnalyzerBlock(patternSequence);
            if (analyzerBlock == null)
                throw new Exception("Invalid analyzer sequence (a single pattern step is required)");

            // Ensure that block length's granularity
            int length = m_BlockLengthGranularity;
            // Finds the smallest multiple of the granularity that is at least 1024; granularity 96
            // gives 1056, and granularity 0 simply counts up to 1024.
            while ((m_BlockLengthGranularity > 0 && length % m_BlockLengthGranularity != 0) || (length < 1024))
                length++;

            // Use the length of the looped multiblock channel
            int blockLength = 0;
            if (analyzerBlock.Descriptions[0] is MultiblockContainerDescription)
            {
                // Indexes Channels directly by loopedLine, without the source-channel offset used
                // by GetRawdataDescription.
                blockLength = ((RawdataDescription)((MultiblockContainerDescription)analyzerBlock.Descriptions[0]).Channels[loopedLine].Descriptions[0]).LengthInBits;
            }
            else
            {
                throw new Exception("Invalid block in the analyzer sequence (\"" + analyzerBlock.Name + "\" doesn't contain raw data)");
            }

            // Example: a data rate of 1e9 with length 1024 gives round(1953125) = 1953125 repeats.
            int repeat = (int)Math.Round(2 * dataRate / length);

            // Counts above 200000 are split into an outer LOOP3 and an inner LOOP2 of 200000;
            // 1953125 becomes 9 × 200000, and integer division drops the remainder.
            if (repeat > 200000)
            {
                int firstLoopRepeat = repeat / 200000;
                repeat = 200000;
                output.Write(",(LOOP3,0," + firstLoopRepeat.ToString() + ",\"00\"");
                output.Write(",(LOOP2,0," + repeat.ToString() + ",\"00\"");
                output.Write(",(BLOCK,0," + length.ToString() + ",0,\"00\",()");
                output.Write(",PAUSE,0,0))");
                output.Write(")");
                output.Write(",\"\",");
            }
            else
            {
                output.Write(",(LOOP2,0," + repeat.ToString() + ",\"00\"");
                output.Write(",(BLOCK,0," + blockLength.ToString() + ",0,\"00\",()");
                output.Write(",PAUSE,0,0)),\"\",");
            }
            output.Write("(BLOCK,0," + blockLength.ToString() + ",0,\"00\",SYNC");
            output.Write(",\"" + analyzerBlock.Name + loopedLine.ToString() + "\",0,0)");
            output.Write(",\"\",");
            output.Write("(LOOP5,1,INF,\"00\"");
            output.Write(",(BLOCK,0," + blockLength.ToString() + ",0,\"00\",(),\"");
            output.Write(analyzerBlock.Name + loopedLine.ToString() + "\",0,0))");
        }

        /// <summary>
        /// Searches depth-first from startIndex for the first pattern step and returns "Step" plus
        /// its original number. Loop bodies are searched from their start and skipped when they
        /// hold no pattern step, and an empty string means none was found.
        /// </summary>
        String GetNextStepName(SequenceStep[] sequence, int startIndex = 0)
        {
            for (int step_i = startIndex; step_i < sequence.Length; step_i++)
            {
                SequenceStep step = sequence[step_i];
                if (step is PatternSequenceStep)
                {
                    PatternSequenceStep patternStep = (PatternSequenceStep)step;
                    return ("Step" + patternStep.OriginalStepNumber.ToString());
                }
                else if (step is LoopSequenceStep)
                {
                    LoopSequenceStep loopStep = (LoopSequenceStep)step;
                    String subSeq = GetNextStepName(loopStep.SubSequence);
                    if (subSeq != "")
                        return subSeq;
                }
            }
            return "";
        }

        /// <summary>
        /// Returns an open loop group without its closing bracket, which the caller writes after
        /// the body; a finite count of 10 at level 3 gives ,(LOOP3,0,10,"00".
        /// </summary>
        String GetLoopCommand(SequenceStep loop, int loopLevel)
        {
            if (loop.LoopType == SequenceStepLoopE.Infinite)
            {
                return ",(LOOP5,1,INF,\"00\"";
            }
            else if (loop.LoopType == SequenceStepLoopE.FiniteLoop)
            {
                return ",(LOOP" + loopLevel.ToString() + ",0," + loop.LoopCount.ToString() + ",\"00\"";
            }
            else
            {
                throw new Exception("Loop type not allowed for ParBERT");
            }
        }

        /// <summary>
        /// Offsets the channel by m_SourceChannelNumber and throws when that index has no channel
        /// or its channel does not hold exactly one description; the cast throws if that
        /// description is not raw data.
        /// </summary>
        RawdataDescription GetRawdataDescription(MultiblockContainerDescription multiblockDescr, int channel)
        {
            if (multiblockDescr.Channels.Count <= (m_SourceChannelNumber + channel))
                throw new Exception("No data defined for channel " + (m_SourceChannelNumber + channel).ToString());
            if (multiblockDescr.Channels[m_SourceChannelNumber + channel].Descriptions.Count != 1)
                throw new Exception("Invalid data in block");

            return (RawdataDescription)multiblockDescr.Channels[m_SourceChannelNumber + channel].Descriptions[0];
        }

        /// <summary>
        /// The analyzer sequence must have exactly one element. A pattern step is used directly, a
        /// one-element loop yields its pattern step, and a longer loop yields its last element if
        /// that is a pattern step; anything else gives null.
        /// </summary>
        PatternSequenceStep GetAnalyzerStep(PatternSequence sequence)
        {
            SequenceStep[] analSequence = sequence.GetAnalyzerSequence();
            if (analSequence.Length != 1)
            {
                return null;
            }

            if (analSequence[0] is PatternSequenceStep)
            {
                return (PatternSequenceStep)analSequence[0];
            }
            else if (analSequence[0] is LoopSequenceStep)
            {
                LoopSequenceStep loopStep = (LoopSequenceStep)analSequence[0];
                if (loopStep.SubSequence.Length == 1)
                {
                    if (loopStep.SubSequence[0] is PatternSequenceStep)
                        return (PatternSequenceStep)loopStep.SubSequence[0];
                }
                else
                {
                    if (loopStep.SubSequence[loopStep.SubSequence.Length - 1] is PatternSequenceStep)
                        return (PatternSequenceStep)loopStep.SubSequence[loopStep.SubSequence.Length - 1];
                }
            }
            return null;
        }
    }
}
