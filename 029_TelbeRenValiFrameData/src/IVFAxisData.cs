/*
 * Read-only axis contract that exposes only the unit of the axis.
 */
using TelbeRen.ValiFrame.Base;


namespace TelbeRen.ValiFrame.Data
{
    public interface IVFAxisData
    {
        UnitType Unit { get; }
    }
}
