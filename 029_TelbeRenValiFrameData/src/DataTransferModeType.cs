namespace TelbeRen.ValiFrame.Data
{
    public enum DataTransferModeType
    {
        Instantaneous,
        WaitForRowCompletion,
    }
}
