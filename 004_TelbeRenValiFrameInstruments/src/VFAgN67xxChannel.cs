using System;
using System.Threading;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Base class for the N67xx modular power system.
    /// </summary>
    public class VFAgN67xxChannel : VFVisaInstrumentChannel, IVFPowerSupplyFlexibleLimitsChannel
    {
        public VFAgN67xxChannel(VFAgN67xx powerSupply, int channel)
            : base(powerSupply, channel)
        {
        }


        /// <summary>
        /// True if channel is selected.
        /// </summary>
        public bool Selected { get; set; }


        /// <summary>
        /// Only valid for channels in an Agilent Modular Power Supply system.
        /// Returns the instrument (N6700 mainframe) the channel is installed into.
        /// </summary>
        public VFAgN67xx ParentMainFrame
        {
            get
            {
                return (VFAgN67xx)m_Parent;
            }
        }


        /// <summary>
        /// Sets the channel voltage.
        /// </summary>
        /// <param name="voltage">Channel voltage [Volt].</param>
        public void SetVoltage(Double voltage)
        {
            SendCommand("VOLT " + voltage + ",(@" + m_Channel + ")");
        }


        /// <summary>
        /// Gets the channel voltage.
        /// </summary>
        /// <returns>Channel voltage [Volt].</returns>
        public Double GetVoltage()
        {
            return QueryDouble("Voltage channel " + m_Channel, ":VOLT? (@" + m_Channel + ")");
        }


        /// <summary>
        /// Sets the channel voltage limit.
        /// </summary>
        /// <param name="voltageLimit">Channel source voltage limit [Volt].</param>
        public void SetVoltageLimit(double voltageLimit)
        {
            SendCommand(":VOLT:RANG " + voltageLimit + ",(@" + m_Channel + ")");
        }


        /// <summary>
        /// Gets the channel source voltage limit.
        /// </summary>
        /// <returns>Channel voltage limit [Volt].</returns>
        public double GetVoltageLimit()
        {
            return QueryDouble("Voltage Limit channel " + m_Channel, ":VOLT:RANG? (@" + m_Channel + ")");
        }


        /// <summary>
        /// Gets the maximum voltage the channel can output.
        /// The output is switched off while the voltage limit is raised step by step;
        /// the original limit and output state are restored afterwards.
        /// </summary>
        /// <returns>Max voltage [Volt].</returns>
        public double GetMaxOutputVoltage()
        {
            bool originalState = GetState();
            double originalLimit = GetVoltageLimit();
            SetState(false);

            double maxVoltage = originalLimit;
            double previousVoltage;
            do
            {
                previousVoltage = maxVoltage;
                try
                {
                    SetVoltageLimit(maxVoltage + 1.0);
                    maxVoltage = GetVoltageLimit();
                }
                catch
                {
                    break;
                }
            }
            while (maxVoltage > previousVoltage);

            SetVoltageLimit(originalLimit);
            SetState(originalState);
            return maxVoltage;
        }


        /// <summary>
        /// Sets the channel current.
        /// </summary>
        /// <param name="current">Output current [Amp].</param>
        public void SetCurrent(Double current)
        {
            SendCommand(":CURR " + current + ",(@" + m_Channel + ")");
        }
        

        /// <summary>
        /// Gets the channel current.
        /// </summary>
        /// <returns>Channel current [Amp].</returns>
        public Double GetCurrent()
        {
            return QueryDouble("Current of channel " + m_Channel, ":CURR? (@" + m_Channel + ")");
        }


        /// <summary>
        /// Sets the channel source current limit.
        /// </summary>
        /// <param name="currentLimit">Current limit [Amp]</param>
        public void SetCurrentLimit(double currentLimit)
        {
            SendCommand(":CURR:RANG " + currentLimit + ",(@" + m_Channel + ")");
        }


        /// <summary>
        /// Gets the channel source current limit.
        /// </summary>
        /// <returns>Channel current limit [Amp].</returns>
        public double GetCurrentLimit()
        {
            return QueryDouble("Current limit of channel " + m_Channel, ":CURR:RANG? (@" + m_Channel + ")");
        }


        /// <summary>
        /// Sets the channel output state.
        /// </summary>
        /// <param name="state">Desired state.</param>
        public void SetState(bool state)
        {
            if (state == true)
                SendCommand("OUTP ON,(@" + m_Channel + ")");
            else
                SendCommand("OUTP OFF,(@" + m_Channel + ")");

            Thread.Sleep(300);
        }


        /// <summary>
        /// Gets the channel output state.
        /// </summary>
        /// <returns>True if the output is on.</returns>
        public bool GetState()
        {
            return QueryBool("State of channel " + m_Channel, ":OUTP? (@" + m_Channel + ")");
        }


        /// <summary>
        /// Gets the channel number.
        /// </summary>
        /// <returns>Channel number.</returns>
        public int GetChannelNumber()
        {
            return m_Channel;
        }


        /// <summary>
        /// Gets the maximum current the channel can output.
        /// </summary>
        /// <returns>Max current [Amp].</returns>
        public double GetMaxCurrent()
        {
            return QueryDouble("Maximum Current of channel " + m_Channel, ":CURR? MAX,(@" + m_Channel + ")");
        }


        /// <summary>
        /// Gets the maximum output voltage.
        /// </summary>
        /// <returns>Channel voltage [Volt].</returns>
        public double GetMaxVoltage()
        {
            return QueryDouble("Maximum Voltage of channel " + m_Channel, ":VOLT? MAX,(@" + m_Channel + ")");
        }


        /// <summary>
        /// Gets the minimum current the channel can output.
        /// </summary>
        /// <returns>Min current [Amp].</returns>
        public double GetMinCurrent()
        {
            return QueryDouble("Minimum Current of channel " + m_Channel, ":CURR? MIN,(@" + m_Channel + ")");
        }


        /// <summary>
        /// Gets the minimum voltage the channel can output.
        /// </summary>
        /// <returns>Min voltage [Volt].</returns>
        public double GetMinVoltage()
        {
            return QueryDouble("Minimum Voltage of channel " + m_Channel, ":VOLT? MIN,(@" + m_Channel + ")");
        }

        /// <summary>
        /// Get configured channel model.
        /// </summary>
        /// <returns>Channel model name.</returns>
        public string GetChannelModel()
        {
            return QueryString("SYSTem:CHANnel:MODel? (@" + m_Channel + ")");
        }
    }
}
