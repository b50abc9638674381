/*
 * Precoder states OFF, ON and SEQC, used by the PAM3 and PAM4 outputs.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000PrecoderStateE
    {
        OFF,
        ON,
        SEQC
    }
}
