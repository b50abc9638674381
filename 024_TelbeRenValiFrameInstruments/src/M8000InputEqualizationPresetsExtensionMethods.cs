/*
 * Casts an integer preset number to the input equalization enum and writes it, with one option
 * check for preset 0.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000InputEqualizationPresetsExtensionMethods
    {
        public static void SetInputEqualizationPreset(this IM8000InputEqualizationPresets channel, int eqPresetNumber)
        {
            // Preset 0 is skipped silently when the AnalyzerEqualization option is not installed;
            // any other number is cast and set without the check, e.g. 3 becomes
            // (M8000InputEqualizationE)3 even if the enum has no such member.
            if (eqPresetNumber == 0 && !channel.System.IsOptionInstalled(M8000OptionE.AnalyzerEqualization))
            {
                return;
            }
            channel.InputEqualizationChannel.InputEqualization.Set((M8000InputEqualizationE)eqPresetNumber);
        }
    }
}
