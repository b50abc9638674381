/*
 * Describes a module type with generator and analyzer data channels, control inputs and outputs,
 * and simulation channels. The static members give offline option and channel identifier strings.
 * CreateChannels turns bare channel names into typed channel objects and rejects unsupported or
 * unknown ones, while IsOptionInstalled maps option enum values onto codes in AvailableOptions.
 * CreateChannels consults IsOptionInstalled for the second data input and output, so those
 * channels exist only when their options hold. GetActiveChannels hides all of this module's
 * channels while the system reports a mux module enabled.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8051AModule : M8000Module
    {
        public static (string, string) GetOfflineOptionsAndIdentifiers(string moduleIdentifier)
        {
            // Options first, then identifiers; for "M1" the identifiers begin
            // "M1.DataIn1,M1.DataOut1,M1.Simulation1" and cover two data pairs, two simulation
            // channels and three control channels.
            return (GetOfflineOptions(moduleIdentifier), GetOfflineIdentifiers(moduleIdentifier));
        }

        private static string GetOfflineOptions(string identifier)
        {
            return MakeOfflineOptions(identifier, "M8051A,G08,G16,C08,C16,0G2,0A2,0G3,0G4,0G5,0G7,0A3,U16,UED,UG2,UA2,UG3,UG4,UG5,UG7,UA3,0G6,0S1,0S2,0S3,0S4,U14");
        }

        private static string GetOfflineIdentifiers(string moduleIdentifier)
        {
            return $"{moduleIdentifier}.DataIn1,{moduleIdentifier}.DataOut1,{moduleIdentifier}.Simulation1,{moduleIdentifier}.DataIn2,{moduleIdentifier}.DataOut2,{moduleIdentifier}.Simulation2,{moduleIdentifier}.CtrlOutA,{moduleIdentifier}.CtrlInA,{moduleIdentifier}.CtrlInB";
        }

        /// <summary>
        /// Literal braces and quotes come from doubling in the verbatim interpolated string; the
        /// "ModuleID" placeholder is replaced with Identifier.
        /// </summary>
        protected override string OfflineInformationDetails => $@"{{""Identifier"":""ModuleID"",""ProductNumber"":""M8051A"",""Connection"":""Offline"",""Options"":[""G08"",""G16"",""C08"",""C16"",""0G2"",""0A2"",""0G3"",""0G4"",""0G5"",""0G7"",""0A3"",""U16"",""UED"",""UG2"",""UA2"",""UG3"",""UG4"",""UG5"",""UG7"",""UA3"",""0G6"",""0S1"",""0S2"",""0S3"",""0S4"",""U14""],""FriendlyName"":""M8051A 16Gb/s Generator-Analyzer"",""SerialNumber"":""DE5250000007"",""VisaResource"":""OFFLINE::215::INSTR"",""SoftwareVersion"":""7.5.700.8"",""Subcomponents"":[]}}".Replace("ModuleID", Identifier);

        public M8051AModule(CyroDex system, string identifier, IEnumerable<string> availableOptions, IEnumerable<string> channelIdentifiers)
            : base("M8051A", system, identifier, availableOptions, channelIdentifiers) {}

        internal override IEnumerable<CyroDexChannel> CreateChannels(IEnumerable<string> channelIdentifiers)
        {
            // Built into a list eagerly, so an unsupported or unknown name throws during the call
            // and no channels are returned.
            var channels = new List<CyroDexChannel>();
            foreach (var ident in channelIdentifiers)
            {
                var channelIdentifier = this.Identifier + "." + ident;

                // Prefix tests run in this order; a name matching none of the five prefixes falls
                // through to the explicit rejection list and then to the unknown-channel error.
                if (ident.StartsWith("DataOut"))
                {
                    // DataOut1 is always added; DataOut2 only with option 0G2 or UG2, or under a
                    // demo or calibration license.
                    if(!ident.EndsWith("DataOut2") || IsOptionInstalled(M8000OptionE.SecondGeneratorChannel))
                        channels.Add(new M8041ADataOutChannel(this, channelIdentifier));
                }
                else if (ident.StartsWith("DataIn"))
                {
                    // Likewise DataIn2 needs 0A2 or UA2, or a demo or calibration license.
                    if(!ident.EndsWith("DataIn2") || IsOptionInstalled(M8000OptionE.SecondAnalyzerChannel))
                        channels.Add(new M8041ADataInChannel(this, channelIdentifier));
                }
                else if (ident.StartsWith("CtrlOut"))
                {
                    channels.Add(new M8041AOutChannel(this, channelIdentifier));
                }
                else if (ident.StartsWith("CtrlIn"))
                {
                    // Every CtrlIn name, such as CtrlInA and CtrlInB, becomes a generic input
                    // channel.
                    channels.Add(new CyroDexInChannel(this, channelIdentifier));
                }
                else if (ident.StartsWith("Simulation"))
                {
                    // Simulation1 and Simulation2 are both created without any option check.
                    channels.Add(new CyroDexSimulationChannel(this, channelIdentifier));
                }
                // Not supported channel types for this module type
                else if (ident.Equals("System") ||
                    ident.Equals("ClkGen") ||
                    ident.Equals("RefClkOut") ||
                    ident.Equals("ClkOut") ||
                    ident.Equals("ClnClkOut") ||
                    ident.Equals("TrigOut") ||
                    ident.StartsWith("SysOut") ||
                    ident.StartsWith("SysIn") ||
                    ident.Equals("ElectIdleIn"))
                {
                    // Names handled by other module types get a message naming this type, unlike
                    // unknown names below; a single such entry aborts the whole call.
                    throw new System.Exception($"Channel type '{channelIdentifier}' is not supported by module type 'M8051A'");
                }
                else
                {
                    throw new System.Exception($"Unknown channel type '{channelIdentifier}'");
                }
            }
            return channels;
        }

        internal override IEnumerable<CyroDexChannel> GetActiveChannels(List<CyroDexChannel> allChannels)
        {
            List<CyroDexChannel> activeChannels = new List<CyroDexChannel>();

            // Mux module has no channels at all if enabled (both generator and analyzer channels get hidden)
            bool isMuxModuleEnabled = System.IsMuxModuleEnabled();

            foreach (CyroDexChannel channel in allChannels)
            {
                // The mux state is read once before the loop; while it is enabled the result is
                // empty, otherwise channels whose identifier begins with this module's identifier
                // are kept.
                if(channel.Identifier.StartsWith(Identifier) && !isMuxModuleEnabled)
                    activeChannels.Add(channel);
            }

            return activeChannels;
        }

        public override bool IsOptionInstalled(M8000OptionE option)
        {
            // No invalid-option check comes first here, so a demo or calibration license makes
            // every option, InterferenceSources included, read as installed.
            if (HasDemoOrCalLicense())
            {
                return true;
            }
            switch (option)
            {
                case M8000OptionE.Generator8G:
                    // G16 or C16 also enable 8G generation; options {C16} give true for both
                    // Generator8G and Generator16G.
                    return AvailableOptions.Contains("G08") || AvailableOptions.Contains("C08") || AvailableOptions.Contains("G16") || AvailableOptions.Contains("C16");
                case M8000OptionE.Generator16G:
                    return AvailableOptions.Contains("G16") || AvailableOptions.Contains("U16") || AvailableOptions.Contains("C16");
                case M8000OptionE.Generator32G:
                    return AvailableOptions.Contains("G32");
                case M8000OptionE.Analyzer8G:
                    return AvailableOptions.Contains("C08") || AvailableOptions.Contains("C16") || AvailableOptions.Contains("UED");
                case M8000OptionE.Analyzer16G:
                    // C16 alone suffices; otherwise UED must come with G16 or U16, so {UED,U16}
                    // gives true and {UED} alone gives false.
                    return AvailableOptions.Contains("C16") || (AvailableOptions.Contains("UED") && (AvailableOptions.Contains("G16") || AvailableOptions.Contains("U16")));
                case M8000OptionE.Analyzer32G:
                    return AvailableOptions.Contains("A32");
                case M8000OptionE.SecondGeneratorChannel:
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
                    return AvailableOptions.Contains("0S1") || AvailableOptions.Contains("US1") || AvailableOptions.Contains("0S4") || AvailableOptions.Contains("US4");
                case M8000OptionE.SerFer:
                    return AvailableOptions.Contains("0S2") || AvailableOptions.Contains("US2");
                case M8000OptionE.AnalyzerEqualization:
                    return AvailableOptions.Contains("0A3") || AvailableOptions.Contains("UA3");
                case M8000OptionE.InteractiveLinkTrainingUSB:
                    return AvailableOptions.Contains("0S3") || AvailableOptions.Contains("US3");
                case M8000OptionE.InteractiveLinkTrainingPCIe4:
                    // True with 0S4 or US4, or with U14 together with 0S1 or US1; {0S1,U14} gives
                    // true, {0S1} alone gives false.
                    return AvailableOptions.Contains("0S4") || AvailableOptions.Contains("US4") || (AvailableOptions.Contains("0S1") && AvailableOptions.Contains("U14")) || (AvailableOptions.Contains("US1") && AvailableOptions.Contains("U14"));
                default:
                    // Options with no case, such as AlignFilteringSataSas or the PAM4 generator
                    // options, read as not installed without a license.
                    return false;
            }
        }
    }
}
