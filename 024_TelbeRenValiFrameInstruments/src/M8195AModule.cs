/*
 * Models an M8195A module as an M819xAModule whose memory configuration setting comes from a SCPI
 * module created in the constructor. Static helpers build the offline option string and channel
 * identifier list for a given module identifier. CreateChannels walks the channel names, creating
 * an output channel per DataOut name and a system channel for "System". It skips clock, trigger
 * and event names and throws on any other name.
 */
using System;
using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8195AModule : M819xAModule, IM8000ConfigurableMemoryModule
    {
        #region New SCPI

        private readonly M8195AScpiModule m_ScpiModule;

        public static (string options, string identifier) GetOfflineOptionsAndIdentifiers(string moduleIdentifier)
        {
            // For "M4" the identifier part is "M4.System,M4.DataOut1" through
            // "M4.DataOut4,M4.ClkGen" with no trailing comma. CreateChannels skips ClkGen, so that
            // entry yields no channel object.
            return (GetOfflineOptions(moduleIdentifier), GetOfflineIdentifiers(moduleIdentifier));
        }

        private static string GetOfflineOptions(string indentifier)
        {
            return M8000Module.MakeOfflineOptions(indentifier, 
                "M8195A,R12,R14,004,16G,SEQ,FSW,1A7,Z54");
        }

        private static string GetOfflineIdentifiers(string moduleIdentifier)
        {
            return moduleIdentifier + ".System,"
                + moduleIdentifier + ".DataOut1,"
                + moduleIdentifier + ".DataOut2,"
                + moduleIdentifier + ".DataOut3,"
                + moduleIdentifier + ".DataOut4,"
                + moduleIdentifier + ".ClkGen";
        }

        protected override string OfflineInformationDetails
        {
            get
            {
                // The literal ModuleID is a placeholder that Replace swaps for this module's
                // Identifier at every occurrence.
                return ("{\"Identifier\":\"ModuleID\","
                                + "\"ProductNumber\":\"M8195A\","
                                + "\"Connection\":\"Offline\","
                                + "\"Options\":[\"004\",\"16G\",\"FSW\",\"SEQ\"],"
                                + "\"FriendlyName\":\"M8195A 65 GSa/s Arbitrary Waveform Generator\","
                                + "\"SerialNumber\":\"DE5250000004\","
                                + "\"VisaResource\":\"TCPIP0::localhost::hislip78::INSTR\","   
                                + "\"SoftwareVersion\":\"4.0.0.0\","
                                + "\"Subcomponents\":[]}").Replace("ModuleID", Identifier);
            }
        }

        public M8195AModule(CyroDex system, 
                            string identifier, 
                            IEnumerable<string> availableOptions, 
                            IEnumerable<string> channelIdentifiers)
            : base("M8195A", system, identifier, availableOptions, channelIdentifiers) {
            // Uses the System and Identifier set by the base constructor; MemoryConfiguration
            // below reads through this object.
            m_ScpiModule = new M8195AScpiModule(System, Identifier);
        }

        internal override IEnumerable<CyroDexChannel> CreateChannels(IEnumerable<string> channelIdentifiers) {
            List<CyroDexChannel> channels = new List<CyroDexChannel>();
            foreach (string channelIdentifier in channelIdentifiers) {
                // The full identifier joins module and channel with a dot, so "DataOut4" on "M4"
                // becomes "M4.DataOut4".
                string fullIdentifier = Identifier + "." + channelIdentifier;
                // A prefix test, so it must come before the exact "System" check only in the sense
                // that any DataOut-prefixed name is handled here first.
                if (channelIdentifier.StartsWith("DataOut")) {
                    channels.Add(new M8195AOutChannel(this, fullIdentifier));
                }
                else if (channelIdentifier.StartsWith("ClkGen") || channelIdentifier.StartsWith("TrigIn") || channelIdentifier.StartsWith("EventIn")
                    || channelIdentifier.StartsWith("EventConfig")) {
                    // There is no interface for these.
                }
                else if (channelIdentifier.Equals("System")) {
                    channels.Add(new M819xASystemChannel(this, fullIdentifier));
                }
                else {
                    // One unknown name stops the whole call with an exception, discarding channels
                    // already built.
                    throw new Exception("Unknown channel type '" + fullIdentifier + "'");
                }
            }
            return channels;
        }

        #endregion

        public override IInstrumentParameter<M8000MemoryConfigurationE> MemoryConfiguration {
            get {
                // Values are read and written through the SCPI module's parameter, not stored in
                // this class.
                return m_ScpiModule.MemoryConfiguration;
            }
        }

    }
}
