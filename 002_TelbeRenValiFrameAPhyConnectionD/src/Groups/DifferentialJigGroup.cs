/*
 * Wraps a DifferentialJig at a fixed position, width and rotation, and forwards its seven
 * connection points so other groups can wire to them. Port D setups build this group. In
 * calibration, SetupCreator terminates LinkPartnerP and LinkPartnerN instead of adding mini
 * fixtures.
 */
using System.Drawing.Imaging;
using TelbeRen.ValiFrame.APhyConnectionDiagrams.Channel;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Drawing;
using System.Drawing.Text;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Groups
{
    public class DifferentialJigGroup : Group{
        public VFConnectionPoint NoiseN => m_Jig.NoiseN;
        public VFConnectionPoint NoiseP => m_Jig.NoiseP;
        public VFConnectionPoint LinkPartnerN => m_Jig.LinkPartnerN;
        public VFConnectionPoint LinkPartnerP => m_Jig.LinkPartnerP;
        public VFConnectionPoint DutN => m_Jig.DutN;
        public VFConnectionPoint DutP => m_Jig.DutP;
        public VFConnectionPoint Power => m_Jig.Power;

        private readonly DifferentialJig m_Jig;

        public DifferentialJigGroup(string root) : base() {
            m_Jig = new DifferentialJig(root);
        }

        public override void PlaceElements()
        {
            m_Jig.SetLocation(330 , 420);
            m_Jig.ScaleToWidth(240.00002f);
            // Rotate270 is applied after location and width are set, unlike JigGroup, which stays
            // unrotated.
            m_Jig.Transform(new VFTransformActions(VFRotateAction.Rotate270, VFMirrorAction.None));

            m_DrawingObjects.Add(m_Jig);
        }
    }
}
