namespace TelbeRen.ValiFrame.Base
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using CodeMeter;
    using TelbeRen.ValiFrame.Logging;

    /// <summary>
    /// Keeps the licence features of the product group in <see cref="ProgramInformation.ProductGroup"/>, and gets and
    /// reserves its licences from the CodeMeter licence server.
    /// </summary>
    public class VFFeatureManager
    {
        private const string FloatingLicenseFileName = "FloatingLicense.txt";
        private const CmGetInfoOption LicenseEntriesInfoOption = (CmGetInfoOption)58;
        private static readonly Api s_CmApi = new Api();
        private readonly List<HCMSysEntry> m_Reservations = new List<HCMSysEntry>();

        public static VFFeatureManager Instance { get; } = new VFFeatureManager();

        /// <summary> The name under which this computer asks for floating licences. </summary>
        public string ComputerID => Environment.MachineName;

        /// <summary>
        /// The licences that the licence server offers: those in the local containers, and in the network's where floating
        /// licences are on. The list is asked for anew on each call, whether or not modifyInternalState is set.
        /// </summary>
        public IOrderedEnumerable<LicensedProduct> GetAvailableLicenses(bool modifyInternalState)
        {
            var licenses = new List<LicensedProduct>();
            HCMSysEntry access = s_CmApi.CmAccess2(LoadFloatingLicenseState() ? CmAccessOption.Lan : CmAccessOption.Local, new CmAccess2 { Credential = new CmCredential() });
            if (access != null)
            {
                if (s_CmApi.CmGetInfo(access, LicenseEntriesInfoOption) is CmPiEntryBase[] entries)
                    licenses.AddRange(entries.Select(entry => new LicensedProduct(entry)));
                s_CmApi.CmRelease(access);
            }
            return licenses.OrderBy(license => license.Name);
        }

        /// <summary> Takes each licence from the licence server's network containers and holds it. </summary>
        public void ReserveLicenses(LicensedProduct[] licenses)
        {
            foreach (LicensedProduct license in licenses)
            {
                HCMSysEntry access = s_CmApi.CmAccess2(CmAccessOption.Lan, new CmAccess2 { Credential = new CmCredential(), ProductCode = license.ProductCode });
                if (access == null)
                    VFLogger.Instance.Warning("The licence server refused licence " + license.Name);
                else
                    m_Reservations.Add(access);
            }
        }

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

    /// <summary> A licence in a container of the licence server: one entry is one licence. </summary>
    public class LicensedProduct
    {
        internal LicensedProduct(CmPiEntryBase entry)
        {
            ProductCode = entry.ProductCode;
            Free = (int)entry.FreeLicenses;
            EvaluationLimitValue = entry.ExpirationTimeSecondsSince01_01_2000 == 0
                ? DateTime.MaxValue
                : new CmTime(entry.ExpirationTimeSecondsSince01_01_2000).GetDateTime();
        }

        public uint ProductCode { get; }
        public string Name => ProductCode.ToString();

        /// <summary> When the licence ends. </summary>
        public DateTime EvaluationLimitValue { get; }

        /// <summary> How many of the licence are not reserved. </summary>
        public int Free { get; }
    }
}
