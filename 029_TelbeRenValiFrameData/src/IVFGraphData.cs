/*
 * Contract for feeding points to a graph: every set or add call takes values, adds name a plot,
 * each returns a bool, and both axes are read-only.
 */
using TelbeRen.ValiFrame.Base;


namespace TelbeRen.ValiFrame.Data
{
    public interface IVFGraphData
    {
        bool SetX(VFValue x);
        bool AddY(string plotName, VFValue y);
        bool AddYdY(string plotName, VFUncertainValue y);
        bool AddXY(string plotName, VFValue x, VFValue y);
        bool AddXYdY(string plotName, VFValue x, VFUncertainValue y);

        VFAxisData XAxis { get; }
        VFAxisData Y1Axis { get; }
    }
}
