using System;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> A de-emphasis signal converter (N4916B), on its own or built into a JBERT. </summary>
    public interface IAgN4916B
    {
        void ConnectDeEmphasisSignalConverter(string address, TimeSpan timeOut, bool queryIdentity, bool performReset);
        void DisconnectDeEmphasisSignalConverter();
        void SetDataOutputAmplitudeAndOffset(double amplitude, double offset);
        void SetDataOutputCouling(JBertCouplingE coupling);
        void SetDataOutputTerminationVoltage(double voltage);
        void SetDeEmphasisClockEdge(JBertPolarityE edge);
        void SetDeEmphasisInputFrequency(double frequency);
    }

    /// <summary> Coupling of a JBERT input or output; the name is sent as the SCPI value. </summary>
    public enum JBertCouplingE
    {
        AC,
        DC
    }

    /// <summary> Polarity of a JBERT data signal, or the clock edge it works on (positive edge = normal). </summary>
    public enum JBertPolarityE
    {
        NORMAL,
        INVERTED,
        jbPositive = NORMAL,
        jbNegative = INVERTED
    }
}
