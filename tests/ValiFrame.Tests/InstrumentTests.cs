/*
 * Tests each instrument driver by creating it, either directly or through its plug-in assembly's
 * VFInstanceCreator, connecting it to a VISA address, and checking that values written through its
 * setters come back through its getters or raw queries. Several tests first open a VisaSession at
 * the same address and write "query -> answer" pairs or settings; this must come before Connect
 * wherever the driver reads those values while connecting. The ParBERT tests prepare system
 * answers through Hp81200.SetUp in the same way. WithDecimalComma runs a call under a culture
 * whose decimal separator is a comma, and the exact read-back after it shows whether numbers
 * crossed the interface intact.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Instruments;
using TelbeRen.ValiFrame.Instruments.Bit3000;
using TelbeRen.ValiFrame.Instruments.Bit3000.CalibrationAndTesting;
using TelbeRen.ValiFrame.Instruments.Bit3000.ExperimentalAndDebugFeatures;
using Agilent.TMFramework.InstrumentDriverInterop.VxipnpWrappers;
using Xunit;

namespace ValiFrame.Tests
{
    public class InstrumentTests
    {
        // as the host does: the plug-in assembly's VFInstanceCreator makes the driver
        private static object CreatePlugIn<T>()
        {
            // GetType with throwOnError true makes a missing creator type throw instead of
            // returning null. CreateInstance(type, true) accepts a non-public parameterless
            // constructor. Callers cast the returned object to the driver type they expect.
            Type creatorType = typeof(T).Assembly.GetType("TelbeRen.ValiFrame.Instruments.VFInstanceCreator", true);
            var creator = (VFComponent)Activator.CreateInstance(creatorType, true);
            return creator.CreateInstance();
        }

        private static T CreateThroughPlugIn<T>(string address)
        {
            object driver = CreatePlugIn<T>();
            // The cast gives access to Connect; a driver that does not derive from
            // VFVisaInstrument fails here with InvalidCastException before any connection is
            // tried.
            var instrument = (TelbeRen.ValiFrame.VisaInstrument.VFVisaInstrument)driver;
            instrument.Connect(address, TimeSpan.FromSeconds(1), true, true);
            return (T)driver;
        }

        /// <summary>
        /// Runs the action under de-DE, where 2.5 is written "2,5", so a culture-sensitive number
        /// format would send the wrong text to the instrument.
        /// </summary>
        private static void WithDecimalComma(Action action)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                action();
            }
            finally
            {
                // Restoring in finally keeps the comma culture from leaking into later code on
                // this thread, even when the action throws.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void N4877ASetsAndReadsClockRecoverySettingsThroughVisa()
        {
            // Constructed directly rather than through the plug-in creator, so it connects itself.
            var cdr = new VFAgN4877A();
            cdr.Connect("TCPIP0::localhost::inst0::INSTR", TimeSpan.FromSeconds(1), true, true);
            cdr.SetRateDividerRatio(4);
            cdr.EnableAutoSelectPeaking(true);
            Assert.Equal(4, cdr.GetRateDividerRatio());
            Assert.True(cdr.QueryAutoSelectPeakingSettingStatus());
            cdr.SetCustomDataRate(10.3125e9);
            Assert.Equal(10.3125e9, cdr.GetCustomDataRate());
            // Under de-DE this value would format as "2666057142,5"; the exact read-back on the
            // next line only passes if the number was sent culture-independently.
            WithDecimalComma(() => cdr.SetCustomDataRate(2666057142.5));
            Assert.Equal(2666057142.5, cdr.GetCustomDataRate());
            cdr.SendCommand(":CREC:INP ELEC"); // as the instrument answers: its short form
            Assert.Equal(VFAgN4877A.N4877A_Input.ELECtrical, cdr.GetInput());
            // A second session at the same address registers LOCK as the answer to the lock-state
            // query, so the getter has to map that word to true.
            TelbeRen.ValiFrame.Visa.VisaSession.Open("TCPIP0::localhost::inst0::INSTR", TimeSpan.FromSeconds(1)).Write(":CREC:AREL:STAT? -> LOCK");
            Assert.True(cdr.GetAutoDataRateLockState());
        }

        [Fact]
        public void E4438CSwitchesItsOutputAndArbTriggerMode()
        {
            var generator = CreateThroughPlugIn<VFAgE4438C>("TCPIP0::localhost::inst0::INSTR");
            generator.SetOutput(true);
            // Restart is expected to read back as the short form "RES" from the ARB trigger query.
            generator.SetTriggerMode(SgTriggerModeE.Restart);
            Assert.True(generator.GetOutput());
            Assert.Equal("RES", generator.QueryString(":RADio:ARB:TRIGger:TYPE:CONT?"));
            // SetOutputNormal(false) switches the output off on its own, before SetOutput(false)
            // is called on the next lines.
            generator.SetOutputNormal(false);
            Assert.False(generator.GetOutput());
            generator.SetOutput(false);
            Assert.False(generator.GetOutput());
            // Off then on: the last call wins, so the modulation query reads "1".
            generator.SetModulation(false);
            generator.SetModulation(true);
            Assert.Equal("1", generator.QueryString(":OUTPut:MODulation?"));
        }

        [Fact]
        public void N5182ASwitchesToE4438CCommandLanguageOnConnect()
        {
            // the instrument at this address is an N5182A (the stand-in answers *IDN? with what it was given)
            TelbeRen.ValiFrame.Visa.VisaSession.Open("TCPIP0::n5182a::inst0::INSTR", TimeSpan.FromSeconds(1)).Write("*IDN Agilent Technologies,N5182A,MY0001,A.01.01");
            // The *IDN answer was set before connecting, so the driver sees the model while it
            // connects; the language query afterwards reads "E4438C", quotes included.
            var generator = CreateThroughPlugIn<VFAgN5182A>("TCPIP0::n5182a::inst0::INSTR");
            Assert.Equal("\"E4438C\"", generator.QueryString(":SYSTem:LANGuage?"));
        }
    
        [Fact]
        public void E364xAKeepsTheVoltageAndCurrentOfEachOfItsTwoOutputs()
        {
            IVFPowerSupply supply = CreateThroughPlugIn<VFAgE364xA>("GPIB0::5::INSTR");
            // A two-output supply: the channels are numbered 1 and 2, and each keeps its own
            // voltage and current.
            IVFPowerSupplyChannel first = supply.GetChannel(1), second = supply.GetChannel(2);
            first.SetVoltage(5);
            first.SetCurrent(0.5);
            second.SetVoltage(12);
            second.SetCurrent(1.5);
            second.SetState(true);
            // Both outputs are read after all four values are set, so a write to the second
            // channel that overwrote the first would show up here.
            Assert.Equal(new[] { 5, 0.5, 12, 1.5 }, new[] { first.GetVoltage(), first.GetCurrent(), second.GetVoltage(), second.GetCurrent() });
            Assert.True(second.GetState());
            // Asking for a channel beyond the supply's two returns null rather than throwing.
            Assert.Null(supply.GetChannel(3));
        }
    
        [Fact]
        public void N67xxSetsAndReadsTheVoltageAndOutputOfEachChannelOfItsMainframe()
        {
            // the mainframe holds two modules, numbered 1 and 2; the host connects with reset
            TelbeRen.ValiFrame.Visa.VisaSession.Open("TCPIP0::n6700::inst0::INSTR", TimeSpan.FromSeconds(1)).Write(":SYST:CHAN? -> 2;SYST:GRO:CAT? -> \"1\",\"2\"");
            // Created only after the channel count and group catalog answers are in place, since
            // the driver reads them while connecting.
            var supply = CreateThroughPlugIn<VFAgN67xx>("TCPIP0::n6700::inst0::INSTR");
            IVFPowerSupplyChannel first = supply.GetChannel(1), second = supply.GetChannel(2);
            first.SetVoltage(3.3);
            second.SetVoltage(12);
            second.SetState(true);
            Assert.Equal(new[] { 3.3, 12 }, new[] { first.GetVoltage(), second.GetVoltage() });
            // Only the second output was switched on; the first reads back as off.
            Assert.Equal(new[] { false, true }, new[] { first.GetState(), second.GetState() });
        }

        [Fact]
        public void Ag33250APlaysTwoTonesAsOneWaveformHoldingWholeCyclesOfBoth()
        {
            var generator = CreateThroughPlugIn<VFAg33250A>("GPIB0::10::INSTR");
            // The two tones are given by amplitude and frequency pairs: 0.1 at 1 MHz and 0.2 at
            // 2.5 MHz.
            generator.SetSJitterByWaveform(0.1, 1e6, 0.2, 2.5e6);
            // 2 cycles of 1 MHz and 5 of 2.5 MHz fit in 2 us, played at 500 kHz
            Assert.Equal(5e5, generator.GetFrequency(), 6);
            // The waveform's point count is found by splitting the DATA? reply at its commas.
            Assert.Equal(401, generator.QueryString("DATA?").Split(',').Length);
            generator.SetOutput(true);
            Assert.True(generator.GetOutput());
            Assert.Equal(SignalFunctionE.Arbitrary, generator.GetFunction());
            // Same call with freqMultiplier 2 and the second frequency left at its default, made
            // under de-DE.
            WithDecimalComma(() => generator.SetSJitterByWaveform(0.25, 1e6, 0.5, freqMultiplier: 2));
            Assert.Equal(1001, generator.QueryString("DATA?").Split(',').Length);
            // The amplitude is the sum of the two tone amplitudes: 0.25 + 0.5 = 0.75.
            Assert.Equal(0.75, generator.GetAmplitude());
            // With both frequencies zero there is no period to fit the tones into; the assertion
            // only checks that no NaN text reaches the waveform data.
            generator.SetSJitterByWaveform(0.1, 0.0, 0.2, 0.0); // no frequencies: a silent waveform
            Assert.DoesNotContain("NaN", generator.QueryString("DATA?"));
            // The same check with both amplitudes at zero.
            generator.SetSJitterByWaveform(0.0, 1e6, 0.0, freqMultiplier: 2);
            Assert.DoesNotContain("NaN", generator.QueryString("DATA?"));
            generator.SetFmWaveform(SignalFunctionE.SquareWave);
            // The FM and PM shapes are read back in their mixed-case long forms, which must match
            // exactly.
            Assert.Equal("SQUare", generator.QueryString(":FM:INT:FUNC?"));
            generator.SetPmWaveform(SignalFunctionE.SineWave);
            Assert.Equal("SINusoid", generator.QueryString(":PM:INT:FUNC?"));
        }

        [Fact]
        public void N4916BSetsDeEmphasisWhileConnectedAsSignalConverter()
        {
            // DoNotConnect is set so that the connection is made only through the signal-converter
            // call below.
            var converter = new VFAg4916B { DoNotConnect = true };
            // The connect and disconnect calls go through the IAgN4916B interface, the de-emphasis
            // percentage through the class.
            IAgN4916B signalConverter = converter;
            signalConverter.ConnectDeEmphasisSignalConverter("GPIB0::12::INSTR", TimeSpan.FromSeconds(1), true, true);
            converter.SetDeEmphasisValuePercent(20);
            signalConverter.SetDeEmphasisClockEdge(JBertPolarityE.jbPositive);
            // 20 % de-emphasis reads back as 80 on the post-cursor query: 100 - 20.
            Assert.Equal("80", converter.QueryString("OUTPut1:DEEMphasis:POSTcursor1?"));
            Assert.Equal("POSitive", converter.QueryString(":SENSe1:EDGE?"));
            signalConverter.DisconnectDeEmphasisSignalConverter();
            // Disconnecting through the interface clears the class's Connected flag.
            Assert.False(converter.Connected);
        }

        [Fact]
        public void AardvarkRemoteConnectionWritesAndReadsBackOverI2c()
        {
            var aardvark = new RemoteConnectionTotalPhaseAardvark();
            aardvark.Connect();
            // The try/finally releases the adapter even when an assertion fails.
            try
            {
                Assert.True(aardvark.Connected);
                aardvark.I2cWrite(0x50, new byte[] { 0x12, 0x34 });
                // Three bytes are read after two were written: the two written bytes come back,
                // followed by 0xFF.
                Assert.Equal(new byte[] { 0x12, 0x34, 0xFF }, aardvark.I2cRead(0x50, 3));
            }
            finally
            {
                aardvark.Disconnect();
            }
            Assert.False(aardvark.Connected);
        }

        [Fact]
        public void M8195ASwitchesToDualChannelModeWithTheHalfRateMemoryDivider()
        {
            const string address = "TCPIP0::m8195a::inst0::INSTR";
            // The catalog and sample-rate answers are written before connecting, since the driver
            // reads them during Connect.
            TelbeRen.ValiFrame.Visa.VisaSession.Open(address, TimeSpan.FromSeconds(1)).Write(":TRAC:CAT 0,0;:FREQ:RAST 64e9"); // no segments defined, 64 GSa/s
            var awg = (M8195A)CreatePlugIn<M8195A>();
            // Connected directly with the last flag false, unlike CreateThroughPlugIn, which
            // passes true.
            awg.Connect(address, TimeSpan.FromSeconds(1), true, false);
            awg.SetChannelMode(M8195AChannelModeE.DUAL);
            // Dual mode reports two channels, sets the DAC mode to DUAL and halves the memory
            // divider (DIV2).
            Assert.Equal(2, awg.NumberOfChannels);
            Assert.Equal("DUAL", awg.QueryString(":INST:DACM?"));
            Assert.Equal("DIV2", awg.QueryString(":INST:MEM:EXT:RDIV?"));
        }

        [Fact]
        public void M8195AConnectedInArbModeWritesASequenceTableAndStaysInThatMode()
        {
            // after a reset the instrument plays a waveform (ARB); it holds no segments
            const string address = "TCPIP0::m8195a-arb::inst0::INSTR";
            // Answers for the segment catalog and function mode are set before the driver connects
            // and reads them.
            TelbeRen.ValiFrame.Visa.VisaSession.Open(address, TimeSpan.FromSeconds(1)).Write(":TRAC:CAT? -> 0,0;:FUNC:MODE? -> ARB");
            var awg = CreateThroughPlugIn<M8195A>(address);
            awg.SetSequence(new DataSequence { BlockNumber = new[] { 1, 2 }, SegmLoops = new[] { new SegmentLoop(3), new SegmentLoop(5) } });
            // Writing a sequence leaves the mode read at connect, ARB, unchanged.
            Assert.Equal("ARB", awg.QueryString(":SOUR:FUNC:MODE?"));
            // Worked: two entries (segments 1 and 2) of 6 words of 4 bytes each, 2 * 6 * 4 = 48
            // bytes; the query asks for 12 words starting at index 0, which is the same 48 bytes.
            Assert.Equal(2 * 6 * 4, awg.QueryUInt8Array("Sequence table", ":STAB:DATA? 0,12").Length);
            awg.SetSequence(new DataSequence { BlockNumber = new[] { 1, 2 }, SegmLoops = new[] { new SegmentLoop(3), new SegmentLoop(5) }, SeqLoops = new[] { new SequenceLoop(0, 1, LoopConditionE.Counted, 4) } });
            byte[] table = awg.QueryUInt8Array("Sequence table", ":STAB:DATA? 0,12");
            // Bytes 4 to 7 are the second word of the first entry.
            Assert.Equal(4u, BitConverter.ToUInt32(table, 4)); // the sequence loop count
            Assert.Equal(0u, BitConverter.ToUInt32(table, 0) & 0x100000); // the loop waits for no event
            awg.SetTriggerMode(TriggerModeE.GATed);
            Assert.Equal("1", awg.QueryString(":INIT:GATE?"));
            // Catalog answers for the Waves directory and for the current directory, each listing
            // one 512-byte file.
            TelbeRen.ValiFrame.Visa.VisaSession.Open(address, TimeSpan.FromSeconds(1)).Write(":MMEM:CAT? \"Waves\" -> 2048,1,a.bin,,512;:MMEM:CAT? -> 2048,1,b.bin,,512");
            Assert.Equal("a.bin", awg.GetDirectoryContent("Waves").Files[0].Name);
            Assert.True(awg.CheckFileExists("Waves/a.bin"));
            // A name without a directory is looked up in the current directory's catalog.
            Assert.True(awg.CheckFileExists("b.bin")); // in the current directory

            WithDecimalComma(() => awg.SetDelay(2.5e-9));
            Assert.Equal(2.5e-9, awg.QueryDouble("Delay", ":ARM:MDEL?"));
            string calibration = Path.GetTempFileName();
            File.WriteAllText(calibration, "1000000000,-20.0,0.0"); // frequency, gain in dB, phase
            // The file is read during this call, under de-DE, and then deleted, so its
            // dot-separated numbers have to parse independently of the culture.
            WithDecimalComma(() => awg.SetInSystemCalibrationFromSource(calibration));
            File.Delete(calibration);
            // The -20 dB gain is a factor of 10^(-20/20) = 0.1; the stored magnitude at 1 GHz is
            // its reciprocal, 10.
            Assert.Equal(10, awg.GetInSystemCalibration(0)[1e9].Magnitude, 6);
        }

        [Fact]
        public void M8195AKnowsItsOptionsByTheirDisplayNamesAndWhichChannelsTheyAllow()
        {
            const string address = "TCPIP0::m8195a-options::inst0::INSTR";
            // XYZ is an option the driver does not know.
            TelbeRen.ValiFrame.Visa.VisaSession.Open(address, TimeSpan.FromSeconds(1)).Write(":TRAC:CAT 0,0;*OPT 002,SEQ,XYZ");
            var awg = (M8195A)CreatePlugIn<M8195A>();
            awg.Connect(address, TimeSpan.FromSeconds(1), true, false);
            // Only the known options come back, in the order reported; XYZ is dropped.
            Assert.Equal(new[] { M8195AOptions.Option002, M8195AOptions.OptionSEQ }, System.Linq.Enumerable.ToArray(awg.GetOptions()));
            Assert.True(Options.SupportsChannelOption(M8195AOptions.Option002, new[] { M8195AOptions.OptionU04 }));
            Assert.False(Options.SupportsChannelOption(M8195AOptions.Option004, new[] { M8195AOptions.Option002 }));
            // SEQ paired with an empty channel list is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => Options.SupportsChannelOption(M8195AOptions.OptionSEQ, new M8195AOptions[0]));
        }

        [Fact]
        public void ParBertConnectsToTheSystemNamedInServerColonSystemAndRefusesOtherAddresses()
        {
            var parBert = (VFAg81200)CreatePlugIn<VFAg81200>();
            // The address is split at the colon into server and system name.
            parBert.Connect("parbert-server:DSRA", TimeSpan.FromSeconds(1), true, false);
            Assert.True(parBert.Connected);
            Assert.Equal("parbert-server", parBert.ServerName);
            Assert.Equal("DSRA", parBert.SystemName);
            // Assert.Throws needs exactly Exception here: a derived exception type would fail the
            // test.
            Assert.Throws<Exception>(() => parBert.Connect("parbert-server", TimeSpan.FromSeconds(1), true, false));

            // a system whose answer can't be read
            Hp81200.SetUp("parbert-server:DSRC", "NrOfModules", new object[] { 1 }, "none");
            // NrOfModules answers with text where a number is expected, so the connection fails
            // and the driver is left disconnected, even though it was connected before.
            Assert.Throws<ApplicationException>(() => parBert.Connect("parbert-server:DSRC", TimeSpan.FromSeconds(1), true, false));
            Assert.False(parBert.Connected);
        }

        [Fact]
        public void ParBertReadsBackItsClockAndRunsAfterStart()
        {
            // a 13.5 Gb/s system: the clock module and one data module with two connectors
            const string system = "parbert-lab:DSRB";
            Hp81200.SetUp(system, "SystemInfo", new object[] { "SHOR" }, "81250 E4875A 13500");
            Hp81200.SetUp(system, "NrOfModules", new object[] { 1 }, 2);
            Hp81200.SetUp(system, "NrOfConnectors", new object[] { 1, 2 }, 2);
            var parBert = (VFAg81200)CreatePlugIn<VFAg81200>();
            parBert.Connect(system, TimeSpan.FromSeconds(1), true, false);
            // The speed class is taken from the system information answer, whose last field is
            // 13500.
            Assert.Equal(BertSpeedClassE.ThirteenFiveHundred, parBert.SpeedClass);
            Assert.Equal(2, parBert.ConnectorList.Count);
            parBert.Identify();
            // Calling Identify again after connecting does not add the connectors a second time.
            Assert.Equal(2, parBert.ConnectorList.Count);
            // The named constructor connects the same way and finds the same two connectors.
            var named = new VFAg81200("81250 ParBERT");
            named.Connect(system, TimeSpan.FromSeconds(1), true, false);
            Assert.Equal(2, named.ConnectorList.Count);

            parBert.SetFrequency(2.5e9);
            Assert.Equal(2.5e9, parBert.GetFrequency());
            // Every clock source the enum defines must read back as itself.
            foreach (BertClockSourceE source in Enum.GetValues(typeof(BertClockSourceE)))
            {
                parBert.SetClockSource(source);
                Assert.Equal(source, parBert.GetClockSource());
            }

            parBert.BeginTransaction();
            parBert.SetChannelAddVoltage(1, 0.4, -0.4, -0.2);
            // The driver's call inside the caller's transaction leaves exactly that one
            // transaction open.
            Assert.Equal(1, Hp81200.OpenTransactions(system)); // the caller's own stays open
            parBert.EndTransaction();

            parBert.SetStepPattern(512, 3, 4, "1", "0", null, "Step"); // 3 zeros, then a peak of 4
            // Whitespace is removed from the segment text before the search: 3 zeros, then a peak
            // of 4 ones, then zeros again.
            Assert.Contains(":vectors:{000111100", Regex.Replace(parBert.GetSegment("Step"), @"\s", ""));

            parBert.Start(true);
            Assert.Equal(BertSystemStateE.RUNNING, parBert.GetState());
            // Time is counted once the system runs after Start.
            Assert.True(parBert.GetBerTimeSinceStart(1, 1) > TimeSpan.Zero);
            parBert.Stop();
            Assert.Equal(BertSystemStateE.HALT, parBert.GetState());
        }

        [Fact]
        public void M8190AWritesACountedSequenceTableAndRefusesATriggeredSegmentInBasicMode()
        {
            var awg = CreateThroughPlugIn<VFAgM8190A>("TCPIP0::localhost::inst0::INSTR");
            VFAgM8190AChannel channel = awg.Channels[0];
            var sequence = new DataSequence { BlockNumber = new[] { 1, 2 }, SegmLoops = new[] { new SegmentLoop(3), new SegmentLoop(5) } };
            channel.SetSequenceBasic(sequence);
            // One entry per segment, 1 looped 3 times and 2 looped 5 times.
            Assert.Equal("0, 0, 1, 3, 0, 0, 0, 4294967295, 2, 5, 0, 0, 0, 4294967295", channel.QueryString(":SEQ1:DATA?"));
            channel.SetSegmentRepeated(5, -1, 0, new float[100], 16);
            // 100 samples repeated 16 times give a segment length of 100 * 16 = 1600.
            Assert.Equal("5,1600", channel.QueryString(":TRAC1:DEF?")); // the segment holds all 16 repetitions
            channel.SetUserFunctionData(new float[256]); // deletes all segments
            // After the segments were deleted, segment 5 is defined again with the same length.
            channel.SetSegmentRepeated(5, -1, 0, new float[100], 16);
            Assert.Equal("5,1600", channel.QueryString(":TRAC1:DEF?"));
            sequence.SeqLoops = new[] { new SequenceLoop(0, 1, LoopConditionE.Counted, 4) };
            channel.SetSequence(sequence);
            // As for the M8195A, bytes 4 to 7 of the table hold the first entry's sequence loop
            // count.
            Assert.Equal(4u, BitConverter.ToUInt32(awg.QueryUInt8Array("Sequence table", ":STAB1:DATA? 0,12"), 4)); // the sequence loop count
            sequence.SegmLoops[1] = new SegmentLoop(LoopConditionE.Triggered, 1);
            // A triggered segment loop can't be written in basic mode and throws
            // NotImplementedException.
            Assert.Throws<NotImplementedException>(() => channel.SetSequenceBasic(sequence));
        }

        [Fact]
        public void M8190ADacResolutionSetsTheDataWidthAndTheMaximumSampleRate()
        {
            var awg = CreateThroughPlugIn<VFAgM8190A>("TCPIP0::localhost::inst0::INSTR");
            VFAgM8190AChannel channel = awg.Channels[0];
            // Each DAC resolution chooses a data width, read back in short form, and a maximum
            // sample rate: 12 bits give WSP and 12 GSa/s, 14 bits give WPR and 8 GSa/s.
            channel.SetDacResolution(DacResolutionE.RESOLUTION12);
            Assert.Equal("WSP", channel.QueryString(":TRAC1:DWID?"));
            Assert.Equal(12.0e9, awg.GetAwgParameter().MaxSamplingRate);
            channel.SetDacResolution(DacResolutionE.Bits14);
            Assert.Equal("WPR", channel.QueryString(":TRAC1:DWID?"));
            Assert.Equal(8.0e9, awg.GetAwgParameter().MaxSamplingRate);
            // The delay is kept per channel: setting the second channel leaves the first at 0.
            awg.Channels[1].SetDelay(25e-12);
            Assert.Equal(0.0, channel.GetDelay());
            Assert.Equal(25e-12, awg.Channels[1].GetDelay(), 15);
        }

        [Fact]
        public void Ag81150AHoldsZeroAmplitudeWithAFlatUserWaveformAndRestoresTheFunction()
        {
            var generator = CreateThroughPlugIn<VFAg81150A>("TCPIP0::localhost::inst0::INSTR");
            VFAg81150AChannel channel = generator.Channels[0];
            channel.SetFunction(SignalFunctionE.Square);
            channel.SetFrequency(1e6);
            // The mode is set before the amplitude, so a zero amplitude switches to a flat user
            // waveform instead of being sent as a level.
            channel.ForceAmplitudeToZeroMode = true;
            channel.SetAmplitude(0.0);
            Assert.Equal(SignalFunctionE.User, channel.GetFunction());
            channel.SetAmplitude(0.5);
            // A nonzero amplitude brings back the function and frequency that were set before.
            Assert.Equal(SignalFunctionE.Square, channel.GetFunction());
            Assert.Equal(1e6, channel.GetFrequency());
        }

        [Fact]
        public void DcaSetsAveragingThroughItsOwnErrorQuery()
        {
            var dca = CreateThroughPlugIn<VFAgDca>("TCPIP0::localhost::inst0::INSTR");
            dca.SetNoAverages(16);
            Assert.Equal(16, dca.GetNoAverages());
        }

        [Fact]
        public void M8197AChangesSampleRateInConfigurationModeOnly()
        {
            var sync = CreateThroughPlugIn<VFAgM8197A>("PXI0::CHASSIS1::SLOT1::INSTR");
            sync.SetFrequency(64e9);
            Assert.Equal(64e9, sync.GetFrequency());
            Assert.False(sync.GetConfigMode());
            sync.SendCommand(":INST:MMOD:CONF 1");
            // 64e9 * 1e-12 = 0.064 Hz, so the rate differs from the current one and a change is
            // asked for; the instrument stays in configuration mode after it.
            sync.SetFrequency(64e9 * (1 + 1e-12));
            Assert.True(sync.GetConfigMode());
        }

        [Fact]
        public void N4903SwitchesToSymbolErrorRatioButLeavesTheResultDisplayOfFirmwareBeforeRev680()
        {
            var jbert = CreateThroughPlugIn<VFAgN4903>("TCPIP0::localhost::inst0::INSTR");
            jbert.SetErrorRatioMode(JBertErrorRatioModeE.SymbolErrorRatio);
            Assert.Equal("SER", jbert.QueryString(":SENS1:ERM:MODE?"));
            // The instrument reports firmware revision 0, below 680, so the result display setting
            // keeps its initial 0.
            Assert.Equal("0", jbert.QueryString(":SENS1:SFE:RES?")); // the stand-in reports revision 0: never written
            jbert.SetErrorAdditionState(true);
            Assert.Equal("1", jbert.QueryString(":PATT:EADD?"));
        }

        [Fact]
        public void JBertSequenceGeneratorWritesBlocksLoopsAndTheTriggerOnTheBlockThatRepeatsForever()
        {
            var data = new PatternBlock { Name = "data" };
            var channels = new MultiblockContainerDescription();
            channels.Channels.Add(new PatternBlock { Name = "lane 0" });
            channels.Channels[0].Descriptions.Add(new RawdataDescription("10100101"));
            data.Descriptions.Add(channels);
            var prbs = new PatternBlock { Name = "prbs" };
            prbs.Descriptions.Add(new HardwarePrbsDescription { Order = 7, Length = 127 });
            var sequence = new PatternSequence
            {
                Blocks = new[] { prbs, data },
                Sequence = new SequenceStep[]
                {
                    new PatternSequenceStep { BlockIndex = 0, LoopType = SequenceStepLoopE.FixedLoop, LoopCount = 3, OriginalStepNumber = 1 },
                    new LoopSequenceStep { LoopType = SequenceStepLoopE.InfiniteLoop, SubSequence = new SequenceStep[] { new PatternSequenceStep { BlockIndex = 1, OriginalStepNumber = 2 } } }
                }
            };
            var generator = new JBertSequenceGenerator();
            var output = new System.IO.StringWriter { NewLine = "\n" };
            // Only the data block comes back, as the one that needs a pattern file; the PRBS block
            // is written inline.
            Assert.Equal(new[] { data }, generator.GenerateSequenceData(output, sequence));
            // The block inside the infinite loop is the one marked TrigOn; its file name is the
            // block name with _0.ptrn added.
            Assert.Equal("Version= 1.0\nStart= IMM\nBlock 1= PRBS7, 127, TrigOff\nBlock 2= data_0.ptrn, TrigOn\nLoop= B1, B1, 3\nLoop= B2, B2, INF\n", output.ToString());
            var blockFile = new System.IO.StringWriter { NewLine = "\n" };
            generator.GenerateBlockFile(blockFile, data, PatternFormatE.Binary);
            // Length is the lane's 8 bits.
            Assert.Equal("Version=EPA 2.0\nFormat=Dual\nDescription=data\nCount=1\nLength=8\nData=\n10100101", blockFile.ToString());
        }

        [Fact]
        public void Bit3000CalibrationSetsPllBandwidthAndReadsGeneratorCalDate()
        {
            var bit3000 = new VFBit3000();
            bit3000.Connect("TCPIP0::localhost::inst0::INSTR", TimeSpan.FromSeconds(1), true, true);
            // The bandwidth set is expected to come back unchanged as the actual bandwidth.
            bit3000.SetPllBandwidth(2000000);
            Assert.Equal(2000000, bit3000.GetActualPllBandwidth());
            bit3000.SendCommand(":GEN1:CAL:DATE 2024,05,17");
            // A generator object for output 1 reads the calibration date the instrument reports.
            Assert.Equal(new DateTime(2024, 5, 17), new VFBit3000Generator(bit3000, 1).GetOutputCalDate());
            bit3000.ConfigureFracNPll(1, 20, 3, 2, 0, 1.5, 0.25);
            // Only the last two arguments are read back by the debug query.
            Assert.Equal("1.5,0.25", bit3000.QueryString(":DEB:PLL:CHAR?"));
        }
    }
}
