/*
 * Adds a PAM4 input SCPI channel to the PAM4 channel contract, with transaction support.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000Pam4InChannel : IM8000Pam4Channel, ITransaction
    {
        IPam4InScpiChannel Pam4InChannel { get; }
    }
}
