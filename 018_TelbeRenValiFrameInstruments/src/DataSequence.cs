using System;
using System.Collections.Generic;
using System.Linq;
using static TelbeRen.ValiFrame.Instruments.SequenceTableControlRegisterConstants;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Class that describes data blocks
    /// </summary>
    public class DataBlock
    {
        /// <summary>
        /// Name of the block, used for monitor labels (maximum 12 characters)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Enable usage of the block in the error analyzer
        /// </summary>
        public bool UseForAnalyzer { get; set; }
        /// <summary>
        /// Full length of the data block
        /// </summary>
        public int TotalLength { get; set; }

        /// <summary>
        /// Length of the data block without padding (not written with MimicTraffic)
        /// </summary>
        public int OriginalLength { get; set; }

        /// <summary>
        /// Position of the monitor marker within the data block
        /// </summary>
        public int MarkerPosition { get; set; }
        /// <summary>
        /// Length of the monitor marker
        /// </summary>
        public int MarkerLength { get; set; }
        /// <summary>
        /// Hash used to verify the integrety of the data blocks on disk
        /// </summary>
        public string Hash { get; set; }

        /// <summary>
        /// Content of the preamble and postamble (PG data)
        /// </summary>
        public string[] PreData { get; set; }

        /// <summary>
        /// Content of the data block
        /// </summary>
        public DataBlockDescription[] Descriptions { get; set; }
    }

    /// <summary>
    /// Class that describe a data block description of the type IEEE, Marker, .h5, .wav or .raw
    /// </summary>
    public class DataBlockDescription
    {
        /// <summary>
        /// Description type
        /// </summary>
        public PatternDataTypeE DescriptionType { get; set; }
        /// <summary>
        /// Number of points to repeat
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Time to hold the level (only used with Delay)
        /// </summary>
        public double Time { get; set; }
        /// <summary>
        /// Waveform data (comma seperated)
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// Flag if data is sent as raw
        /// </summary>
        public bool RawMode { get; set; }
        /// <summary>
        /// Filename of the file containing the data (used for blocks in file)
        /// </summary>
        public string Filename { get; set; }
    }

    /// <summary>
    /// Class that describe a sequence of data blocks
    /// </summary>
    public class DataSequence
    {
        /// <summary>
        /// Sequence describing a montage data stream
        /// </summary>
        public string Sequence { get; set; }
        /// <summary>
        /// Data blocks that should be repeated (zero based index)
        /// </summary>
        public int[] BlockNumber { get; set; }

        /// <summary>
        /// List of data blocks used for upload/repeat
        /// </summary>
        public DataBlock[] Blocks { get; set; }
        /// <summary>
        /// Defines how often a block should be repeated
        /// </summary>
        public SegmentLoop[] SegmLoops { get; set; }
        /// <summary>
        /// Number of the block where to restart after reaching the last block (zero based index, -1 = last block)
        /// </summary>
        public int LoopTo { get; set; }

        /// <summary>
        /// Additional loops
        /// </summary>
        public SequenceLoop[] SeqLoops { get; set; }

        /// <summary>
        /// Set total length for a block
        /// </summary>
        /// <param name="blockNumber">Zero based index of the block</param>
        /// <param name="length">new length</param>
        public void SetTotalLength(int blockNumber, int length)
        {
            if (blockNumber >= Blocks.Length || blockNumber < 0)
                throw new ArgumentOutOfRangeException("blockNumber", "Block index out of range!");
            Blocks[blockNumber].TotalLength = length;
        }

        /// <summary>
        /// Set original length for a block
        /// </summary>
        /// <param name="blockNumber">Zero based index of the block</param>
        /// <param name="length">new length</param>
        public void SetOriginalLength(int blockNumber, int length)
        {
            if (blockNumber >= Blocks.Length || blockNumber < 0)
                throw new ArgumentOutOfRangeException("blockNumber", "Block index out of range!");
            Blocks[blockNumber].OriginalLength = length;
        }

        /// <summary>
        /// String representation of the DataSequence
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();

            if (SeqLoops == null)
            {
                for (int i = 0; i < Math.Min(5, BlockNumber.Length); i++)
                {
                    if (Blocks?[BlockNumber[i] - 1].Name != null)
                        sb.Append(BlockNumber[i] + ", " + Blocks[BlockNumber[i] - 1].Name + ", " + (SegmLoops[i].Condition == LoopConditionE.Counted ? SegmLoops[i].Count.ToString() : SegmLoops[i].Condition.ToString()) + "\r\n");
                    else
                        sb.Append(BlockNumber[i] + ", " + (SegmLoops[i].Condition == LoopConditionE.Counted ? SegmLoops[i].Count.ToString() : SegmLoops[i].Condition.ToString()) + "\r\n");
                }
                if (BlockNumber.Length > 5)
                    sb.Append("...\r\n");
                sb.Append("LoopTo " + (LoopTo + 1) + ";\r\n");
            }
            else
            {
                int subLoopIndex = 0;

                for (int i = 0; i < Math.Min(BlockNumber.Length, 5); i++)
                {
                    if (SeqLoops[subLoopIndex].Start == i)
                        sb.Append("---Y\r\n");

                    sb.Append(BlockNumber[i] + ", " + (SegmLoops[i].Condition == LoopConditionE.Counted ? SegmLoops[i].Count.ToString() : SegmLoops[i].Condition.ToString()) + "\r\n");

                    if (SeqLoops[subLoopIndex].End == i)
                    {
                        sb.Append("---^ " + (SeqLoops[subLoopIndex].Condition == LoopConditionE.Counted ? SeqLoops[subLoopIndex].Count.ToString() : SeqLoops[subLoopIndex].Condition.ToString()) + "\r\n");
                        if (subLoopIndex < SeqLoops.Length - 1)
                            subLoopIndex++;
                    }
                }

                if (BlockNumber.Length > 5)
                    sb.Append("...\r\n");
            }

            return sb.ToString();
        }

        internal byte[] ConvertToDataBlockBytes()
        {
            var data = SeqLoops == null ? CreateSequenceLoopsOldStyle() : CreateSequenceLoops();

            byte[] buffer = new byte[data.Count * 4];

            for (int i = 0; i < data.Count; i++)
            {
                buffer[i * 4] = (byte)(data[i] & 0xff);
                buffer[i * 4 + 1] = (byte)((data[i] >> 8) & 0xff);
                buffer[i * 4 + 2] = (byte)((data[i] >> 16) & 0xff);
                buffer[i * 4 + 3] = (byte)((data[i] >> 24) & 0xff);
            }

            return buffer;
        }

        private List<uint> CreateSequenceLoopsOldStyle()
        {
            var data = new List<uint>();

            var lastIndex = BlockNumber.Length - 1;
            var loopTo = LoopTo == -1 ? lastIndex : LoopTo;
            for (int i = 0; i < BlockNumber.Length; i++)
            {
                uint command = 0;

                if (i == 0 || loopTo == i)
                    command = InitMarkerSequence | MarkerEnable;
                if (loopTo == i && SegmLoops[i].Condition != LoopConditionE.Auto)
                    command |= AdvModeSeqConditional;

                if (SegmLoops[i].MarkerOn)
                    command |= MarkerEnable;

                if (i == lastIndex || loopTo == i + 1)
                    command |= EndMarkerSequence;
                if (i == lastIndex)
                    command |= EndMarkerScenario;

                if (SegmLoops[i].Condition != LoopConditionE.Auto && SegmLoops[i].Condition != LoopConditionE.Counted)
                {
                    if (SegmLoops[i].Condition == LoopConditionE.UntilEvent)
                        command |= AdvModeSegConditional;
                    else
                        throw new NotImplementedException();
                }

                data.AddRange(BuildSequenceLoops(i, command));
            }

            return data;
        }

        private List<uint> CreateSequenceLoops()
        {
            var data = new List<uint>();

            var lastIndex = BlockNumber.Length - 1;
            if (SeqLoops.Length > 1)
                lastIndex = SeqLoops[1].End;

            int subLoopId = 0;

            for (int i = 0; i < BlockNumber.Length; i++)
            {
                uint command = 0;

                if (i == 0 || SeqLoops[subLoopId].Start == i)
                    command |= InitMarkerSequence | MarkerEnable;
                if (SeqLoops[subLoopId].Start == i && SeqLoops[subLoopId].Condition != LoopConditionE.Auto && SeqLoops[subLoopId].Condition != LoopConditionE.Counted)
                    command |= AdvModeSeqConditional;
                uint sequenceLoopCount = SeqLoops[subLoopId].Start == i && SeqLoops[subLoopId].Condition == LoopConditionE.Counted ? (uint)Math.Max(1, SeqLoops[subLoopId].Count) : 1;

                if (SegmLoops[i].MarkerOn)
                    command |= MarkerEnable;

                if (i == lastIndex || SeqLoops[subLoopId].End == i || SeqLoops[0].Start == i + 1)
                    command |= EndMarkerSequence;

                if (SegmLoops[i].Condition != LoopConditionE.Auto && SegmLoops[i].Condition != LoopConditionE.Counted)
                {
                    if (SegmLoops[i].Condition == LoopConditionE.UntilEvent)
                        command |= AdvModeSegConditional;
                    else
                        throw new NotImplementedException();
                }

                if (SeqLoops[subLoopId].End == i)
                {
                    if (subLoopId < SeqLoops.Length - 1)
                        subLoopId++;

                    lastIndex = SeqLoops.Length - 1 > subLoopId ? SeqLoops[subLoopId + 1].End : BlockNumber.Length - 1;
                }

                if (i == lastIndex)
                    command |= EndMarkerScenario;

                data.AddRange(BuildSequenceLoops(i, command, sequenceLoopCount));
            }

            return data;
        }

        private IEnumerable<uint> BuildSequenceLoops(int index, uint command, uint sequenceLoopCount = 1)
        {
            yield return command;
            yield return sequenceLoopCount;
            switch (SegmLoops[index].Condition)
            {
                case LoopConditionE.Counted:
                case LoopConditionE.Auto:
                    yield return (uint)SegmLoops[index].Count;
                    break;
                case LoopConditionE.UntilEvent:
                    yield return 0x1;
                    break;
                case LoopConditionE.UntilRisingEdge:
                case LoopConditionE.UntilHighLevel:
                case LoopConditionE.UntilLowLevel:
                default:
                    throw new NotImplementedException();
            }

            yield return (uint)BlockNumber[index];
            yield return 0x00000000;
            yield return 0xffffffff;
        }
    }
}
