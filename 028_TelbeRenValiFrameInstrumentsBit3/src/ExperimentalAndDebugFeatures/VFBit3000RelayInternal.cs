/*
 * Debug and type queries for relay channels, sent through the relay's Parent. Only
 * SetModuleLedMode addresses a module by halving the channel index; the other methods use the
 * channel index itself.
 */
namespace TelbeRen.ValiFrame.Instruments.Bit3000.ExperimentalAndDebugFeatures
{
    public static class VFBit3000RelayInternal
    {
        public enum LedModeE
        {
            FIRMware,
            FEEDback,
            DRIVer
        }

        public enum RelaySequencerModeE
        {
            TOGGle,
            DIRect
        }

        public static void SetModuleLedMode(this VFBit3000Relay relay, LedModeE ledMode)
        {
            // Integer division sends relays 4 and 5 both to REL2, and the mode goes out by member
            // name, for example 'FEEDback'.
            int num = relay.ChannelIndex / 2;
            relay.Parent.SendCommand(":DEB:REL" + num + ":LED:MODE " + ledMode);
        }

        public static void SetLeds(this VFBit3000Relay relay, bool led1, bool led2)
        {
            // Two 1/0 values follow, in the order led1, led2.
            relay.Parent.SendCommand(":DEB:REL" + relay.ChannelIndex + ":LED:PATH " + (led1 ? "1" : "0") + "," + (led2 ? "1" : "0"));
        }

        public static void UseIndicators(this VFBit3000Relay relay, bool useIndicators)
        {
            relay.Parent.SendCommand(":DEB:REL" + relay.ChannelIndex + ":FEED " + (useIndicators ? "1" : "0"));
        }

        public static void MapToSequencer(this VFBit3000Relay relay, int sequencerChannel, RelaySequencerModeE mode)
        {
            // Channel 3, sequencer channel 1 and TOGGle give ':DEB:REL3:SEQ 1,TOGGle'.
            relay.Parent.SendCommand(string.Format(":DEB:REL{0}:SEQ {1},{2}", relay.ChannelIndex, sequencerChannel, mode));
        }

        public static string GetRelayType(this VFBit3000Relay relay)
        {
            return relay.Parent.QueryString(string.Format(":REL{0}:RTYPE?", relay.ChannelIndex));
        }

        public static double GetRelayBandwidthHz(this VFBit3000Relay relay)
        {
            return relay.Parent.QueryDouble("Relay Bandwidth", string.Format(":REL{0}:BAND?", relay.ChannelIndex));
        }
    }
}
