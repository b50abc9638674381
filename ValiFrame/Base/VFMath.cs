using System;

namespace TelbeRen.ValiFrame.Base
{
    public static class VFMath
    {
        /// <summary> True where a and b differ by no more than a relative 1e-9 (absolute near zero); NaN equals NaN. </summary>
        public static bool AlmostEqual(this double a, double b)
        {
            if (double.IsNaN(a) || double.IsNaN(b)) return double.IsNaN(a) && double.IsNaN(b);
            return Math.Abs(a - b) <= 1e-9 * Math.Max(1.0, Math.Max(Math.Abs(a), Math.Abs(b)));
        }

        /// <summary> True where a and b differ by less than one unit of the given decimal place (3: less than 0.001). </summary>
        public static bool AlmostEqual(double a, double b, int digits)
        {
            return Math.Abs(a - b) < Math.Pow(10, -digits);
        }

        /// <summary> The lowest bitCount bits of value in reverse order (the first bit sent becomes the lowest). </summary>
        public static uint Revert(uint value, int bitCount)
        {
            uint reverted = 0;
            for (int i = 0; i < bitCount; i++)
                reverted |= ((value >> i) & 1u) << (bitCount - 1 - i);
            return reverted;
        }

        /// <summary> True where the ratio a / b lies within maxError of ratio. </summary>
        public static bool AlmostEqual(double a, double b, double maxError, double ratio)
        {
            return Math.Abs(a / b - ratio) <= maxError;
        }

        /// <summary> The part of x after the decimal point: x - floor(x), so 0 &lt;= Frac(x) &lt; 1. </summary>
        public static double Frac(double x)
        {
            return x - Math.Floor(x);
        }

        public static double Round(double value, int digits, MidpointRounding mode)
        {
            return Math.Round(value, digits, mode);
        }

        /// <summary> value, moved into [minimum, maximum] where it lies outside. </summary>
        public static double Clamp(double value, double minimum, double maximum)
        {
            return Math.Max(minimum, Math.Min(maximum, value));
        }

        /// <summary> The exponent of the metric prefix (pico to tera, a multiple of 3) that suits value; 0 for 0. </summary>
        public static int GetMetricPrefixExponent(double value)
        {
            if (value == 0 || double.IsNaN(value) || double.IsInfinity(value))
                return 0;
            int exponent = (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3) * 3;
            return Math.Max(-12, Math.Min(12, exponent));
        }

        /// <summary> The smallest positive number that both a and b divide. </summary>
        public static int LeastCommonMultiple(int a, int b)
        {
            int x = a, y = b;
            while (y != 0)
            {
                int rest = x % y;
                x = y;
                y = rest;
            }
            return a / x * b;
        }

        /// <summary>
        /// Plans one waveform period that holds whole cycles of two tones. The cycle counts c1:c2 are the ratio closest
        /// to frequency1:frequency2 that leaves each cycle at least 8 of maxPoints; the period is c1 / frequency1 and
        /// holds period * sampleRate points, at most maxPoints. Gives the points per cycle of each tone.
        /// </summary>
        public static void CalculateTwoToneSinusParameters(double frequency1, double frequency2, double sampleRate, int maxPoints,
            out int points, out double period, out double pointsPerCycle1, out double pointsPerCycle2)
        {
            double ratio = frequency1 / frequency2;
            int cycles1 = 1, cycles2 = 1;
            double bestError = double.MaxValue;
            for (int q = 1; q * 8 <= maxPoints; q++)
            {
                int p = Math.Max(1, (int)Math.Round(q * ratio));
                if (p * 8 > maxPoints) break;
                double error = Math.Abs((double)p / q - ratio);
                if (error < bestError - 1e-12 * ratio) { bestError = error; cycles1 = p; cycles2 = q; }
                if (error <= 1e-9 * ratio) break;
            }
            period = cycles1 / frequency1;
            points = (int)Math.Max(1, Math.Min(maxPoints, Math.Round(period * sampleRate)));
            pointsPerCycle1 = (double)points / cycles1;
            pointsPerCycle2 = (double)points / cycles2;
        }
    }
}
