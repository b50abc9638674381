/*
 * Test points, where TP3P displays as TP3' and TP3 has no display name.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000TestPointE
    {
        [EnumDisplayName("TP3'")]
        TP3P,

        TP3
    }
}
