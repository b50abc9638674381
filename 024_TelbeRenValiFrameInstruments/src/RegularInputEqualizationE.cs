/*
 * Enumerates equalization presets for a regular input, each labeled with a PCIe or USB data rate
 * and a level in dB.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public enum RegularInputEqualizationE
    {
        /// <summary>
        /// Off is 0 and so the enum's default; values follow declaration order, so inserting a
        /// member renumbers every later one.
        /// </summary>
        [EnumDisplayName("Off")]
        Off,
        [EnumDisplayName("PCIe 8Gb/s -6dB")]
        PCIe_8G_6dB,
        [EnumDisplayName("PCIe 8Gb/s -9dB")]
        PCIe_8G_9dB,
        [EnumDisplayName("PCIe 8Gb/s -12dB")]
        PCIe_8G_12dB,
        [EnumDisplayName("USB 5Gb/s -3.5dB")]
        USB_5G_3_5dB,
        [EnumDisplayName("PCIe 16Gb/s -6dB")]
        PCIe_16G_6dB,
        [EnumDisplayName("PCIe 16Gb/s -9dB")]
        PCIe_16G_9dB,
        [EnumDisplayName("PCIe 16Gb/s -12dB")]
        PCIe_16G_12dB,
        [EnumDisplayName("USB 10Gb/s 0dB")]
        USB_10G_0dB,
        [EnumDisplayName("USB 10Gb/s -3dB")]
        USB_10G_3dB,
        [EnumDisplayName("USB 10Gb/s -6dB")]
        USB_10G_6dB,
    }
}
