using System;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Class to handle modular power system Source/Measure Unit (SMU) modules.
    /// </summary>
    public class VFAgN678xChannel : VFAgN67xxChannel, IVFSourceMeasureUnit
    {
        public VFAgN678xChannel(VFAgN67xx powerSupply, int channel)
            : base(powerSupply, channel)
        {
        }


        public VFAgN678xChannel(VFAgN67xxChannel channelN67xx)
            : base(channelN67xx.ParentMainFrame, channelN67xx.Channel)
        {
        }


        /// <summary>
        /// Sets the channel SMU mode.
        /// </summary>
        /// <param name="mode">Desired channel mode.</param>
        public void SetMode(SmuModeE mode)
        {
            SendCommand("FUNC " + mode.ToString() + ",(@" + m_Channel + ")");
        }


        /// <summary>
        /// Gets the channel SMU mode.
        /// </summary>
        /// <returns>Channel mode.</returns>
        public SmuModeE GetMode()
        {
            String responce = QueryString("FUNC? (@" + m_Channel + ")");
            if (responce.Contains("CURR") )
                return SmuModeE.Current;
            else
                return SmuModeE.Voltage;
        }


        /// <summary>
        /// Gets the channel source current limit.
        /// </summary>
        /// <returns>Channel source current limit [Amps].</returns>
        double IVFSourceMeasureUnit.GetCurrentLimit()
        {
            return QueryDouble("Current limit of channel " + m_Channel, ":CURR:LIM? (@" + m_Channel + ")");
        }


        /// <summary>
        /// Gets the positive current limit.
        /// If the channel does not support positive and negative current limits (eg minus is not available)
        /// current limit is returned.
        /// </summary>
        /// <returns>Channel source current limit [Amps].</returns>
        public double GetCurrentLimitPositive()
        {
            try
            {
                return QueryDouble("Positive current limit of channel " + m_Channel, ":CURR:LIM:POS? (@" + m_Channel + ")");
            }
            catch
            {
                return GetCurrentLimit();
            }
        }


        /// <summary>
        /// Gets the negative current limit.
        /// If the channel does not support positive and negative current limits (eg minus is not available)
        /// 0 will be returned.
        /// </summary>
        /// <returns>Channel source current limit [Amps].</returns>
        public double GetCurrentLimitNegative()
        {
            try
            {
                return QueryDouble("Negative current limit of channel " + m_Channel, ":CURR:LIM:NEG? (@" + m_Channel + ")");
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// Gets the measured current for the channel.
        /// </summary>
        /// <returns>Measured current [Amps].</returns>
        public double GetCurrentMeasured()
        {
            return QueryDouble("Measured current of channel " + m_Channel, "MEAS:CURR? (@" + m_Channel + ")");
        }
    }
}
