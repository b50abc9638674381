/*
 * Describes an M8009A module. It supplies fixed option, channel-name and JSON information text for
 * offline use, and answers option queries from the installed option codes. It also turns channel
 * names into channel objects when the base constructor calls CreateChannels.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8009AModule : M8000Module
    {
        /// <summary>
        /// Returns the option text and the channel list text together. For identifier M1 the first
        /// item is "(M1-M8009A,0G3,0G6,UG3,UG6)" and the second starts "M1.System,M1.RefClkOut".
        /// </summary>
        public static (string, string) GetOfflineOptionsAndIdentifiers(string moduleIdentifier)
        {
            return (GetOfflineOptions(moduleIdentifier), GetOfflineIdentifiers(moduleIdentifier));
        }

        private static string GetOfflineOptions(string indentifier)
        {
            return MakeOfflineOptions(indentifier, "M8009A,0G3,0G6,UG3,UG6");
        }

        private static string GetOfflineIdentifiers(string moduleIdentifier)
        {
            return moduleIdentifier + ".System,"
                 + moduleIdentifier + ".RefClkOut,"
                 + moduleIdentifier + ".ClkGen,"
                 + moduleIdentifier + ".ChClkOut1,"
                 + moduleIdentifier + ".RefClkOut16G,"
                 + moduleIdentifier + ".ChClkOut2,"
                 + moduleIdentifier + ".ClkOut16G";
        }

        protected override string OfflineInformationDetails
        {
            get
            {
                // The ModuleID placeholder is replaced with this module's identifier, so the
                // parsed information reports the real identifier.
                return "{\"Identifier\":\"ModuleID\",\"ProductNumber\":\"M8009A\",\"Connection\":\"Online\",\"Options\":[\"DEM\",\"0G3\",\"0G6\",\"UG3\",\"UG6\"],\"FriendlyName\":\"4 - 60 GHz Clock Generator with Jitter Modulation\",\"SerialNumber\":\"MY62400068\",\"VisaResource\":\"USB-PXI0::5564::4991::6&77BC21E&0&1-1::INSTR\",\"SoftwareVersion\":\"1.5.230.4\",\"Subcomponents\":[]}"
                    .Replace("ModuleID", Identifier);
            }
        }

        public M8009AModule(CyroDex system, string identifier, IEnumerable<string> availableOptions, IEnumerable<string> channelIdentifiers)
            : base("M8009A", system, identifier, availableOptions, channelIdentifiers)
        {
        }

        public override bool IsOptionInstalled(M8000OptionE option)
        {
            // A DEM or CAL option makes every option query return true, including options that
            // have no case below.
            if (HasDemoOrCalLicense())
            {
                return true;
            }

            switch (option)
            {
                case M8000OptionE.JitterSources:
                    // Either code enables the feature. With options {"UG3"}, JitterSources is true
                    // and ClockMultiplier is false.
                    return AvailableOptions.Contains("0G3") || AvailableOptions.Contains("UG3");

                case M8000OptionE.ClockMultiplier:
                    return AvailableOptions.Contains("0G6") || AvailableOptions.Contains("UG6");

                default:
                    return false;
            }
        }

        internal override IEnumerable<CyroDexChannel> CreateChannels(IEnumerable<string> channelIdentifiers)
        {
            var channels = new List<CyroDexChannel>();
            foreach (var channelIdentifier in channelIdentifiers)
            {
                // Names are joined to the module identifier with a dot. For module M1 and name
                // ClkGen, the channel identifier becomes M1.ClkGen.
                var identifier = Identifier + "." + channelIdentifier;

                if (channelIdentifier.Equals("System"))
                {
                    channels.Add(new M8009ASystemChannel(this, identifier));
                }
                else if (channelIdentifier.Equals("ClkGen"))
                {
                    channels.Add(new M8009AClkGenChannel(this, identifier));
                }
                else if (channelIdentifier.StartsWith("ChClkOut"))
                {
                    // Skip for now
                }
                else if (channelIdentifier.StartsWith("ClkOut16G"))
                {
                    // The prefix tests run in order. RefClkOut16G does not start with ClkOut16G,
                    // so it falls through to the RefClkOut branch and produces no channel.
                    channels.Add(new M8009AClkOut16GChannel(this, identifier));
                }
                else if (channelIdentifier.StartsWith("ClkOut32G"))
                {
                    // Skip for now
                }
                else if (channelIdentifier.StartsWith("RefClkOut"))
                {
                    // Skip for now
                }
                else
                {
                    // Any other name throws. Because this runs inside the base constructor, the
                    // whole module construction fails.
                    throw new ArgumentException($"Unknown channel type '{identifier}'");
                }
            }
            return channels;
        }
    }
}
