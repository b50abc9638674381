/*
 * Wraps Jig.vfi, the single-ended noise fixture, with Data, Noise, Out and Power points looked up
 * by name on each read; the constructor sets no location or scale.
 */
using TelbeRen.ValiFrame.Base.Drawing;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Channel
{
    public class Jig : VFDrawingInstrument, IDescribable
    {
        public Jig(string root) : base("Jig.vfi", root)
        {
        }

        public VFConnectionPoint Data => GetPointFromName("Data");
        public VFConnectionPoint Noise => GetPointFromName("Noise");
        public VFConnectionPoint Out => GetPointFromName("Out");
        public VFConnectionPoint Power => GetPointFromName("Power");

        public string Description => "Noise Injection Fixture (AE2090A)";
    }
}
