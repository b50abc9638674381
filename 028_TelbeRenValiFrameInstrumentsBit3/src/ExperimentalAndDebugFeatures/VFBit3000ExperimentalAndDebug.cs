/*
 * Experimental and debug access to the whole instrument, as extension methods that send one or
 * more commands through VFBit3000: diagnostics, PLL tuning, a USB file, memory tests, event
 * definitions and sequencer readout. It also finds the instrument's serial port on the local
 * machine by scanning Windows Plug and Play devices through WMI, then turns that port into a VISA
 * resource string. Enum values are written into commands by their member names, so each member's
 * mixed-case spelling is exactly the text the instrument receives. Event definitions send their
 * setup commands first and then ask for the event's bit index.
 */
using System;
using System.Management;
using System.Text.RegularExpressions;
using TelbeRen.ValiFrame.Logging;
using TelbeRen.ValiFrame.VFGlobals;

namespace TelbeRen.ValiFrame.Instruments.Bit3000.ExperimentalAndDebugFeatures
{
    public static class VFBit3000ExperimentalAndDebug
    {
        public enum LockDetectSensitivityE
        {
            RELaxed,
            MEDium,
            STRict
        }

        public enum PllModuleatorE
        {
            FIRStorder,
            SECondorder,
            INBandnoiseoptimization,
            OUTofbandnoiseoptimization
        }

        public const int NumberOfMemoryTestIndices = 6;

        public static double MeasureFpgaBoardTemperature(this VFBit3000 bit3000)
        {
            // When offline, the FPGA temperature reads as 25.0 and no query is made.
            if (!bit3000.Connected)
            {
                return 25.0;
            }
            return bit3000.QueryDouble("FPGA temperature", ":DIAG:FPGA:TEMP?");
        }

        public static void DisplayString(this VFBit3000 bit3000, string str)
        {
            // A null string restores the default display with DEF; any other string is sent in
            // quotes after CUST as custom text.
            if (str == null)
            {
                bit3000.SendCommand(":DIAG:DISP DEF");
            }
            else
            {
                bit3000.SendCommand(":DIAG:DISP CUST,\"" + str + "\"");
            }
        }

