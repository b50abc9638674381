using System;
using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary>
    /// A Gaussian pulse sampled as FIR filter taps, its centre moved by a fraction of a tap. Parameters:
    /// "Sigma" (width, in taps), "Time Interval" (half the number of taps), "Skew" (shift of the centre, in taps)
    /// and "Normalize" (not 0: the taps add up to 1).
    /// </summary>
    public class SkewFilter
    {
        private readonly Dictionary<string, double> m_Parameters = new Dictionary<string, double>
        {
            { "Sigma", 1 },
            { "Time Interval", 8 },
            { "Skew", 0 },
            { "Normalize", 1 }
        };

        public void SetParameter(string name, double value)
        {
            m_Parameters[name] = value;
        }

        /// <summary> Tap t (0 .. 2 * Time Interval - 1) is exp(-(t - Time Interval - Skew)² / (2 Sigma²)). </summary>
        public float[] FilterPoints
        {
            get
            {
                double sigma = m_Parameters["Sigma"];
                double centre = m_Parameters["Time Interval"] + m_Parameters["Skew"];
                var points = new float[(int)Math.Round(2 * m_Parameters["Time Interval"])];
                double sum = 0;
                for (int t = 0; t < points.Length; t++)
                {
                    points[t] = (float)Math.Exp(-(t - centre) * (t - centre) / (2 * sigma * sigma));
                    sum += points[t];
                }
                if (m_Parameters["Normalize"] != 0 && sum > 0)
                    for (int t = 0; t < points.Length; t++) points[t] = (float)(points[t] / sum);
                return points;
            }
        }
    }
}
