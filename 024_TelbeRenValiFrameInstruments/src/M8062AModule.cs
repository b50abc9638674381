/*
 * Models an M8062A front end that is used together with a data module through a mux. Static
 * helpers supply offline options and channel identifiers. CreateChannels builds real channels,
 * skips virtual ones and rejects system-style ones. GetActiveChannels returns nothing unless the
 * system reports the mux enabled for this module, and it wires this module's ClkGen channel to the
 * data module's ClkGen channel. Mux state comes from a parsed SCPI text reply when connected and
 * from an in-memory object when offline. EnableMux updates the offline object, deletes all groups
 * and then sends the new mode. IsOptionInstalled maps option enums to option codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8062AModule : M8000Module
    {
        #region New SCPI

        private readonly M8062AScpiModule m_ScpiModule;

        public static (string options, string identifier) GetOfflineOptionsAndIdentifiers(string moduleIdentifier)
        {
            // For "M2" the identifier list runs from "M2.ClkGen" to "M2.ClkOut" and has no
            // trailing comma, unlike the M8054A list.
            return (GetOfflineOptions(moduleIdentifier), GetOfflineIdentifiers(moduleIdentifier));
        }

        private static string GetOfflineOptions(string identifier) {
            return M8000Module.MakeOfflineOptions(identifier, "M8062A,G32,C32,0A3,0A4,0G4,0G5,0G6,UED,UA3,UA4,UG4,UG5,UG6,0S1,0S2,0S3,0S4,U14");
        }

        private static string GetOfflineIdentifiers(string moduleIdentifier) {
            return moduleIdentifier + ".ClkGen,"
                + moduleIdentifier + ".DataIn,"
                + moduleIdentifier + ".DataOut,"
                + moduleIdentifier + ".ClnClkOut,"
                + moduleIdentifier + ".MuxMode,"
                + moduleIdentifier + ".ElectIdleIn,"
                + moduleIdentifier + ".DataIn1,"
                + moduleIdentifier + ".DataIn2,"
                + moduleIdentifier + ".ClkOut";
        }

        protected override string OfflineInformationDetails
        {
            get
            {
                // Every occurrence of the literal ModuleID in the template is replaced with this
                // module's Identifier.
                return ("{\"Identifier\":\"ModuleID\","
                                + "\"ProductNumber\":\"M8062A\","
                                + "\"Connection\":\"Offline\","
                                + "\"Options\":[\"G32\",\"C32\",\"0A3\",\"0A4\",\"0G4\",\"0G5\","
                                    + "\"UED\",\"UA3\",\"UA4\",\"UG4\",\"UG5\","
                                    + "\"0G6\",\"0S1\",\"0S2\",\"0S3\",\"0S4\",\"U14\"],"
                                + "\"FriendlyName\":\"M8062A 32Gb/s BERT Front End\","
                                + "\"SerialNumber\":\"DE5250000006\","
                                + "\"VisaResource\":\"OFFLINE::214::INSTR\","   
                                + "\"SoftwareVersion\":\"7.5.700.8\","
                                + "\"Subcomponents\":[]}").Replace("ModuleID", Identifier);
            }
        }

        /// <summary>
        /// Offline mux state, starting with mode NONe and data location "M1". GetMuxStatus returns
        /// this same instance while disconnected, so changes made through the returned object also
        /// change it, and EnableMux overwrites its Mode.
        /// </summary>
        private M8000MuxStatus m_OfflineMuxState = new M8000MuxStatus { Mode = M8000MuxModeE.NONe, DataLocation = "M1", VisaResource = "" };

        public M8062AModule(CyroDex system,
                            string identifier,
                            IEnumerable<string> availableOptions,
                            IEnumerable<string> channelIdentifiers)
            : base("M8062A", system, identifier, availableOptions, channelIdentifiers) {
            m_ScpiModule = new M8062AScpiModule(System, Identifier);
        }

        internal override IEnumerable<CyroDexChannel> CreateChannels(IEnumerable<string> channelIdentifiers) {
            List<CyroDexChannel> channels = new List<CyroDexChannel>();
            foreach (string channelIdentifier in channelIdentifiers) {
                string fullIdentifier = Identifier + "." + channelIdentifier;
                if (channelIdentifier.Equals("DataOut")) {
                    channels.Add(new M8062ADataOutChannel(this, fullIdentifier));
                }
                else if (channelIdentifier.Equals("DataIn")) {
                    // This exact-match branch must stay ahead of the StartsWith("DataIn") branch
                    // below, which silently skips names such as "DataIn1" and "DataIn2" and would
                    // otherwise also swallow plain "DataIn".
                    channels.Add(new M8062ADataInChannel(this, fullIdentifier));
                }
                else if (channelIdentifier.StartsWith("DataIn")) {
                    // M8062A does not have "DataIn1" or "DataIn2". They are just a logical channels that represent 
                    // the M8041As channels above the M8062A. 
                }
                else if (channelIdentifier.Equals("ClkGen")) {
                    channels.Add(new M8062AClkGenChannel(this, fullIdentifier));
                }
                else if (channelIdentifier.Equals("ClnClkOut")) {
                    channels.Add(new CyroDexClnClkOutChannelMux(this, fullIdentifier));
                }
                else if (channelIdentifier.Equals("ElectIdleIn")) {
                    // No channel object is created for "ElectIdleIn".
                }
                else if (channelIdentifier.Equals("Simulation")) {
                    channels.Add(new CyroDexSimulationChannel(this, fullIdentifier));
                }
                else if (channelIdentifier.Equals("MuxMode")) {
                    // M8062A does not have the "MuxMode" channel. It is a special virtual channel used by ValiFrame 
                    // to control the mux with the noise sources. It does not even have any SCPI commands.
                }
                else if (channelIdentifier.Equals("ClkOut")) {
                    // M8062A does not have the "ClkOut" channel. "ClkOut" is a special virtual channel used by ValiFrame.
                    // It does not even have any SCPI commands.
                }
                else if (channelIdentifier.Equals("System") || channelIdentifier.Equals("RefClkOut") || channelIdentifier.Equals("TrigOut")
                        || channelIdentifier.StartsWith("SysOut") || channelIdentifier.StartsWith("CtrlOut")
                        || channelIdentifier.StartsWith("SysIn") || channelIdentifier.StartsWith("CtrlIn")) {
                    // These names are recognised but refused with a module-specific message, which
                    // sets them apart from the generic unknown-type error below.
                    throw new Exception("Channel type '" + fullIdentifier + "' is not supported by module type '" + "M8062A" +"'");
                }
                else {
                    throw new Exception("Unknown channel type '" + fullIdentifier + "'");
                }
            }
            return channels;
        }

        /// <summary>
        /// Returns an empty list when the system does not report the mux as enabled for this
        /// module. Otherwise it keeps every channel whose identifier starts with this module's
        /// Identifier.
        /// </summary>
        internal override IEnumerable<CyroDexChannel> GetActiveChannels(List<CyroDexChannel> allChannels) {
            var activeChannels = new List<CyroDexChannel>();
            if (!System.IsMuxModuleEnabled(Identifier)) {
                return activeChannels;
            }
            foreach (var channel in allChannels) {
                if (!channel.Identifier.StartsWith(Identifier)) {
                    continue;
                }
                // Linking happens each time the active channels are computed, and the link is set
                // to null if no matching data-module ClkGen is found.
                if (channel is M8062AClkGenChannel clkGenCannel) {
                    var dataModuleCh = GetDataModuleClkGenChannel(allChannels);
                    clkGenCannel.DataModuleClkGenChannel = dataModuleCh;
                }
                activeChannels.Add(channel);
            }
            return activeChannels;
        }

        private M8041AClkGenChannel GetDataModuleClkGenChannel(List<CyroDexChannel> allChannels) {
            // If the system names "M1" as the data module for this mux, the channel searched for
            // is "M1.ClkGen".
            var clkGenIdentifier = System.GetDataModuleForEnabledMuxIdentifier(Identifier) + ".ClkGen";
            M8041AClkGenChannel clkGenCh = null;
            foreach (var channel in allChannels) {
                // The loop does not stop early, so the last match wins; with no match the result
                // is null. A match that is not an M8041AClkGenChannel makes the cast throw.
                if (channel.Identifier == clkGenIdentifier) {
                    clkGenCh = (M8041AClkGenChannel)channel;
                }
            }
            return clkGenCh;
        }

        public void EnableMux(bool enable)
        {
            // Enabling maps to BOTH and disabling maps to NONe; no other mode can be requested
            // here.
            var newMode = enable ? M8000MuxModeE.BOTH : M8000MuxModeE.NONe;
            // When disconnected, GetMuxStatus returns the offline object, so the comparison is
            // against the offline Mode. A request that matches the current mode deletes no groups
            // and sends nothing.
            if (GetMuxStatus().Mode == newMode) {
                return;
            }

            // The offline state is updated first, even when connected, so it already reflects the
            // new mode when disconnected reads use it later.
            m_OfflineMuxState.Mode = newMode;
            // Every group in the system is deleted before the new mode is sent to the module.
            System.DeleteAllGroups();
            m_ScpiModule.MuxMode.Set(newMode);
        }

        public M8000MuxStatus GetMuxStatus() {
            // Disconnected reads return the shared offline object itself and send no SCPI query.
            if (!System.Connected) {
                return m_OfflineMuxState;
            }
            M8000MuxStatus status = new M8000MuxStatus {Mode = M8000MuxModeE.NONe, DataLocation = "", VisaResource = ""};
            string muxStateText = m_ScpiModule.MuxState.Get();
            // Splitting on commas and double quotes and dropping empty pieces turns a reply such
            // as X,"M1","R" into ["X", "M1", "R"]. An empty reply leaves no pieces, and reading
            // index 0 then throws.
            string[] splitArray = muxStateText.Split(new[] {',', '\"'}, StringSplitOptions.RemoveEmptyEntries);
            string modeText = splitArray[0];
            
            status.Mode = ScpiValueEnum<M8000MuxModeE>.FromString(modeText);
            // Fields missing from the reply keep the empty-string defaults set above.
            if (splitArray.Length > 1) {
                status.DataLocation = splitArray[1];
                
            }
            if (splitArray.Length > 2) {
                status.VisaResource = splitArray[2];
            }
            return status;
        }

        /// <summary>
        /// Returns true if mux mode is enabled.
        /// </summary>
        public bool IsMuxEnabled() {
            // Any mode other than NONe, including BOTH, counts as enabled.
            return GetMuxStatus().Mode != M8000MuxModeE.NONe;
        }

        /// <summary>
        /// Returns the data location of the M8041A module acting as slave, or empty string if mux mode is disabled.
        /// </summary>
        public string GetCorrespondingM8041AModuleIdentifier() {
            // When the mux is enabled, GetMuxStatus runs twice in this method, so a connected
            // module is queried twice.
            if (!IsMuxEnabled()) {
                return "";
            }
            return GetMuxStatus().DataLocation;
        }

        #endregion

        public override bool IsOptionInstalled(M8000OptionE option) {
            // A demo or calibration license makes every option report as installed, including
            // options that fall to the default branch.
            if (HasDemoOrCalLicense()) {
                return true;
            }
            switch (option) {
                // Option C32 alone enables both 8G and 16G generator and analyzer options. Where
                // two codes are listed, either one is enough. Codes 0G6, 0S1 to 0S4 and U14 are
                // never consulted here.
                case M8000OptionE.Generator32G: return AvailableOptions.Contains("G32");
                case M8000OptionE.Generator8G:  return AvailableOptions.Contains("C32") ;
                case M8000OptionE.Generator16G: return AvailableOptions.Contains("C32");
                case M8000OptionE.Analyzer8G:   return AvailableOptions.Contains("C32");
                case M8000OptionE.Analyzer16G:  return AvailableOptions.Contains("C32");
                case M8000OptionE.Analyzer32G:  return AvailableOptions.Contains("UED");
                case M8000OptionE.AnalyzerEqualization: return AvailableOptions.Contains("0A3") || AvailableOptions.Contains("UA3");
                case M8000OptionE.ClockRecovery: return AvailableOptions.Contains("0A4") || AvailableOptions.Contains("UA4");
                case M8000OptionE.MultiTapDeEmphasis: return AvailableOptions.Contains("0G4") || AvailableOptions.Contains("UG4");
                case M8000OptionE.AdjustableIsi: return AvailableOptions.Contains("0G5") || AvailableOptions.Contains("UG5");
                // Any option value not listed above reports as not installed when there is no demo
                // or calibration license.
                default:
                    return false;
            }
        }
    }
}
