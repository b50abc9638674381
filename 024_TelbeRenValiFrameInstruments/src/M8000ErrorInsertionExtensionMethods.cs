/*
 * Extension methods that switch error insertion on or off, choose its ratio and trigger single bit
 * errors through channel.ErrorInsertionChannel.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000ErrorInsertionExtensionMethods
    {
        public static void SetErrorInsertionState(this IM8000ErrorInsertion channel, bool enable)
        {
            channel.ErrorInsertionChannel.ErrorInsertionState.Set(enable);
        }

        public static void SetErrorInsertionRatio(this IM8000ErrorInsertion channel, M8000ErrorAddRatio errorAddRatio)
        {
            channel.ErrorInsertionChannel.ErrorInsertionRatio.Set(errorAddRatio);
        }

        /// <summary>
        /// When skipErrorQuery is true, the InsertSingleBitErrorWithoutErrorQuery action is
        /// invoked; the default false invokes InsertSingleBitError instead.
        /// </summary>
        public static void InsertSingleBitError(this IM8000ErrorInsertion channel, bool skipErrorQuery = false)
        {
            if (skipErrorQuery)
            {
                channel.ErrorInsertionChannel.InsertSingleBitErrorWithoutErrorQuery.Invoke();
            }
            else
            {
                channel.ErrorInsertionChannel.InsertSingleBitError.Invoke();
            }
        }
    }
}
