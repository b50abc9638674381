using System;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> A transmitter equalization given as preshoot and de-emphasis, both in dB (as PCI Express names its presets). </summary>
    public class PreShootDeEmphasis
    {
        public double PreShoot { get; set; }
        public double DeEmphasis { get; set; }
    }

    /// <summary>
    /// The three cursors of a transmitter equalizer: pre-cursor and post-cursor (zero or negative) and the main cursor,
    /// whose magnitudes add up to 1.
    /// </summary>
    public class EqualizationCoefficients
    {
        public double PreCursor { get; private set; }
        public double Cursor { get; private set; }
        public double PostCursor { get; private set; }

        /// <summary>
        /// With a = |pre-cursor| and b = |post-cursor| the output levels are Va = 1 - 2a - 2b (steady), Vb = 1 - 2a
        /// (after a transition) and Vc = 1 - 2b (before one): de-emphasis = 20 log(Va / Vb) and preshoot = 20 log(Vc / Va).
        /// The sign of the dB values doesn't count.
        /// </summary>
        public static EqualizationCoefficients FromPreShootDeEmphasis(PreShootDeEmphasis value)
        {
            double deEmphasis = Math.Pow(10, -Math.Abs(value.DeEmphasis) / 20);
            double preShoot = Math.Pow(10, Math.Abs(value.PreShoot) / 20);
            double pre = deEmphasis * (preShoot - 1) / (2 * (1 + deEmphasis * (preShoot - 1)));
            double post = (1 - preShoot * deEmphasis * (1 - 2 * pre)) / 2;
            return new EqualizationCoefficients { PreCursor = -pre, Cursor = 1 - pre - post, PostCursor = -post };
        }

        /// <summary> The cursors as the instrument takes them (floating point values). </summary>
        public EqualizationCoefficients ToCoefficientsFloat()
        {
            return this;
        }
    }
}
