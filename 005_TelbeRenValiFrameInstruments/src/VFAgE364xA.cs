using System;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Instruments;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    public class VFAgE364xA : VFVisaInstrument, IVFPowerSupply
    {
        #region Fields
        private readonly int m_NumberOfChannels;
        private readonly IVFPowerSupplyFlexibleLimitsChannel[] m_ChannelList;
        #endregion

        #region Constructor
        public VFAgE364xA()
        {
            Name = "Agilent E364xA  Multi Channel Power Supply";

            m_company.Value = "Agilent Technologies";
            m_model.Value = "E364xA";
            m_DoNotConnect.Value = false;

            m_NumberOfChannels = 2;
            m_ChannelList = new IVFPowerSupplyFlexibleLimitsChannel[GetNumberOfChannels()];
            for (int ch = 0; ch < GetNumberOfChannels(); ch++)
            {
                m_ChannelList[ch] = new VFAgE364xAChannel(this, ch + 1);
            }
        }
        #endregion

        #region VFVisaInstrument Methods


        protected override void ConnectSpecific(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)
        {
            base.ConnectSpecific(address, timeOut, queryIdentity, performReset);

            for (int ch = 0; ch < GetNumberOfChannels(); ch++)
            {
                m_ChannelList[ch] = new VFAgE364xAChannel(this, ch + 1);
                (m_ChannelList[ch] as VFAgE364xAChannel).Connect();
            }

            if (Model.Contains("E3640A"))
            {
                throw new VFInstrumentConnectionException("The power supply E3640A requires the E363xA driver! Please select this driver to use your power supply!");
            }
        }
        #endregion

        #region IVFPowerSupply Metoder
        /// <summary>
        /// Gets the number of channels for the power supply. 
        /// </summary>
        public int GetNumberOfChannels()
        {
            return m_NumberOfChannels;
        }

        /// <summary>
        /// Sets the state for the power supply.
        /// </summary>
        /// <param name="state">true for on and false for off</param>
        public void SetState(bool state)
        {
            if (state)
            {
                SendCommand("OUTPut ON");
            }
            else
            {
                SendCommand("OUTPut OFF");
            }
        }

        /// <summary>
        /// Get a power supply channel. 
        /// </summary>
        /// <param name="channel">The channel number starting from 1.</param>
        /// <returns>The channel, or null if the channel number is out of range.</returns>
        public IVFPowerSupplyChannel GetChannel(int channel)
        {
            if (channel < 1 || channel > GetNumberOfChannels())
            {
                return null;
            }
            return m_ChannelList[channel-1];
        }
        #endregion
    }
}
