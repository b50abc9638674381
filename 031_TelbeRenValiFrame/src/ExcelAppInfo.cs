/*
 * Decides whether Excel can be used by requiring a COM registration and a major version of at
 * least 16. The version comes first from the folder named in the registry's App Paths entry for
 * excel.exe, and only if that gives nothing from starting Excel through COM and reading its
 * Version. The result is kept in a static field for later calls.
 */
using System;
using System.Globalization;
using Excel = Microsoft.Office.Interop.Excel;

namespace TelbeRen.ValiFrame
{
    /*********************************************************************************************/
    public static class ExcelAppInfo
    {
        /// <summary>
        /// Cached major version; 0 means unknown, so a failed lookup leaves 0 and both lookups run
        /// again on the next call.
        /// </summary>
        private static int m_Version = 0;

        /*****************************************************************************************/
        public static bool IsExcelAvailable()
        {
            // Checked first, so an unregistered Excel returns false without probing the version,
            // which may start Excel.
            if (Type.GetTypeFromProgID("Excel.Application") == null) return false;
            // For example, an Office15 install gives 15 and fails here, as does 0 when neither
            // lookup succeeds.
            if (GetInstalledExcelVersionMajor() < 16) return false;
            return true;
        }

        /*****************************************************************************************/
        public static int GetInstalledExcelVersionMajor()
        {
            // The registry read is tried first because it needs no Excel process; the app lookup
            // runs only while the value is still 0.
            if (m_Version == 0) { m_Version = GetInstalledExcelVersionFromRegistry(); }
            if (m_Version == 0) { m_Version = GetInstalledExcelVersionFromApp(); }
            return m_Version;
        }

        /*****************************************************************************************/
        private static int GetInstalledExcelVersionFromRegistry()
        {
            const string registrationKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\excel.exe";

            string path;
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registrationKeyPath))
            {
                // A missing key or a non-string Path value leaves path null, which ends in 0.
                path = key?.GetValue("Path") as string;
            }

            const string officeVersionPrefix = "Office";
            if (path != null)
            {
                var directoryComponents = path.Split('\\');
                // Only the first component starting with "Office" is used: in "...\Microsoft
                // Office\root\Office16\" that is "Office16", giving 16; an unlisted match returns
                // 0 without checking later components.
                foreach (var directoryComponent in directoryComponents)
                {
                    if (directoryComponent.StartsWith(officeVersionPrefix))
                    {
                        return GetVersionNumberFromInstallDirectoryName(directoryComponent);
                    }
                }
            }
            return 0;
        }

        /*****************************************************************************************/
        private static int GetVersionNumberFromInstallDirectoryName(string installDirectory)
        {
            switch (installDirectory)
            {
                case "Office9":
                case "Office09":
                case "Office2000": return 9;
                case "Office10":
                case "Office2002": return 10;
                case "Office11":
                case "Office2003": return 11;
                case "Office12":
                case "Office2007": return 12;
                case "Office14":
                case "Office2010": return 14;
                case "Office15":
                case "Office2013": return 15;
                case "Office16":
                case "Office2016": return 16;
            }
            // Names not listed, such as "Office17", give 0, so the caller falls back to asking the
            // application.
            return 0;
        }

        /*****************************************************************************************/
        private static int GetInstalledExcelVersionFromApp()
        {
            double versionNo;
            try
            {
                var excelApp = new Excel.ApplicationClass();
                var strVersion = excelApp.Version;
                excelApp.Quit();
                // Invariant culture parses "16.0" with a dot whatever the system locale;
                // Math.Floor then yields 16.
                versionNo = double.Parse(strVersion, CultureInfo.InvariantCulture);
            }
            catch
            {
                // Any failure to create, query or parse counts as no version found.
                versionNo = 0;
            }
            return (int)Math.Floor(versionNo);
        }
    }
    /*********************************************************************************************/
}
