/*
 * Extension methods that read and write the de-emphasis preset register number, profile name and
 * preset enable flag through DeEmphasisCursorsWithPresetProfilesChannel. Each method is one
 * pass-through call, and nothing here checks that a register number exists, that a profile name is
 * valid, or that the calls come in any order.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000DeEmphasisCursorsWithPresetProfilesExtensionMethods
    {
        /// <summary>
        /// Returns the register number as read from DeEmphasisPreset.
        /// </summary>
        public static int GetDeEmphasisCurrentPresetRegister(this IM8000DeEmphasisCursorsWithPresetProfiles channel)
        {
            return channel.DeEmphasisCursorsWithPresetProfilesChannel.DeEmphasisPreset.Get();
        }

        /// <summary>
        /// The number is passed as given; negative or out-of-range numbers are not screened in this
        /// class.
        /// </summary>
        public static void SetDeEmphasisCurrentPresetRegister(this IM8000DeEmphasisCursorsWithPresetProfiles channel, int presetNumber)
        {
            channel.DeEmphasisCursorsWithPresetProfilesChannel.DeEmphasisPreset.Set(presetNumber);
        }

        /// <summary>
        /// Returns the profile name string read from the parameter.
        /// </summary>
        public static string GetDeEmphasisProfile(this IM8000DeEmphasisCursorsWithPresetProfiles channel)
        {
            return channel.DeEmphasisCursorsWithPresetProfilesChannel.DeEmphasisProfile.Get();
        }

        /// <summary>
        /// The profile string goes through as given; null or empty strings are not screened here.
        /// </summary>
        public static void SetDeEmphasisProfile(this IM8000DeEmphasisCursorsWithPresetProfiles channel, string presetProfile)
        {
            channel.DeEmphasisCursorsWithPresetProfilesChannel.DeEmphasisProfile.Set(presetProfile);
        }


        /// <summary>
        /// Reads the enable flag, a separate parameter from the register number and profile.
        /// </summary>
        public static bool GetDeEmphasisPresetEnable(this IM8000DeEmphasisCursorsWithPresetProfiles channel)
        {
            return channel.DeEmphasisCursorsWithPresetProfilesChannel.DeEmphasisPresetEnable.Get();
        }

        /// <summary>
        /// Setting this flag and setting the register are independent calls; neither method sets
        /// the other.
        /// </summary>
        public static void SetDeEmphasisPresetEnable(this IM8000DeEmphasisCursorsWithPresetProfiles channel, bool enable)
        {
            channel.DeEmphasisCursorsWithPresetProfilesChannel.DeEmphasisPresetEnable.Set( enable );
        }
    }
}
