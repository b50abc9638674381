/*
 * Tests the M8000-family drivers, created through the plug-in creator and connected to the M8070
 * software at a hislip address, together with the M8000 sequence generator's binary block output.
 * ConnectPlugIn writes the identity, option and channel answers the driver reads while connecting;
 * tests that need more answers write them at the same hislip address before calling it. Each test
 * then sets a value through the driver or channel and reads it back through a getter or a raw
 * query. The last two tests write pattern blocks into a MemoryStream and compare the bytes.
 */
using System;
using System.IO;
using System.Linq;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Instruments;
using TelbeRen.ValiFrame.Visa;
using Xunit;

namespace ValiFrame.Tests
{
    public class M8000Tests
    {
        // as the host does: the plug-in's VFInstanceCreator makes the driver, which connects to the M8070 software
        // (the stand-in instrument at the hislip address is set up with the identity, options and channels it reports)
        private static T ConnectPlugIn<T>(string name, string options, string identifiers) where T : CyroDex
        {
            // The answers are set at the hislip address, not the inst0 address passed to Connect,
            // because that is where the driver connects.
            VisaSession setup = VisaSession.Open("TCPIP0::" + name + "::hislip0::INSTR", TimeSpan.FromSeconds(1));
            setup.Write("*IDN Keysight Technologies,M8070B,DE00000001,8.0.0");
            setup.Write("*OPT " + options);
            setup.Write(":SYST:INF:IDEN? -> " + identifiers);
            Type creatorType = typeof(T).Assembly.GetType("TelbeRen.ValiFrame.Instruments.VFInstanceCreator", true);
            var driver = (T)((VFComponent)Activator.CreateInstance(creatorType, true)).CreateInstance();
            // an inst0 address is turned into the hislip one, which the M8070 needs
            driver.Connect("TCPIP0::" + name + "::inst0::INSTR", TimeSpan.FromSeconds(1), true, true);
            return driver;
        }

        [Fact]
        public void M8020ASetsTheLevelsOfADataOutputOfItsModule()
        {
            // The module list comes from the option answer, so one M8041A module gives "M8041A".
            var jbert = ConnectPlugIn<M8020A>("m8020a", "(M1-M8041A,G16,0G2)", "(M1.System,M1.ClkGen,M1.DataIn1,M1.DataOut1)");
            Assert.Equal("M8041A", jbert.AllModulesString);

            var output = (IM8000AmplifierOutChannel)jbert.GetDataOutChannel(0);
            // Interleaved termination is expected to read back as the BALanced termination model.
            output.SetLevels(new VFLevels { TerminationMode = TerminationModeE.Interleaved, OutDifferentialAmplitude = 0.6, OutOffset = 0.1 });

            Assert.Equal(0.6, output.GetAmplitude());
            Assert.Equal(M8000TerminationModelE.BALanced, output.GetTerminationModel());
            Assert.Equal("0.6", jbert.QueryString(":SOUR:VOLT:AMPL? 'M1.DataOut1'"));
        }

        [Fact]
        public void M8195AModuleOfAJBertReportsThatAppliedChangesArePending()
        {
            VisaSession.Open("TCPIP0::m8020a-awg::hislip0::INSTR", TimeSpan.FromSeconds(1)).Write(":SYST:MOD:UPD:PEND? 'M2.System' -> 1");
            var jbert = ConnectPlugIn<M8020A>("m8020a-awg", "(M1-M8041A,G16,0G2)(M2-M8195A,R12,SEQ,002)", "(M1.System,M1.DataOut1,M2.System,M2.DataOut1)");
            // Single() fails unless exactly one M819xASystemChannel exists among the channels.
            Assert.True(jbert.Channels.OfType<M819xASystemChannel>().Single().IsApplyPending());
        }

        [Fact]
        public void M8040ASetsThePreCursorOfAPreshootOnItsDataOutput()
        {
            var jbert = ConnectPlugIn<M8040A>("m8040a", "(M1-M8045A,G32,G64)", "(M1.DataOut1,M1.System)");
            var output = (M8045ADataOutChannel)jbert.GetDataOutChannel(0);

            output.SetDeEmphasisPreCursor(1, 3.5);

            // preshoot 3.5 dB without de-emphasis: pre-cursor -0.166
            Assert.Equal(-0.166, double.Parse(jbert.QueryString(":OUTP:DEEM:CURS:MAGN1? 'M1.DataOut1'"), System.Globalization.CultureInfo.InvariantCulture), 3);
        }

