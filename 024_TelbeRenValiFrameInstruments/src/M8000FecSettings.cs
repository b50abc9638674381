/*
 * Plain holder of two independent flags: one for FEC decoding and one for inverse precoding.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8000FecSettings
    {
        public bool UseFecDecoding { get; set; }
        public bool UseInversePreCoding { get; set; }
    }
}
