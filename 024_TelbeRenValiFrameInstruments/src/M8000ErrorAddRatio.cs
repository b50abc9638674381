/*
 * Error insertion ratios from 1E-1 to 1E-12, where member RMn displays as 1E-n. The values count
 * up from 0, so RM1 is 0 and RM12 is 11, one less than the exponent in the name.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000ErrorAddRatio
    {
        [EnumDisplayName("1E-1")]
        RM1,

        [EnumDisplayName("1E-2")]
        RM2,

        [EnumDisplayName("1E-3")]
        RM3,

        [EnumDisplayName("1E-4")]
        RM4,

        [EnumDisplayName("1E-5")]
        RM5,

        [EnumDisplayName("1E-6")]
        RM6,

        [EnumDisplayName("1E-7")]
        RM7,

        [EnumDisplayName("1E-8")]
        RM8,

        [EnumDisplayName("1E-9")]
        RM9,

        [EnumDisplayName("1E-10")]
        RM10,

        [EnumDisplayName("1E-11")]
        RM11,

        [EnumDisplayName("1E-12")]
        RM12
    }
}
