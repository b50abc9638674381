namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// IM8000Pam3OutChannelExtensionMethods provides helper functionalities for IM8000Pam3OutChannel derived channels
    /// </summary>
    public static class IM8000Pam3OutChannelExtensionMethods
    {
        /// <summary>
        /// Sets the symbol mapping
        /// </summary>
        /// <param name="channel">the channel</param>
        /// <param name="mapping">the symbol mapping</param>
        public static void SetSymbolMapping(this IM8000Pam3OutChannel channel, M8000SymbolMappingE mapping)
        {
            channel.Pam3OutChannel.SymbolMapping.Set(mapping);
        }

        /// <summary>
        /// Sets the pre-coder state
        /// </summary>
        /// <param name="channel">the channel</param>
        /// <param name="state">the pre-coder state</param>
        public static void SetPreCoderState(this IM8000Pam3OutChannel channel, M8000PrecoderStateE state)
        {
            channel.Pam3OutChannel.Pam3PreCoder.Set(state);
        }

        /// <summary>
        /// Sets the symbols amplitude and offset. Symbol levels are
        /// determined from these values.
        /// </summary>
        /// <param name="channel">the channel</param>
        /// <param name="amplitude">the amplitude of the outer most symbols</param>
        /// <param name="offset">the offset</param>
        /// <param name="level1">the middle level relative to amplitude range (0 1), remaining levels are uniformly distributed between 0.0 and level1</param>
        public static void SetSymbolLevels(this IM8000Pam3OutChannel channel, double amplitude, double offset, double level1)
        {
            var amplifierCoupling = M8000AmplifierOutChannelExtensionMethods.GetCoupling(channel);
            var dcCouted = amplifierCoupling == M8000CouplingE.DC;
            channel.BeginTransaction();
            M8000AmplifierOutChannelExtensionMethods.SetAmplitude(channel, amplitude);
            if (dcCouted)
            {
                M8000AmplifierOutChannelExtensionMethods.SetOffset(channel, offset);
            }

            ((IInstrumentParameter<double>)channel.Pam3OutChannel.Pam3Symbol1Level).Set(level1);
            channel.ExecuteTransaction();
        }
    }
}
