namespace TelbeRen.ValiFrame.Base
{
    using System.IO;

    /// <summary>
    /// Keeps the licence features of the product group in <see cref="ProgramInformation.ProductGroup"/>.
    /// </summary>
    public class VFFeatureManager
    {
        private const string FloatingLicenseFileName = "FloatingLicense.txt";

        private static string FloatingLicenseStatePath
        {
            get { return Path.Combine(ProgramInformation.SettingsDirectory, FloatingLicenseFileName); }
        }

        /// <summary>Saves whether floating licences are used by the current product group.</summary>
        public static void SaveFloatingLicenseState(bool enabled)
        {
            Directory.CreateDirectory(ProgramInformation.SettingsDirectory);
            File.WriteAllText(FloatingLicenseStatePath, enabled.ToString());
        }

        /// <summary>Reads the saved floating-licence state of the current product group; off until one is saved.</summary>
        public static bool LoadFloatingLicenseState()
        {
            bool enabled;
            return File.Exists(FloatingLicenseStatePath)
                && bool.TryParse(File.ReadAllText(FloatingLicenseStatePath).Trim(), out enabled)
                && enabled;
        }
    }
}
