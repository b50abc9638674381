namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> An instrument or channel that puts out a stimulus signal. </summary>
    public interface IVFStimulus
    {
    }

    /// <summary> A channel that puts out a selectable waveform function (sine, square, noise, ...). </summary>
    public interface IVFFunctionGenerator
    {
    }

    /// <summary> Output amplifier of a generator channel; the name is sent as the SCPI value. </summary>
    public enum ArbChAmplifierModeE
    {
        HBANdwidth,
        HVOLtage
    }
}
