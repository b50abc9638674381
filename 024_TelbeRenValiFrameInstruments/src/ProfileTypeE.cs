/*
 * Profile types, such as JSPRofile, SSCProfile and AFSChema.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum ProfileTypeE
    {
        JSPRofile,
        JTTemplate,
        PCID,
        PCI6D,
        SSCProfile,
        SPProfile,
        AFSChema
    }
}
