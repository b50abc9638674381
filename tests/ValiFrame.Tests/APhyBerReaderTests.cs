/*
 * Tests two parts of the BER reader: register access through an external command line tool, here a
 * throwaway shell script, and an offline host that gives packet and bit counters without hardware.
 */
using System;
using System.Diagnostics;
using System.IO;
using TelbeRen.ValiFrame.APhyBerReader;
using Xunit;

namespace ValiFrame.Tests
{
    public class APhyBerReaderTests
    {
        [Fact]
        public void UnifiedRegisterAccessReadsAFieldThroughTheCommandLineToolAndRefusesAFieldOfAnotherRegister()
        {
            // A unique temp name keeps runs apart; the script echoes a success JSON with value 42
            // only for the exact argument string expected from the reader, and a failure JSON
            // otherwise.
            string cli = Path.Combine(Path.GetTempPath(), "aphy-cli-" + Guid.NewGuid().ToString("N") + ".sh");
            File.WriteAllText(cli, "#!/bin/sh\n" +
                "if [ \"$*\" = \"read --register DIAG_CTRL --field StopCounting\" ]\n" +
                "then echo '{\"success\":true,\"errorCode\":0,\"value\":42,\"message\":\"\"}'\n" +
                "else echo '{\"success\":false,\"errorCode\":1,\"value\":0,\"message\":\"unexpected arguments\"}'; fi\n");
            // The script must be executable before the reader can start it, and WaitForExit
            // ensures chmod has finished first.
            Process.Start("chmod", "+x " + cli).WaitForExit();
            try
            {
                var access = new UnifiedRegisterAccess(cli);
                Assert.Equal(42, access.ReadFromRegister(RegistersE.DiagCtrl, FieldsE.StopCounting));
                Assert.Throws<ArgumentException>(() => access.ReadFromRegister(RegistersE.DiagCnt1, FieldsE.StopCounting));
            }
            finally
            {
                File.Delete(cli);
            }
        }

        [Fact]
        public void OfflineHostEstimatesPacketsAndBitsFromTheExpectedCountUntilTheGeneratorRestarts()
        {
            using (var host = new OfflineHost(false) { ExpectedBistAPacketCount = 3000 })
            {
                host.StartBistGenerator();
                Assert.Equal(100, host.GetTotalTxPackets());
                Assert.Equal(200, host.GetRxTotalPacketsCounter());
                Assert.Equal(200 * 380 * 8, host.GetRxTotalBitsCounter());
                // A second start must not add to the transmit count: it stays at 100.
                host.StartBistGenerator();
                Assert.Equal(100, host.GetTotalTxPackets());
            }
        }
    }
}
