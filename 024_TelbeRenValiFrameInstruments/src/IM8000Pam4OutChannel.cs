/*
 * Joins the PAM4, amplifier output and transaction contracts and exposes the PAM4 output SCPI
 * channel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000Pam4OutChannel : 
        IM8000Pam4Channel, 
        IM8000AmplifierOutChannel,
        IM8000AmplifierOutWithoutCouplingChannel,
        ITransaction
    {
        IPam4OutScpiChannel Pam4OutChannel { get; }
    }
}
