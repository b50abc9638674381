namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> How a generator's output is terminated at the receiving end. </summary>
    public enum TerminationModeE
    {
        /// <summary> Not terminated. </summary>
        IntoOpen,
        /// <summary> Each line terminated on its own (unbalanced). </summary>
        Single,
        /// <summary> The two lines terminated together (balanced). </summary>
        Interleaved
    }

    /// <summary> The output levels of a data channel. </summary>
    public class VFLevels
    {
        public TerminationModeE TerminationMode { get; set; }
        /// <summary> Differential peak-to-peak amplitude, in volts. </summary>
        public double OutDifferentialAmplitude { get; set; }
        public double OutOffset { get; set; }
        public double TerminationVoltage { get; set; }
    }

    /// <summary> Which input of a BERT a trigger goes to. </summary>
    public enum TriggerSinkTypeE
    {
        DATAINSTRIG,
        CTRLINTRIG
    }
}
