/*
 * Describes a module type that accepts no options and builds data-input and data-output channels
 * from bare channel names, rejecting any other name. The static members give offline strings for a
 * module identifier. OfflineInformationDetails gives fixed JSON text with the identifier
 * substituted.
 */
using System.Collections;
using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Function and user interface for blocks of type M8047A.
    /// </summary>
    public class M8047AModule : M8000Module
    {
        public static (string,string) GetOfflineOptionsAndIdentifiers(string moduleIdentifier)
        {
            // Options come first in the tuple; for "M1" the identifiers are
            // "M1.DataIn,M1.DataOut".
            return (GetOfflineOptions(moduleIdentifier), GetOfflineIdentifiers(moduleIdentifier));
        }

        private static string GetOfflineOptions(string identifier)
        {
            // Only the product number is listed, with no option codes.
            return MakeOfflineOptions(identifier, "M8047A");
        }

        private static string GetOfflineIdentifiers(string moduleIdentifier)
        {
            return $"{moduleIdentifier}.DataIn,{moduleIdentifier}.DataOut";
        }

        protected override string OfflineInformationDetails => $@"{{""Identifier"":""ModuleID"",""ProductNumber"":""M8047A"",""Connection"":""Online"",""Options"":[],""FriendlyName"":""M8047A PCIe Re-driver"",""SerialNumber"":""MY00000003"",""VisaResource"":""USB0::0x2A8D::0xAB01::MY00000003::0::INSTR"",""SoftwareVersion"":""1.01"",""Subcomponents"":[]}}".Replace("ModuleID", Identifier);

        public M8047AModule(CyroDex system, string identifier, IEnumerable<string> availableOptions, IEnumerable<string> channelIdentifiers)
            : base("M8047A", system, identifier, availableOptions, channelIdentifiers) {}

        /// <summary>
        /// No demo or calibration license check is made, so every option reads as not installed.
        /// </summary>
        public override bool IsOptionInstalled(M8000OptionE option)
        {
            // This module does not support any options
            return false;
        }

        /// <summary>
        /// Written as an iterator, so channels are built only when the result is enumerated and
        /// each enumeration builds new channel objects. An unknown name throws at that point, after
        /// earlier channels have already been yielded.
        /// </summary>
        internal override IEnumerable<CyroDexChannel> CreateChannels(IEnumerable<string> channelIdentifiers)
        {
            foreach (var ident in channelIdentifiers)
            {
                var channelIdentifier = this.Identifier + "." + ident;

                if (ident.StartsWith("DataIn"))
                {
                    yield return new M8047ADataInChannel(this, channelIdentifier);
                }
                else if (ident.StartsWith("DataOut"))
                {
                    yield return new M8047ADataOutChannel(this, channelIdentifier);
                }
                else
                {
                    throw new System.Exception($"Unknown channel type '{channelIdentifier}'");
                }
            }
        }

    }
}
