/*
 * Provides clock-module, PLL and debug-error-counter access on the whole instrument, plus the
 * calibration-date parser that the per-channel calibration helpers share. Setters send one command
 * each, and getters run one typed query. Several readers check Connected first and, when offline,
 * return fixed values without touching the instrument, so offline callers still get a product
 * number, serial, temperature, frequency or zero counts.
 */
using System;
using System.Globalization;
using TelbeRen.ValiFrame.Exceptions;
using TelbeRen.ValiFrame.Logging;

namespace TelbeRen.ValiFrame.Instruments.Bit3000.CalibrationAndTesting
{
    public static partial class VFBit3000InternalCalibration
    {
        public static void SetPllBandwidth(this VFBit3000 bit3000, double requestedBandwidthHz)
        {
            // Only the requested value is sent; GetActualPllBandwidth queries the same HZ node
            // separately to read back what the instrument holds.
            bit3000.SendCommand(":CLOC:PLL:BAND:HZ " + requestedBandwidthHz);
        }

        public static double GetActualPllBandwidth(this VFBit3000 bit3000)
        {
            return bit3000.QueryDouble("PLL bandwidth", ":CLOC:PLL:BAND:HZ?");
        }

        public static string ReadClockModuleProductNumber(this VFBit3000 bit3000)
        {
            // When offline, a fixed product number is returned and no query is made.
            if (!bit3000.Connected)
            {
                return "BIT-3001B";
            }
            try
            {
                return bit3000.QueryQuotedString(":CLOC:TYPE?");
            }
            catch (VFInstrumentException)
            {
                // Only a VFInstrumentException from the type query is mapped, and it is mapped to
                // the other product number; any other exception still reaches the caller.
                return "BIT-3001A";
            }
        }

        public static string ReadClockModuleSerial(this VFBit3000 bit3000)
        {
            // When offline, a fixed serial string is returned instead of querying.
            if (!bit3000.Connected)
            {
                return "DE000000";
            }
            return bit3000.QueryQuotedString(":CLOC:SER?");
        }

        public static double MeasureClockModuleTemperature(this VFBit3000 bit3000)
        {
            // When offline, the temperature reads as 25.0, and the frequency method below returns
            // 1E+08, that is 100,000,000.
            if (!bit3000.Connected)
            {
                return 25.0;
            }
            return bit3000.QueryDouble("Clock temperature", ":CLOC:TEMP?");
        }

        public static double MeasureClockModuleOutputFrequency(this VFBit3000 bit3000)
        {
            if (!bit3000.Connected)
            {
                return 1E+08;
            }
            return bit3000.QueryDouble("Clock frequency", ":DIAG:CLOC:MEAS?");
        }

        public static void SetClockGlobalTriggerThreshold(this VFBit3000 bit3000, double thresholdVoltage)
        {
            bit3000.SendCommand(":CLOC:TRIG:THR " + thresholdVoltage);
        }

        public static void SetClockGlobalTriggerRawThreshold(this VFBit3000 bit3000, double thresholdLevel0to1)
        {
            // Unlike SetClockGlobalTriggerThreshold, which sends a voltage, this writes the ':CAL'
            // raw level, named as a fraction from 0 to 1; the value is sent exactly as given.
            bit3000.SendCommand(":CAL:CLOC:TRIG:THR " + thresholdLevel0to1);
        }

        public static void SetClockGlobalTriggerTermination(this VFBit3000 bit3000, bool enableTermination50OhmIntoGnd)
        {
            bit3000.SendCommand(":CLOC:TRIG:TERM " + (enableTermination50OhmIntoGnd ? "1" : "0"));
        }

        public static void SetDebugErrorCounterSource(this VFBit3000 bit3000, string sourceIdentifier)
        {
            // The source identifier is wrapped in double quotes as a string parameter.
            bit3000.SendCommand(":DEB:ERR:SOUR \"" + sourceIdentifier + "\"");
        }

        public static void EnableDebugErrorCounter(this VFBit3000 bit3000, bool enable)
        {
            bit3000.SendCommand(":DEB:ERR:ENAB " + (enable ? "1" : "0"));
        }

        public static void ResetDebugErrorCounter(this VFBit3000 bit3000)
        {
            bit3000.SendCommand(":DEB:ERR:COUN:RES");
        }

        public static bool IsDebugErrorCounterSyncing(this VFBit3000 bit3000)
        {
            return bit3000.QueryBool("Debug error counter syncing", ":DEB:ERR:SYNC:BUSY?");
        }

        public static void DebugErrorCounterQuickSync(this VFBit3000 bit3000)
        {
            bit3000.SendCommand(":DEB:ERR:SYNC:NOW");
        }

        public static int GetDebugErrorCounterResncCount(this VFBit3000 bit3000)
        {
            return bit3000.QueryInt("Debug error counter resync count", ":DEB:ERR:COUN:RESY?");
        }

        public static long GetDebugErrorCounterBits(this VFBit3000 bit3000)
        {
            if (!bit3000.Connected)
            {
                return 0L;
            }
            // The count is read as a double and cast to long, which drops any fraction; when
            // offline it is 0 and no query is made. GetDebugErrorCounterErrors below works the
            // same way.
            return (long)bit3000.QueryDouble("Debug error counter bits", ":DEB:ERR:COUN:BITS?");
        }

        public static long GetDebugErrorCounterErrors(this VFBit3000 bit3000)
        {
            if (!bit3000.Connected)
            {
                return 0L;
            }
            return (long)bit3000.QueryDouble("Debug error counter errors", ":DEB:ERR:COUN:ERR?");
        }

        public static void UnlockCalibrationEvents(this VFBit3000 bit3000)
        {
            try
            {
                bit3000.SendCommand(":DEB:EVEN:UNL");
            }
            catch (Exception value)
            {
                // Any exception from the unlock command is logged through
                // VFLogger.Instance.Internal and swallowed, so callers never learn whether the
                // unlock took effect.
                VFLogger.Instance.Internal(value);
            }
        }

        /// <summary> Reads a calibration date that the instrument answers as "year,month,day". </summary>
        public static DateTime CalDateToDateTime(string calDate)
        {
            // Surrounding double quotes are trimmed before splitting on commas, so both quoted and
            // bare replies parse.
            string[] parts = calDate.Trim('"').Split(',');
            // Fields 0, 1 and 2 become year, month and day, parsed with the invariant culture.
            // Extra fields are ignored. Fewer than three fields throw IndexOutOfRangeException,
            // non-numeric text throws FormatException, and an impossible date throws
            // ArgumentOutOfRangeException.
            return new DateTime(int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture), int.Parse(parts[2], CultureInfo.InvariantCulture));
        }

        public static void RestartFirmwareAndDisconnect(this VFBit3000 bit3000)
        {
            // The restart goes through SendCommandWithoutErrorQuery rather than SendCommand, and
            // Disconnect runs only after it returns; if the send throws, Disconnect is skipped.
            bit3000.SendCommandWithoutErrorQuery(":DEB:FIRM:REST");
            bit3000.Disconnect();
        }
    }
}
