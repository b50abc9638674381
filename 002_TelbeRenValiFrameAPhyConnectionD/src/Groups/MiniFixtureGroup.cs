/*
 * Wraps one MiniFixture whose location and flip come from the caller and are applied only when
 * PlaceElements runs, which scales it to width 140 and then transforms it. Port D setups outside
 * calibration create two of these: one at (800, 550) unflipped and one at (100, 550) flipped.
 */
using System.Drawing.Imaging;
using TelbeRen.ValiFrame.APhyConnectionDiagrams.Channel;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Drawing;
using System.Drawing.Text;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Groups
{
    public class MiniFixtureGroup : Group
    {
        public VFConnectionPoint ENet => m_MiniFixture.ENet;
        public VFConnectionPoint SmaP => m_MiniFixture.ConnectorSmaP;
        public VFConnectionPoint SmaN => m_MiniFixture.ConnectorSmaN;
        private readonly MiniFixture m_MiniFixture;
        private readonly bool m_Flip;
        private readonly float m_X;
        private readonly float m_Y;
        public MiniFixtureGroup(string root, float x, float y, bool flip = false) : base() {
            m_MiniFixture = new MiniFixture(root);
            m_Flip = flip;
            m_X = x;
            m_Y = y;
        }

        public override void PlaceElements() {
            m_MiniFixture.SetLocation(m_X, m_Y);

            m_MiniFixture.ScaleToWidth(140);
            // A flip of true rotates 90 degrees with FlipXY, and false keeps the drawing as it is,
            // which is the opposite of AdapterGroup's mapping.
            m_MiniFixture.Transform(
                m_Flip
                    ? new VFTransformActions(VFRotateAction.Rotate90, VFMirrorAction.FlipXY)
                    : new VFTransformActions(VFRotateAction.None, VFMirrorAction.None));
            m_DrawingObjects.Add(m_MiniFixture);
        }
    }
}
