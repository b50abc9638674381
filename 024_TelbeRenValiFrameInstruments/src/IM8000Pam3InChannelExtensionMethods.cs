namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// IM8000Pam3InChannelExtensionMethods provides helper functionalities for IM8000Pam3InChannel derived channels
    /// </summary>
    public static class IM8000Pam3InChannelExtensionMethods
    {
        /// <summary>
        /// Sets the symbol thresholds atomically within one transaction
        /// </summary>
        /// <param name="channel">the channel</param>
        /// <param name="lowerThreshold">lower threshold level in volts</param>
        /// <param name="middleThreshold">middle threshold level in volts</param>
        /// <param name="upperThreshold">upper threshold level in volws</param>
        public static void SetSymbolThresholds(this IM8000Pam3InChannel channel, double lowerThreshold, double middleThreshold, double upperThreshold)
        {
            channel.BeginTransaction();
            ((IInstrumentParameter<double>)channel.Pam3InChannel.LowerThreshold).Set(lowerThreshold);
            ((IInstrumentParameter<double>)channel.Pam3InChannel.MiddleThreshold).Set(middleThreshold);
            ((IInstrumentParameter<double>)channel.Pam3InChannel.UpperThreshold).Set(upperThreshold);
            channel.ExecuteTransaction();
        }
    }
}
