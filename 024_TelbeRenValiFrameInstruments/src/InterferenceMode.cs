/*
 * Interference modes with explicit values. OFF is 0 and marked obsolete, so a default-initialized
 * value is the obsolete OFF.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
    public enum InterferenceMode
    {
        COMM = 1,
        DIFF = 2,

        [Obsolete("This value is only available with interference sources supported by M8070B FW. Interference sources with module drivers don't support it anymore. To turn off interference "
            + " please always use the SetOutput command.")]
        OFF = 0
    }
}
