using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments.Bit3000
{
    /// <summary> BIT-3000 bit error ratio tester, driven by SCPI. </summary>
    public class VFBit3000 : VFVisaInstrument
    {
        public VFBit3000() : base("BIT-3000")
        {
        }

        /// <summary> Queries a string that the instrument answers in double quotes. </summary>
        public string QueryQuotedString(string query)
        {
            return QueryString(query).Trim('"');
        }
    }

    /// <summary> A numbered module of the BIT-3000; it talks through its parent. </summary>
    public abstract class VFBit3000Channel
    {
        protected VFBit3000Channel(VFBit3000 parent, int channelIndex)
        {
            Parent = parent;
            ChannelIndex = channelIndex;
        }

        public VFBit3000 Parent { get; private set; }
        public int ChannelIndex { get; private set; }
    }

    public class VFBit3000Generator : VFBit3000Channel
    {
        public VFBit3000Generator(VFBit3000 parent, int channelIndex) : base(parent, channelIndex) { }
    }

    public class VFBit3000Analyzer : VFBit3000Channel
    {
        public VFBit3000Analyzer(VFBit3000 parent, int channelIndex) : base(parent, channelIndex) { }

        /// <summary> The analyzer's SCPI node, as event sources name it. </summary>
        public string Identifier => "ANA" + ChannelIndex;
    }

    public class VFBit3000TriggerInput : VFBit3000Channel
    {
        public VFBit3000TriggerInput(VFBit3000 parent, int channelIndex) : base(parent, channelIndex) { }

        /// <summary> The trigger input's SCPI node, as event sources name it. </summary>
        public string Identifier => "TRIG:INP" + ChannelIndex;
    }

    public class VFBit3000TriggerOutput : VFBit3000Channel
    {
        public VFBit3000TriggerOutput(VFBit3000 parent, int channelIndex) : base(parent, channelIndex) { }
    }

    public class VFBit3000Relay : VFBit3000Channel
    {
        public VFBit3000Relay(VFBit3000 parent, int channelIndex) : base(parent, channelIndex) { }
    }

    public class VFBit3000SolidStateSwitch : VFBit3000Channel
    {
        public VFBit3000SolidStateSwitch(VFBit3000 parent, int channelIndex) : base(parent, channelIndex) { }
    }
}
