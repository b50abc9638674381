namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000IsiOutChannel
    {
        IIsiScpiChannel IsiChannel { get; }

        bool IsiAvailabilityQueried { get; set; }

        bool IsiAvailable { get; set; }

        /// <summary>
        /// Prepares internal fields for ISI capability check. 
        /// The caller is expected to check this later using <see cref="IsiAvailabilityQueried"/> and <see cref="IsiAvailable"/>.
        /// <remarks>
        /// There's no explicit visibility rules that prevent a subclass from overriding this behavior, however the intention behind 
        /// the changes is to replace as much code as possible by changing these parts of the ISI channel which are protocol/version 
        /// related only.
        /// </remarks>
        /// </summary>
        void BeginTransaction();

        /// <summary>
        /// Executes the ISI capability check. <see cref="IsiChannel"/> can still be <see langword="null"/> after this 
        /// call if said capability is not available on this instrument.
        /// </summary>
        void ExecuteTransaction();

        bool IsOptionInstalled(M8000OptionE option);
    }
}
