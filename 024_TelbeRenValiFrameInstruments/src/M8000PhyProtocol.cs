namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Phy protocols as set in the Configure PHY dialog of the M8070B software.
    /// </summary>
    public enum M8000PhyProtocol
    {
        None = 0,
        PCIe1 = 1,
        PCIe2 = 2,
        PCIe3 = 3,
        PCIe4 = 4,
        PCIe5 = 5,
        PCIe6 = 6,
        USB3_Gen1 = 7,
        USB3_Gen2 = 8,
        SATA3 = 9,
        SAS2 = 10,
        SAS3 = 11
    }
}
