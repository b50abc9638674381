/*
 * Wraps a single Jig at a fixed position and width with no transform, and forwards its Data,
 * Noise, Out and Power points. Port C setups build this group. In calibration, SetupCreator ends
 * Data in a termination instead of adding adapters.
 */
using System.Drawing.Imaging;
using TelbeRen.ValiFrame.APhyConnectionDiagrams.Channel;
using TelbeRen.ValiFrame.APhyConnectionDiagrams.CustomerDevices;
using TelbeRen.ValiFrame.APhyPatternGenerator;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Drawing;
using TelbeRen.ValiFrame.Instruments;
using System.Drawing.Text;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Groups
{
    public class JigGroup : Group {

        public VFConnectionPoint Data => m_Jig.Data;
        public VFConnectionPoint Noise => m_Jig.Noise;
        public VFConnectionPoint Out => m_Jig.Out;
        public VFConnectionPoint Power => m_Jig.Power;

        /// <summary>
        /// Created in the constructor, so the forwarded points exist before PlaceElements runs.
        /// </summary>
        private readonly Jig m_Jig;

        public JigGroup(string root) : base() {
            m_Jig = new Jig(root);
        }

        public override void PlaceElements()
        {
            m_Jig.SetLocation(200 , 350);
            m_Jig.ScaleToWidth(104);

            m_DrawingObjects.Add(m_Jig);
        }
    }
}
