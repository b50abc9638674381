/*
 * Extension methods for reading and writing pre-cursor and post-cursor de-emphasis taps on an
 * IM8000DeEmphasis channel. A cursor number is resolved to its parameter on
 * channel.DeEmphasisChannel by GetPreCursor (1–2) or GetPostCursor (1–5). The DB and Percent
 * variants first write the channel's shared DeEmphasisUnit and then run the unit-neutral call. The
 * unit they chose therefore stays selected afterwards and governs later unit-neutral reads and
 * writes.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000DeEmphasisExtensionMethods
    {
        public static M8000DeEmphasisUnitE GetDeEmphasisUnit(this IM8000DeEmphasis channel)
        {
            return channel.DeEmphasisChannel.DeEmphasisUnit.Get();
        }

        public static void SetDeEmphasisUnit(this IM8000DeEmphasis channel, M8000DeEmphasisUnitE unit)
        {
            channel.DeEmphasisChannel.DeEmphasisUnit.Set(unit);
        }


        /// <summary>
        /// Switching to DB lasts beyond this call: a later unit-neutral read such as
        /// GetDeEmphasisPreCursorMax also reports in dB until something selects PCT.
        /// </summary>
        public static double GetDeEmphasisPreCursorMinDB(this IM8000DeEmphasis channel, int preCursor)
        {
            channel.SetDeEmphasisUnit(M8000DeEmphasisUnitE.DB);
            return channel.GetDeEmphasisPreCursorMin(preCursor);
        }

        public static double GetDeEmphasisPreCursorMinPercent(this IM8000DeEmphasis channel, int preCursor)
        {
            channel.SetDeEmphasisUnit(M8000DeEmphasisUnitE.PCT);
            return channel.GetDeEmphasisPreCursorMin(preCursor);
        }

        /// <summary>
        /// Uses whatever unit is currently selected on the channel; call SetDeEmphasisUnit or a DB
        /// or Percent variant first to fix the unit of the result.
        /// </summary>
        public static double GetDeEmphasisPreCursorMin(this IM8000DeEmphasis channel, int preCursor)
        {
            return channel.GetPreCursor(preCursor).GetMin();
        }

        public static double GetDeEmphasisPreCursorMaxDB(this IM8000DeEmphasis channel, int preCursor)
        {
            channel.SetDeEmphasisUnit(M8000DeEmphasisUnitE.DB);
            return channel.GetDeEmphasisPreCursorMax(preCursor);
        }

        public static double GetDeEmphasisPreCursorMaxPercent(this IM8000DeEmphasis channel, int preCursor)
        {
            channel.SetDeEmphasisUnit(M8000DeEmphasisUnitE.PCT);
            return channel.GetDeEmphasisPreCursorMax(preCursor);
        }

        public static double GetDeEmphasisPreCursorMax(this IM8000DeEmphasis channel, int preCursor)
        {
            return channel.GetPreCursor(preCursor).GetMax();
        }

        /// <summary>
        /// Only 1 and 2 are accepted; for example, 0 or 3 throws NotSupportedException. Pre-cursor
        /// min and max reads, including their DB and Percent variants, resolve their index here.
        /// </summary>
        public static IInstrumentParameterWithRange<double> GetPreCursor(this IM8000DeEmphasis channel, int preCurosr)
        {
            switch (preCurosr)
            {
                case 1:
                    return channel.DeEmphasisChannel.DeEmphasisPreCursor1;
                case 2:
                    return channel.DeEmphasisChannel.DeEmphasisPreCursor2;

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The unit is written before the value, so SetDeEmphasisPreCursor runs while DB is
        /// selected, and DB stays selected afterwards.
        /// </summary>
        public static void SetDeEmphasisPreCursorDB(this IM8000DeEmphasis channel, int preCursor, double valueDB)
        {
            channel.SetDeEmphasisUnit(M8000DeEmphasisUnitE.DB);
            channel.SetDeEmphasisPreCursor(preCursor, valueDB);
        }

        public static void SetDeEmphasisPreCursorPercent(this IM8000DeEmphasis channel, int preCursor, double valuePercent)
        {
            channel.SetDeEmphasisUnit(M8000DeEmphasisUnitE.PCT);
            channel.SetDeEmphasisPreCursor(preCursor, valuePercent);
        }

        public static double GetDeEmphasisPostCursorMinDB(this IM8000DeEmphasis channel, int postCursor)
        {
            channel.SetDeEmphasisUnit(M8000DeEmphasisUnitE.DB);
            return channel.GetDeEmphasisPostCursorMin(postCursor);
        }

        public static double GetDeEmphasisPostCursorMinPercent(this IM8000DeEmphasis channel, int postCursor)
        {
            channel.SetDeEmphasisUnit(M8000DeEmphasisUnitE.PCT);
            return channel.GetDeEmphasisPostCursorMin(postCursor);
        }

        /// <summary>
        /// Unit-neutral like GetDeEmphasisPreCursorMin: the limit comes back in the unit currently
        /// set on the channel.
        /// </summary>
        public static double GetDeEmphasisPostCursorMin(this IM8000DeEmphasis channel, int postCursor)
        {
            return channel.GetPostCursor(postCursor).GetMin();
        }

        public static double GetDeEmphasisPostCursorMaxDB(this IM8000DeEmphasis channel, int postCursor)
        {
            channel.SetDeEmphasisUnit(M8000DeEmphasisUnitE.DB);
            return channel.GetDeEmphasisPostCursorMax(postCursor);
        }

        public static double GetDeEmphasisPostCursorMaxPercent(this IM8000DeEmphasis channel, int postCursor)
        {
            channel.SetDeEmphasisUnit(M8000DeEmphasisUnitE.PCT);
            return channel.GetDeEmphasisPostCursorMax(postCursor);
        }

        public static double GetDeEmphasisPostCursorMax(this IM8000DeEmphasis channel, int postCursor)
        {
            return channel.GetPostCursor(postCursor).GetMax();
        }

        /// <summary>
        /// Accepts 1 through 5 and maps n to DeEmphasisPostCursor n; anything else, such as 0 or 6,
        /// throws NotSupportedException.
        /// </summary>
        public static IInstrumentParameterWithRange<double> GetPostCursor(this IM8000DeEmphasis channel, int postCursor)
        {
            switch (postCursor)
            {
                case 1:
                    return channel.DeEmphasisChannel.DeEmphasisPostCursor1;
                case 2:
                    return channel.DeEmphasisChannel.DeEmphasisPostCursor2;
                case 3:
                    return channel.DeEmphasisChannel.DeEmphasisPostCursor3;
                case 4:
                    return channel.DeEmphasisChannel.DeEmphasisPostCursor4;
                case 5:
                    return channel.DeEmphasisChannel.DeEmphasisPostCursor5;

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Selects DB before handing valueDB to SetDeEmphasisPostCursor, so the write happens under
        /// the dB unit and leaves it selected.
        /// </summary>
        public static void SetDeEmphasisPostCursorDB(this IM8000DeEmphasis channel, int postCursor, double valueDB)
        {
            channel.SetDeEmphasisUnit(M8000DeEmphasisUnitE.DB);
            channel.SetDeEmphasisPostCursor(postCursor, valueDB);
        }

        public static void SetDeEmphasisPostCursorPercent(this IM8000DeEmphasis channel, int postCursor, double valuePercent)
        {
            channel.SetDeEmphasisUnit(M8000DeEmphasisUnitE.PCT);
            channel.SetDeEmphasisPostCursor(postCursor, valuePercent);
        }
    }
}
