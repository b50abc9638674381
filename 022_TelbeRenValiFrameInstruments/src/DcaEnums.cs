/*
 * Enumerations name the sources, file types, TDR settings, trigger options and units for the DCA
 * code; no member has an explicit value, so each member's number is its position from 0, and
 * ToString() returns the mixed-case spelling shown.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum DcaSourceE
    {
        CHANnel1,
        CHANnel2,
        CHANnel3,
        CHANnel4,
        FUNCtion1,
        FUNCtion2,
        FUNCtion3,
        FUNCtion4,
        RESPonse1,
        RESPonse2,
        RESPonse3,
        RESPonse4,
        CGRade,
    }

    /// <summary>
    /// Shared names do not share numbers with DcaSourceE: the WMEMory and SETup members shift
    /// RESPonse1 from 8 to 13, and 12 is CGRade there but SETup here, so convert between the two by
    /// name, not by casting.
    /// </summary>
    public enum DcaStoreFileTypeE
    {
        CHANnel1,
        CHANnel2,
        CHANnel3,
        CHANnel4,
        FUNCtion1,
        FUNCtion2,
        FUNCtion3,
        FUNCtion4,
        WMEMory1,
        WMEMory2,
        WMEMory3,
        WMEMory4,
        SETup,
        RESPonse1,
        RESPonse2,
        RESPonse3,
        RESPonse4,
        CGRade,
        JDSource,
        TDRTDT,
    }

    public enum DcaTdrDutTypeE
    {
        D1Port,
        D2Port,
        D2PThru,
        D4Port
    }

    public enum DcaTdrRepTypeE
    {
        CSINgle,
        CDIFf,
        CCOMmon,
        UDIFf,
        UCOMmon,
    }

    public enum DcaTdrStimulusModeE
    {
        SINGle,
        DIFFerential,
        COMMon
    }

    public enum DcaTriggerModeE
    {
        EDGE,
        PULSe,
        TV,
    }

    public enum DcaTriggerSourceE
    {
        CHANnel1,
        CHANnel2,
        EXT,
        EXT5,
        ACLine,
    }

    public enum DcaUnitE
    {
        VOLT,
        OHM,
        AMPere,
        REFLect,
        WATT,
        UNKNown,
    }
}
