/*
 * Loads one of two link-partner drawings, chosen by hasExternalClock, and places it at (-70, 350)
 * with width 100. SetupGroup wires Tx+ to the Ethernet side and I2CIn to the I2C controller.
 */
using TelbeRen.ValiFrame.Base.Drawing;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.CustomerDevices
{
    public class LinkPartner : VFDrawingInstrument, IDescribable
    {
        public LinkPartner(string root, bool hasExternalClock)
            : base(hasExternalClock ? "Link_partner_clock_aardvark.vfi" : "Link_partner_aardvark.vfi", root)
        {
            PlaceElement();
            AddConnectionPoint(I2CIn);
        }

        public VFConnectionPoint Tx => GetPointFromName("Tx+");
        public VFConnectionPoint ClockInput => GetPointFromName("ClockInput");
        public VFConnectionPoint I2CIn => GetPointFromName("I2CInput");
        public string Description => "Link_partner";

        private void PlaceElement()
        {
            SetLocation(-70, 350);
            ScaleToWidth(100);
        }
    }
}
