using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> Instruments whose modules carry their own calibration data (serial numbers, versions per submodule). </summary>
    public static class CalDataInstrument
    {
        /// <summary> The texts of a module and its submodules as one text: "1;2;3". </summary>
        public static string CombineModuleStrings(IEnumerable<string> infos)
        {
            return string.Join(";", infos);
        }
    }
}
