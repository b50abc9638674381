/*
 * Shared names and texts for the connection diagrams. It holds the keys under which SetupConfig
 * stores each instrument, the default width ScopeGroup scales to, and the warning and information
 * texts SetupGroup attaches to connections.
 */
namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Setup
{
    public static class SetupConstants
    {
        /// <summary>
        /// SetupGroup pairs each key with one type, for example Jig with JigGroup and
        /// JigDifferential with DifferentialJigGroup. Each key must therefore match its
        /// registration exactly, spaces and case included, and must not be reused for another type.
        /// </summary>
        public const string Scope = "scope";
        public const string Dut = "dut";
        public const string LinkPartner = "linkpartner";
        public const string AardvarkI2C = "aardvarkI2C";
        public const string Laptop = "laptop";
        public const string Generator = "generator";
        public const string Jig = "jig";
        public const string JigDifferential = "jig differential";
        public const string Adapter1 = "adapter_1";
        public const string Adapter2 = "adapter_2";
        public const string MiniFixture1 = "minifixture_1";
        public const string MiniFixture2 = "minifixture_2";
        public const string PowerSupply = "power supply";

        /// <summary>
        /// Passed to ScaleToWidth by ScopeGroup; the customer devices use their own fixed widths.
        /// </summary>
        public const float DefaultInstrumentWidth = 400;
        /// <summary>
        /// This text and the next one both state the same order for the noise fixture: power first,
        /// then the AWG.
        /// </summary>
        public const string JigPowerConnectionWarning = "Please ensure that the AWG channel is not connected to the fixture (AE2090A) before connecting the power supply";
        public const string AwgToJigNoiseConnectionWarning = "Please ensure that the fixture (AE2090A) is powered before connecting the AWG to the fixture.";

        public const string FixtureDescription = "Noise Injection Fixture";
        public const string AutomotiveCableInformationText = "Ensure to use the GCT3 automotive cable";
        public const string JigScopeConnectionWarning = "This is a direct connection to the scope!";
        public const string JigAdapterDutConnectionWarning = "This is a direct connection to the DUT! Please connect as close as possible";
        public const string OptionalConnection = "This is an optional connection";
    }
}
