/*
 * Wraps the AE6962A.vfi drawing as an instrument with In and Out points, each looked up by name on
 * every read; it sets no location or scale itself.
 */
using TelbeRen.ValiFrame.Base.Drawing;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Channel
{
    public class AE6962A : VFDrawingInstrument, IDescribable
    {
        public AE6962A(string root) : base("AE6962A.vfi", root)
        {
        }

        public VFConnectionPoint In => GetPointFromName("In");
        public VFConnectionPoint Out => GetPointFromName("Out");
        public string Description => "AE6962A";
    }
}
