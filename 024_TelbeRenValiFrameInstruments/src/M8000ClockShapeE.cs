/*
 * Clock shapes for the SSC profile channel, each with a display name. They cover USB4 and DP
 * presets plus a user-defined shape and a custom shape.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000ClockShapeE
    {
        [EnumDisplayName("USB4 10G")]
        USB10,

        [EnumDisplayName("USB4 20G")]
        USB20,

        [EnumDisplayName("USB4 40G")]
        USB40,

        [EnumDisplayName("DP RBR")]
        RBR,

        [EnumDisplayName("DP HBR")]
        HBR,

        [EnumDisplayName("DP HBR2")]
        HBR2,

        [EnumDisplayName("DP HBR3")]
        HBR3,

        [EnumDisplayName("DP UHBR10")]
        UHBR10,

        /// <summary>
        /// UHBR13 displays as DP UHBR13.5, so the member name and the display name differ.
        /// </summary>
        [EnumDisplayName("DP UHBR13.5")]
        UHBR13,

        [EnumDisplayName("DP UHBR20")]
        UHBR20,

        [EnumDisplayName("UserDefined")]
        USER,

        [EnumDisplayName("Custom")]
        CUSTom
    }
}
