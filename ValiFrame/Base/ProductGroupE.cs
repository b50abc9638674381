namespace TelbeRen.ValiFrame.Base
{
    /// <summary>
    /// The product (application) that the framework runs for; settings such as the floating-licence
    /// state are kept apart for each.
    /// </summary>
    public enum ProductGroupE
    {
        Standard,
        T2kSerial,
        UnitSelfTest,
        K0,
        K1
    }
}
