/*
 * Describes one module type to the CyroDex system. The static members supply an offline option
 * list and a channel identifier list for a given module identifier. An instance builds data-input
 * channels from bare channel names, maps option enum values onto the option code strings held in
 * AvailableOptions, and limits the active channels to its own. CreateChannels calls
 * IsOptionInstalled to decide whether a second data input is built, so the option rules govern
 * which channels exist. OfflineInformationDetails gives fixed JSON text whose identifier field is
 * filled with this instance's Identifier.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8046AModule : M8000Module, IM8000Pam4Module, ITransaction, IM8000Pam3Module
    {
        /// <summary>
        /// Returns both offline strings in one tuple, options first; for identifier "M1" the second
        /// item is "M1.DataIn,M1.CtrlOutA,M1.CtrlInA".
        /// </summary>
        public static (string, string) GetOfflineOptionsAndIdentifiers(string moduleIdentifier)
        {
            return (GetOfflineOptions(moduleIdentifier), GetOfflineIdentifiers(moduleIdentifier));
        }

        private static string GetOfflineOptions(string identifier)
        {
            // The first entry of the comma-separated list is the product number, followed by the
            // option codes this type reports offline.
            return MakeOfflineOptions(identifier, "M8046A,A32,A64,0A3,0A4,0P3,0P6,0A9,0S1,0S2,U64,UA3,UA4,UA5,UP3,UP6,UA9,US1,US2,ON1,UN1");
        }

        private static string GetOfflineIdentifiers(string moduleIdentifier)
        {
            return $"{moduleIdentifier}.DataIn,{moduleIdentifier}.CtrlOutA,{moduleIdentifier}.CtrlInA";
        }

        /// <summary>
        /// In this verbatim interpolated string, doubled braces and doubled quotes become literal
        /// ones, giving JSON text; the "ModuleID" placeholder is then replaced by Identifier.
        /// </summary>
        protected override string OfflineInformationDetails => $@"{{""Identifier"":""ModuleID"",""ProductNumber"":""M8046A"",""Connection"":""Offline"",""Options"":[""A32"",""A64"",""0A3"",""0A4"",""0A5"",""0P3"",""0P6"",""0S1"",""0S2"",""0S3"",""0S4"",""0S6"",""U64"",""UA3"",""UA4"",""UA5"",""UP3"",""UP6"",""US1"",""US2"",""US3"",""US4"",""US6"",""0G6"",""ON1"",""UN1""],""FriendlyName"":""M8046A 64GBd Error Analyzer"",""SerialNumber"":""DE5250000003"",""VisaResource"":""OFFLINE::211::INSTR"",""SoftwareVersion"":""7.5.700.8"",""Subcomponents"":[]}}".Replace("ModuleID", Identifier);

        public M8046AModule(CyroDex system, string identifier, IEnumerable<string> availableOptions, IEnumerable<string> channelIdentifiers)
            : base("M8046A", system, identifier, availableOptions, channelIdentifiers) {}

        internal override IEnumerable<CyroDexChannel> CreateChannels(IEnumerable<string> channelIdentifiers)
        {
            var channels = new List<CyroDexChannel>();
            foreach (var ident in channelIdentifiers)
            {
                // Channel identifiers are qualified with the module identifier, e.g. ident
                // "DataIn" on module "M1" gives "M1.DataIn".
                var channelIdentifier = this.Identifier + "." + ident;

                // unknown channel types are ignored as they may exist on other module types
                if (ident.StartsWith("DataIn"))
                {
                    // Any DataIn name not ending in DataIn2 is always added; DataIn2 is added only
                    // when IsOptionInstalled reports the second analyzer channel option.
                    if(!ident.EndsWith("DataIn2") || IsOptionInstalled(M8000OptionE.SecondAnalyzerChannel))
                        channels.Add(new M8046ADataInChannel(this, channelIdentifier));
                }
            }
            return channels;
        }

        public override bool IsOptionInstalled(M8000OptionE option)
        {
            // Checked before the license test, so InterferenceSources stays false even with a demo
            // or calibration license.
            if (IsInvalidOption(option))
            {
                return false;
            }
            // Every other option, including those with no case below, counts as installed under a
            // demo or calibration license.
            if (HasDemoOrCalLicense())
            {
                return true;
            }
            switch (option)
            {
                // All three analyzer rates share one rule: any of A32, A64 or U64 enables each of
                // them.
                case M8000OptionE.Analyzer8G:
                case M8000OptionE.Analyzer16G:
                case M8000OptionE.Analyzer32G:
                    return AvailableOptions.Contains("A32") || AvailableOptions.Contains("A64") || AvailableOptions.Contains("U64");
                case M8000OptionE.InteractiveLinkTrainingPCIe:
                case M8000OptionE.InteractiveLinkTrainingPCIe4:
                case M8000OptionE.InteractiveLinkTrainingPCIe5:
                    return AvailableOptions.Contains("0S1") || AvailableOptions.Contains("US1");
                case M8000OptionE.InteractiveLinkTrainingPCIe6:
                    return AvailableOptions.Contains("0N1") || AvailableOptions.Contains("UN1");
                case M8000OptionE.InteractiveLinkTrainingUSB:
                    return AvailableOptions.Contains("0S3") || AvailableOptions.Contains("US3") || AvailableOptions.Contains("0S4") || AvailableOptions.Contains("US4");
                case M8000OptionE.SerFer:
                    return AvailableOptions.Contains("0S2") || AvailableOptions.Contains("US2");
                case M8000OptionE.AnalyzerEqualization:
                    // Unlike the 32-to-64 case below, A32 alone enables this; options {A32} give
                    // true here and false for AnalyzerEqualization32Gto64G.
                    return AvailableOptions.Contains("0A3") || AvailableOptions.Contains("UA3") || AvailableOptions.Contains("A32");
                case M8000OptionE.AnalyzerEqualization32Gto64G:
                    return AvailableOptions.Contains("0A3") || AvailableOptions.Contains("UA3");
                case M8000OptionE.ClockRecovery:
                    return AvailableOptions.Contains("0A4") || AvailableOptions.Contains("UA4") || AvailableOptions.Contains("0A5") || AvailableOptions.Contains("UA5");
                case M8000OptionE.GeneratorPam4_32G:
                    return AvailableOptions.Contains("0P3") || AvailableOptions.Contains("UP3");
                case M8000OptionE.GeneratorPam4_64G:
                    return AvailableOptions.Contains("0P6") || AvailableOptions.Contains("UP6");
                case M8000OptionE.AlignFilteringSataSas:
                    return AvailableOptions.Contains("0S6") || AvailableOptions.Contains("US6");
                default:
                    // Options without a case read as not installed unless the license check above
                    // already returned true.
                    return false;
            }
        }

        /// <summary>
        /// Only InterferenceSources is treated as invalid; every other value returns false.
        /// </summary>
        internal static bool IsInvalidOption(M8000OptionE option)
        {
            if(option == M8000OptionE.InterferenceSources)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps channels whose identifier begins with this module's identifier, the prefix added
        /// in CreateChannels, and returns a new list rather than a lazy query.
        /// </summary>
        internal override IEnumerable<CyroDexChannel> GetActiveChannels(List<CyroDexChannel> allChannels)
        {
            // this module has only this module's channels - no mux channels under any circumstances
            return allChannels.Where(channel => channel.Identifier.StartsWith(Identifier)).ToList();
        }
    }
}
