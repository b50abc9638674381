/*
 * Describes a generator-clock module for offline use, decides which features are installed and
 * builds the module's channel drivers. The offline option and identifier strings and the JSON
 * description come from fixed text tied to a module identifier. IsOptionInstalled first rejects
 * options the module cannot have. It then lets a demo or calibration license grant everything
 * else, and otherwise looks up factory or upgrade codes in AvailableOptions. CreateChannels relies
 * on that answer to decide whether the second data output gets a driver, and GetActiveChannels
 * picks this module's channels out of a shared list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// M8000 module driver for M8045A.
    /// </summary>
    public class M8045AModule : M8000Module, IM8000Pam4Module, ITransaction, IM8000Pam3Module
    {
        /// <summary>
        /// Returns the option string and the identifier string as a pair, both built from the same
        /// module identifier.
        /// </summary>
        public static (string, string) GetOfflineOptionsAndIdentifiers(string moduleIdentifier)
        {
            return (GetOfflineOptions(moduleIdentifier), GetOfflineIdentifiers(moduleIdentifier));
        }

        private static string GetOfflineOptions(string identifier)
        {
            // Factory codes and upgrade codes are both listed; IsOptionInstalled below accepts
            // either one for each feature.
            return M8000Module.MakeOfflineOptions(identifier,
                                                  "M8045A," + // Base model
                                                  "G32,G64," +  // Bitrate
                                                  "0G2,0G3,0G4,0G6,0P3,0P6," +  // Functional Options
                                                  "U64,UG2,UG3,UG4,UG6,UP3,UP6"  // User Options
                                                  ); 
        }

        private static string GetOfflineIdentifiers(string moduleIdentifier)
        {
            // Each entry is the module identifier, a dot and a connector name, joined by commas;
            // with identifier "M2" the list starts "M2.DataOut2,M2.DataOut1".
            return moduleIdentifier + ".DataOut2" + "," +
                moduleIdentifier + ".DataOut1" + "," +
                moduleIdentifier + ".ClkOut1" + "," +
                moduleIdentifier + ".TrigOut" + "," +
                moduleIdentifier + ".CtrlOutA" + "," +
                moduleIdentifier + ".ClkOut2" + "," +
                moduleIdentifier + ".System" + "," +
                moduleIdentifier + ".ClkOut" + "," +
                moduleIdentifier + ".CtrlOutB" + "," +
                moduleIdentifier + ".CtrlInA" + "," +
                moduleIdentifier + ".CtrlInB" + "," +
                moduleIdentifier + ".SysOutA" + "," +
                moduleIdentifier + ".ClkGen" + "," +
                moduleIdentifier + ".SysOutB" + "," +
                moduleIdentifier + ".SysInA" + "," +
                moduleIdentifier + ".SysInB" + "," +
                moduleIdentifier + ".RefClkOut";
        }

        protected override string OfflineInformationDetails
        {
            get
            {
                // Uses the same placeholder scheme: ModuleID marks the module identifier and both
                // subcomponent identifiers.
                var offlineInformation =
                    "{ \"Identifier\":\"ModuleID\"," +
                    "\"ProductNumber\":\"M8045A\"," +
                    "\"Connection\":\"Offline\"," +
                    "\"Options\":" +
                        "[" +
                            "\"G32\",\"G64\"," + 
                            "\"0G2\",\"0G3\",\"0G4\",\"0G6\",\"0P3\",\"0P6\",\"0G9\"," +
                            "\"U64\",\"UG2\",\"UG3\",\"UG4\",\"UG6\",\"UP3\",\"UP6\",\"UG9\"" +
                        "]," + 
                    "\"FriendlyName\":\"M8045A 64GBd Generator-Clock\"," +
                    "\"SerialNumber\":\"DE5250000002\"," +
                    "\"VisaResource\":\"OFFLINE::210::INSTR\"," +
                    "\"SoftwareVersion\":\"7.5.700.8\"," +
                    "\"Subcomponents\":[" +
                        "{ \"Identifier\":\"ModuleID.DataOut1\"," +
                        "\"ProductNumber\":\"M8057A\"," +
                        "\"Connection\":\"Offline\"," +
                        "\"Options\":[]," +
                        "\"FriendlyName\":\"Pattern Generator Remote Head\"," +
                        "\"SerialNumber\":\"DE12345678\"," +
                        "\"VisaResource\":\"\"," +
                        "\"SoftwareVersion\":\"\"," +
                        "\"Subcomponents\":[]}," +
                        "{ \"Identifier\":\"ModuleID.DataOut2\"," +
                        "\"ProductNumber\":\"M8057A\"," +
                        "\"Connection\":\"Offline\"," +
                        "\"Options\":[]," +
                        "\"FriendlyName\":\"Pattern Generator Remote Head\"," +
                        "\"SerialNumber\":\"DEXXXXXXXX\"," +
                        "\"VisaResource\":\"\"," +
                        "\"SoftwareVersion\":\"\"," +
                        "\"Subcomponents\":[]}]}";
                // With Identifier "M2" every ModuleID becomes "M2", giving subcomponents
                // "M2.DataOut1" and "M2.DataOut2".
                return offlineInformation.Replace("ModuleID", Identifier);
            }
        }

        public M8045AModule(CyroDex system, string identifier, IEnumerable<string> availableOptions,
            IEnumerable<string> channelIdentifiers) : base("M8045A", system, identifier, availableOptions, channelIdentifiers)
        {
        }

        /// <summary>
        /// An identifier that matches no branch, such as RefClkOut, is skipped without an
        /// exception. ClkGen is compared by exact name before the ClkOut prefix test, so ClkOut,
        /// ClkOut1 and ClkOut2 all become clock-out channels.
        /// </summary>
        internal override IEnumerable<CyroDexChannel> CreateChannels(IEnumerable<string> channelIdentifiers)
        {
            var channels = new List<CyroDexChannel>();
            foreach (var identifier in channelIdentifiers)
            {
                var id = Identifier + "." + identifier;
                if (identifier.StartsWith("DataOut"))
                {
                    // DataOut2 gets a driver only when the second generator channel option counts
                    // as installed, which a demo or calibration license also grants.
                    if (identifier.EndsWith("DataOut2") && !IsOptionInstalled(M8000OptionE.SecondGeneratorChannel))
                    {
                        continue;
                    }
                    channels.Add(new M8045ADataOutChannel(this, id));
                }
                else if (identifier.Equals("ClkGen"))
                {
                    channels.Add(new M8045AClkGenChannel(this, id));
                }
                else if (identifier.Equals("TrigOut"))
                {
                    channels.Add(new M8000TrigOutChannel(this, id));
                }
                else if (identifier.StartsWith("CtrlOut") || identifier.StartsWith("SysOut"))
                {
                    // Control and system outputs share one output driver class, and control and
                    // system inputs share the generic input channel.
                    channels.Add(new M8041AOutChannel(this, id));
                }
                else if (identifier.StartsWith("CtrlIn") || identifier.StartsWith("SysIn"))
                {
                    channels.Add(new CyroDexInChannel(this, id));
                }
                else if (identifier.Equals("System"))
                {
                    channels.Add(new M8045ASystemChannel(this, id));
                }
                else if (identifier.StartsWith("ClkOut"))
                {
                    channels.Add(new M8000ClkOutChannel(this, id));
                }
            }
            return channels;
        }

        public override bool IsOptionInstalled(M8000OptionE option)
        {
            // This check runs before the license check, so InterferenceSources is false even under
            // a demo or calibration license, while every other option is true under such a
            // license.
            if (IsInvalidOption(option))
            {
                return false;
            }

            // Everything is tested without demo/calibration option.
            if (HasDemoOrCalLicense())
            {
                return true;
            }

            // Each feature accepts its factory code or its upgrade code; for example, UG2 alone
            // makes SecondGeneratorChannel true.
            switch (option)
            {
                case M8000OptionE.Generator32G:
                    return AvailableOptions.Contains("G32");

                case M8000OptionE.Generator64G:
                    return AvailableOptions.Contains("G64");

                case M8000OptionE.SecondGeneratorChannel:
                    return AvailableOptions.Contains("0G2") ||
                        AvailableOptions.Contains("UG2");

                case M8000OptionE.JitterSources:
                    return AvailableOptions.Contains("0G3") ||
                        AvailableOptions.Contains("UG3");

                case M8000OptionE.MultiTapDeEmphasis:
                    return AvailableOptions.Contains("0G4") ||
                        AvailableOptions.Contains("UG4");

                case M8000OptionE.ClockMultiplier:
                    return AvailableOptions.Contains("0G6") ||
                        AvailableOptions.Contains("UG6");

                case M8000OptionE.GeneratorPam4_32G:
                    return AvailableOptions.Contains("0P3") ||
                        AvailableOptions.Contains("UP3");

                case M8000OptionE.GeneratorPam4_64G:
                    return AvailableOptions.Contains("0P6") ||
                        AvailableOptions.Contains("UP6");

                case M8000OptionE.ForwardErrorCorrection:
                    return AvailableOptions.Contains("0G9") ||
                        AvailableOptions.Contains("UG9");

                default:
                    // Options outside this list, such as Generator120G, are reported as not
                    // installed.
                    return false;
            }
        }

        /// <summary>
        /// Returns true, if option cannot be installed for this module.
        /// </summary>
        /// <param name="option"></param>
        /// <returns></returns>
        internal static bool IsInvalidOption(M8000OptionE option)
        {
            // Not implemented for M8045A
            if (option == M8000OptionE.InterferenceSources)
            {
                // InterferenceSources is the only option this method rejects; all others fall
                // through to false below.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Keeps the channels whose Identifier begins with this module's Identifier, so module "M2"
        /// keeps "M2.DataOut1". The result is a new list, and allChannels is left unchanged.
        /// </summary>
        internal override IEnumerable<CyroDexChannel> GetActiveChannels(List<CyroDexChannel> allChannels)
        {
            return allChannels.Where(channel => channel.Identifier.StartsWith(Identifier)).ToList();
        }
    }
}
