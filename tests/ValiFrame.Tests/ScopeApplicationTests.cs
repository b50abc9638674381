/*
 * Drives a VFDvdFramework subclass against a scope application launched on localhost with
 * RemoteAteUtilities.Launch. The RemoteAte handle is used to add tests, set up path de-embedding
 * and save projects, and then to read back what the driver sent. Each test launches its own
 * application and connects a fresh driver through ConnectToLaunchedApp.
 */
using System;
using Keysight.DigitalTestApps.Framework.Remote;
using TelbeRen.ValiFrame.Instruments;
using Xunit;

namespace ValiFrame.Tests
{
    public class ScopeApplicationTests
    {
        // as the drivers of each scope application do: they name the application they expect
        private class EthernetApp : VFDvdFramework
        {
            public EthernetApp() : base("Ethernet")
            {
            }

            /// <summary>
            /// This must equal the name passed to Launch below, or the driver would not recognise
            /// the application it connected to.
            /// </summary>
            protected override string ApplicationNameExpectedRemoteResponse => "Ethernet Test App";
        }

        private static EthernetApp ConnectToLaunchedApp(out RemoteAte app)
        {
            // The Version given here is what the driver later reports as Revision, "3.20".
            app = RemoteAteUtilities.Launch("localhost", "Ethernet Test App", new Version(3, 20));
            var driver = new EthernetApp();
            driver.Connect("localhost", TimeSpan.FromSeconds(5), true, false);
            return driver;
        }

        [Fact]
        public void RunsATestOnTheScopeAndGivesItsResult()
        {
            var driver = ConnectToLaunchedApp(out RemoteAte app);
            // Test id 110 always measures 0.42, so the result below can be compared exactly.
            app.AddTest(110, "Peak amplitude", "Vpeak", () => 0.42);
            string message = null;
            // The handler is attached before RunTest so the completion message raised during the
            // run is caught.
            driver.ScopeCompleteEventHandler += (sender, e) => message = e.Message;

            Assert.True(driver.Connected);
            Assert.True(driver.RunTest(110, "Port 1", out MeasurementResult result));
            Assert.Equal(0.42, result.ActualValue);
            Assert.Contains("TestId=\"110\"", driver.GetResultXml());
            Assert.Equal("All selected tests complete.", message);
            Assert.Equal("3.20", driver.Revision);
        }

        [Fact]
        public void ATestTheApplicationDoesNotHaveGivesNoResult()
        {
            var driver = ConnectToLaunchedApp(out RemoteAte app);
            // Id 999 was never added: RunTest returns false and sets its out result to null
            // instead of throwing.
            Assert.False(driver.IsTestAvailable(999));
            Assert.False(driver.RunTest(999, "", out MeasurementResult result));
            Assert.Null(result);
        }

        [Fact]
        public void ASwitchConfigLoadsOnlyWhereEachPathToCheckIsDeEmbedded()
        {
            var driver = ConnectToLaunchedApp(out RemoteAte app);
            // The project saved below goes into this same folder, so LoadTxSwitchConfig can find
            // it by its name alone.
            driver.TxSwitchCalPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ValiFrame.Tests.TxSwitch");
            driver.ConnectToSwitch("TCPIP0::bit2100::5025::SOCKET");
            // TX1 gets InfiniiSim two-port, TX2 an active precision probe, TX3 a probe that is
            // turned off; TX4 gets nothing.
            app.SetUpPathDeEmbedding("TX1", "Ch1", new InfiniiSimOptions { State = InfiniiSimOptions.InfiniiSimState.TwoPort, StateValid = true });
            app.SetUpPathDeEmbedding("TX2", "Ch3", new PrecisionProbeOptions { On = true, OnValid = true });
            app.SetUpPathDeEmbedding("TX3", "Ch3", new PrecisionProbeOptions { On = false, OnValid = true });
            app.SaveProjectCustom(new SaveProjectOptions { BaseDirectory = driver.TxSwitchCalPath, Name = "txcal", OverwriteExisting = true });

            // Each row of the array is a (path, channel) pair. Loading succeeds only when every
            // listed pair has active de-embedding, and it then registers one switch matrix
            // instrument.
            driver.LoadTxSwitchConfig("txcal", new[,] { { "TX1", "Ch1" }, { "TX2", "Ch3" } });
            Assert.Single(app.SwitchMatrixInstruments);
            var error = Assert.Throws<Exception>(() => driver.LoadTxSwitchConfig("txcal", new[,] { { "TX1", "Ch1" }, { "TX3", "Ch3" } }));
            Assert.Contains("PrecisionProbe/Cable on path TX3 to Ch3 is turned off", error.Message);
            error = Assert.Throws<Exception>(() => driver.LoadTxSwitchConfig("txcal", new[,] { { "TX4", "Ch2" } }));
            Assert.Contains("no de-embedding on path TX4 to Ch2", error.Message);
        }

        [Fact]
        public void InfiniiSimSettingsReachTheScopeChannels()
        {
            var driver = ConnectToLaunchedApp(out RemoteAte app);
            // Index 2 of the driver's channel settings is expected to arrive at entry 3 of the
            // application's settings, as the asserts below show.
            driver.InfiniiSimChannelSettings[2].State.Value = InfiniiSimChannelSettings.StateE._4_Port;
            driver.InfiniiSimChannelSettings[2].PortExtraction.Value = InfiniiSimChannelSettings.PortExtractionE.Ports_3_4;
            // Nothing reaches the application until SetupInfiniiSim is called. Channel 1 was left
            // untouched, so it stays Off.
            driver.SetupInfiniiSim();
            Assert.Equal(InfiniiSimOptions.InfiniiSimState.FourPort, app.InfiniiSimSettings[3].State);
            Assert.Equal(InfiniiSimOptions.InfiniiSimPortExtraction.Ports_3_4, app.InfiniiSimSettings[3].PortExtraction);
            Assert.Equal(InfiniiSimOptions.InfiniiSimState.Off, app.InfiniiSimSettings[1].State);
        }
    }
}
