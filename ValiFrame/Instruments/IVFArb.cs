using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> An arbitrary waveform generator driver. </summary>
    public interface IVFArb : IVFInstrument
    {
    }

    /// <summary> A channel of an arbitrary waveform generator. </summary>
    public interface IVFArbChannel
    {
    }

    /// <summary> The sampling parameters of an arbitrary waveform generator. </summary>
    public class AwgParameter
    {
    }

    /// <summary> Reference clock source; the name is sent as the SCPI value. </summary>
    public enum ClockSourceE
    {
        INT
    }

    /// <summary> What starts the generator: itself, or the arm trigger. </summary>
    public enum ArmSourceE
    {
        SELF
    }

    /// <summary> How the generator runs: continuously, or gated by an external signal. </summary>
    public enum TriggerModeE
    {
        AUTO,
        EXTERNAL_GATED
    }

    /// <summary> Edge of the arm trigger input; the name is sent as the SCPI value. </summary>
    public enum ArmSlopeE
    {
        POSitive,
        NEGative,
        EITHer
    }

    /// <summary> Whether the arm trigger acts synchronously to the sample clock; the name is sent as the SCPI value. </summary>
    public enum ArmOperationE
    {
        SYNChronous,
        ASYNchronous
    }
}
