/*
 * Wraps an M8195A built with four channel identifiers and no extra tuples, placed at the origin
 * with width 400. SetupCreator terminates FirstChannel.Negative for port C, and
 * SecondChannel.Negative when an external clock is used.
 */
using System.Drawing.Imaging;
using TelbeRen.ValiFrame.APhyPatternGenerator;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Drawing;
using TelbeRen.ValiFrame.Base.Serialization;
using TelbeRen.ValiFrame.Instruments;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Groups
{
    public class GeneratorGroup : Group {
        public SmaDifferentialPair FirstChannel => m_Generator.FirstChannel;
        /// <summary>
        /// The channel is looked up by its identifier each time this is read, whereas FirstChannel
        /// comes straight from the generator.
        /// </summary>
        public SmaDifferentialPair SecondChannel => m_Generator.GetChannel("CHANNEL2");

        private readonly M8195A m_Generator;
        private readonly string[] m_ChannelIdentifiers = new string[] { "CHANNEL1", "CHANNEL2", "CHANNEL3", "CHANNEL4" };

        public GeneratorGroup(string root) {
            m_Generator = new M8195A(root, m_ChannelIdentifiers, new SerializableTuple<string, string>[0]);
        }

        public override void PlaceElements()
        {
            m_Generator.SetLocation(0, 0);
            m_Generator.ScaleToWidth(400);

            m_DrawingObjects.Add(m_Generator);
        }
    }
}
