using System.Globalization;
using System.Threading;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> Sets the culture in which the current thread reads and writes numbers and dates. </summary>
    public static class VFCulture
    {
        public static void SetCultureEnglishOnCurrentThread()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        /// <summary> For threads that the framework doesn't start (callbacks of remote hosts). </summary>
        public static void SetCultureInvariantOnCurrentThread()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }
    }
}
