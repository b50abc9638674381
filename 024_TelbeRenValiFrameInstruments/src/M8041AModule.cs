/*
 * Describes an M8041A module: offline option, channel-name and JSON information text, option
 * queries that map feature enum values to installed option codes, creation of channel objects from
 * channel names, and selection of the channels that take part in an export. CreateChannels runs
 * from the base constructor after AvailableOptions is assigned, so its IsOptionInstalled calls
 * already see the module's options. GetActiveChannels also asks the system whether this module is
 * the data module of an enabled mux.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8041AModule : M8000Module
    {
        /// <summary>
        /// For identifier M1, the option text is "(M1-M8041A,G08,...,U14)" and the channel text is
        /// a comma list from M1.System to M1.RefClkOut.
        /// </summary>
        public static (string, string) GetOfflineOptionsAndIdentifiers(string moduleIdentifier)
        {
            return (GetOfflineOptions(moduleIdentifier), GetOfflineIdentifiers(moduleIdentifier));
        }

        private static string GetOfflineOptions(string identifier)
        {
            return MakeOfflineOptions(identifier, "M8041A,G08,G16,C08,C16,0G2,0A2,0G3,0G4,0G5,0G6,0G7,0S1,0S2,0S3,0S4,0A3,U16,UED,UG2,UA2,UG3,UG4,UG5,UG6,UG7,US1,US2,US3,US4,UA3,U14");
        }

        private static string GetOfflineIdentifiers(string moduleIdentifier)
        {
            return moduleIdentifier + ".System,"
                 + moduleIdentifier + ".ClkGen,"
                 + moduleIdentifier + ".DataIn1,"
                 + moduleIdentifier + ".DataOut1,"
                 + moduleIdentifier + ".Simulation1,"
                 + moduleIdentifier + ".DataIn2,"
                 + moduleIdentifier + ".DataOut2,"
                 + moduleIdentifier + ".Simulation2,"
                 + moduleIdentifier + ".ClkOut,"
                 + moduleIdentifier + ".TrigOut,"
                 + moduleIdentifier + ".SysOutA,"
                 + moduleIdentifier + ".SysOutB,"
                 + moduleIdentifier + ".CtrlOutA,"
                 + moduleIdentifier + ".SysInA,"
                 + moduleIdentifier + ".SysInB,"
                 + moduleIdentifier + ".CtrlInA,"
                 + moduleIdentifier + ".CtrlInB,"
                 + moduleIdentifier + ".RefClkOut";
        }

        protected override string OfflineInformationDetails
        {
            get
            {
                // The ModuleID placeholder becomes this module's identifier before parsing, so
                // ModuleInformation reports the real identifier.
                return "{\"Identifier\":\"ModuleID\",\"ProductNumber\":\"M8041A\",\"Connection\":\"Offline\",\"Options\":[\"G08\",\"G16\",\"C08\",\"C16\",\"0G2\",\"0A2\",\"0G3\",\"0G4\",\"0G5\",\"0G6\",\"0G7\",\"0S1\",\"0S2\",\"0S3\",\"0S4\",\"0A3\",\"U16\",\"UED\",\"UG2\",\"UA2\",\"UG3\",\"UG4\",\"UG5\",\"UG6\",\"UG7\",\"US1\",\"US2\",\"US3\",\"US4\",\"UA3\",\"U14\"],\"FriendlyName\":\"M8041A 16Gb/s Generator-Analyzer-Clock\",\"SerialNumber\":\"DE5250000005\",\"VisaResource\":\"OFFLINE::213::INSTR\",\"SoftwareVersion\":\"7.5.700.8\",\"Subcomponents\":[]}"
                    .Replace("ModuleID", Identifier);
            }
        }

        public M8041AModule(CyroDex system, string identifier, IEnumerable<string> availableOptions, IEnumerable<string> channelIdentifiers)
            : base("M8041A", system, identifier, availableOptions, channelIdentifiers)
        {
        }

        /// <summary>
        /// Runs during base construction, before this class's constructor body. Any field added to
        /// this class would not yet be set when this method runs.
        /// </summary>
        internal override IEnumerable<CyroDexChannel> CreateChannels(IEnumerable<string> channelIdentifiers)
        {
            var channels = new List<CyroDexChannel>();
            foreach (var channelIdentifier in channelIdentifiers)
            {
                var identifier = Identifier + "." + channelIdentifier;

                if (channelIdentifier.StartsWith("DataOut"))
                {
                    // DataOut2 is created only when SecondGeneratorChannel is installed or DEM/CAL
                    // is present. Other DataOut names, such as DataOut1, are always created.
                    if (channelIdentifier.EndsWith("DataOut2") && !IsOptionInstalled(M8000OptionE.SecondGeneratorChannel))
                    {
                        continue;
                    }
                    channels.Add(new M8041ADataOutChannel(this, identifier));
                }
                else if (channelIdentifier.StartsWith("DataIn"))
                {
                    // DataIn2 needs SecondAnalyzerChannel in the same way, while DataIn1 is always
                    // created.
                    if (channelIdentifier.EndsWith("DataIn2") && !IsOptionInstalled(M8000OptionE.SecondAnalyzerChannel))
                    {
                        continue;
                    }
                    channels.Add(new M8041ADataInChannel(this, identifier));
                }
                else if (channelIdentifier.Equals("System"))
                {
                    channels.Add(new M8041ASystemChannel(this, identifier));
                }
                else if (channelIdentifier.Equals("ClkGen"))
                {
                    channels.Add(new M8041AClkGenChannel(this, identifier));
                }
                else if (channelIdentifier.Equals("RefClkOut"))
                {
                    // Skip for now
                }
                else if (channelIdentifier.Equals("ClkOut"))
                {
                    // Clock and trigger outputs use the shared M8000 channel classes rather than
                    // M8041A-specific ones.
                    channels.Add(new M8000ClkOutChannel(this, identifier));
                }
                else if (channelIdentifier.Equals("TrigOut"))
                {
                    channels.Add(new M8000TrigOutChannel(this, identifier));
                }
                else if (channelIdentifier.StartsWith("CtrlOut") ||
                         channelIdentifier.StartsWith("SysOut"))
                {
                    // Control and system outputs share M8041AOutChannel, while the matching inputs
                    // below use the generic CyroDexInChannel.
                    channels.Add(new M8041AOutChannel(this, identifier));
                }
                else if (channelIdentifier.StartsWith("CtrlIn") ||
                         channelIdentifier.StartsWith("SysIn"))
                {
                    channels.Add(new CyroDexInChannel(this, identifier));
                }
                else if (channelIdentifier.StartsWith("Simulation"))
                {
                    channels.Add(new CyroDexSimulationChannel(this, identifier));
                }
                else if (channelIdentifier.Equals("ClnClkOut") ||
                         channelIdentifier.Equals("ElectIdleIn"))
                {
                    // These two names are recognized but rejected, with the module name in the
                    // message. Like the unknown case below, the exception stops module
                    // construction.
                    throw new Exception($"Channel type '{identifier}' is not supported by module type '{Name}'");
                }
                else
                {
                    // Any other name throws, including names such as ClkOut16G that the M8009A
                    // module accepts.
                    throw new Exception($"Unknown channel type '{identifier}'");
                }
            }
            return channels;
        }

        public override bool IsOptionInstalled(M8000OptionE option)
        {
            // DEM or CAL makes every query return true, so CreateChannels then keeps DataOut2 and
            // DataIn2.
            if (HasDemoOrCalLicense())
            {
                return true;
            }

            switch (option)
            {
                case M8000OptionE.Generator8G:
                    // Either 8G code or either 16G code enables 8G generation. With options
                    // {"G16"}, both Generator8G and Generator16G are true.
                    return AvailableOptions.Contains("G08") || AvailableOptions.Contains("C08") ||
                        AvailableOptions.Contains("G16") || AvailableOptions.Contains("C16");

                case M8000OptionE.Generator16G:
                    // U16 enables 16G generation. It is not in the Generator8G list, so {"U16"}
                    // alone gives Generator8G false.
                    return AvailableOptions.Contains("G16") || AvailableOptions.Contains("C16") ||
                        AvailableOptions.Contains("U16");

                case M8000OptionE.Analyzer8G:
                    return AvailableOptions.Contains("C08") || AvailableOptions.Contains("C16") ||
                        AvailableOptions.Contains("UED");

                case M8000OptionE.Analyzer16G:
                    // && binds tighter than ||, so this reads as C16, or UED together with G16 or
                    // U16. {"UED","G16"} is true, while {"UED"} alone is false.
                    return AvailableOptions.Contains("C16") || AvailableOptions.Contains("UED") &&
                        (AvailableOptions.Contains("G16") || AvailableOptions.Contains("U16"));

                case M8000OptionE.SecondGeneratorChannel:
                    // Most remaining features accept either the code starting with 0 or its
                    // counterpart starting with U, such as 0G2 or UG2.
                    return AvailableOptions.Contains("0G2") || AvailableOptions.Contains("UG2");

                case M8000OptionE.SecondAnalyzerChannel:
                    return AvailableOptions.Contains("0A2") || AvailableOptions.Contains("UA2");

                case M8000OptionE.JitterSources:
                    return AvailableOptions.Contains("0G3") || AvailableOptions.Contains("UG3");

                case M8000OptionE.MultiTapDeEmphasis:
                    return AvailableOptions.Contains("0G4") || AvailableOptions.Contains("UG4");

                case M8000OptionE.AdjustableIsi:
                    return AvailableOptions.Contains("0G5") || AvailableOptions.Contains("UG5");

                case M8000OptionE.ClockMultiplier:
                    return AvailableOptions.Contains("0G6") || AvailableOptions.Contains("UG6");

                case M8000OptionE.InterferenceSources:
                    return AvailableOptions.Contains("0G7") || AvailableOptions.Contains("UG7");

                case M8000OptionE.InteractiveLinkTrainingPCIe:
                    // PCIe link training is also enabled by the 0S4 and US4 codes that enable the
                    // PCIe4 variant.
                    return AvailableOptions.Contains("0S1") || AvailableOptions.Contains("US1") ||
                        AvailableOptions.Contains("0S4") || AvailableOptions.Contains("US4");

                case M8000OptionE.SerFer:
                    return AvailableOptions.Contains("0S2") || AvailableOptions.Contains("US2");

                case M8000OptionE.InteractiveLinkTrainingUSB:
                    return AvailableOptions.Contains("0S3") || AvailableOptions.Contains("US3");

                case M8000OptionE.AnalyzerEqualization:
                    return AvailableOptions.Contains("0A3") || AvailableOptions.Contains("UA3");

                case M8000OptionE.InteractiveLinkTrainingPCIe4:
                    // PCIe4 training needs 0S4 or US4, or else 0S1 or US1 together with U14.
                    // {"US1","U14"} is true, while {"US1"} alone is false.
                    return AvailableOptions.Contains("0S4") || AvailableOptions.Contains("US4") ||
                        (AvailableOptions.Contains("0S1") && AvailableOptions.Contains("U14")) ||
                        (AvailableOptions.Contains("US1") && AvailableOptions.Contains("U14"));

                default:
                    // Enum values without a case return false here unless DEM or CAL was found
                    // above.
                    return false;
            }
        }

        /// <summary>
        /// Keeps the channels whose identifier starts with this module's identifier, in the order
        /// they are given.
        /// </summary>
        internal override IEnumerable<CyroDexChannel> GetActiveChannels(List<CyroDexChannel> allChannels)
        {
            var list = new List<CyroDexChannel>();
            // Queried once per call, before the loop, so every channel of this module is judged
            // against the same mux state.
            bool isMuxModule = System.IsDataModuleForEnabledMux(Identifier);
            foreach (var channel in allChannels)
            {
                if (channel.Identifier.StartsWith(Identifier))
                {
                    // When this module is the data module of an enabled mux, the method leaves out
                    // channels that implement IM8000ClkGenChannel or IM8000DataOutChannel, or that
                    // derive from M8000DataInChannel or M8000ClkOutChannel. All other channels of
                    // the module stay.
                    if (isMuxModule && (channel is IM8000ClkGenChannel ||
                                        channel is IM8000DataOutChannel ||
                                        channel is M8000DataInChannel ||
                                        channel is M8000ClkOutChannel))
                    {
                        continue;
                    }
                    list.Add(channel);
                }
            }
            return list;
        }
    }
}
