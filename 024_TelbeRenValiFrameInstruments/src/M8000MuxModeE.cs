namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// The MUX configuration mode of the M8000 system.
    /// </summary>
    public enum M8000MuxModeE
    {
        NONe,
        MUX,
        DMUX,
        BOTH,
    }
}
