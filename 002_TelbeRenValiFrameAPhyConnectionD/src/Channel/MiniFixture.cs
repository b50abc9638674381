/*
 * Wraps AE6943A.vfi, an SMA-to-MateNet adapter, exposing its eNet point and its two SMA points
 * either singly or as a pair.
 */
using TelbeRen.ValiFrame.Base.Drawing;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Channel
{
    internal class MiniFixture : VFDrawingInstrument
    {
        public MiniFixture(string root) : base("AE6943A.vfi", root){}

        public string Description => "SMA to MateNet connector";
        public VFConnectionPoint ENet => GetPointFromName("eNet");
        public VFConnectionPoint ConnectorSmaP => GetPointFromName("SMA P");
        public VFConnectionPoint ConnectorSmaN => GetPointFromName("SMA N");

        /// <summary>
        /// Builds a new pair on every read from the same two name lookups that ConnectorSmaP and
        /// ConnectorSmaN use.
        /// </summary>
        public SmaDifferentialPair ConnectorsSma =>
            new SmaDifferentialPair(GetPointFromName("SMA P"), GetPointFromName("SMA N"));
    }
}
