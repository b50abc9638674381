/*
 * Adds a presets SCPI channel to indexed de-emphasis access, along with cursor writes that target
 * preset registers.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000DeEmphasisPresets : IM8000DeEmphasis
    {
        IDeEmphasisPresetsScpiChannel DeEmphasisPresetsChannel { get; }

        void SetDeEmphasisCursorsOnAllPresetRegisters(double[] pre1, double[] post1);

        /// <summary>
        /// Only pre1 and post1 are required, and every other tap defaults to 0.
        /// </summary>
        void SetDeEmphasisCursors(
            int registerNumber, double pre1, double post1, double pre2 = 0, double post2 = 0, double post3 = 0, 
            double post4 = 0, double post5 = 0);

        double[,] GetEqValuesFromRegisters();
    }
}
