namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// The possible LTSSM standards as set by the SCPI HOST INTF:LTSS command.
    /// </summary>
    public enum M8040LtssmStandard
    {
        PCIE
    }
}
