using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> A power supply with numbered output channels (1..GetNumberOfChannels()). </summary>
    public interface IVFPowerSupply : IVFInstrument
    {
        int GetNumberOfChannels();
        /// <summary> Switches all outputs on or off. </summary>
        void SetState(bool state);
        IVFPowerSupplyChannel GetChannel(int channel);
    }

    /// <summary> One output of a power supply: voltage [V], current [A] and on/off state. </summary>
    public interface IVFPowerSupplyChannel
    {
        void SetVoltage(double voltage);
        double GetVoltage();
        void SetCurrent(double current);
        double GetCurrent();
        void SetState(bool state);
        bool GetState();
    }

    /// <summary> A power supply output whose voltage and current limits can be set. </summary>
    public interface IVFPowerSupplyFlexibleLimitsChannel : IVFPowerSupplyChannel
    {
        void SetVoltageLimit(double voltageLimit);
        double GetVoltageLimit();
        void SetCurrentLimit(double currentLimit);
        double GetCurrentLimit();
    }

    /// <summary> What a source/measure unit sources; the name is sent as the SCPI function. </summary>
    public enum SmuModeE
    {
        Voltage,
        Current
    }

    /// <summary> A power supply output that works as source/measure unit. </summary>
    public interface IVFSourceMeasureUnit : IVFPowerSupplyChannel
    {
        void SetMode(SmuModeE mode);
        SmuModeE GetMode();
        /// <summary> Source current limit [A]. </summary>
        double GetCurrentLimit();
    }
}
