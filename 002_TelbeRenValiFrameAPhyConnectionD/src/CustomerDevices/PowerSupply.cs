/*
 * Wraps PowerSupply.vfi with one named point, PowerInputCable, which SetupGroup wires to the jig's
 * power input; no placement is set here.
 */
using TelbeRen.ValiFrame.Base.Drawing;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.CustomerDevices
{
    public  class PowerSupply : VFDrawingInstrument, IDescribable
    {
        public PowerSupply(string root) : base("PowerSupply.vfi", root)
        {
        }

        public VFConnectionPoint PowerInputCable => GetPointFromName("PowerInputCable");
        public string Description => "Power Supply 12V";
    }
}
