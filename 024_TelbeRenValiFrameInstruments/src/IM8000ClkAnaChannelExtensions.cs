/*
 * Extension methods on IM8000ClkAnaChannel that read and write the analyzer clock settings held on
 * AnalyzerClockScpiChannel: clock source test, follow-system-clock flag, symbol rate, clock-in
 * frequency and clock-in multiplier. Each is a single pass-through call, with no stored state and
 * no required call order.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    //============================================================================

    public static class IM8000ClkAnaChannelExtensions
    {
        //============================================================================

        public static bool IsCdrActivated(this IM8000ClkAnaChannel channel)
        {
            // True only when ClockSource reads exactly M8000ClockTypeE.CDR; any other source gives
            // false.
            return channel.AnalyzerClockScpiChannel.ClockSource.Get() == M8000ClockTypeE.CDR;
        }

        public static void SetFollowSystemClock(this IM8000ClkAnaChannel channel, bool enable)
        {
            channel.AnalyzerClockScpiChannel.FollowSystemClock.Set(enable);
        }

        public static void SetSymbolRate(this IM8000ClkAnaChannel channel, double symbolRate)
        {
            channel.AnalyzerClockScpiChannel.SymbolRate.Set(symbolRate);
        }

        public static double GetSymbolRate(this IM8000ClkAnaChannel channel)
        {
            return channel.AnalyzerClockScpiChannel.SymbolRate.Get();
        }

        public static void SetClockInFrequency(this IM8000ClkAnaChannel channel, double frequency)
        {
            channel.AnalyzerClockScpiChannel.ClockInFrequency.Set(frequency);
        }

        public static double GetClockInFrequency(this IM8000ClkAnaChannel channel)
        {
            return channel.AnalyzerClockScpiChannel.ClockInFrequency.Get();
        }

        public static void SetClockInMultiplier(this IM8000ClkAnaChannel channel, int multiplier)
        {
            // The multiplier parameter holds a double, so the int is widened before Set; no value
            // is lost.
            channel.AnalyzerClockScpiChannel.ClockInMultiplier.Set((double)multiplier);
        }

        public static int GetClockInMultiplier(this IM8000ClkAnaChannel channel)
        {
            // The double read back is cast to int, which truncates toward zero, e.g. 2.9 gives 2
            // and -1.5 gives -1.
            return (int)channel.AnalyzerClockScpiChannel.ClockInMultiplier.Get();
        }
    }
}
