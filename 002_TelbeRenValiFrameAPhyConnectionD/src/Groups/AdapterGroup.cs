/*
 * Wraps one AE6962A element in a drawable group whose position and orientation the caller chooses.
 * The constructor only stores x, y and flip, and PlaceElements applies them and adds the element
 * to m_DrawingObjects. SetupCreator creates two of these for port C outside calibration: one at
 * (273, 144) and one flipped at (160, 431).
 */
using System.Drawing.Imaging;
using TelbeRen.ValiFrame.APhyConnectionDiagrams.Channel;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Drawing;
using System.Drawing.Text;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Groups
{
    public class AdapterGroup : Group
    {
        public VFConnectionPoint In => m_AE6962A.In;
        public VFConnectionPoint Out => m_AE6962A.Out;
        private readonly AE6962A m_AE6962A;
        private readonly float m_X;
        private readonly float m_Y;
        private readonly bool m_Flip;

        public AdapterGroup(string root, float x, float y, bool flip = false) : base() {
            m_AE6962A = new AE6962A(root);
            m_X = x;
            m_Y = y;
            m_Flip = flip;
        }

        public override void PlaceElements() {
            m_AE6962A.SetLocation(m_X, m_Y);
            
            m_AE6962A.ScaleToWidth(72);
            // A flip of true leaves the element unrotated and unmirrored, while the default false
            // rotates it 90 degrees and applies FlipXY.
            m_AE6962A.Transform(m_Flip ? new VFTransformActions(VFRotateAction.None, VFMirrorAction.None) : new VFTransformActions(VFRotateAction.Rotate90, VFMirrorAction.FlipXY));

            m_DrawingObjects.Add(m_AE6962A);
        }
    }
}
