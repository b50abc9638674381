namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> A generator that can put out random noise. </summary>
    public interface IVFNoise
    {
        void InitNoise();
        double SetNoiseAmplitude(double amplitude);
    }

    /// <summary> Waveform a function generator puts out; each driver uses the names it knows. </summary>
    public enum SignalFunctionE
    {
        Sine,
        Square,
        Ramp,
        Pulse,
        Noise,
        User,
        DC,
        SineWave,
        SquareWave,
        SawToothWave,
        PulseWave,
        NoiseRandom,
        Arbitrary,
        DCVoltage,
        NOISE,
        USERFUNCTION
    }

    /// <summary> Trigger source; the name is sent as the SCPI value. </summary>
    public enum TriggerSourceE
    {
        Immediate,
        External,
        Internal,
        Bus,
        SCPI
    }

    /// <summary> Crest factor (peak to RMS ratio) of the generated noise. </summary>
    public enum VFCrestFactorE
    {
        Factor1_44,
        Factor1_74,
        Factor2_06,
        Factor2_4,
        User
    }
}
