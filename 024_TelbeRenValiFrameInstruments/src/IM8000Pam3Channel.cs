/*
 * Exposes the PAM3 SCPI channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000Pam3Channel
    {
        IPam3ScpiChannel Pam3Channel { get; }
    }
}
