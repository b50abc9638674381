/*
 * Termination models, balanced or unbalanced, each with a display name.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000TerminationModelE
    {
        [EnumDisplayName("Balanced")]
        BALanced,

        [EnumDisplayName("Unbalanced")]
        UNBalanced
    }
}
