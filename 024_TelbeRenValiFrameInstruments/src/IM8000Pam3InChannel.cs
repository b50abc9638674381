/*
 * Adds a PAM3 input SCPI channel to the PAM3 channel contract, with transaction support.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000Pam3InChannel : IM8000Pam3Channel, ITransaction
    {
        IPam3InScpiChannel Pam3InChannel { get; }
    }
}
