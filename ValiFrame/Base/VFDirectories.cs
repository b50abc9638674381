using System.IO;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> Folders that ValiFrame writes to. </summary>
    public static class VFDirectories
    {
        /// <summary> Temporary files, such as HTML reports before they are saved: a ValiFrame folder in the user's temp folder. </summary>
        public static string Temp => Path.Combine(Path.GetTempPath(), "ValiFrame");
    }
}
