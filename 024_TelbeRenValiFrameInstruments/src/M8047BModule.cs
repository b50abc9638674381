/*
 * Describes a module type that reports no installed options and builds data-input and data-output
 * channels from bare channel names, failing on any other name. The static members give offline
 * option and identifier strings for a module identifier. OfflineInformationDetails fills the
 * module's Identifier into fixed JSON text.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Function and user interface for blocks of type M8047B.
    /// </summary>
    public class M8047BModule : M8000Module
    {
        public static (string, string) GetOfflineOptionsAndIdentifiers(string moduleIdentifier)
        {
            // The tuple holds the options string and then the identifiers; module "M1" gives
            // identifiers "M1.DataIn,M1.DataOut".
            return (GetOfflineOptions(moduleIdentifier), GetOfflineIdentifiers(moduleIdentifier));
        }

        private static string GetOfflineOptions(string identifier)
        {
            // The list holds just the product number and no option codes.
            return MakeOfflineOptions(identifier, "M8047B");
        }

        private static string GetOfflineIdentifiers(string moduleIdentifier)
        {
            return $"{moduleIdentifier}.DataIn,{moduleIdentifier}.DataOut";
        }

        protected override string OfflineInformationDetails => $@"{{""Identifier"":""ModuleID"",""ProductNumber"":""M8047B"",""Connection"":""Online"",""Options"":[],""FriendlyName"":""M8047B PCIe Re-driver"",""SerialNumber"":""XX01234567"",""VisaResource"":""USB0::0x2A8D::0x0604::XX01234567::0::INSTR"",""SoftwareVersion"":""1.01"",""Subcomponents"":[]}}".Replace("ModuleID", Identifier);

        public M8047BModule(CyroDex system, string identifier, IEnumerable<string> availableOptions, IEnumerable<string> channelIdentifiers)
            : base("M8047B", system, identifier, availableOptions, channelIdentifiers) {}

        /// <summary>
        /// Unlike other module types, no license check precedes the result, so even a demo or
        /// calibration license enables nothing.
        /// </summary>
        public override bool IsOptionInstalled(M8000OptionE option)
        {
            // This module does not support any options
            return false;
        }

        /// <summary>
        /// Runs lazily as an iterator: nothing is built until enumeration, repeated enumeration
        /// builds fresh channel objects, and an unrecognised name throws mid-enumeration once the
        /// earlier channels have been yielded.
        /// </summary>
        internal override IEnumerable<CyroDexChannel> CreateChannels(IEnumerable<string> channelIdentifiers)
        {
            foreach (var ident in channelIdentifiers)
            {
                var channelIdentifier = this.Identifier + "." + ident;

                if (ident.StartsWith("DataIn"))
                {
                    yield return new M8047BDataInChannel(this, channelIdentifier);
                }
                else if (ident.StartsWith("DataOut"))
                {
                    yield return new M8047BDataOutChannel(this, channelIdentifier);
                }
                else
                {
                    throw new Exception($"Unknown channel type '{channelIdentifier}'");
                }
            }
        }
    }
}
