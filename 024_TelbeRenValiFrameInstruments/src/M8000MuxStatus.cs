/*
 * Holds a MUX mode together with string fields for the data location and the VISA resource.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public struct M8000MuxStatus
    {
        public M8000MuxModeE Mode;
        public string DataLocation;
        public string VisaResource;
    }
}
