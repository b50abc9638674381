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

    /// <summary> The sampling parameters of an arbitrary waveform generator: DAC range, rates [Sa/s], memory [samples], amplitudes [V], transition time [s]. </summary>
    public class AwgParameter
    {
        public int MaxDacValue { get; set; }
        public int MinDacValue { get; set; }
        public double DacVoltageRatio { get; set; }
        public double MinSamplingRate { get; set; }
        public double MaxSamplingRate { get; set; }
        public double SamplingRate { get; set; }
        public long MaxMemorySize { get; set; }
        public long MinMemorySize { get; set; }
        public bool FixedSampleRate { get; set; }
        public int MinGranularity { get; set; }
        public int SubsegmentGranularity { get; set; }
        public int MinimumSegmentSize { get; set; }
        public double MinOutputAmplitude { get; set; }
        public double MaxOutputAmplitude { get; set; }
        public int SampleRateDivider { get; set; }
        public double TransitionTime { get; set; }
    }

    /// <summary> A channel that plays sequences of waveform segments. </summary>
    public interface IVFSequencing
    {
    }

    /// <summary> Where a sequence stands while it plays. </summary>
    public class AwgSequenceState
    {
        public AwgSequenceRunE State { get; set; }
        public int ActiveSequenceTableEntry { get; set; }
    }

    public enum AwgSequenceRunE
    {
        Off,
        Arm,
        Run,
        TerminateLoop,
        Other,
        Idle,
        Wait,
        Done,
        Unknown
    }

    /// <summary> Resolution of the DAC; Bits14 is the same as RESOLUTION14. </summary>
    public enum DacResolutionE
    {
        RESOLUTION12,
        RESOLUTION14,
        Bits14 = RESOLUTION14
    }

    /// <summary> Reference clock source; the name is sent as the SCPI value. </summary>
    public enum ClockSourceE
    {
        INT,
        AUTO,
        Internal,
        External,
        Auto
    }

    /// <summary> What starts the generator: itself, or the arm trigger. </summary>
    public enum ArmSourceE
    {
        SELF,
        Self
    }

    /// <summary> How the generator runs: continuously, or gated by an external signal. </summary>
    public enum TriggerModeE
    {
        AUTO,
        EXTERNAL_GATED,
        CONTinuous,
        GATed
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
