/*
 * Wraps DifferentialJig.vfi, the differential noise fixture, exposing seven named points: the
 * noise N/P pair, the link-partner P/N pair, the DUT P/N pair and power. Each property looks its
 * point up by name on every read, so these strings must match the drawing file exactly, spaces
 * included.
 */
using TelbeRen.ValiFrame.Base.Drawing;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Channel
{
    public class DifferentialJig : VFDrawingInstrument, IDescribable
    {
        public DifferentialJig(string root) : base("DifferentialJig.vfi", root)
        {
        }

        public VFConnectionPoint NoiseN => GetPointFromName("Noise N");
        public VFConnectionPoint NoiseP => GetPointFromName("Noise P");
        public VFConnectionPoint LinkPartnerN => GetPointFromName("Link partner N");
        public VFConnectionPoint LinkPartnerP => GetPointFromName("Link partner P");
        public VFConnectionPoint DutP => GetPointFromName("Dut P");
        public VFConnectionPoint DutN => GetPointFromName("Dut N");
        public VFConnectionPoint Power => GetPointFromName("Power");

        public string Description => "Noise Injection Fixture (AE2090B)";
    }
}
