/*
 * Wraps a PowerSupply placed at (225, 120) with width 100 and exposes only its PowerInputCable
 * point. SetupCreator builds this group for every configuration and registers it as "power
 * supply".
 */
using System.Drawing.Imaging;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Drawing;
using System.Drawing.Text;
using TelbeRen.ValiFrame.APhyConnectionDiagrams.CustomerDevices;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Groups
{
    public class PowerSupplyGroup : Group {
        public VFConnectionPoint PowerInputCable => m_PowerSupply.PowerInputCable;

        private readonly PowerSupply m_PowerSupply;

        public PowerSupplyGroup(string root) : base() {
            m_PowerSupply = new PowerSupply(root);
        }

        public override void PlaceElements()
        {
            m_PowerSupply.SetLocation(225 , 120);
            m_PowerSupply.ScaleToWidth(100);

            m_DrawingObjects.Add(m_PowerSupply);
        }
    }
}
