/*
 * Starts the LogTransformer, FloatingLicenseConfigurator and LicenseExpirationChecker programs the
 * way a user would, by loading each assembly by name and invoking its entry point with an argument
 * array. The tests then check the files, console text, return values and saved license state that
 * result. The license tests share state through VFFeatureManager and the static
 * ProgramInformation.ProductGroup, so each test sets the group before every read.
 */
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TelbeRen.ValiFrame.Base;
using Xunit;

namespace ValiFrame.Tests
{
    /// <summary>The three programs, started through their entry points as a user starts them.</summary>
    public class ProgramTests
    {
        /// <summary>
        /// Main takes one string[] parameter, so the array is wrapped in an object[] as that single
        /// argument; a plain params array would be spread into separate parameters. The return
        /// value is the boxed exit code, or null for a void entry point.
        /// </summary>
        internal static object RunProgram(string assemblyName, params string[] args)
        {
            return Assembly.Load(assemblyName).EntryPoint.Invoke(null, new object[] { args });
        }

        /// <summary>
        /// Console.Out is restored in finally, so a throwing action does not leave later tests
        /// writing into this StringWriter.
        /// </summary>
        internal static string CaptureConsole(Action action)
        {
            var previous = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(previous);
            }
            return writer.ToString();
        }

        [Fact]
        public void LogTransformer_TurnsEntriesAndContinuationLinesIntoJson()
        {
            // The input mixes CRLF and LF endings and starts with a line that belongs to no entry.
            // It also has a padded severity, an indented continuation line, and a line with a
            // space instead of 'T' in its date and an unknown severity.
            var input = Path.GetTempFileName();
            var output = input + ".out.json";
            File.WriteAllText(input,
                "orphan line before any entry\r\n" +
                "2024-05-01T10:00:00\tInfo\tProgram started\r\n" +
                "2024-05-01T10:00:01\tWarning   \tVoltage high\n" +
                "  second line of the warning\n" +
                "2024-05-01T10:00:02\tCritical\tInstrument lost\n" +
                "2024-05-01 10:00:03\tBogus\tnot an entry start\n");

            RunProgram("LogTransformer", input, "-o", output);

            var text = File.ReadAllText(output);
            // The output is expected to use CRLF line breaks whatever the input used.
            Assert.Contains("\r\n", text);
            // DateParseHandling.None keeps Date as the raw string; otherwise Json.NET would turn
            // it into a DateTime and the exact-text comparison below would fail.
            var entries = (JArray)JsonConvert.DeserializeObject<JObject>(text, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None })["Entries"];
            // Four entries are expected: the orphan line under severity "?" and the three real
            // entries. The malformed last line becomes an extra message of the Critical entry
            // rather than an entry of its own.
            Assert.Equal(4, entries.Count);
            Assert.Equal("?", (string)entries[0]["Severity"]);
            Assert.Equal("orphan line before any entry", (string)entries[0]["Messages"][0]);
            Assert.Equal("2024-05-01T10:00:00", (string)entries[1]["Date"]);
            Assert.Equal("Info", (string)entries[1]["Severity"]);
            Assert.Equal("Warning", (string)entries[2]["Severity"]);
            Assert.Equal(new[] { "Voltage high", "  second line of the warning" }, entries[2]["Messages"].ToObject<string[]>());
            Assert.Equal(new[] { "Instrument lost", "2024-05-01 10:00:03\tBogus\tnot an entry start" }, entries[3]["Messages"].ToObject<string[]>());
        }

        [Fact]
        public void FloatingLicenseConfigurator_SavesTheStateOfTheChosenProduct()
        {
            // Flag order is free: product and state may come in either order. After these two runs
            // K0 is enabled and K1 disabled.
            RunProgram("FloatingLicenseConfigurator", "--k1", "--disable");
            RunProgram("FloatingLicenseConfigurator", "--enable", "--k0");

            ProgramInformation.ProductGroup = ProductGroupE.K0;
            Assert.True(VFFeatureManager.LoadFloatingLicenseState());
            ProgramInformation.ProductGroup = ProductGroupE.K1;
            Assert.False(VFFeatureManager.LoadFloatingLicenseState());

            RunProgram("FloatingLicenseConfigurator", "--disable", "--k0");
            ProgramInformation.ProductGroup = ProductGroupE.K0;
            Assert.False(VFFeatureManager.LoadFloatingLicenseState());
        }

        [Theory]
        [InlineData("")]
        [InlineData("--k0")]
        [InlineData("--k0 --k1")]
        [InlineData("--enable --disable")]
        [InlineData("--k0 --on")]
        [InlineData("--k0 --enable --k1")]
        public void FloatingLicenseConfigurator_PrintsUsageAndSavesNothingOnWrongArguments(string arguments)
        {
            // K0 is first saved as disabled, so any bad argument set that saved an enable would
            // show up as true below.
            RunProgram("FloatingLicenseConfigurator", "--k0", "--disable");

            // Splitting with RemoveEmptyEntries turns the empty case into a zero-length array,
            // meaning no arguments at all.
            var printed = CaptureConsole(() => RunProgram("FloatingLicenseConfigurator", arguments.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));

            Assert.StartsWith("USAGE:", printed);
            ProgramInformation.ProductGroup = ProductGroupE.K0;
            Assert.False(VFFeatureManager.LoadFloatingLicenseState());
        }

        [Fact]
        public void LicenseExpirationChecker_ReturnsMinusOneOnMissingOrBadArguments()
        {
            Assert.Equal(-1, RunProgram("LicenseExpirationChecker"));
            Assert.Equal(-1, RunProgram("LicenseExpirationChecker", "6000010", "notanumber", "2024-01-01"));
        }

        [Fact]
        public void LicenseExpirationChecker_SearchesLocalAndNetworkAndFindsNoLicenseOnTheRefusingRuntime()
        {
            // The fourth argument is the log file path. The run is expected to return 0, to write
            // only to that log and not the console, and to report zero licenses twice, once per
            // searched location.
            var log = Path.GetTempFileName();
            var printed = CaptureConsole(() =>
                Assert.Equal(0, RunProgram("LicenseExpirationChecker", "6000010", "1000", "2024-01-01", log)));

            var lines = File.ReadAllLines(log);
            Assert.Equal("LicenseExpirationChecker Start...", lines[0]);
            Assert.Contains("Could not obtain any handle to any CodeMeter containers when searching Local.", lines);
            Assert.Equal(2, Array.FindAll(lines, l => l.StartsWith("A total of 0 license(s)")).Length);
            Assert.Equal(string.Empty, printed);
        }
    }
}
