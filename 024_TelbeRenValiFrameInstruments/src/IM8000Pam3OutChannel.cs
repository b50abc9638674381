/*
 * Joins the PAM3, amplifier output and transaction contracts and exposes the PAM3 output SCPI
 * channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000Pam3OutChannel : 
        IM8000Pam3Channel, 
        IM8000AmplifierOutChannel,
        IM8000AmplifierOutWithoutCouplingChannel,
        ITransaction
    {
        IPam3OutScpiChannel Pam3OutChannel { get; }
    }
}
