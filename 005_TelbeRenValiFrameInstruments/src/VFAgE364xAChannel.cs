using System;
using TelbeRen.ValiFrame.Instruments;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    public class VFAgE364xAChannel : VFVisaInstrumentChannel, IVFPowerSupplyFlexibleLimitsChannel
    {
        #region Private Fields
        private double m_Voltage;
        private double m_Current;
        private bool m_State;
        private bool m_HighRange;
        #endregion

        #region Constructor
        public VFAgE364xAChannel(VFVisaInstrument powerSupply, int channel)
            : base(powerSupply, channel)
        { 
        }
        #endregion

        #region IVFPowerSupplyChannel Methods
        /// <summary>
        /// Sets the voltage for this channel.
        /// </summary>
        /// <param name="voltage"></param>
        public void SetVoltage(double voltage)
        {
            SelectCurrentChannel();
            SendCommand("VOLTage " + voltage.ToString());
            m_Voltage = voltage;
        }

        /// <summary>
        /// Gets the voltage for this channel.
        /// </summary>
        public double GetVoltage()
        {
            SelectCurrentChannel();
            return QueryDouble("Channel Voltage", "VOLTage?");
        }

        /// <summary>
        /// Sets the maximum voltage for this channel.
        /// </summary>
        /// <param name="voltageLimit"></param>
        public void SetVoltageLimit(double voltageLimit)
        {
            SelectCurrentChannel();
            SendCommand("VOLTage:PROTection:STATe ON");
            SendCommand("VOLTage:PROTection " + voltageLimit.ToString());
        }

        /// <summary>
        /// Gets the maximum voltage for this channel.
        /// </summary>
        public double GetVoltageLimit()
        {
            SelectCurrentChannel();
            return QueryDouble("Channel Voltage Limit", "VOLTage:PROTection?");
        }

        /// <summary>
        /// Sets the current for this channel.
        /// </summary>
        /// <param name="current"></param>
        public void SetCurrent(double current)
        {
            SelectCurrentChannel();
            SendCommand("CURRent " + current.ToString());
            m_Current = current;
        }

        /// <summary>
        /// Gets the current for this channel.
        /// </summary>
        public double GetCurrent()
        {
            SelectCurrentChannel();
            return QueryDouble("Channel Current", "CURRent?");
        }

        /// <summary>
        /// Sets the maximum current for this channel.
        /// </summary>
        /// <param name="currentLimit"></param>
        public void SetCurrentLimit(double currentLimit)
        {
            throw new Exception("This instrument doesn't support setting a protection level for the current.");
        }

        /// <summary>
        /// Gets the maximum current for this channel.
        /// </summary>
        public double GetCurrentLimit()
        {
            
            throw new Exception("This instrument doesn't support setting a protection level for the current.");
        }

        /// <summary>
        /// Sets the state for this channel. True for channel on and false for channel off.
        /// </summary>
        /// <param name="state"></param>
        public void SetState(bool state)
        {
            SelectCurrentChannel();
            if (state)
            {
                SendCommand("OUTPut ON");
            }
            else
            {
                SendCommand("OUTPut OFF");
            }
            m_State = state;
        }

        /// <summary>
        /// Gets the state of this channel. True if the channel is on and false if the channel is off.
        /// </summary>
        public bool GetState()
        {
            SelectCurrentChannel();
            m_State = QueryDouble("Channel State", "OUTPut?") != 0;
            return m_State;
        }
        #endregion

        #region IVFSaveAndRestore Methods
        public int GetChannelNumber()
        {
            return Channel;
        }
        #endregion

        #region Specific Methods
        public double GetMaxCurrent()
        {
            SelectCurrentChannel();
            return QueryDouble("Max current", "CURR? MAX");
        }

        public double GetMaxVoltage()
        {
            SelectCurrentChannel();
            return QueryDouble("Max voltage", "VOLT? MAX");
        }

        public double GetMinCurrent()
        {
            SelectCurrentChannel();
            return QueryDouble("Min current", "CURR? MIN");
        }

        public double GetMinVoltage()
        {
            SelectCurrentChannel();
            return QueryDouble("Min voltage", "VOLT? MIN");
        }

        public void SelectCurrentChannel()
        {
            SendCommand("INSTrument:NSELect " + GetChannelNumber().ToString());
        }

        public void SetRange(bool highRange)
        {
            SelectCurrentChannel();
            if (highRange)
            {
                SendCommand("VOLTage:RANGe HIGH");
            }
            else
            {
                SendCommand("VOLTage:RANGe LOW");
            }
            m_HighRange = highRange;
        }

        public bool GetRange()
        {
            return m_HighRange;
        }
        #endregion

        internal void Connect()
        {
        }
    }
}
