/*
 * Wraps Laptop.vfi and places it at (-75, 100) with width 140 on construction. In SetupGroup's
 * wiring its USB point feeds the I2C controller, which in turn drives the link partner.
 */
using TelbeRen.ValiFrame.Base.Drawing;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.CustomerDevices
{
    public class Laptop: VFDrawingInstrument, IDescribable
    {
        public Laptop(string root) : base("Laptop.vfi", root)
        {
            PlaceElement();
        }

        public VFConnectionPoint UsbPlug => GetPointFromName("ConnectorUSB");
        public VFConnectionPoint EthernetGigaBitDevice => GetPointFromName("ConnectorEthernetGigaBit");

        public string Description => "laptop";

        private void PlaceElement()
        {
            SetLocation(-75, 100);
            ScaleToWidth(140);
        }
    }
}