        public static string[] QueryAllHeaders(this VFBit3000 bit3000, bool includeHiddenHeaders)
        {
            if (!bit3000.Connected)
            {
                // When offline, three fixed header names are returned, so callers still get a
                // non-empty list.
                return new string[3] { "*IDN?", "*RST", ":SYSTem:HELP:HEADers?" };
            }
            // Hidden headers come from the DIAG node; the public list comes from the SYST help
            // node.
            string s = (includeHiddenHeaders ? bit3000.QueryQuotedString(":DIAG:HEAD?") : bit3000.QueryQuotedString(":SYST:HELP:HEAD?"));
            // Splitting on both CR and LF with empty entries removed turns 'A\r\nB\r\n' into
            // exactly two entries, 'A' and 'B'.
            return s.Split(new char[2] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string RunLoopbackTest(this VFBit3000 bit3000, int generatorIndex, int analyzerIndex)
        {
            // The generator and analyzer indices go out as two comma-separated query arguments, so
            // 0 and 1 give ':SYST:SELF:LOOP? 0,1'; the quoted reply is returned as the result
            // text.
            return bit3000.QueryQuotedString(":SYST:SELF:LOOP? " + generatorIndex + "," + analyzerIndex);
        }

        public static void SetPllLockDetectSensitivity(this VFBit3000 bit3000, LockDetectSensitivityE sensitivity)
        {
            // The enum's member name is appended, so MEDium sends ':CLOC:PLL:LDET:SENS MEDium';
            // renaming a member changes the command.
            bit3000.SendCommand(":CLOC:PLL:LDET:SENS " + sensitivity);
        }

        public static void SetPllModulator(this VFBit3000 bit3000, PllModuleatorE modulator)
        {
            // string.Format writes the member name, for example ':DEB:PLL:MOD SECondorder'.
            bit3000.SendCommand(string.Format(":DEB:PLL:MOD {0}", modulator));
        }

        public static bool IsPllLocked(this VFBit3000 bit3000)
        {
            return bit3000.QueryBool("PLL locked", ":CLOC:PLL:LOCK?");
        }

        public static void ConfigureLockDetect(this VFBit3000 bit3000, int lockDetectWindowCounts, int digitalWindowDuration, int timerFrequency)
        {
            // The three integers go out in parameter order: window counts, window duration, timer
            // frequency.
            bit3000.SendCommand(":DEB:PLL:LOCK " + lockDetectWindowCounts + "," + digitalWindowDuration + "," + timerFrequency);
        }

        public static void ConfigureChargePump(this VFBit3000 bit3000, double chargePumpGain, double chargePumpOffset)
        {
            bit3000.SendCommand(":DEB:PLL:CHAR " + chargePumpGain + "," + chargePumpOffset);
        }

        public static void ConfigureIntNPll(this VFBit3000 bit3000, int referenceDivider, int multiplier, int outputDidiver)
        {
            bit3000.SendCommand(":DEB:PLL:INT " + referenceDivider + "," + multiplier + "," + outputDidiver);
        }

        public static void ConfigureFracNPll(this VFBit3000 bit3000, int referenceDivider, int multiplierIntPart, int mutliplierFracPart, int outputDidiver, int exactFrequencyCounter, double chargePumpGain, double chargePumpOffset)
        {
            bit3000.SendCommand(":DEB:PLL:FRAC " + referenceDivider + "," + multiplierIntPart + "," + mutliplierFracPart + "," + outputDidiver + "," + exactFrequencyCounter);
            // The fractional setup is sent first and the charge pump second, as a separate
            // ':DEB:PLL:CHAR' command; if the first send throws, the charge pump is left
            // unchanged.
            bit3000.ConfigureChargePump(chargePumpGain, chargePumpOffset);
        }

        public static bool UsbFileExists(this VFBit3000 bit3000)
        {
            return bit3000.QueryBool("USB File Exists", ":DEB:USB:AVA?");
        }

        public static void WriteToUsbFile(this VFBit3000 bit3000, string contents)
        {
            // The contents are sent inside one pair of double quotes as a single string parameter.
            bit3000.SendCommand(":DEB:USB:WRIT \"" + contents + "\"");
        }

        public static string ReadFromUsbFile(this VFBit3000 bit3000)
        {
            return bit3000.QueryQuotedString(":DEB:USB:READ?");
        }

        public static bool IsMemoryTestSupported(this VFBit3000 bit3000)
        {
            try
            {
                return bit3000.QueryBool("Memory Test Available", ":DIAG:MEMT:AVA?");
            }
            catch
            {
                // Any exception, not only an instrument error, is read as "not supported", so
                // callers can probe with this before using the other memory-test methods.
                return false;
            }
        }

        public static void MemoryTestEnable(this VFBit3000 bit3000, int memoryIndex, bool enable)
        {
            bit3000.SendCommand(":DIAG:MEMT:ENAB " + memoryIndex + "," + (enable ? "1" : "0"));
        }

        public static void MemoryTestGetResult(this VFBit3000 bit3000, int memoryIndex, out double bits, out double errors)
        {
            // The counter queries below carry no index, so this latch command is the only place
            // memoryIndex reaches the instrument, and it has to come before both reads.
            bit3000.SendCommand(":DIAG:MEMT:COUN:LATC " + memoryIndex);
            bits = bit3000.QueryDouble("Memory test bit counter", ":DIAG:MEMT:COUN:BITS?");
            errors = bit3000.QueryDouble("Memory test error counter", ":DIAG:MEMT:COUN:ERR?");
        }

        public static bool FindUsbVisaAddress(out string visaAddress)
        {
            // The two numbers are passed as the PID and VID, in that parameter order, that the
            // device search looks for.
            if (FindComPortByPidVidDeviceId(2259, 9184, out var comPort))
            {
                // Only the first run of digits is kept: a port named 'COM7' yields '7' and the
                // address 'ASRL7::INSTR'.
                Match match = Regex.Match(comPort, "\\d+", RegexOptions.None, Globals.DefaultRegexTimeout);
                if (match.Success)
                {
                    string value = match.Value;
                    visaAddress = "ASRL" + value + "::INSTR";
                    return true;
                }
            }
            // Both a missing device and a port name without digits end here with a null address.
            visaAddress = null;
            return false;
        }

        private static bool FindComPortByPidVidDeviceId(int pid, int vid, out string comPort)
        {
            // X4 formats the number as four upper-case hex digits, so 255 becomes 'PID_00FF'; the
            // device ID is upper-cased below so that the Contains test ignores case.
            string pidText = "PID_" + pid.ToString("X4");
            string vidText = "VID_" + vid.ToString("X4");
            try
            {
                // Only devices whose ConfigManagerErrorCode is 0, meaning Windows reports them as
                // working, are listed.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("\\root\\CIMV2", "SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode = 0"))
                using (ManagementObjectCollection collection = searcher.Get())
                {
                    // The enumerator is disposed in the finally block and each ManagementObject in
                    // its own using, so WMI objects are released even on an early return.
                    ManagementObjectCollection.ManagementObjectEnumerator enumerator = collection.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            using (ManagementObject managementObject = (ManagementObject)enumerator.Current)
                            {
                                string caption = managementObject["Caption"].ToString().ToUpper();
                                string deviceId = managementObject["DeviceId"].ToString().ToUpper();
                                // The first device in WMI enumeration order wins if its ID
                                // contains both the PID and VID text and its caption names a COM
                                // port; later matches are never examined.
                                if (deviceId.Contains(pidText) && deviceId.Contains(vidText))
                                {
                                    // The port comes from the upper-cased caption, so 'USB SERIAL
                                    // DEVICE (COM12)' yields 'COM12'.
                                    Match match = Regex.Match(caption, "COM\\d+", RegexOptions.None, Globals.DefaultRegexTimeout);
                                    if (match.Success)
                                    {
                                        comPort = match.Value;
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                        {
                            ((IDisposable)enumerator).Dispose();
                        }
                    }
                }
            }
            catch
            {
            }
            // Reached when nothing matches, or when any exception, such as a WMI failure or a
            // missing Caption or DeviceId value, ended the search.
            comPort = null;
            return false;
        }

        private static int GetEventBitIndex(VFBit3000 bit3000, string eventName)
        {
            // The event name is quoted inside the query, and the instrument's integer answer is
            // that event's bit index.
            return bit3000.QueryInt("Event bit", ":EVEN:BIT? \"" + eventName + "\"");
        }

        public static int DefineManualEvent(this VFBit3000 bit3000, string name)
        {
            // The type command registers the name before the bit-index query, which looks the
            // event up by that name.
            bit3000.SendCommand(":EVEN:TYPE \"" + name + "\",MAN");
            return GetEventBitIndex(bit3000, name);
        }

        public static int DefineImmediateEvent(this VFBit3000 bit3000, string name)
        {
            bit3000.SendCommand(":EVEN:TYPE \"" + name + "\",IMM");
            return GetEventBitIndex(bit3000, name);
        }

        public static int DefineEdgeLevelEvent(this VFBit3000 bit3000, string name, VFBit3000TriggerInput source, bool rising, bool falling, bool high, bool low)
        {
            // The type comes first, then the source trigger input's Identifier, then one 1/0
            // command each for rising, falling, high and low; the bit index is read only after all
            // six commands.
            bit3000.SendCommand(":EVEN:TYPE \"" + name + "\",LEV");
            bit3000.SendCommand(":EVEN:SOUR \"" + name + "\",\"" + source.Identifier + "\"");
            bit3000.SendCommand(":EVEN:LEV:RIS \"" + name + "\"," + (rising ? "1" : "0"));
            bit3000.SendCommand(":EVEN:LEV:FALL \"" + name + "\"," + (falling ? "1" : "0"));
            bit3000.SendCommand(":EVEN:LEV:HIGH \"" + name + "\"," + (high ? "1" : "0"));
            bit3000.SendCommand(":EVEN:LEV:LOW \"" + name + "\"," + (low ? "1" : "0"));
            return GetEventBitIndex(bit3000, name);
        }

        public static int DefinePatternEvent(this VFBit3000 bit3000, string name, VFBit3000Analyzer source, string binaryPattern)
        {
            bit3000.SendCommand(":EVEN:TYPE \"" + name + "\",PATT");
            bit3000.SendCommand(":EVEN:TYPE \"" + name + "\",PATT");
            bit3000.SendCommand(":EVEN:SOUR \"" + name + "\",\"" + source.Identifier + "\"");
            // binaryPattern goes inside double quotes after the source analyzer's Identifier has
            // been set; the bit index is read last.
            bit3000.SendCommand(":EVEN:PATT \"" + name + "\",\"" + binaryPattern + "\"");
            return GetEventBitIndex(bit3000, name);
        }

        public static void GetDetailedSequencerState(this VFBit3000 bit3000, out int step, out string stepLabel, out int patternStep, out string patternStepLabel, out string patternName)
        {
            // Five separate queries run in the order step, step label, pattern step, pattern step
            // label, pattern name, and each value comes from its own round trip.
            step = bit3000.QueryInt("Current sequencer step", ":SEQ:STEP?");
            stepLabel = bit3000.QueryQuotedString(":SEQ:STEP:LAB?");
            patternStep = bit3000.QueryInt("Current sequencer pattern step", ":SEQ:PATT:STEP?");
            patternStepLabel = bit3000.QueryQuotedString(":SEQ:PATT:LAB?");
            patternName = bit3000.QueryQuotedString(":SEQ:PATT:NAME?");
        }
    }
}
