/*
 * Works out once whether the channel can generate adjustable ISI, and wraps the channel's ISI
 * parameters in typed getters and setters. The first call to IsIsiAvailable checks the option and
 * tries a test write. It stores the answer in the channel's two availability flags, so later calls
 * return that answer without touching the instrument. When ISI is available, it also copies the
 * instrument's frequency and insertion-loss ranges into the shared point factory. Custom settings
 * switch the preset to custom, then write one or two points inside a transaction.
 */
using System;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000IsiOutChannelExtensionMethods
    {

        public static bool IsIsiAvailable(this IM8000IsiOutChannel channel)
        {
            // The answer is cached on the channel. After the first call, the option check and the
            // test write never run again.
            if (!channel.IsiAvailabilityQueried)
            {
                // Because && short-circuits, the test write is only tried when the AdjustableIsi
                // option is installed.
                if (channel.IsOptionInstalled(M8000OptionE.AdjustableIsi) && CheckIsiGenerationAvailability(channel))
                {
                    channel.IsiAvailable = true;
                    // The factory limits are only set on the call that first finds ISI available.
                    InitializeIsiPointFactory(channel);
                }
                else
                {
                    channel.IsiAvailable = false;
                }
                channel.IsiAvailabilityQueried = true;
            }
            return channel.IsiAvailable;
        }
        /// <summary>
        /// Both ranges come from the first frequency and first insertion-loss parameters. The same
        /// limits therefore apply to every point the factory builds, including the second point in
        /// two-point mode.
        /// </summary>
        public static void InitializeIsiPointFactory(this IM8000IsiOutChannel channel)
        {
            M8000IsiPointFactory.SetFrequencyLimits(channel.GetIsiFrequencyMin(), channel.GetIsiFrequencyMax());
            M8000IsiPointFactory.SetInsertionLossLimits(channel.GetIsiLossMin(), channel.GetIsiLossMax());
        }

        public static bool CheckIsiGenerationAvailability(this IM8000IsiOutChannel channel)
        {
            // Availability is probed by writing ISI state off. Any exception counts as
            // unavailable, and a successful probe leaves ISI switched off.
            try
            {
                SetIsiState(channel, false);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public static bool GetIsiState(this IM8000IsiOutChannel channel)
        {
            return channel.IsiChannel.IsiState.Get();
        }

        public static void SetIsiState(this IM8000IsiOutChannel channel, bool state)
        {
            channel.IsiChannel.IsiState.Set(state);
        }

        /// <summary>
        /// The two enums are cast by their underlying numeric values, so members must line up by
        /// value between them.
        /// </summary>
        public static M8000IsiPresetE GetIsiPreset(this IM8000IsiOutChannel channel)
        {
            return (M8000IsiPresetE)channel.IsiChannel.IsiPreset.Get();
        }

        public static void SetIsiPreset(this IM8000IsiOutChannel channel, M8000IsiPresetE preset)
        {
            channel.IsiChannel.IsiPreset.Set((M8000InstrumentIsiPresetE)preset);
        }

        public static void SetIsiCustomChannel(this IM8000IsiOutChannel channel, M8000IsiChannel customChannel)
        {
            // The preset becomes custom before the points are checked. If this method then throws,
            // the preset stays custom.
            SetIsiPreset(channel, M8000IsiPresetE.CUSTom);
            M8000IsiPoint[] isiPoints = customChannel.GetIsiPoints();
            if (isiPoints.Length == 1)
            {
                channel.SetIsiMode(M8000IsiModeE.PONE);
                channel.SetIsiPoint(isiPoints[0]);
            }
            else if (isiPoints.Length == 2)
            {
                channel.SetIsiMode(M8000IsiModeE.PTWO);
                channel.SetIsiTwoPoints(isiPoints[0], isiPoints[1]);
            }
            else
            {
                // For example, three points or an empty array end here, and no mode or point is
                // written.
                throw new System.Exception(string.Format("Received {0} points, but only one or two points can be processed", isiPoints.Length));
            }
        }

        public static M8000IsiModeE GetIsiMode(this IM8000IsiOutChannel channel)
        {
            return channel.IsiChannel.IsiMode.Get();
        }

        public static void SetIsiMode(this IM8000IsiOutChannel channel, M8000IsiModeE mode)
        {
            channel.IsiChannel.IsiMode.Set(mode);
        }

        public static double GetIsiFrequency1(this IM8000IsiOutChannel channel)
        {
            return channel.IsiChannel.IsiFrequency1.Get();
        }

        public static double GetIsiFrequency2(this IM8000IsiOutChannel channel)
        {
            return channel.IsiChannel.IsiFrequency2.Get();
        }

        public static double GetIsiFrequencyMin(this IM8000IsiOutChannel channel)
        {
            return channel.IsiChannel.IsiFrequency1.GetMin();
        }

        public static double GetIsiFrequencyMax(this IM8000IsiOutChannel channel)
        {
            return channel.IsiChannel.IsiFrequency1.GetMax();
        }

        public static double GetIsiInsertionLoss1(this IM8000IsiOutChannel channel)
        {
            return channel.IsiChannel.IsiInsertionLoss1.Get();
        }

        public static double GetIsiInsertionLoss2(this IM8000IsiOutChannel channel)
        {
            return channel.IsiChannel.IsiInsertionLoss2.Get();
        }

        public static double GetIsiLossMin(this IM8000IsiOutChannel channel)
        {
            return channel.IsiChannel.IsiInsertionLoss1.GetMin();
        }

        public static double GetIsiLossMax(this IM8000IsiOutChannel channel)
        {
            return channel.IsiChannel.IsiInsertionLoss1.GetMax();
        }

        /// <summary>
        /// The frequency and loss writes are grouped between BeginTransaction and
        /// ExecuteTransaction, so both belong to one transaction.
        /// </summary>
        public static void SetIsiPoint(this IM8000IsiOutChannel channel, M8000IsiPoint point)
        {
            channel.IsiChannel.BeginTransaction();
            channel.IsiChannel.IsiFrequency1.Set(point.Frequency);
            channel.IsiChannel.IsiInsertionLoss1.Set(point.InsertionLoss);
            channel.IsiChannel.ExecuteTransaction();
        }

        public static void SetIsiTwoPoints(this IM8000IsiOutChannel channel, M8000IsiPoint point1, M8000IsiPoint point2)
        {
            channel.IsiChannel.BeginTransaction();
            channel.IsiChannel.IsiFrequency1.Set(point1.Frequency);
            channel.IsiChannel.IsiInsertionLoss1.Set(point1.InsertionLoss);
            channel.IsiChannel.IsiFrequency2.Set(point2.Frequency);
            channel.IsiChannel.IsiInsertionLoss2.Set(point2.InsertionLoss);
            channel.IsiChannel.ExecuteTransaction();
        }
    }
}
