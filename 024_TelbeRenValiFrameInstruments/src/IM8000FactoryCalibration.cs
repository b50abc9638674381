/*
 * Exposes the de-emphasis correction channel, grouped under factory calibration.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000FactoryCalibration
    {
        IDeEmphasisCorrectionChannel DeEmphasisCorrectionChannel { get; }
    }
}
