/*
 * Wraps DUT.vfi, placed at (400, 350) and scaled to width 100 during construction. Only its Rx+
 * point is exposed, and SetupGroup wires it to the adapter or mini fixture on the DUT side.
 */
using TelbeRen.ValiFrame.Base.Drawing;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.CustomerDevices
{
    public class Dut : VFDrawingInstrument, IDescribable
    {
        public Dut(string root) : base("DUT.vfi", root)
        {
            PlaceElement();
        }

        public VFConnectionPoint Rx => GetPointFromName("Rx+");
        public string Description => "Dut";

        private void PlaceElement()
        {
            SetLocation(400, 350);
            ScaleToWidth(100);
        }
    }
}
