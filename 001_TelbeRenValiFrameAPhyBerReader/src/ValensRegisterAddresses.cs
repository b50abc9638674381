/*
 * Computes the bus addresses of the per-channel receive counters and of the shared transmit and
 * BIST registers. Channel-specific counters are extension methods on ValensEvkChannelsE. Each adds
 * a fixed offset to that channel's base address, or picks a per-channel offset from the block
 * start. Shared registers come from parameterless methods that depend on no channel. An unknown
 * channel value throws: KeyNotFoundException from the dictionary lookup, or
 * InvalidEnumArgumentException from the switches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TelbeRen.ValiFrame.APhyBerReader
{
    using static System.FormattableString;

    internal static class ValensRegisterAddresses
    {
        /// <summary>
        /// Base address of each channel's counter block, to which the offset methods below add. The
        /// spacing between bases is not uniform (0x50000, then 0x20000 twice), so a base cannot be
        /// derived from the channel index.
        /// </summary>
        private static readonly Dictionary<ValensEvkChannelsE, uint> m_ChannelsAddresses = new Dictionary<ValensEvkChannelsE, uint>
            {
                { ValensEvkChannelsE.Channel0, 0x90014000 },
                { ValensEvkChannelsE.Channel1, 0x90064000 },
                { ValensEvkChannelsE.Channel2, 0x90084000 },
                { ValensEvkChannelsE.Channel3, 0x900A4000 }
            };

        /// <summary>
        /// Start of the MLPhy register block in the Rvr Valens register map.
        /// </summary>
        private const uint AddressStart = 0x90000000;

        public static uint TotalPacketCounterAddress(this ValensEvkChannelsE valensEvkChannel)
        {
            // For example, Channel1 gives 0x90064000 + 0x268 = 0x90064268.
            return m_ChannelsAddresses[valensEvkChannel] + 0x268;
        }

        public static uint TotalBitsCounterAddress(this ValensEvkChannelsE valensEvkChannel)
        {
            return m_ChannelsAddresses[valensEvkChannel] + 0x278;
        }

        public static uint BadCrcPacketsAddress(this ValensEvkChannelsE valensEvkChannel)
        {
            return m_ChannelsAddresses[valensEvkChannel] + 0x26C;
        }

        public static uint MissingCrcPacketsAddress(this ValensEvkChannelsE valensEvkChannel)
        {
            return m_ChannelsAddresses[valensEvkChannel] + 0x264;
        }

        /// <summary>
        /// PER is split over two 32-bit words at adjacent offsets 0x258 and 0x25C, so a caller
        /// reads both and combines them.
        /// </summary>
        public static uint PerLsbAddress(this ValensEvkChannelsE valensEvkChannel)
        {
            return m_ChannelsAddresses[valensEvkChannel] + 0x258;
        }
        public static uint PerMsbAddress(this ValensEvkChannelsE valensEvkChannel)
        {
            return m_ChannelsAddresses[valensEvkChannel] + 0x25C;
        }

        /// <summary>
        /// BER follows the same LSB/MSB pairing at 0x270 and 0x274.
        /// </summary>
        public static uint BerLsbAddress(this ValensEvkChannelsE valensEvkChannel)
        {
            return m_ChannelsAddresses[valensEvkChannel] + 0x270;
        }

        public static uint BerMsbAddress(this ValensEvkChannelsE valensEvkChannel)
        {
            return m_ChannelsAddresses[valensEvkChannel] + 0x274;
        }

        public static uint RxCounterClearAddress(this ValensEvkChannelsE valensEvkChannel)
        {
            return m_ChannelsAddresses[valensEvkChannel] + 0x280;
        }

        /// <summary>
        /// A single address shared by all channels, 0x90000000 + 0x59014 = 0x90059014.
        /// </summary>
        public static uint LinkQualityRegisterAddress()
        {
            return AddressStart + 0x59014;
        }

        /// <summary>
        /// Per-channel addresses here sit 0x800 apart from the block start rather than offset from
        /// the dictionary base. For example, Channel2 gives 0x90000000 + 0x5A230 = 0x9005A230.
        /// </summary>
        public static uint ErrorBitsLSBAddress(this ValensEvkChannelsE valensEvkChannel)
        {
            switch (valensEvkChannel)
            {
                case ValensEvkChannelsE.Channel0:
                    return AddressStart + 0x59230;
                case ValensEvkChannelsE.Channel1:
                    return AddressStart + 0x59A30;
                case ValensEvkChannelsE.Channel2:
                    return AddressStart + 0x5A230;
                case ValensEvkChannelsE.Channel3:
                    return AddressStart + 0x5AA30;
                default:
                    // Reached only for values outside the four declared channels, for example an
                    // integer cast to the enum.
                    throw new InvalidEnumArgumentException(nameof(valensEvkChannel), (int)valensEvkChannel, typeof(ValensEvkChannelsE));
            }
        }

        /// <summary>
        /// The MSB word lies below its LSB counterpart (0x1F4 versus 0x230 for Channel0), so the
        /// pair is not adjacent. Each channel again steps by 0x800.
        /// </summary>
        public static uint ErrorBitsMSBAddress(this ValensEvkChannelsE valensEvkChannel)
        {
            switch (valensEvkChannel)
            {
                case ValensEvkChannelsE.Channel0:
                    return AddressStart + 0x591F4;
                case ValensEvkChannelsE.Channel1:
                    return AddressStart + 0x599F4;
                case ValensEvkChannelsE.Channel2:
                    return AddressStart + 0x5A1F4;
                case ValensEvkChannelsE.Channel3:
                    return AddressStart + 0x5A9F4;
                default:
                    throw new InvalidEnumArgumentException(nameof(valensEvkChannel), (int)valensEvkChannel, typeof(ValensEvkChannelsE));
            }
        }

        /// <summary>
        /// Uses the same 0x800 per-channel stride as the error-bit words. For example, Channel3
        /// gives 0x9005A9DC.
        /// </summary>
        public static uint BadBitsAddress(this ValensEvkChannelsE valensEvkChannel)
        {
            switch (valensEvkChannel)
            {
                case ValensEvkChannelsE.Channel0:
                    return AddressStart + 0x591DC;
                case ValensEvkChannelsE.Channel1:
                    return AddressStart + 0x599DC;
                case ValensEvkChannelsE.Channel2:
                    return AddressStart + 0x5A1DC;
                case ValensEvkChannelsE.Channel3:
                    return AddressStart + 0x5A9DC;
                default:
                    throw new InvalidEnumArgumentException(nameof(valensEvkChannel), (int)valensEvkChannel, typeof(ValensEvkChannelsE));
            }
        }

        /// <summary>
        /// The transmit packet counter and the three BIST transmit control registers share one
        /// region, 0x90040320 to 0x90040330, and no channel selects among them.
        /// </summary>
        public static uint TxPacketsAddress()
        {
            return AddressStart + 0x40330;
        }

        public static uint BistTxMainControlAddress()
        {
            return AddressStart + 0x40320;
        }

        public static uint BistTxPacketControlAddress()
        {
            return AddressStart + 0x40328;
        }

        public static uint BistTxPacketDelayMinAddress()
        {
            return AddressStart + 0x4032C;
        }

        /// <summary>
        /// Returns a text address rather than a numeric one. The first number rises by one per
        /// channel (22 to 25), while the second stays 28.
        /// </summary>
        public static string LogicalAddress(this ValensEvkChannelsE valensEvkChannelsE)
        {
            switch (valensEvkChannelsE)
            {
                case ValensEvkChannelsE.Channel0:
                    return "22-28";
                case ValensEvkChannelsE.Channel1:
                    return "23-28";
                case ValensEvkChannelsE.Channel2:
                    return "24-28";
                case ValensEvkChannelsE.Channel3:
                    return "25-28";
                default:
                    // Unlike the other switches, this uses the message-only constructor, so the
                    // exception carries formatted text instead of a parameter name and enum type.
                    throw new InvalidEnumArgumentException(Invariant($"{valensEvkChannelsE} does not have a logical address assigned!"));
            }
        }
    }
}
