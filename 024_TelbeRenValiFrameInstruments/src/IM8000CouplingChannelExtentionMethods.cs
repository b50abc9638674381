/*
 * Extension methods that choose and apply the coupling mode of a noise-module channel from its
 * data-out number and from how many coupling channels in the system share its module identifier.
 * EnableChannelCoupling and GetChannelCouplingCandidate follow the same scheme: with two channels,
 * 1 pairs with 4; with four channels, 1 pairs with 2 and 3 pairs with 4.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    using System;
    using System.Linq;

    /// <summary>
    /// IM8000CouplingChannelExtentionMethods provides helper functionalities for IM8000CouplingChannel derived channels
    /// </summary>
    public static class IM8000CouplingChannelExtentionMethods
    {
        /// <summary>
        /// Enables the channel coupling for the channel based on IM8000CouplingChannel (IM8000SingleNoiseScpiChannel)
        /// </summary>
        /// <param name="channel">IM8000CouplingChannel object</param>
        public static void EnableChannelCoupling(this IM8000CouplingChannel channel)
        {
            // A disconnected channel is left untouched and no error is raised.
            if(!channel.Connected)
            {
                return;
            }
            var _ModuleIdentifier = channel.CouplingModule.Identifier;
            var parentChannel = (channel as CyroDexChannel).System.GetAllChannels<IM8000CouplingChannel>();
            var connectedUnown = parentChannel.Where(x => x.Identifier.Contains(_ModuleIdentifier));
            int connectedCnt = connectedUnown.ToList().Count;
            var chNumber = GetChannelNumber(channel);
            var ret_value = M8000MultiChannelCouplingE.NONe;
            // Exactly two siblings selects pair mode, where only channels 1 and 4 get ONEF; any
            // other count falls into the quad branch.
            if (connectedCnt == 2)
            {
                if(chNumber==1 || chNumber == 4)
                {
                    ret_value = M8000MultiChannelCouplingE.ONEF;
                }
            }
            else
            {
                // Example: channel 2 gets ONET and channel 3 gets THR; numbers above 4 keep NONe.
                if (chNumber == 1 || chNumber == 2)
                {
                    ret_value = M8000MultiChannelCouplingE.ONET;
                }
                if(chNumber == 3 || chNumber == 4)
                {
                    ret_value = M8000MultiChannelCouplingE.THR;
                }
            }
            // NONe means no rule matched, such as channel 2 of a two-channel module, and it is
            // reported as an exception instead of disabling coupling.
            if (ret_value != M8000MultiChannelCouplingE.NONe)
            {
                // Writes only when the instrument holds a different coupling.
                if(channel.ChannelCoupling.Get() != ret_value)
                {
                    channel.ChannelCoupling.Set(ret_value);
                }
            }
            else
            {
                throw new NotSupportedException($"Not supported channel number {chNumber} for noise module");
            }
        }

        /// <summary>
        /// Disables the channel coupling for the channel based on IM8000CouplingChannel (IM8000SingleNoiseScpiChannel)
        /// </summary>
        /// <param name="channel">IM8000CouplingChannel object</param>
        public static void DisableChannelCoupling(this IM8000CouplingChannel channel)
        {
            channel.ChannelCoupling.Set(M8000MultiChannelCouplingE.NONe);
        }

        /// <summary>
        /// Returns the counterpart / coupling pair channel object to have independence to instrument wiring / slot numbers
        /// Currently the code only supports devices connected either in pairs or quads.
        /// We do not support such cases as 2 one coupling, 2 no coupling
        /// </summary>
        /// <param name="channel">IM8000CouplingChannel object</param>
        /// <returns>returns the counterpart / coupling pair channel object</returns>
        public static IM8000CouplingChannel GetCoupleChannelCandidate(this IM8000CouplingChannel channel)
        {
            // A null candidate stays null; a returned channel that does not implement
            // IM8000CouplingChannel makes the cast throw.
            return (IM8000CouplingChannel)GetChannelCouplingCandidate(channel);
        }

        public static int GetChannelNumber(this IM8000CouplingChannel channel)
        {
            // Takes the text after the first dot, strips DataOut and parses the rest, so an
            // identifier like M.DataOut3 yields 3.
            return int.Parse(channel.Identifier.Split('.')[1].Replace("DataOut", ""));
        }

        public static CyroDexChannel GetChannelCouplingCandidate(this IM8000CouplingChannel channel)
        {
            if (channel == null)
            {
                return null;
            }
            // Only the last character of the remainder is parsed, so channel numbers are single
            // digits.
            var _Identifier = channel.Identifier.Replace(channel.CouplingModule.Identifier, "");
            var connected = channel.CouplingModule.System.GetAllChannels<IM8000CouplingChannel>();
            // Siblings are counted by identifier prefix here, while EnableChannelCoupling matches
            // them with Contains.
            var connectedCnt = connected.Count(c => c.Identifier.StartsWith(channel.CouplingModule.Identifier));
            var chNumber = int.Parse(_Identifier.Last().ToString());
            // Pair case: channel 1 maps to 4 and any other number maps to 1.
            if(connectedCnt == 2)
            {
                if(chNumber == 1)
                {
                    return channel.CouplingModule.GetDataOutChannel(4);
                }
                else
                {
                    return channel.CouplingModule.GetDataOutChannel(1);
                }
            }
            else if(connectedCnt == 4)
            {
                switch(chNumber)
                {
                    case 1:
                        return channel.CouplingModule.GetDataOutChannel(2);
                    case 2:
                        return channel.CouplingModule.GetDataOutChannel(1);
                    case 3:
                        return channel.CouplingModule.GetDataOutChannel(4);
                    case 4:
                        return channel.CouplingModule.GetDataOutChannel(3);
                    default:
                        break;
                }
            }
            // Reached for sibling counts other than two or four, and for quad channel numbers
            // outside 1 to 4.
            return null;
        }

        /// <summary>
        /// Writes unconditionally, unlike EnableChannelCoupling, which checks the connection and
        /// the current value first.
        /// </summary>
        public static void SetChannelCoupling(this IM8000CouplingChannel channel, M8000MultiChannelCouplingE coupling)
        {
            channel.ChannelCoupling.Set(coupling);
        }
    }
}
