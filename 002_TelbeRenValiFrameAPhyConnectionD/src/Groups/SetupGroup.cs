/*
 * Draws the cabling between instruments that a SetupConfig already holds, choosing one of four
 * layouts from the config's port and its calibration flag. AddConnections sends port A to the
 * single-ended jig layout and port B to the differential-jig layout. Each layout fetches its
 * instruments by SetupConstants key and joins their named points through two helpers that differ
 * only in line width. Every instrument must be registered under those keys with a matching type
 * before AddConnections runs. Power, noise and direct-link connections carry warning or
 * information text taken from SetupConstants.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using TelbeRen.ValiFrame.APhyConnectionDiagrams.CustomerDevices;
using TelbeRen.ValiFrame.APhyConnectionDiagrams.Setup;
using TelbeRen.ValiFrame.APhyPatternGenerator;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Drawing;
using TelbeRen.ValiFrame.Base.Utilities;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Groups
{
    class SetupGroup : Group
    {
        /// <summary>
        /// Read on each AddConnections call, so port, calibration and external-clock settings take
        /// effect at wiring time, not at construction.
        /// </summary>
        private readonly SetupConfig m_Config;

        internal SetupGroup(SetupConfig config)
        {
            m_Config = config;
        }

        public override void AddConnections()
        {
            // Port A uses the single-ended jig (key "jig") and port B the differential jig (key
            // "jig differential"). Any other port value throws before a connection is added.
            switch (m_Config.Port)
            {
                case Port.PORT_A:
                    AddCPortConnections(m_Config.Calibration);
                    break;
                case Port.PORT_B:
                    AddDPortConnections(m_Config.Calibration);
                    break;
                default:
                    throw new VFOutOfRangeException("Unknown Port value");
            }
        }

        /// <summary>
        /// Port A layout. Calibration joins the power supply, the generator and the scope to the
        /// jig and has no DUT or link partner. Otherwise adapter 1 reaches the DUT, adapter 2
        /// reaches the link partner, and the laptop drives the link partner over I2C.
        /// </summary>
        private void AddCPortConnections(bool isCalibration)
        {
            // Fetched before the branch because both branches use all three.
            var generator = m_Config.GetVFDrawingInstrument<GeneratorGroup>(SetupConstants.Generator);
            var jig = m_Config.GetVFDrawingInstrument<JigGroup>(SetupConstants.Jig);
            var powerSupply = m_Config.GetVFDrawingInstrument<PowerSupplyGroup>(SetupConstants.PowerSupply);


            if (isCalibration)
            {
                var scope = m_Config.GetVFDrawingInstrument<ScopeGroup>(SetupConstants.Scope);
                // The power warning and the noise warning below together state one order: power
                // the fixture first, then attach the generator.
                var jigPowerConnection = AddThinConnection(powerSupply.PowerInputCable, jig.Power, Color.DarkGray);
                powerSupply.PowerInputCable.PreferredAngle = 180;
                jigPowerConnection.WarningText = SetupConstants.JigPowerConnectionWarning;

                // A dashed thin line runs from the jig output straight to the scope's first
                // positive input and is flagged as a direct scope connection.
                var jigScopeConnection = AddThinConnection(jig.Out, scope.DataInputs1.Positive, Color.DarkGray);
                jigScopeConnection.DashStyle = DashStyle.Dash;
                jigScopeConnection.WarningText = SetupConstants.JigScopeConnectionWarning;

                // The generator's first positive channel drives the jig's noise input with a thick
                // turquoise line.
                var jigNoiseConnection = AddConnection(generator.FirstChannel.Positive, jig.Noise, Color.Turquoise);
                generator.FirstChannel.Positive.PreferredAngle = 180;
                jigNoiseConnection.WarningText = SetupConstants.AwgToJigNoiseConnectionWarning;
            }
            else
            {
                // When enabled, clock wiring is added before the rest; CheckHasExternalClock
                // fetches the generator and link partner itself.
                if (m_Config.HasExternalClock)
                {
                    CheckHasExternalClock();
                }

                // These six instruments are needed only outside calibration, and each must be
                // registered under its key.
                var dut = m_Config.GetVFDrawingInstrument<Dut>(SetupConstants.Dut);
                var linkPartner = m_Config.GetVFDrawingInstrument<LinkPartner>(SetupConstants.LinkPartner);
                var aardvarkI2C = m_Config.GetVFDrawingInstrument<AardvarkI2C>(SetupConstants.AardvarkI2C);
                var laptop = m_Config.GetVFDrawingInstrument<Laptop>(SetupConstants.Laptop);
                var adapter1 = m_Config.GetVFDrawingInstrument<AdapterGroup>(SetupConstants.Adapter1);
                var adapter2 = m_Config.GetVFDrawingInstrument<AdapterGroup>(SetupConstants.Adapter2);

                // The power and noise links repeat the calibration branch, warnings included.
                var jigPowerConnection = AddThinConnection(powerSupply.PowerInputCable, jig.Power, Color.DarkGray);
                powerSupply.PowerInputCable.PreferredAngle = 180;
                jigPowerConnection.WarningText = SetupConstants.JigPowerConnectionWarning;

                var jigNoiseConnection = AddConnection(generator.FirstChannel.Positive, jig.Noise, Color.Turquoise);
                generator.FirstChannel.Positive.PreferredAngle = 180;
                jigNoiseConnection.WarningText = SetupConstants.AwgToJigNoiseConnectionWarning;

                // A thick link from adapter 2 to the link partner's Tx+ carries the cable
                // information text rather than a warning.
                var linkPartnerEnetConnection = AddConnection(adapter2.Out, linkPartner.Tx, Color.SlateBlue);
                linkPartner.Tx.PreferredAngle = 90;
                linkPartnerEnetConnection.InformationText = SetupConstants.AutomotiveCableInformationText;

                // Adapter 1 reaches the DUT's Rx+ by a dashed thin line carrying the direct-DUT
                // warning.
                var jigAdapterConnection = AddThinConnection(adapter1.Out, dut.Rx, Color.DarkGray);
                jigAdapterConnection.DashStyle = DashStyle.Dash;
                jigAdapterConnection.WarningText = SetupConstants.JigAdapterDutConnectionWarning;

                // The I2C chain runs from laptop USB to the controller, then from the controller
                // out to the link partner's I2C input, both as thin gray lines.
                AddThinConnection(laptop.UsbPlug, aardvarkI2C.UsbIn, Color.Gray);
                linkPartner.I2CIn.PreferredAngle = 280;

                AddThinConnection(aardvarkI2C.Out, linkPartner.I2CIn, Color.Gray);
            }
        }

        /// <summary>
        /// Port B layout with the differential jig, where noise arrives on both polarities of the
        /// generator's first channel and signals travel as P/N pairs. Calibration sends the jig's
        /// DUT pair to the scope's first input pair. Otherwise mini fixture 1 joins the jig's DUT
        /// pair to the DUT, and mini fixture 2 joins the link-partner pair to the link partner.
        /// </summary>
        private void AddDPortConnections(bool isCalibration)
        {
            var generator = m_Config.GetVFDrawingInstrument<GeneratorGroup>(SetupConstants.Generator);
            var jig = m_Config.GetVFDrawingInstrument<DifferentialJigGroup>(SetupConstants.JigDifferential);
            var powerSupply = m_Config.GetVFDrawingInstrument<PowerSupplyGroup>(SetupConstants.PowerSupply);


            if (isCalibration)
            {
                var scope = m_Config.GetVFDrawingInstrument<ScopeGroup>(SetupConstants.Scope);
                var jigPowerConnection = AddThinConnection(powerSupply.PowerInputCable, jig.Power, Color.DarkGray);
                powerSupply.PowerInputCable.PreferredAngle = 180;
                jigPowerConnection.WarningText = SetupConstants.JigPowerConnectionWarning;

                // In calibration the generator's positive goes to NoiseN and its negative to
                // NoiseP, both links carrying the noise warning.
                var noiseNConnection = AddConnection(generator.FirstChannel.Positive, jig.NoiseN, Color.Turquoise);
                generator.FirstChannel.Positive.PreferredAngle = 180;
                noiseNConnection.WarningText = SetupConstants.AwgToJigNoiseConnectionWarning;

                var noisePConnection = AddConnection(generator.FirstChannel.Negative, jig.NoiseP, Color.Turquoise);
                generator.FirstChannel.Negative.PreferredAngle = 180;
                noisePConnection.WarningText = SetupConstants.AwgToJigNoiseConnectionWarning;

                // Scope pair to the jig's DUT pair, with positive to P and negative to N.
                AddConnection(scope.DataInputs1.Positive, jig.DutP, Color.SlateBlue);

                AddConnection(scope.DataInputs1.Negative, jig.DutN, Color.SlateBlue);
            }
            else
            {
                // As for port A, clock wiring comes first when it is enabled.
                if (m_Config.HasExternalClock)
                {
                    CheckHasExternalClock();
                }

                var dut = m_Config.GetVFDrawingInstrument<Dut>(SetupConstants.Dut);
                var linkPartner = m_Config.GetVFDrawingInstrument<LinkPartner>(SetupConstants.LinkPartner);
                var aardvarkI2C = m_Config.GetVFDrawingInstrument<AardvarkI2C>(SetupConstants.AardvarkI2C);
                var laptop = m_Config.GetVFDrawingInstrument<Laptop>(SetupConstants.Laptop);

                // Mini fixture 1 sits on the DUT side and mini fixture 2 on the link-partner side,
                // as the connections below show.
                var miniFixture1 = m_Config.GetVFDrawingInstrument<MiniFixtureGroup>(SetupConstants.MiniFixture1);
                var miniFixture2 = m_Config.GetVFDrawingInstrument<MiniFixtureGroup>(SetupConstants.MiniFixture2);

                var jigPowerConnection = AddThinConnection(powerSupply.PowerInputCable, jig.Power, Color.DarkGray);
                powerSupply.PowerInputCable.PreferredAngle = 180;
                jigPowerConnection.WarningText = SetupConstants.JigPowerConnectionWarning;

                // In this branch the generator's negative goes to NoiseN and its positive to
                // NoiseP.
                var noiseNConnection = AddConnection(generator.FirstChannel.Negative, jig.NoiseN, Color.Turquoise);
                generator.FirstChannel.Positive.PreferredAngle = 180;
                noiseNConnection.WarningText = SetupConstants.AwgToJigNoiseConnectionWarning;

                var noisePConnection = AddConnection(generator.FirstChannel.Positive, jig.NoiseP, Color.Turquoise);
                generator.FirstChannel.Negative.PreferredAngle = 180;
                noisePConnection.WarningText = SetupConstants.AwgToJigNoiseConnectionWarning;

                // Mirrors the first connection point of mini fixture 2's eNet horizontally before
                // any connection is attached to it.
                miniFixture2.ENet.AllConnectionPoints[0].Transform(VFTransformActions.MirrorHorizontal);

                // Each SMA leg of mini fixture 2 goes to the matching link-partner leg of the jig.
                AddConnection(miniFixture2.SmaP, jig.LinkPartnerP, Color.SlateBlue);
                AddConnection(miniFixture2.SmaN, jig.LinkPartnerN, Color.SlateBlue);

                // Mini fixture 2's eNet connects to the link partner's Tx+ with a thick gray line
                // and the cable information text.
                var lpEnetConnection = AddConnection(miniFixture2.ENet, linkPartner.Tx, Color.DarkGray);
                linkPartner.Tx.PreferredAngle = 90;
                lpEnetConnection.InformationText = SetupConstants.AutomotiveCableInformationText;

                // Mini fixture 1 does the same on the DUT side: eNet to Rx+, and SMA P/N to the
                // jig's DUT P/N.
                AddConnection(miniFixture1.ENet, dut.Rx, Color.DarkGray);

                AddConnection(miniFixture1.SmaP, jig.DutP, Color.SlateBlue);
                AddConnection(miniFixture1.SmaN, jig.DutN, Color.SlateBlue);

                // Same I2C chain as in port A.
                AddThinConnection(laptop.UsbPlug, aardvarkI2C.UsbIn, Color.Gray);
                linkPartner.I2CIn.PreferredAngle = 280;

                AddThinConnection(aardvarkI2C.Out, linkPartner.I2CIn, Color.Gray);
            }
        }

        /// <summary>
        /// Styling for signal cables: smooth, width 4. It returns the connection so callers can add
        /// a dash style, a warning or information text.
        /// </summary>
        private VFConnection AddConnection(VFConnectionPoint point1, VFConnectionPoint point2, Color lineColor)
        {
            var connection = m_DrawingObjects.AddConnection(point1, point2);
            connection.LineColor = lineColor;
            connection.Smooth = true;
            connection.LineWidth = 4;
            return connection;
        }

        /// <summary>
        /// Same as AddConnection but with width 2; it is used for power, USB and I2C links and for
        /// the dashed direct links.
        /// </summary>
        private VFConnection AddThinConnection(VFConnectionPoint point1, VFConnectionPoint point2, Color lineColor)
        {
            var connection = m_DrawingObjects.AddConnection(point1, point2);
            connection.LineColor = lineColor;
            connection.Smooth = true;
            connection.LineWidth = 2;
            return connection;
        }

        /// <summary>
        /// Positions no instrument; placement is left to the instruments' own classes and groups,
        /// and this group only adds connections.
        /// </summary>
        public override void PlaceElements()
        {
        }

        /// <summary>
        /// Draws a thick slate-blue line from the generator's second positive channel to the link
        /// partner's ClockInput and sets the preferred angle on both points.
        /// </summary>
        private void CheckHasExternalClock()
        {
            var generator = m_Config.GetVFDrawingInstrument<GeneratorGroup>(SetupConstants.Generator);
            var linkPartner = m_Config.GetVFDrawingInstrument<LinkPartner>(SetupConstants.LinkPartner);

            // Throws when ClockInput is null, before the clock line is added.
            Guard.ThrowIf.IsNull(linkPartner.ClockInput);
            AddConnection(generator.SecondChannel.Positive, linkPartner.ClockInput, Color.SlateBlue);
            linkPartner.ClockInput.PreferredAngle = 90;
            generator.SecondChannel.Positive.PreferredAngle = 180;
        }
    }
}
