/*
 * Reads and writes the de-emphasis correction mode through the DeEmphasisCorrectionChannel of an
 * IM8000FactoryCalibration object, as a plain pass-through of the enum value.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000FactoryCalibrationExtensionMethods
    {
        public static void SetDeEmphasisCorrection(this IM8000FactoryCalibration m8000FactoryCalibration, M8000DeEmphasisCorrectionE deEmphasisCorrection)
        {
            m8000FactoryCalibration.DeEmphasisCorrectionChannel.DeEmphasisCorrection.Set(deEmphasisCorrection);
        }

        /// <summary>
        /// Returns the enum read from the parameter; no value is cached by this class.
        /// </summary>
        public static M8000DeEmphasisCorrectionE GetDeEmphasisCorrection(this IM8000FactoryCalibration m8000FactoryCalibration)
        {
            return m8000FactoryCalibration.DeEmphasisCorrectionChannel.DeEmphasisCorrection.Get();
        }
    }
}
