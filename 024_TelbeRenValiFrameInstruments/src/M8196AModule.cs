/*
 * Describes an M8196A arbitrary waveform generator module. It supplies fixed options, channel
 * identifiers and an information string for offline use, forwards memory configuration to an
 * M8196AScpiModule, and builds channel objects from module-relative identifiers. DataOut
 * identifiers become M8196AOutChannel and System becomes M819xASystemChannel, clock, trigger and
 * event identifiers are skipped, and any other identifier throws. Which data-out channels count as
 * active is decided separately in M819xAModule.GetActiveChannels.
 */
using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8196AModule : M819xAModule, IM8000ConfigurableMemoryModule
    {
        private readonly M8196AScpiModule m_ScpiModule;

        /// <summary>
        /// Returns both offline strings as a tuple; for module 'M1' the identifier list begins
        /// 'M1.System,M1.DataOut1'.
        /// </summary>
        public static (string options, string identifiers) GetOfflineOptionsAndIdentifiers(string moduleIdentifier)
        {
            return (GetOfflineOptions(moduleIdentifier), GetOfflineIdentifiers(moduleIdentifier));
        }
        private static string GetOfflineOptions(string identifier)
        {
            return MakeOfflineOptions(identifier, "M8196A,004,0G6,0S1,0S2,0S3,0S4,U14");
        }
        private static string GetOfflineIdentifiers(string moduleIdentifier)
        {
            // Lists System, four DataOut channels and ClkGen, in line with the '004' four-channel
            // option in the offline options; CreateChannels later skips ClkGen.
            return moduleIdentifier + ".System," +
                   moduleIdentifier + ".DataOut1," +
                   moduleIdentifier + ".DataOut2," +
                   moduleIdentifier + ".DataOut3," +
                   moduleIdentifier + ".DataOut4," +
                   moduleIdentifier + ".ClkGen";
        }

        /// <summary>
        /// The placeholder ModuleID in the JSON text is replaced with this module's Identifier each
        /// time the property is read.
        /// </summary>
        protected override string OfflineInformationDetails => "{\"Identifier\":\"ModuleID\",\"ProductNumber\":\"M8196A\",\"Connection\":\"Offline\",\"Options\":[\"004\",\"16G\",\"FSW\",\"SEQ\"],\"FriendlyName\":\"M8196A 65 GSa/s Arbitrary Waveform Generator\",\"SerialNumber\":\"DE5250000004\",\"VisaResource\":\"TCPIP0::localhost::hislip78::INSTR\",\"SoftwareVersion\":\"4.0.0.0\",\"Subcomponents\":[]}".Replace("ModuleID", Identifier);

        public override IInstrumentParameter<M8000MemoryConfigurationE> MemoryConfiguration => m_ScpiModule.MemoryConfiguration;

        public M8196AModule(CyroDex system, string identifier, IEnumerable<string> availableOptions, IEnumerable<string> channelIdentifiers)
            : base("M8196A", system, identifier, availableOptions, channelIdentifiers)
        {
            // MemoryConfiguration reads this field, so it is null until this line has run.
            m_ScpiModule = new M8196AScpiModule(System, Identifier);
        }

        internal override IEnumerable<CyroDexChannel> CreateChannels(IEnumerable<string> channelIdentifiers)
        {
            var channels = new List<CyroDexChannel>();
            foreach (var identifier in channelIdentifiers)
            {
                // Incoming identifiers are relative to the module and get its identifier as
                // prefix; for example 'DataOut2' under module 'M1' becomes 'M1.DataOut2'.
                var fullIdentifier = Identifier + "." + identifier;
                // StartsWith accepts numbered forms such as DataOut1 to DataOut4, while System
                // must match exactly.
                if (identifier.StartsWith("DataOut"))
                    channels.Add(new M8196AOutChannel(this, fullIdentifier));
                else if (identifier.StartsWith("ClkGen") || identifier.StartsWith("TrigIn") ||
                         identifier.StartsWith("EventIn") || identifier.StartsWith("EventConfig"))
                    continue; // Hitherto there is no need to handle these channels
                else if (identifier.Equals("System"))
                    channels.Add(new M819xASystemChannel(this, fullIdentifier));
                else
                    throw new System.Exception("Unknown channel type '" + fullIdentifier + "'");
            }
            return channels;
        }
    }
}
