/*
 * Base for M819xA AWG modules that decides which data-out channels are active from the installed
 * options. GetActiveChannels keeps the channels whose identifier starts with this module's
 * identifier, then checks options '004' and '002': four channels keep the whole list, two channels
 * drop DataOut2 and DataOut3, and neither option throws. When both options are present the user is
 * asked once per instance, and a Yes or No answer is stored for later calls. The system channel
 * and numbered data-out channels are found by searching all channels of the system by identifier
 * prefix and suffix.
 */
using System.Collections.Generic;
using System.Linq;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.UserInteraction;
using UserInteraction = TelbeRen.ValiFrame.Base.UserInteraction;

namespace TelbeRen.ValiFrame.Instruments
{
    public abstract class M819xAModule : M8000Module
    {
        /// <summary>
        /// Together these make the dialog appear at most once per instance; m_NumberOfChannels
        /// stays 0 until the user answers Yes or No.
        /// </summary>
        private bool m_NumberOfChannelsAlreadyQueriedFromUser;
        private int m_NumberOfChannels;

        public abstract IInstrumentParameter<M8000MemoryConfigurationE> MemoryConfiguration { get; }

        /// <summary>
        /// Single throws unless exactly one system channel has an identifier starting with this
        /// module's identifier.
        /// </summary>
        public M819xASystemChannel SystemChannel => System.GetAllChannels<M819xASystemChannel>().Single(channel => channel.Identifier.StartsWith(Identifier));

        /// <summary>
        /// These modules never report an M8000 option as installed and never allow a bound sequence
        /// to be restarted.
        /// </summary>
        public override bool IsOptionInstalled(M8000OptionE option) => false;
        public override bool BoundSequenceCanBeRestarted => false;

        internal M819xAModule(string name, CyroDex system, string identifier, IEnumerable<string> availableOptions, IEnumerable<string> channelIdentifiers)
            : base(name, system, identifier, availableOptions, channelIdentifiers)
        {
        }

        internal override IEnumerable<CyroDexChannel> GetActiveChannels(List<CyroDexChannel> allChannels)
        {
            // ToList makes a new list, so the removals below do not change allChannels.
            var channels = allChannels.Where(channel=>channel.Identifier.StartsWith(Identifier)).ToList();

            var isFourChannelAwg = IsFourChannelAwg();
            var isTwoChannelAwg = IsTwoChannelAwg();
            if (isFourChannelAwg && isTwoChannelAwg)
            {
                var result = UserInteraction.ResultE.Cancel;
                // On later calls result stays Cancel, so the branches below fall back to the
                // stored m_NumberOfChannels. If the first answer was Cancel, that value is still 0
                // and every later call throws without asking again.
                if (!m_NumberOfChannelsAlreadyQueriedFromUser)
                {
                    result = Services.UserInteraction.ShowMessage("M8070 Demo License Detected.\n" +
                                                                  "When your AWG is a 4 channel model press YES.\n" +
                                                                  "When your AWG is a 2 channel model press NO.\n" +
                                                                  "Else press CANCEL.", "Is Four Channel AWG?",
                                                                  UserInteraction.OptionsE.YesNoCancel,
                                                                  UserInteraction.IconE.Question,
                                                                  UserInteraction.DefaultOptionE.Button1);
                    m_NumberOfChannelsAlreadyQueriedFromUser = true;
                }
                // Example: the user pressed No on an earlier call, so m_NumberOfChannels is 2 and
                // result is Cancel now; this test fails and the next one selects two channels.
                if (result == UserInteraction.ResultE.Yes || m_NumberOfChannels == 4)
                {
                    isFourChannelAwg = true;
                    isTwoChannelAwg = false;
                    m_NumberOfChannels = 4;
                }
                else if (result == UserInteraction.ResultE.No || m_NumberOfChannels == 2)
                {
                    isFourChannelAwg = false;
                    isTwoChannelAwg = true;
                    m_NumberOfChannels = 2;
                }
                else
                {
                    throw new System.Exception("Number of AWG channels can not be determined");
                }
            }

            // Uses the flags from the options or as overridden above; a four-channel module
            // returns the filtered list unchanged.
            if (!isFourChannelAwg)
            {
                if (isTwoChannelAwg)
                    RemoveChannelTwoAndThree(channels);                
                else
                    throw new System.NotSupportedException("Unknown number of AWG Channels. Currently only four and two channels are supported.");
            }
            return channels;
        }

        private bool IsFourChannelAwg()
        {
            return AvailableOptions.Contains("004");
        }
        private bool IsTwoChannelAwg()
        {
            return AvailableOptions.Contains("002");
        }
        private static void RemoveChannelTwoAndThree(List<CyroDexChannel> channels)
        {
            // EndsWith on the full identifier, so 'M1.DataOut2' and 'M1.DataOut3' are removed
            // while 'M1.DataOut1' and 'M1.DataOut4' remain.
            channels.RemoveAll(channel => channel.Identifier.EndsWith("DataOut2"));
            channels.RemoveAll(channel => channel.Identifier.EndsWith("DataOut3"));
        }

        /// <summary>
        /// The number is appended to 'DataOut' and matched as a suffix, so 1 finds the channel
        /// ending in DataOut1; First throws when no channel of this module matches.
        /// </summary>
        public CyroDexChannel GetDataOutChannel(int channelNumber)
        {
            return System.GetAllChannels<CyroDexChannel>()
                .Where(channel => channel.Identifier.StartsWith(Identifier))
                .Where(channel => channel.Identifier.EndsWith($"DataOut{channelNumber}"))
                .First();
        }
    }
}
