/*
 * Extension methods that read and write the de-emphasis preset register number and its enable flag
 * through channel.DeEmphasisPresetsChannel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000DeEmphasisPresetsExtensionMethods
    {
        public static int GetDeEmphasisCurrentPresetRegister(this IM8000DeEmphasisPresets channel)
        {
            return channel.DeEmphasisPresetsChannel.DeEmphasisPreset.Get();
        }

        /// <summary>
        /// The register number goes straight to the DeEmphasisPreset parameter; this method does
        /// not check its range.
        /// </summary>
        public static void SetDeEmphasisCurrentPresetRegister(this IM8000DeEmphasisPresets channel, int registerNumber)
        {
            channel.DeEmphasisPresetsChannel.DeEmphasisPreset.Set(registerNumber);
        }

        public static bool GetDeEmphasisPresetEnable(this IM8000DeEmphasisPresets channel)
        {
            return channel.DeEmphasisPresetsChannel.DeEmphasisPresetEnable.Get();
        }

        public static void SetDeEmphasisPresetEnable(this IM8000DeEmphasisPresets channel, bool enable)
        {
            channel.DeEmphasisPresetsChannel.DeEmphasisPresetEnable.Set(enable);
        }
    }
}
