using System;
using System.Linq;

namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000DeEmphasisCursorsExtensionMethods
    {
        /// <summary>
        /// Set the main cursor coefficients using a transaction to avoid race issues. This does not take zero index into account.
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="preCursor"></param>
        /// <param name="postCursor"></param>
        public static void SetCoefficients(this IM8000DeEmphasisCursors channel, double preCursor, double postCursor)
        {
            int c = channel.DeEmphasisCursorsChannel.MainCursorSuffix.Get();
            channel.BeginTransaction();
            GetCursor(channel, c - 1).Set(preCursor);
            GetCursor(channel, c + 1).Set(postCursor);
            channel.ExecuteTransaction();
        }

        /// <summary>
        /// Set the main and precursor coefficients using a transaction to avoid race issues. This does not take zero index into account.
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="preCursor2"></param>
        /// <param name="preCursor1"></param>
        /// <param name="postCursor"></param>
        public static void SetCoefficients(this IM8000DeEmphasisCursors channel, double preCursor2, double preCursor1, double postCursor)
        {
            int c = channel.DeEmphasisCursorsChannel.MainCursorSuffix.Get();
            channel.BeginTransaction();
            GetCursor(channel, c - 2).Set(preCursor2);
            GetCursor(channel, c - 1).Set(preCursor1);
            GetCursor(channel, c + 1).Set(postCursor);
            channel.ExecuteTransaction();
        }

        /// <summary>
        /// Reads the two pre-cursor and the post-cursor coefficients around the main cursor from the instrument.
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="preCursor2"></param>
        /// <param name="preCursor1"></param>
        /// <param name="postCursor"></param>
        public static void GetCoefficients(this IM8000DeEmphasisCursors channel, out double preCursor2, out double preCursor1, out double postCursor)
        {
            int c = channel.DeEmphasisCursorsChannel.MainCursorSuffix.Get();
            preCursor2 = GetCursor(channel, c - 2).Get();
            preCursor1 = GetCursor(channel, c - 1).Get();
            postCursor = GetCursor(channel, c + 1).Get();
        }

        /// <exception cref="NotSupportedException"></exception>
        public static IInstrumentParameterWithRange<double> GetCursor(this IM8000DeEmphasisCursors channel, int i)
        {
            switch (i)
            {
                case 0:
                    return channel.DeEmphasisCursorsChannel.DeEmphasisCursorMagnitude0;
                case 1:
                    return channel.DeEmphasisCursorsChannel.DeEmphasisCursorMagnitude1;
                case 2:
                    return channel.DeEmphasisCursorsChannel.DeEmphasisCursorMagnitude2;
                case 3:
                    return channel.DeEmphasisCursorsChannel.DeEmphasisCursorMagnitude3;
                case 4:
                    return channel.DeEmphasisCursorsChannel.DeEmphasisCursorMagnitude4;
                case 5:
                    return channel.DeEmphasisCursorsChannel.DeEmphasisCursorMagnitude5;
                case 6:
                    return channel.DeEmphasisCursorsChannel.DeEmphasisCursorMagnitude6;
            }
            throw new NotSupportedException();
        }

        public static bool GetDeEmphasisAutomaticMainCursor(this IM8000DeEmphasisCursors channel)
        {
            return channel.DeEmphasisCursorsChannel.DeEmphasisAutomaticMainCursor.Get();
        }

        public static void SetDeEmphasisAutomaticMainCursor(this IM8000DeEmphasisCursors channel, bool enabled)
        {
            channel.DeEmphasisCursorsChannel.DeEmphasisAutomaticMainCursor.Set( enabled );
        }

    }
}
