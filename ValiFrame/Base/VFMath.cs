using System;

namespace TelbeRen.ValiFrame.Base
{
    public static class VFMath
    {
        /// <summary> True where a and b differ by no more than a relative 1e-9 (absolute near zero); NaN equals NaN. </summary>
        public static bool AlmostEqual(double a, double b)
        {
            if (double.IsNaN(a) || double.IsNaN(b)) return double.IsNaN(a) && double.IsNaN(b);
            return Math.Abs(a - b) <= 1e-9 * Math.Max(1.0, Math.Max(Math.Abs(a), Math.Abs(b)));
        }
    }
}
