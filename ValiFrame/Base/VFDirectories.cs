using System;
using System.IO;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> Folders that ValiFrame reads and writes: a ValiFrame folder in the user's application data, and the temp folder. </summary>
    public static class VFDirectories
    {
        private static string Root => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TelbeRen", "ValiFrame");

        /// <summary> Temporary files, such as HTML reports before they are saved: a ValiFrame folder in the user's temp folder. </summary>
        public static string Temp => Path.Combine(Path.GetTempPath(), "ValiFrame");

        /// <summary> The settings file of the components. </summary>
        public static string Settings => Path.Combine(Root, "Settings");

        /// <summary> Excel results and the workbook template of the Excel viewer. </summary>
        public static string ResultsExcel => Path.Combine(Root, "Results", "Excel");
    }
}
