/*
 * Checks the connection setups that APhyConnection builds from a SetupConfig: their wiring
 * description, their drawing objects, and a name that parses back to the config. CreateSetup
 * builds each setup from the config's text and the InstrumentFiles folder beside the test
 * binaries. A setup name cut short must be refused with a SerializationException.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using TelbeRen.ValiFrame.APhyConnectionDiagrams.Setup;
using TelbeRen.ValiFrame.APhyPatternGenerator;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Drawing;
using Xunit;

namespace ValiFrame.Tests
{
    public class ConnectionDiagramTests
    {
        // as the host does: it names the setup by the config's text and gives the folder of the instrument files
        private static VFConnectionSetup CreateSetup(SetupConfig config)
        {
            var provider = new APhyConnection(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InstrumentFiles"));
            return provider.CreateConnectionSetup(config.ToString());
        }

        [Fact]
        public void PortDSetupWithExternalClockTellsHowToConnectAndPlacesTheFixture()
        {
            var setup = CreateSetup(new SetupConfig { Port = Port.D, HasExternalClock = true });

            // The description is split on Environment.NewLine, one connection step per element, so
            // lines[0] is the first step, the external clock connection.
            string[] lines = setup.Description.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal("Connect M8195A CHANNEL2 P to Link_partner ClockInput.", lines[0]);
            Assert.Contains("Connect M8195A CHANNEL1 N to Noise Injection Fixture (AE2090B) Noise N. Warning: " + SetupConstants.AwgToJigNoiseConnectionWarning, lines);
            // The unused negative output of channel 2 must be drawn with a termination.
            Assert.Contains(setup.DrawingObjects.OfType<Termination>(), t => t.Point.ToString() == "M8195A CHANNEL2 N");

            // the fixture is turned by 270°: its power connector, at the middle of its lower edge, faces right
            var power = setup.DrawingObjects.OfType<VFConnection>().Select(c => c.Point2).First(p => p.Name == "Power");
            // An angle of 0 is the facing the comment above calls right; the location is compared
            // to 3 decimal places.
            Assert.Equal(0, power.PreferredAngle);
            Assert.Equal(410, power.Location.X, 3);
            Assert.Equal(540, power.Location.Y, 3);
        }

        [Fact]
        public void CalibrationSetupConnectsTheFixtureToTheScopeInsteadOfTheDevice()
        {
            var setup = CreateSetup(new SetupConfig { Port = Port.C, Calibration = true });

            Assert.Contains("Connect Noise Injection Fixture (AE2090A) Out to UXR0134A CH1. Warning: " + SetupConstants.JigScopeConnectionWarning, setup.Description);
            // In calibration no step may name the device, because the fixture's output goes to the
            // scope instead.
            Assert.DoesNotContain("Dut", setup.Description);
            // Parsing the setup's name must give back an equal config, so the name carries the
            // whole configuration.
            Assert.Equal(new SetupConfig { Port = Port.C, Calibration = true }, SetupConfig.FromString(setup.Name));
        }

        [Fact]
        public void AnAlteredSetupNameIsRefused()
        {
            string name = new SetupConfig { Port = Port.C }.ToString();
            // The folder is empty here; the refusal is expected from the cut name alone.
            Assert.Throws<SerializationException>(() => new APhyConnection("").CreateConnectionSetup(name.Substring(0, name.Length / 2)));
        }
    }
}
