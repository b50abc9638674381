/*
 * Exposes the SCPI channel used for primary system sequencing.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000PrimarySystemSequencingChannel
    {
        IPrimarySystemSequencingScpiChannel PrimarySystemSequencingScpiChannel { get; }
    }
}
