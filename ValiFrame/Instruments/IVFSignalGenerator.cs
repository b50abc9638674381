using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> A signal generator driver. </summary>
    public interface IVFSignalGenerator : IVFInstrument
    {
    }

    /// <summary> How the generator's arbitrary waveform runs: freely, once per trigger, or restarted by each trigger. </summary>
    public enum SgTriggerModeE
    {
        Free,
        Triggered,
        Restart
    }

    /// <summary> Coupling of the external analog FM input; the name is sent as the SCPI value. </summary>
    public enum SgAnFMCouplingE
    {
        AC,
        DC
    }

    /// <summary> Source of the analog FM; the name is sent as the SCPI value. </summary>
    public enum SgAnFMSource
    {
        INT,
        EXT
    }
}
