namespace TelbeRen.ValiFrame.Base
{
    using System;
    using System.IO;

    /// <summary>
    /// What the running program is: its product group, and the folder where its machine-wide settings lie.
    /// </summary>
    public static class ProgramInformation
    {
        public static ProductGroupE ProductGroup { get; set; } = ProductGroupE.Standard;

        /// <summary> The framework's version. </summary>
        public static Version Version => typeof(ProgramInformation).Assembly.GetName().Version;

        public static string SettingsDirectory
        {
            get
            {
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "TelbeRen",
                    "ValiFrame",
                    ProductGroup.ToString());
            }
        }
    }
}
