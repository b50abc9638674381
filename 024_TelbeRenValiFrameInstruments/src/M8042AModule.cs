/*
 * Describes one generator module for offline use and builds its channel drivers. The static
 * helpers and OfflineInformationDetails produce a fixed option list, a fixed connector identifier
 * list and a JSON device description, each tied to a module identifier. IsOptionInstalled answers
 * feature queries by looking up option codes in AvailableOptions, unless a demo or calibration
 * license makes every option count as installed. CreateChannels creates drivers for data outputs,
 * the system channel and trigger outputs. It skips the other known connector kinds and throws on
 * anything it does not recognise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Module driver for Keysight M8042A.
    /// </summary>
    public class M8042AModule : M8000Module, IM8000Pam3Module, ITransaction, IM8000Pam4Module
    {
        /// <summary>
        /// Static, so both strings can be obtained from a module identifier alone; both parts are
        /// built from that same identifier.
        /// </summary>
        public static (string, string) GetOfflineOptionsAndIdentifiers(string moduleIdentifier)
        {
            return (GetOfflineOptions(moduleIdentifier), GetOfflineIdentifiers(moduleIdentifier));
        }

        private static string GetOfflineOptions(string identifier)
        {
            // Passes the identifier and a comma-separated list of option codes to the shared
            // helper, which decides the final format.
            return M8000Module.MakeOfflineOptions(identifier, 
                                                  "M8042A," + // Base model
                                                  "G32,G64,G12," + // Bitrate
                                                  "0G4,U64,UG4"  // Functional Options
                                                  ); 
        }

        private static string GetOfflineIdentifiers(string moduleIdentifier)
        {
            // Each entry is the module identifier, a dot and a connector name, joined by commas;
            // for identifier "M1" the list starts "M1.System,M1.TrigOut2,M1.DataOut1".
            return moduleIdentifier + ".System" + "," +
                moduleIdentifier + ".TrigOut2" + "," +
                moduleIdentifier + ".DataOut1" + "," +
                moduleIdentifier + ".ClkGen" + "," +
                moduleIdentifier + ".CtrlInA" + "," +
                moduleIdentifier + ".DataOut2" + "," +
                moduleIdentifier + ".CtrlInB" + "," +
                moduleIdentifier + ".TrigOut" + "," +
                moduleIdentifier + ".CtrlOutA" + "," +
                moduleIdentifier + ".CtrlOutB";
        }

        protected override string OfflineInformationDetails
        {
            get
            {
                // The literal placeholder ModuleID appears in the top-level identifier and in both
                // subcomponent identifiers.
                var offlineInformation =
                    "{" +
                        "\"Identifier\":\"ModuleID\"," +
                        "\"ProductNumber\":\"M8042A\"," +
                        "\"Connection\":\"Online\"," +
                        "\"Options\":[" +
                            "\"G32\",\"G64\",\"G12\",\"0G4\",\"U64\",\"UG4\"" + 
                            "]," +
                        "\"FriendlyName\":\"M8042A 120 GBd High-Performance BERT Pattern Generator\"," +
                        "\"SerialNumber\":\"0123456789\"," +
                        "\"VisaResource\":\"USB-PXI0::5564::4993::6&77BC21E&0&1-2::INSTR\"," +
                        "\"SoftwareVersion\":\"1.5.150.2\"," +
                        "\"Subcomponents\":[" +
                            "{" +
                                "\"Identifier\":\"ModuleID.DataOut1\"," +
                                "\"ProductNumber\":\"M8058A\"," +
                                "\"Connection\":\"Online\"," +
                                "\"Options\":[]," +
                                "\"FriendlyName\":\"Pattern Generator Remote Head 64 GBd\"," +
                                "\"SerialNumber\":\"DEXXXXXXXX\"," +
                                "\"VisaResource\":\"\"," +
                                "\"SoftwareVersion\":\"\"," +
                                "\"Subcomponents\":[]" +
                            "}," +
                            "{" +
                                "\"Identifier\":\"ModuleID.DataOut2\"," +
                                "\"ProductNumber\":\"M8058A\"," +
                                "\"Connection\":\"Online\"," +
                                "\"Options\":[]," +
                                "\"FriendlyName\":\"Pattern Generator Remote Head 64 GBd\"," +
                                "\"SerialNumber\":\"DEXXXXXXXX\"," +
                                "\"VisaResource\":\"\"," +
                                "\"SoftwareVersion\":\"\"," +
                                "\"Subcomponents\":[]" +
                            "}" +
                            "]" +
                    "}";
                // Replace substitutes every occurrence, so with Identifier "M1" the subcomponents
                // become "M1.DataOut1" and "M1.DataOut2".
                return offlineInformation.Replace("ModuleID", Identifier);
            }
        }

        /// <summary>
        /// Only forwards the model name and the arguments to the base module, which holds the
        /// options and channel identifiers.
        /// </summary>
        public M8042AModule(CyroDex system, string identifier, IEnumerable<string> availableOptions,
            IEnumerable<string> channelIdentifiers) : base("M8042A", system, identifier, availableOptions, channelIdentifiers)
        {
        }

        /// <inheritdoc />
        public override bool IsOptionInstalled(M8000OptionE option)
        {
            // Everything is tested without demo/calibration option.
            if (HasDemoOrCalLicense())
            {
                // This check runs before the switch, so with such a license the method returns
                // true for every option value, including those the switch does not list.
                return true;
            }

            // Each feature maps to a factory code or an upgrade code, and either one is enough;
            // for example, without G64 but with U64, Generator64G is true. The PAM4 rates share
            // codes with the matching bit rates, and both de-emphasis options share one code pair.
            switch (option)
            {
                case M8000OptionE.Generator32G:
                case M8000OptionE.GeneratorPam4_32G:
                    return AvailableOptions.Contains("G32");

                case M8000OptionE.Generator64G:
                case M8000OptionE.GeneratorPam4_64G:
                    return AvailableOptions.Contains("G64") ||
                        AvailableOptions.Contains("U64");

                case M8000OptionE.Generator120G:
                    return AvailableOptions.Contains("G12") ||
                        AvailableOptions.Contains("U12");

                case M8000OptionE.MultiTapDeEmphasis:
                case M8000OptionE.DeEmphasis:
                    return AvailableOptions.Contains("0G4") ||
                        AvailableOptions.Contains("UG4");

                default:
                    // Any option not listed, such as SecondGeneratorChannel, counts as not
                    // installed when no demo or calibration license is present.
                    return false;
            }
        }

        /// <summary>
        /// Identifiers are matched by prefix or by exact name, so TrigOut and TrigOut2 both become
        /// trigger channels and DataOut1 and DataOut2 both become data-out channels. Each driver
        /// gets the module identifier joined to the connector name with a dot.
        /// </summary>
        internal override IEnumerable<CyroDexChannel> CreateChannels(IEnumerable<string> channelIdentifiers)
        {
            var channels = new List<CyroDexChannel>();
            foreach (var identifier in channelIdentifiers)
            {
                var id = Identifier + "." + identifier;
                if (identifier.StartsWith("DataOut"))
                {
                    channels.Add(new M8042ADataOutChannel(this, id));
                }
                else if (identifier.StartsWith("DataIn"))
                {
                    // Do not support D2
                }
                else if (identifier.Equals("System"))
                {
                    channels.Add(new M8042ASystemChannel(this, id));
                }
                else if (identifier.Equals("ClkGen") || identifier.Equals("RefClkOut"))
                {
                    // Do not support ClkGen -> There is no generator in M8042A. Do not support RefClkOut -> no connection to PC.
                }
                else if (identifier.StartsWith("TrigOut"))
                {
                    channels.Add(new M8000TrigOutChannel(this, id));
                }
                else if (identifier.StartsWith("CtrlIn") || identifier.StartsWith("CtrlOut"))
                {
                    // Do not support Ctrl (control) Connectors.
                }
                else
                {
                    // An unknown identifier aborts the whole call, so no partial list is returned.
                    throw new ArgumentException($"Unknown channel type '" + id + "'");
                }
            }
            // Channels appear in the order their identifiers were given, minus the skipped ones.
            return channels;
        }

    }
}