        [Fact]
        public void M8050ASetsThePostCursorOfADeEmphasisOnItsDataOutput()
        {
            // the output's main cursor is its second tap
            VisaSession.Open("TCPIP0::m8050a::hislip0::INSTR", TimeSpan.FromSeconds(1)).Write(":OUTP:DEEM:CURS:MAIN:SUFF? 'M1.DataOut1' -> 2");
            var jbert = ConnectPlugIn<M8050A>("m8050a", "(M1-M8042A,G32,G64,G12)", "(M1.DataOut1,M1.System)");
            var output = (M8042ADataOutChannel)jbert.GetDataOutChannel(0);

            output.SetDeEmphasisPostCursor(1, 6);

            // de-emphasis 6 dB without preshoot: post-cursor -0.249, the tap after the main cursor
            Assert.Equal(-0.249, output.GetCursor(3).Get(), 3);
        }
    
        [Fact]
        public void M8020AReadsTheErrorCountsAndBitErrorRatioOfItsDataInput()
        {
            // the analyzer's counters: time stamp, -, counted 1s and 0s, erroneous 1s and 0s; ratios: time stamp, -, BER
            VisaSession.Open("TCPIP0::m8020a-ber::hislip0::INSTR", TimeSpan.FromSeconds(1))
                .Write(":FETCH:BCO? 'M1.DataIn1' -> 1700000000,0,600,400,2,1;:FETCH:IBER? 'M1.DataIn1' -> 1700000000,0,3E-3");
            var jbert = ConnectPlugIn<M8020A>("m8020a-ber", "(M1-M8041A,G16,0G2)", "(M1.System,M1.DataIn1,M1.DataOut1)");
            M8000DataInChannel input = jbert.GetDataInChannel(0);

            input.GetBerCounters(out double bits, out double errors);

            // Worked: counted bits 600 + 400 = 1000, errors 2 + 1 = 3.
            Assert.Equal(new[] { 1000.0, 3.0 }, new[] { bits, errors });
            Assert.Equal(3E-3, input.GetInstantaneousErrorRatios().BitErrorRatio);
        }

        [Fact]
        public void M8020ARefusesAModuleOfAnotherFamily()
        {
            var error = Assert.Throws<Exception>(() => ConnectPlugIn<M8020A>("m8020a-m8045a", "(M1-M8045A,G32,G64)", "(M1.DataOut1,M1.System)"));
            // The connection is refused, and the message names the module type it does not
            // support.
            Assert.Contains("does not support module type(s) 'M8045A'", error.Message);
        }

        [Fact]
        public void SequenceGeneratorWritesAn8b10bBlockAsDataAndControlBytes()
        {
            var channel = new PatternBlock { Name = "Channel 1" };
            channel.Descriptions.Add(new RawdataDescription("0011111010" + "1010101010")); // K28.5, D21.5
            var container = new MultiblockContainerDescription();
            container.Channels.Add(channel);
            var block = new PatternBlock { Name = "Training" };
            block.Descriptions.Add(container);
            var data = new MemoryStream();

            long symbols = new M8000SequenceGenerator().GenerateBlockData(new BinaryWriter(data), block, PatternEncodingE.B8b10b, 0, out PatternFormatE format);

            // each symbol: its byte bit-reversed (0xBC, 0xB5), then its flags: control symbol (0x80); the scrambler is bypassed
            Assert.Equal(2, symbols);
            // Worked: 0xBC = 10111100 reversed is 00111101 = 0x3D, and 0xB5 = 10110101 reversed is
            // 10101101 = 0xAD; the data symbol's flag byte is 0x00.
            Assert.Equal(new byte[] { 0x3D, 0x80, 0xAD, 0x00 }, data.ToArray());
        }

        [Fact]
        public void SequenceGeneratorCarriesTheBitsOfAnNrzBlockAcrossItsRawDataParts()
        {
            var channel = new PatternBlock { Name = "Channel 1" };
            channel.Descriptions.Add(new RawdataDescription("1111"));
            channel.Descriptions.Add(new RawdataDescription("000011"));
            channel.Descriptions.Add(new RawdataDescription("001100"));
            var container = new MultiblockContainerDescription();
            container.Channels.Add(channel);
            var block = new PatternBlock { Name = "Data" };
            block.Descriptions.Add(container);
            var data = new MemoryStream();

            new M8000SequenceGenerator().GenerateBlockData(new BinaryWriter(data), block, PatternEncodingE.NRZ, 0, out PatternFormatE format);

            // the bytes 0xF0 and 0xCC, each data bit followed by its two control bits (no mask, no squelch)
            Assert.Equal(new byte[] { 0x92, 0x40, 0x00, 0x90, 0x09, 0x00 }, data.ToArray());
        }
    }
}
