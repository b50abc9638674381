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

            protected override string ApplicationNameExpectedRemoteResponse => "Ethernet Test App";
        }

        private static EthernetApp ConnectToLaunchedApp(out RemoteAte app)
        {
            app = RemoteAteUtilities.Launch("localhost", "Ethernet Test App", new Version(3, 20));
            var driver = new EthernetApp();
            driver.Connect("localhost", TimeSpan.FromSeconds(5), true, false);
            return driver;
        }

        [Fact]
        public void RunsATestOnTheScopeAndGivesItsResult()
        {
            var driver = ConnectToLaunchedApp(out RemoteAte app);
            app.AddTest(110, "Peak amplitude", "Vpeak", () => 0.42);
            string message = null;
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
            Assert.False(driver.IsTestAvailable(999));
            Assert.False(driver.RunTest(999, "", out MeasurementResult result));
            Assert.Null(result);
        }

        [Fact]
        public void InfiniiSimSettingsReachTheScopeChannels()
        {
            var driver = ConnectToLaunchedApp(out RemoteAte app);
            driver.InfiniiSimChannelSettings[2].State.Value = InfiniiSimChannelSettings.StateE._4_Port;
            driver.InfiniiSimChannelSettings[2].PortExtraction.Value = InfiniiSimChannelSettings.PortExtractionE.Ports_3_4;
            driver.SetupInfiniiSim();
            Assert.Equal(InfiniiSimOptions.InfiniiSimState.FourPort, app.InfiniiSimSettings[3].State);
            Assert.Equal(InfiniiSimOptions.InfiniiSimPortExtraction.Ports_3_4, app.InfiniiSimSettings[3].PortExtraction);
            Assert.Equal(InfiniiSimOptions.InfiniiSimState.Off, app.InfiniiSimSettings[1].State);
        }
    }
}
