using System.Collections.Generic;
using System.Linq;
using TelbeRen.ValiFrame.Base.Serialization;

namespace TelbeRen.ValiFrame.Base.Drawing
{
    /// <summary> How a differential signal is taken into the scope. </summary>
    public enum DsoDiffConnectionE
    {
        /// <summary> Each signal line on its own channel: channels 1 and 2 take the first pair, 3 and 4 the second. </summary>
        XV_Connection
    }

    /// <summary> An oscilloscope in a connection diagram; its drawing names its inputs "CH1" to "CH4". </summary>
    public class Dso : VFDrawingInstrument
    {
        public Dso(DsoDiffConnectionE connection, string root, string fileName) : base(fileName, root)
        {
            Connection = connection;
        }

        public DsoDiffConnectionE Connection { get; }

        /// <summary> The differential inputs, as the connection pairs the channels. </summary>
        public IList<SmaDifferentialPair> AllDataInputs => new[]
        {
            new SmaDifferentialPair(GetPointFromName("CH1"), GetPointFromName("CH2")),
            new SmaDifferentialPair(GetPointFromName("CH3"), GetPointFromName("CH4"))
        };
    }

    /// <summary>
    /// The M8195A arbitrary waveform generator in a connection diagram (drawing "M8195A.vfi"); each channel has
    /// the connectors "identifier P" and "identifier N".
    /// </summary>
    public class M8195A : VFDrawingInstrument, IDescribable
    {
        private readonly string[] m_ChannelIdentifiers;
        private readonly SerializableTuple<string, string>[] m_ChannelLabels;

        /// <param name="channelLabels"> Per channel identifier (Item1), what the channel is used for (Item2). </param>
        public M8195A(string root, string[] channelIdentifiers, SerializableTuple<string, string>[] channelLabels) : base("M8195A.vfi", root)
        {
            m_ChannelIdentifiers = channelIdentifiers;
            m_ChannelLabels = channelLabels;
        }

        /// <summary> "M8195A", followed by the channels' uses where there are any. </summary>
        public string Description => m_ChannelLabels.Length == 0 ? "M8195A"
            : "M8195A (" + string.Join(", ", m_ChannelLabels.Select(l => l.Item1 + ": " + l.Item2)) + ")";

        public SmaDifferentialPair FirstChannel => GetChannel(m_ChannelIdentifiers[0]);

        public SmaDifferentialPair GetChannel(string identifier)
        {
            return new SmaDifferentialPair(GetPointFromName(identifier + " P"), GetPointFromName(identifier + " N"));
        }
    }
}
