using System;

namespace TelbeRen.ValiFrame.VFGlobals
{
    public static class Globals
    {

        public static bool DebugMode {
            get 
            {
#if DEBUG
                return true;
#else 
                return false;
#endif
            }
        }

        public static TimeSpan DefaultRegexTimeout => TimeSpan.FromSeconds(2);
    }
}
