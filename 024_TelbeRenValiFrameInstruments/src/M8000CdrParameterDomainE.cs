/*
 * Domain for CDR parameters: time or frequency.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000CdrParameterDomainE
    {
        TIME,
        FREQuency
    }
}
