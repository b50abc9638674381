/*
 * Exposes the PAM4 SCPI channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000Pam4Channel
    {
        IPam4ScpiChannel Pam4Channel { get; }
    }
}
