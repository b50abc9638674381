/*
 * Turns a PatternSequence into the text of a J-BERT sequence file and the pattern files it points
 * to. GenerateSequenceData writes the sequence header and walks the step tree with ScanSequence,
 * which numbers blocks, builds one "Block n=" line per step and collects "Loop=" lines. It returns
 * the raw-data blocks that need their own file; GenerateBlockFile writes each such file, with
 * GenerateBlockData writing the data body. Filenames come from FilenameFormatString through
 * ProcessFilenameFormatString, so names in the sequence match those from GenerateBlockFilename
 * only if the properties stay unchanged between calls.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using TelbeRen.ValiFrame.VFGlobals;

    /// <summary>
    /// Code generator for the J-BERT
    /// </summary>
    public class JBertSequenceGenerator
    {
        /// <summary>
        /// Defaults: the first block of the sequence file triggers on the analyzer step, data comes
        /// from channel 0 and files are named "$N_$C.ptrn", so block "Idle" on channel 0 becomes
        /// "Idle_0.ptrn". GenerateMuxPattern keeps its default of false.
        /// </summary>
        public JBertSequenceGenerator()
        {
            TriggerOnSyncBlock = true;
            SourceChannelNumber = 0;
            FilenameFormatString = "$N_$C.ptrn";
            UseSecondChannel = false;
            AnalyzerChannel = 0;
            TriggerType = TriggerTypeE.RisingEdge;
        }

        public string FilenameFormatString
        {
            get;
            set;
        }

        /// <summary>
        /// The channel to use if multiple channels are defined in the multiblock container
        /// </summary>
        public int SourceChannelNumber
        {
            get;
            set;
        }

        /// <summary>
        /// When true, the step returned by GetAnalyzerStep is written with TrigOn even if its own
        /// TriggerOut is off.
        /// </summary>
        public bool TriggerOnSyncBlock
        {
            get;
            set;
        }

        /// <summary>
        /// Enable generation of a sequence with a second channel (A=first channel, B=second channel). If this is enabled and GenerateMuxPattern is off, both the "A" and the "B" channels will be filled with 
        /// the data from the first source channel. This is totally incorrect but is left here for backwards compatibility.
        /// </summary>
        public bool UseSecondChannel
        {
            get;
            set;
        }

        /// <summary>
        /// If true a single MUX pattern will be generated from SourceChannelNumber and SourceChannelNumber+1 (only for PRBS)
        /// </summary>
        public bool GenerateMuxPattern
        {
            get;
            set;
        }

        /// <summary>
        /// Read only by GenerateBlockFilename, as the channel number in the "analyzer" filename
        /// used when sequence or block is null.
        /// </summary>
        public int AnalyzerChannel
        {
            get;
            set;
        }

        /// <summary>
        /// Picks the AuxIn condition for hardware-triggered loops; any value other than RisingEdge,
        /// FallingEdge or Hi gives "AuxInLo".
        /// </summary>
        public TriggerTypeE TriggerType
        {
            get;
            set;
        }

        /// <summary>
        /// Writes nothing and returns an empty array if output, the sequence or its block or step
        /// arrays are null. Otherwise it returns each raw-data block used by the sequence once, in
        /// order of first use; PRBS blocks are left out because they need no file.
        /// </summary>
        public PatternBlock[] GenerateSequenceData(TextWriter output, PatternSequence sequence)
        {
            if (output == null)
            {
                return new PatternBlock[0];
            }

            if (sequence == null)
            {
                return new PatternBlock[0];
            }

            if (sequence.Blocks == null)
            {
                return new PatternBlock[0];
            }

            if (sequence.Sequence == null)
            {
                return new PatternBlock[0];
            }

            // The MUX option requires UseSecondChannel as well; this is checked before anything is
            // written.
            if (GenerateMuxPattern && !UseSecondChannel)
            {
                throw new InvalidOperationException();
            }

            // Version 1.1 goes with the two-channel, non-MUX layout, whose block lines name an A
            // and a B entry.
            if (UseSecondChannel && !GenerateMuxPattern)
            {
                output.WriteLine("Version= 1.1");
            }
            else
            {
                output.WriteLine("Version= 1.0");
            }

            output.WriteLine("Start= IMM");
            var blockDefinitions = new List<PatternBlock>();
            var finalSequence = new List<string>();
            var loopDefinitions = new List<string>();
            // Shared through the recursion by ref; each step takes lastBlockIndex + 1, so block
            // numbers start at 1 and run without gaps across nested loops.
            var lastBlockIndex = 0;

            // Block and loop lines are buffered, so if the scan throws only the two header lines
            // have reached the writer.
            ScanSequence(sequence, sequence.Sequence, true, false, blockDefinitions, finalSequence, ref lastBlockIndex, loopDefinitions);

            // All Block lines come before all Loop lines; loop lines refer to block numbers such
            // as "B3".
            foreach (var item in finalSequence)
            {
                output.WriteLine(item);
            }

            foreach (var loop in loopDefinitions)
            {
                output.WriteLine(loop);
            }

            return blockDefinitions.ToArray();
        }

        /// <summary>
        /// Writes only the data body, no header. The block must have exactly one description, a
        /// MultiblockContainerDescription, and the first description of each channel used is cast
        /// to RawdataDescription.
        /// </summary>
        public void GenerateBlockData(TextWriter output, PatternBlock block, PatternFormatE patternFormat, int sourceChannelNumber)
        {
            if (block.Descriptions.Count != 1)
            {
                throw new Exception("Cannot generate pattern file for block \"" + block.Name + "\": invalid data");
            }

            if (GenerateMuxPattern && !UseSecondChannel)
            {
                throw new InvalidOperationException();
            }

            var d = block.Descriptions[0];

            if (!(d is MultiblockContainerDescription))
            {
                throw new Exception("Cannot generate pattern file for block \"" + block.Name + "\": no raw data defined");
            }

            var a = (MultiblockContainerDescription)d;

            // MUX needs the source channel and the next one; with 2 channels, source 1 plus MUX
            // gives 1 + 1 >= 2 and throws.
            if (sourceChannelNumber + (GenerateMuxPattern ? 1 : 0) >= a.Channels.Count)
            {
                throw new Exception("Cannot generate pattern file for block \"" + block.Name + "\": not enough channels defined");
            }

            // If the channel's first description is not a RawdataDescription, this cast throws.
            var lengthInBits = ((RawdataDescription)a.Channels[sourceChannelNumber].Descriptions[0]).LengthInBits;
            var altLengthInBits = lengthInBits;

            if (GenerateMuxPattern)
            {
                // Check that other channel has equal length. If not, we cannot MUX them.
                altLengthInBits = ((RawdataDescription)a.Channels[sourceChannelNumber + 1].Descriptions[0]).LengthInBits;
                if (lengthInBits != altLengthInBits)
                {
                    throw new Exception("Cannot generate MUX hex pattern for block \"" + block.Name + "\": channels are not equal in length");
                }
            }

            // Note that the file format is a mess, types is not supported: use only the HEX981/HEX991x type for single lane,
            // and use the HEX981/HEX991x11P variant for dual lane!
            if (patternFormat == PatternFormatE.Hex)
            {
                // Hex output packs 4 bits per digit, so a 30-bit channel is rejected while 32 bits
                // passes.
                if (lengthInBits % 4 != 0)
                {
                    throw new Exception("Cannot generate hex pattern for block \"" + block.Name + "\": granularity is not 4 bit");
                }

                String patternData;

                if (GenerateMuxPattern)
                {
                    var firstChannelData = ((RawdataDescription)a.Channels[sourceChannelNumber].Descriptions[0]).GetBinData();
                    var secondChannelData = ((RawdataDescription)a.Channels[sourceChannelNumber + 1].Descriptions[0]).GetBinData();
                    var hexPattern = new StringBuilder(lengthInBits * 2);

                    for (var i = 0; i < lengthInBits; i += 4)
                    {
                        // Interleaves 4 bits from each channel into one byte, first channel bit
                        // first. For first bits 1010 and second bits 0000 the string is
                        // "10001000", 0x88, written "88". Convert.ToString with base 16 gives no
                        // leading zero, hence the padding below.
                        var short_data = Convert.ToString(Convert.ToByte(firstChannelData[i].ToString() + secondChannelData[i] + firstChannelData[i + 1] + secondChannelData[i + 1] + firstChannelData[i + 2] + secondChannelData[i + 2] + firstChannelData[i + 3] + secondChannelData[i + 3], 2), 16);

                        if (short_data.Length < 2)
                        {
                            short_data = "0" + short_data;
                        }

                        hexPattern.Append(short_data);
                    }

                    patternData = hexPattern.ToString();
                }
                else
                {
                    // Without MUX the channel's own hex data is used and only reformatted below.
                    patternData = ((RawdataDescription)a.Channels[sourceChannelNumber].Descriptions[0]).GetHexData();
                }

                // Format the output a little, 64 characters per line max.
                for (var i = 0; i < patternData.Length; i++)
                {
                    // A line break replaces the separating space at each 64th character, so each
                    // line holds 32 two-digit pairs, e.g. "0A 1B ...". The break is always written
                    // as "\r\n" and none follows the last character.
                    if (i % 64 == 0 && i != 0)
                    {
                        output.Write("\r\n");
                    }
                    else if (i % 2 == 0 && i != 0)
                    {
                        output.Write(" ");
                    }

                    output.Write(patternData[i]);
                }
            }
            else if (patternFormat == PatternFormatE.Binary)
            {
                // Alternates one bit from each channel, giving 2 * lengthInBits characters, which
                // matches the doubled Length= in GenerateBlockFile.
                if (GenerateMuxPattern)
                {
                    var firstChannelData = ((RawdataDescription)a.Channels[sourceChannelNumber].Descriptions[0]).GetBinData();
                    var secondChannelData = ((RawdataDescription)a.Channels[sourceChannelNumber + 1].Descriptions[0]).GetBinData();

                    for (var i = 0; i < lengthInBits; i++)
                    {
                        output.Write(firstChannelData[i]);
                        output.Write(secondChannelData[i]);
                    }
                }
                else
                {
                    var patternData = ((RawdataDescription)a.Channels[sourceChannelNumber].Descriptions[0]).GetBinData();
                    // Non-MUX binary data is written in one piece with no line wrapping.
                    output.Write(patternData);
                }
            }
            else
            {
                throw new Exception("Cannot generate pattern file for block \"" + block.Name + "\": unsupported output data format requested");
            }
        }

        /// <summary>
        /// Returns true with the block's PRBS settings for a HardwarePrbsDescription. For an ILT
        /// description it throws; for any other description, raw data included, it returns false
        /// with order, length and invert set to 0, 0 and false.
        /// </summary>
        public bool GetBlockPrbsData(PatternBlock block, int sourceChannelNumber, out int order, out int length, out bool invert)
        {
            if (block.Descriptions.Count != 1)
            {
                throw new Exception("Cannot generate pattern file for block \"" + block.Name + "\": invalid data");
            }

            var d = block.Descriptions[0];

            if (d is HardwarePrbsDescription)
            {
                var a = (HardwarePrbsDescription)d;

                order = a.Order;
                length = a.Length;
                invert = a.Invert;
                return true;
            }
            else if (d is ILTDescription)
            {
                throw new Exception("Link Training feature not supported for JBERT");
            }

            order = 0;
            length = 0;
            invert = false;
            return false;
        }

        /// <summary>
        /// capacityInBits stays 0 unless the description is a multiblock container, so any other
        /// block, or a container whose source channel has no bits, is rejected as having no raw
        /// data.
        /// </summary>
        public void GenerateBlockFile(TextWriter output, PatternBlock block, PatternFormatE patternFormat)
        {
            var capacityInBits = 0;

            if (block.Descriptions.Count != 1)
            {
                throw new Exception("Cannot generate pattern file for block \"" + block.Name + "\": invalid data");
            }

            if (GenerateMuxPattern && !UseSecondChannel)
            {
                throw new InvalidOperationException();
            }

            var d = block.Descriptions[0];

            if (d is MultiblockContainerDescription)
            {
                var a = (MultiblockContainerDescription)d;

                // Only the source channel is checked here; a missing second channel for MUX or
                // two-channel output makes GenerateBlockData throw after the header is already
                // written.
                if (SourceChannelNumber >= a.Channels.Count)
                {
                    throw new Exception("Cannot generate pattern file for block \"" + block.Name + "\": not enough channels defined");
                }

                capacityInBits = ((RawdataDescription)a.Channels[SourceChannelNumber].Descriptions[0]).LengthInBits;
            }

            if (capacityInBits <= 0)
            {
                throw new Exception("Cannot generate pattern file for block \"" + block.Name + "\": no raw data defined");
            }

            output.WriteLine("Version=EPA 2.0");
            // Binary output is labelled "Format=Dual"; every other format gets "Format=Hex", and
            // GenerateBlockData then rejects formats other than Hex and Binary.
            output.WriteLine(patternFormat == PatternFormatE.Binary ? "Format=Dual" : "Format=Hex");
            output.WriteLine("Description=" + block.Name);

            // In the 11P variant, the "Count" is replaced with a fixed value of 2 for historical reasons (The first block defines channel A, and the second block defines channel B).
            if (UseSecondChannel && !GenerateMuxPattern)
            {
                output.WriteLine("Count=2");
            }
            else
            {
                output.WriteLine("Count=1");
            }

            // MUX doubles the length: two 128-bit channels give "Length=256".
            if (GenerateMuxPattern)
            {
                output.WriteLine("Length=" + (2 * capacityInBits));
            }
            else
            {
                output.WriteLine("Length=" + capacityInBits);
            }

            output.WriteLine("Data=");

            GenerateBlockData(output, block, patternFormat, SourceChannelNumber);

            // The second Data= section is generated from channel SourceChannelNumber + 1.
            if (UseSecondChannel && !GenerateMuxPattern)
            {
                output.WriteLine("");
                output.WriteLine("Data=");
                GenerateBlockData(output, block, patternFormat, SourceChannelNumber + 1);
            }
        }

        /// <summary>
        /// Returns null when no single analyzer step is found; otherwise the block at that step's
        /// BlockIndex.
        /// </summary>
        public PatternBlock GetAnalyzerBlock(PatternSequence sequence)
        {
            var analyzerStep = GetAnalyzerStep(sequence);
            if (analyzerStep == null)
            {
                return null;
            }

            return sequence.Blocks[analyzerStep.BlockIndex];
        }

        /// <summary>
        /// With a null sequence or block the name is built from "analyzer", AnalyzerChannel and
        /// index 0; otherwise from the block's name, SourceChannelNumber and its 1-based position
        /// in sequence.Blocks.
        /// </summary>
        public string GenerateBlockFilename(PatternSequence sequence, PatternBlock block)
        {
            if (sequence == null || block == null)
            {
                return ProcessFilenameFormatString(FilenameFormatString, "analyzer", AnalyzerChannel, 0);
            }

            return ProcessFilenameFormatString(FilenameFormatString, block.Name, SourceChannelNumber, GetBlockNumber(sequence, block));
        }

        /// <summary>
        /// Accepts exactly one analyzer step: a pattern step, or a loop whose body is exactly one
        /// pattern step. Any other shape, or zero or several steps, gives null.
        /// </summary>
        private PatternSequenceStep GetAnalyzerStep(PatternSequence sequence)
        {
            var syncSteps = sequence.GetAnalyzerSequence();
            if (syncSteps.Length == 1)
            {
                if (syncSteps[0] is PatternSequenceStep)
                {
                    return (PatternSequenceStep)syncSteps[0];
                }

                if (syncSteps[0] is LoopSequenceStep && ((LoopSequenceStep)syncSteps[0]).SubSequence.Length == 1 && ((LoopSequenceStep)syncSteps[0]).SubSequence[0] is PatternSequenceStep)
                {
                    return (PatternSequenceStep)((LoopSequenceStep)syncSteps[0]).SubSequence[0];
                }
            }

            return null;
        }

        /// <summary>
        /// Recursive walk in step order. Here blockDefinitions receives the "Block n=" text lines,
        /// while blockList receives the raw-data blocks; lastBlockIndex carries the running block
        /// number in and out.
        /// </summary>
        private void ScanSequence(PatternSequence patternSequence, SequenceStep[] sequence, bool isTopLevel, bool isInsideRealLoop, List<PatternBlock> blockList, List<String> blockDefinitions, ref int lastBlockIndex, List<String> loopDefinitions)
        {
            foreach (var currentStep in sequence)
            {
                if (currentStep is PatternSequenceStep)
                {
                    var step = (PatternSequenceStep)currentStep;

                    if (step.BranchCondition != null)
                    {
                        throw new Exception("Sequence branching is not supported with J-BERT");
                    }

                    if (step.Sync)
                    {
                        throw new Exception("Explicit sequence synchronization is not supported with J-BERT");
                    }

                    // Every step occurrence gets a new number even if it reuses a block: steps A,
                    // B, A become Block 1, 2 and 3.
                    var block = patternSequence.Blocks[step.BlockIndex];
                    var blockNumber = lastBlockIndex + 1;
                    var txtLine = new StringBuilder();

                    txtLine.Append("Block " + blockNumber + "= ");

                    var blockDescription = block.Descriptions[0];
                    // Only the first description is looked at here, while the file generators
                    // require exactly one.
                    if (blockDescription is HardwarePrbsDescription)
                    {
                        // Note that the FilenameFormatString option is ignored for PRBS blocks; there's no file to use anyway.
                        var prbs = (HardwarePrbsDescription)blockDescription;
                        // Order 7 and length 128 give "PRBS7, 128"; the two-channel layout repeats
                        // it as "PRBS7, 128, PRBS7, 128".
                        var blockStr = "PRBS" + prbs.Order.ToString() + ", " + prbs.Length.ToString();

                        if (UseSecondChannel && !GenerateMuxPattern)
                        {
                            txtLine.Append(blockStr + ", " + blockStr);
                        }
                        else
                        {
                            txtLine.Append(blockStr);
                        }
                    }
                    else if (blockDescription is MultiblockContainerDescription)
                    {
                        // The index in the name is the block's position in the sequence's block
                        // list, not the sequence block number, so repeated uses of a block share
                        // one file.
                        var blockFilename = ProcessFilenameFormatString(FilenameFormatString, block.Name, SourceChannelNumber, GetBlockNumber(patternSequence, block));

                        if (UseSecondChannel && !GenerateMuxPattern)
                        {
                            txtLine.Append(blockFilename + ",A," + blockFilename + ",B"); // Note that MUX mode did not work with the 10P and 11P variants!
                        }
                        else
                        {
                            txtLine.Append(blockFilename);
                        }

                        // Keeps each block once in the returned list even when several steps use
                        // it.
                        if (!blockList.Contains(block))
                        {
                            blockList.Add(block);
                        }
                    }
                    else
                    {
                        throw new Exception("Invalid block in the sequence (\"" + block.Name + "\" contains other things but PRBS and raw data). Try to run the script-processors and the postprocessor first.");
                    }

                    // Check if this block is the sync block
                    var syncStep = GetAnalyzerStep(patternSequence);
                    // GetAnalyzerStep is evaluated again for each step; the match is by
                    // OriginalStepNumber.
                    var isSyncStep = (syncStep != null) && (syncStep.OriginalStepNumber == step.OriginalStepNumber);

                    // TrigOn is written if the step asks for trigger output, or if it is the
                    // analyzer step and TriggerOnSyncBlock is set.
                    if (step.TriggerOut == true || (TriggerOnSyncBlock == true && isSyncStep))
                    {
                        txtLine.Append(", TrigOn");
                    }
                    else
                    {
                        txtLine.Append(", TrigOff");
                    }

                    // A step's own loop spans just itself: a fixed loop of 5 on block 3 gives
                    // "Loop= B3, B3, 5"; null means the step plays once with no loop line.
                    var loop = GetLoopString(step, blockNumber, blockNumber);

                    if (loop != null)
                    {
                        loopDefinitions.Add(loop);
                    }

                    blockDefinitions.Add(txtLine.ToString());
                    lastBlockIndex = blockNumber;
                }
                else if (currentStep is LoopSequenceStep)
                {
                    // Loops inside a counted or triggered loop are refused.
                    if (isInsideRealLoop)
                    {
                        throw new Exception("Sequence cannot contain nested loops (except for the infinite outer loop).");
                    }

                    var step = (LoopSequenceStep)currentStep;
                    // A top-level sequence made of one infinite loop alone gets no Loop= line, and
                    // its body may still hold loops. For [Infinite[A, Loop3[B]]] only "Loop= B2,
                    // B2, 3" is written; for [A, Infinite[B]] the infinite loop gets a line and
                    // any loop inside it throws.
                    var useInfiniteDummyLoop = isTopLevel && sequence.Length == 1 && step.LoopType == SequenceStepLoopE.InfiniteLoop;
                    var firstBlock = lastBlockIndex + 1;

                    ScanSequence(patternSequence, step.SubSequence, false, !useInfiniteDummyLoop, blockList, blockDefinitions, ref lastBlockIndex, loopDefinitions);

                    // After the recursion lastBlockIndex is the last number used by the body, so
                    // the loop covers firstBlock to lastBlock.
                    var lastBlock = lastBlockIndex;

                    if (lastBlock >= firstBlock)
                    {
                        // Unlike a single step, a loop that GetLoopString maps to null, such as a
                        // fixed loop of count 1, throws.
                        if (!useInfiniteDummyLoop)
                        {
                            var loop = GetLoopString(step, firstBlock, lastBlock);

                            if (loop != null)
                            {
                                loopDefinitions.Add(loop);
                            }
                            else
                            {
                                throw new Exception("Internal error: invalid loop in sequence");
                            }
                        }
                    }
                    else
                    {
                        // Reached when the body added no block lines.
                        throw new Exception("Internal error: empty loop");
                    }
                }
                else
                {
                    throw new Exception("Internal error: invalid item in sequence");
                }
            }
        }

        /// <summary>
        /// Maps the loop type to the count field of a Loop= line: "Manual", an AuxIn condition,
        /// "INF" or the count. A fixed loop of 1 or fewer, or any other type, gives null.
        /// </summary>
        private string GetLoopString(SequenceStep step, int startBlock, int endBlock)
        {
            string loopCountStr;

            if (step.LoopType == SequenceStepLoopE.SWTrigger)
            {
                loopCountStr = "Manual";
            }
            else if (step.LoopType == SequenceStepLoopE.HWTrigger)
            {
                if (TriggerType == TriggerTypeE.RisingEdge)
                {
                    loopCountStr = "AuxInRising";
                }
                else if (TriggerType == TriggerTypeE.FallingEdge)
                {
                    loopCountStr = "AuxInFalling";
                }
                else if (TriggerType == TriggerTypeE.Hi)
                {
                    loopCountStr = "AuxInHi";
                }
                else
                {
                    loopCountStr = "AuxInLo";
                }
            }
            else if (step.LoopType == SequenceStepLoopE.InfiniteLoop)
            {
                loopCountStr = "INF";
            }
            else if (step.LoopType == SequenceStepLoopE.FixedLoop && step.LoopCount > 1)
            {
                loopCountStr = step.LoopCount.ToString();
            }
            else
            {
                return null;
            }

            return "Loop= B" + startBlock + ", B" + endBlock + ", " + loopCountStr;
        }

        private int? GetBlockNumber(PatternSequence sequence, PatternBlock block)
        {
            for (var i = 0; i < sequence.Blocks.Length; i++)
            {
                if (sequence.Blocks[i].Name == block.Name)
                {
                    return i + 1;
                }
            }

            return null;
        }

        /// <summary>
        /// Example: "$N_$C_$I.ptrn" with "Idle", channel 1 and index 4 gives "Idle_1_4.ptrn". The
        /// lookbehind skips a "$" preceded by "$", so "$$N" is not substituted. Each Replace uses
        /// Globals.DefaultRegexTimeout as its match time limit.
        /// </summary>
        private string ProcessFilenameFormatString(string formatString, string blockName, int channel, int? index)
        {
            var indexString = "";

            if (index.HasValue == true)
            {
                indexString = index.ToString();
            }

            var channelString = channel.ToString();
            formatString = Regex.Replace(formatString, "(?<!\\$)\\$N", blockName, RegexOptions.None, Globals.DefaultRegexTimeout); // Replace all single instances of $N.
            formatString = Regex.Replace(formatString, "(?<!\\$)\\$C", channelString, RegexOptions.None, Globals.DefaultRegexTimeout);
            formatString = Regex.Replace(formatString, "(?<!\\$)\\$I", indexString, RegexOptions.None, Globals.DefaultRegexTimeout);
            // Runs last: collapsing "$$" earlier would turn "$$N" into "$N" and then substitute
            // it.
            formatString = Regex.Replace(formatString, "\\$\\$", "$", RegexOptions.None, Globals.DefaultRegexTimeout); // "$$" is used to escape "$".
            return formatString;
        }
    }
}
