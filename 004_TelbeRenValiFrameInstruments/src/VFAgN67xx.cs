using System;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Instrument class for Agilent/Keysight N6700 modular power system.
    /// </summary>
    public class VFAgN67xx  : VFVisaInstrument, IVFPowerSupply
    {
        private VFAgN67xxChannel[] m_Channels;


        /// <summary>
        /// Class initialization
        /// </summary>
        public VFAgN67xx()
        {
            Name = "N67xx Modular Power System";
            m_company.Value = "Agilent Technologies";
            m_model.Value = "N67xx";
            m_DoNotConnect.Value = false;

            InitalizeChannelList();
        }


        /// <summary>
        /// Channel list
        /// </summary>
        public IVFPowerSupplyFlexibleLimitsChannel[] ChannelList
        {
            get
            {
                return m_Channels;
            }
        }


        /// <summary>
        /// Connect instrument.
        /// </summary>
        /// <param name="address">Device address.</param>
        /// <param name="timeOut">Communication time out.</param> 
        /// <param name="queryIdentity">Query instrument type.</param>
        /// <param name="performReset">Clear display and initiate instrument to a defined status.</param>
        protected override void ConnectSpecific(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)         
        {
            base.ConnectSpecific(address, timeOut, queryIdentity, performReset);

            try 
            {
                Log.Internal("Opening connection");

                if (performReset)
                    Clear();
                if ((queryIdentity) && (!Identify()))
                {      
                    throw new Exception("Could not get Identity of instrument.");
                }
                InitalizeChannelList();
            }
            catch (Exception ex)
            {
                Log.Critical(ex);
                throw new Exception("Could not open connection to power supply " + Model + " at " + address, ex);
            }
        }


        /// <summary>
        /// Returns the number of channels installed in the mainframe.
        /// </summary>
        /// <returns>Number of channels installed in the mainframe.</returns>
        public int GetNumberOfChannels()
        {
            if (Connected == true)
                return QueryInt("Channel Number", ":SYST:CHAN?");
            else
                return 2;
        }


        /// <summary>
        /// Returns the channel with the specified channel number.
        /// </summary>
        /// <param name="channel">Channel number.</param>
        /// <returns>Channel with the specified channel number.</returns>
        public IVFPowerSupplyChannel GetChannel(int channel)
        {
            return GetChannelN67xx(channel);
        }


        /// <summary>
        /// Returns the channel with the specified channel number.
        /// </summary>
        /// <param name="channel">Channel number.</param>
        /// <returns>Channel with the specified channel number.</returns>
        public VFAgN67xxChannel GetChannelN67xx(int channel)
        {
            if ( (channel < 1) || (channel > m_Channels.Length) )
                throw new ArgumentOutOfRangeException("Channel: " + channel + ". Available: 1.." + m_Channels.Length);

            return m_Channels[channel-1];
        }


        /// <summary>
        /// Simultaniously sets the output state all channels.
        /// </summary>
        /// <param name="state">Desired output state.</param>
        public void SetState(bool state)
        {
            foreach (VFAgN67xxChannel channel in ChannelList)
                channel.SetState(state);

        }


        /// <summary>
        /// Reads the number of available channels and creates correct number of channels.
        /// </summary>
        private void InitalizeChannelList()
        {
            try
            {
                int numberOfChannels = GetNumberOfChannels();
                if (numberOfChannels == 0)
                    throw new Exception("Number of channels for modular power supply is 0");
                
                m_Channels = new VFAgN67xxChannel[numberOfChannels];

                int[] channelNumbers = GetChannelNumbers();
                for (int i = 0; i < numberOfChannels; i++)
                    m_Channels[i] = new VFAgN67xxChannel(this, channelNumbers[i]);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to initalize channel list. Error message from instrument: " + ex.Message, ex.InnerException);
            }
        }


        /// <summary>
        /// Gets the channel numbers from the instrument.
        /// It is assumed that the channels are accessed sequentially (lowest channel number first)
        /// but the channels may have channel numbers in any order. For example
        /// the N678x Battery Simulator channels are numbered 1 and 17, the N674x Source/Measure
        /// Units channels are numbered 9-12 and the N673x Power Modules channels are numbered 17-21.
        /// </summary>
        /// <returns>Array with the channel numbers. Array of zeros if not connected.</returns>
        private int[] GetChannelNumbers()
        {
            int numberOfChannels = GetNumberOfChannels();

            if (Connected == false)
                return new int[numberOfChannels];

            string responce = QueryString("SYSTem:GROup:CATalog?");
            responce = responce.Replace(" ", "");   // Remove extra spaces that may be in string

            string[] separator = new string[] { "\",\"" };
            string[] stringVector = responce.Split(separator, StringSplitOptions.RemoveEmptyEntries);

            if (stringVector.Length != numberOfChannels)
                throw new Exception("Could not query channel numbers");

            int[] channelNumbers = new int[numberOfChannels];
            for (int i = 0; i < numberOfChannels; i++)
            {
                stringVector[i] = stringVector[i].Replace("\"", "");         // Remove " in channel numbers
                channelNumbers[i] = int.Parse(stringVector[i]);
            }

            return channelNumbers;
        }
    }
}
