/*
 * Models an M8054A module as an M819xAModule that also exposes a configurable memory setting.
 * Static helpers build the offline option string and the comma-separated channel identifier list
 * for a given module identifier. The constructor creates the SCPI module object that backs
 * MemoryConfiguration. CreateChannels turns channel names into channel objects: one output channel
 * per DataOut name and a system channel for "System". Several clock, trigger and event names are
 * accepted but produce nothing, and any other name raises an exception.
 */
using System;
using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8054AModule : M819xAModule, IM8000ConfigurableMemoryModule
    {
        #region New SCPI

        private readonly M8054AScpiModule m_ScpiModule;

        /// <summary>
        /// Pairs the options text with the identifier list. For "M1" the list is
        /// "M1.System,M1.DataOut1,M1.DataOut2,M1.DataOut3,M1.DataOut4," and it ends with a comma.
        /// </summary>
        public static (string options, string identifier) GetOfflineOptionsAndIdentifiers(string moduleIdentifier) {
            return (GetOfflineOptions(moduleIdentifier), GetOfflineIdentifiers(moduleIdentifier));
        }

        private static string GetOfflineOptions(string identifier) {
            return M8000Module.MakeOfflineOptions(identifier, "M8054A,004");
        }

        private static string GetOfflineIdentifiers(string moduleIdentifier) {
            return moduleIdentifier + ".System," + moduleIdentifier + ".DataOut1," + moduleIdentifier + ".DataOut2," +
                   moduleIdentifier + ".DataOut3," + moduleIdentifier + ".DataOut4,";
        }

        protected override string OfflineInformationDetails
        {
            get
            {
                // The template uses the literal text ModuleID as a placeholder, and Replace swaps
                // every occurrence of it for this module's Identifier.
                return ("{\"Identifier\":\"ModuleID\","
                                + "\"ProductNumber\":\"M8054A\","
                                + "\"Connection\":\"Online\","
                                + "\"Options\":[\"004\"],"
                                + "\"FriendlyName\":\"M8054A Interference Source\","
                                + "\"SerialNumber\":\"MY59700118\","
                                + "\"VisaResource\":\"TCPIP0::localhost::hislip1::INSTR\","
                                + "\"SoftwareVersion\":\"1.0.5.0\","
                                + "\"Subcomponents\":[]}").Replace("ModuleID", Identifier);
            }
        }

        public override IInstrumentParameter<M8000MemoryConfigurationE> MemoryConfiguration {
            get {
                // Reads and writes go through the SCPI module created in the constructor rather
                // than through any state held here.
                return m_ScpiModule.MemoryConfiguration;
            }
        }

        public M8054AModule(CyroDex system,
                            string identifier,
                            IEnumerable<string> availableOptions,
                            IEnumerable<string> channelIdentifiers)
            : base("M8054A", system, identifier, availableOptions, channelIdentifiers) {
            // Uses the System and Identifier properties as they stand after the base constructor
            // has run.
            m_ScpiModule = new M8054AScpiModule(System, Identifier);
        }

        internal override IEnumerable<CyroDexChannel> CreateChannels(IEnumerable<string> channelIdentifiers) {
            var channels = new List<CyroDexChannel>();
            // Each name becomes a full identifier by prefixing the module identifier, so
            // "DataOut3" on module "M1" becomes "M1.DataOut3".
            foreach (string channelIdentifier in channelIdentifiers) {
                string fullIdentifier = Identifier + "." + channelIdentifier;
                // This is a prefix test, so any name that begins with DataOut gets an output
                // channel, while "System" further down must match exactly.
                if (channelIdentifier.StartsWith("DataOut")) {
                    channels.Add(new M8054AOutChannel(this, fullIdentifier));
                } else if (channelIdentifier.StartsWith("ClkGen") || channelIdentifier.StartsWith("TrigIn") ||
                           channelIdentifier.StartsWith("EventIn")
                           || channelIdentifier.StartsWith("EventConfig")) {
                    // There is no interface for these.
                } else if (channelIdentifier.Equals("System")) {
                    channels.Add(new M819xASystemChannel(this, fullIdentifier));
                } else {
                    // One unrecognised name aborts the whole call, and the channels built before
                    // it are not returned.
                    throw new Exception("Unknown channel type '" + fullIdentifier + "'");
                }
            }

            return channels;
        }

        #endregion
    }
}
