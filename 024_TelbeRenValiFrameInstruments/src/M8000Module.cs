using TelbeRen.ValiFrame.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;

namespace TelbeRen.ValiFrame.Instruments
{
    using TelbeRen.ValiFrame.Base;

    public abstract class M8000Module
    {
        /// <summary>
        /// Name of the module. Eg. 'M8041A'
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The system object
        /// </summary>
        public CyroDex System { get; }

        /// <summary>
        /// The identifier of this module (eg. M1, M2..)
        /// </summary>
        public string Identifier { get; }

        /// <summary>
        /// Returns the options of this module.
        /// </summary>
        protected IEnumerable<string> AvailableOptions { get; }

        /// <summary>
        /// Get the channels within this module.
        /// </summary>
        public IEnumerable<CyroDexChannel> Channels { get; }

        public virtual bool BoundSequenceCanBeRestarted { get => true; }

        protected string SystemInformationDetails => ScpiQueryWithIdentifier.GetInstance<string>(System, Identifier, ":SYST:INF:DET:JSON", OfflineInformationDetails)();

        protected abstract string OfflineInformationDetails { get; }

        /// <param name="name">Full name of instrument</param>
        /// <param name="system">Main System object</param>
        /// <param name="identifier">Module identifier: M1, M2...</param>
        /// <param name="availableOptions">Available options for this module</param>
        /// <param name="channelIdentifiers">Available child channels</param>
        public M8000Module(string name, CyroDex system, string identifier,
            IEnumerable<string> availableOptions, IEnumerable<string> channelIdentifiers)
        {
            Name = name;
            System = system;
            Identifier = identifier;
            AvailableOptions = availableOptions;
            Channels = CreateChannels(channelIdentifiers);
        }

        protected bool HasDemoOrCalLicense()
        {
            return AvailableOptions.Contains("DEM") || AvailableOptions.Contains("CAL");
        }

        internal static string MakeOfflineOptions(string moduleIndentifier, string options)
        {
            return "(" + moduleIndentifier + "-" + options + ")";
        }

        /// <summary>
        /// Log the module name, indentifier, and options, to both file and console
        /// </summary>
        internal void LogModuleIdentityAndOptions()
        {
            VFLogger.Instance.Internal("M8000 module " + Identifier + " is " + Name + ".");
            VFLogger.Instance.Internal("Installed options for " + Identifier + ": " + GetOptionsAsString());
        }

        private string GetOptionsAsString()
        {
            return string.Join(",", AvailableOptions);
        }

        /// <summary>Returns if the module has a specific option.</summary>
        public abstract bool IsOptionInstalled(M8000OptionE option);

        /// <summary>Returns all channels for this module that are part of the current export.</summary>
        /// <param name="allChannels">List of all channels, both active and not.</param>
        internal virtual IEnumerable<CyroDexChannel> GetActiveChannels(List<CyroDexChannel> allChannels)
        {
            return allChannels.Where(channel => channel.Identifier.StartsWith(Identifier));
        }

        internal virtual IEnumerable<CyroDexChannel> CreateChannels(IEnumerable<string> channelIdentifiers)
        {
            return new List<CyroDexChannel>();
        }

        internal string GetChannelSerialNumber(string channelIdentifier)
        {
            var channel = Channels.SingleOrDefault(c => c.Identifier == channelIdentifier);
            if (channel == null)
            {
                return string.Empty;
            }
            var sn = channel.CombineModuleAndSubmoduleForChannel().Select(module => module.SerialNumber).Where(s => !s.IsNullOrEmpty());
            return string.Join(",", sn);
        }

        internal M8000ModuleInformation ModuleInformation
        {
            get
            {
                return M8000ModuleInformation.FromM8000JsonModuleInformation(SystemInformationDetails);
            }
        }

        /// <summary>
        /// Instruct the main instrument to begin the transaction
        /// </summary>
        public void BeginTransaction()
        {
            System.BeginTransaction();
        }

        /// <summary>
        /// Instruct the main instrument to clear the transaction
        /// </summary>
        public void ClearTransaction()
        {
            ((VFBaseInstrument)System).Clear();
        }

        /// <summary>
        /// Instruct the main instrument to execute the transaction
        /// </summary>
        public void ExecuteTransaction()
        {
            System.ExecuteTransaction();
        }

        /// <summary>
        /// Instruct the main instrument to check if the transaction is active
        /// </summary>
        public bool IsTransactionActive()
        {
            return System.IsTransactionActive();
        }
    }
}
