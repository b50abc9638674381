/*
 * Wraps I2cController.vfi as an I2C controller that places itself at a fixed spot and width during
 * construction. SetupGroup links its USB In point to the laptop and its Controller Out point to
 * the link partner's I2C input.
 */
using TelbeRen.ValiFrame.Base.Drawing;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.CustomerDevices
{
    internal class AardvarkI2C : VFDrawingInstrument, IDescribable
    {
        public AardvarkI2C(string root) : base("I2cController.vfi", root)
        {
            PlaceElement();
        }

        public VFConnectionPoint Out => GetPointFromName("Controller Out");
        public VFConnectionPoint UsbIn => GetPointFromName("USB In");

        public string Description => "I2C Controller";

        private void PlaceElement()
        {
            SetLocation(-50, 220);
            ScaleToWidth(120.00001f);
        }
    }
}
