/*
 * Drives a two-channel arbitrary waveform generator through SCPI commands sent by the VISA base
 * class, and implements the IVFArb operations on it. The constructor and ConnectSpecific build
 * per-channel objects and fixed defaults from GetAwgParameters. For a HiSLIP TCPIP address,
 * ConnectSpecific also opens a raw TCP socket, and SendBlock uses it for waveform uploads.
 * ConnectSpecific then loads the register name-to-id map that the register helpers need, so
 * SetSequencerClockPath and SetSynthesizerClock only work after a connect. Most level and output
 * setters fan out to every channel object, while the matching getters query channel 1 only.
 */
using System;
using TelbeRen.ValiFrame.Instruments;
using System.Text;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VisaInstrument;
using TelbeRen.ValiFrame.Exceptions;
using System.Net.Sockets;
using System.Net;
using System.Diagnostics;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Instrument driver combining the VISA session with per-channel helpers and an optional direct
    /// socket for bulk data.
    /// </summary>
    public class VFAgM8190A : VFVisaInstrument, IVFArb
    {
        /// <summary>
        /// Index 0 holds channel 1. The array is rebuilt by the constructor, ConnectSpecific and
        /// ConnectOffline.
        /// </summary>
        VFAgM8190AChannel[] m_Channels;

        /// <summary>
        /// Shared waveform limits. SamplingRate and MaxSamplingRate are overwritten by
        /// ConnectSpecific, ConnectOffline and SetExternalFrequency.
        /// </summary>
        internal AwgParameter m_Awg;
        /// <summary>
        /// Maps register names to numeric ids; it stays null until SetupRegisterList runs during
        /// ConnectSpecific.
        /// </summary>
        Dictionary<string,int> m_Registers;
        /// <summary>
        /// Non-null only after a HiSLIP connect whose TCP connection succeeded; while set and
        /// connected, SendBlock bypasses VISA.
        /// </summary>
        private Socket m_Socket;

        /// <summary>
        /// Starts in DoNotConnect mode with default parameters and two channel objects numbered 1
        /// and 2.
        /// </summary>
        public VFAgM8190A()
        {
            Name = "Keysight M8190A AWG";
            m_company.Value = "Keysight Technologies";
            m_model.Value = "M8190A";
            m_DoNotConnect.Value = true;
            m_Awg = GetAwgParameters();
            m_Channels = new VFAgM8190AChannel[GetNumberOfChannels()];
            for (int i = 0; i < m_Channels.Length; i++)
                m_Channels[i] = new VFAgM8190AChannel(this, i + 1);

        }

        /// <summary>
        /// Static defaults; MaxSamplingRate here is only a starting value that ConnectSpecific
        /// replaces with the instrument's queried maximum.
        /// </summary>
        public static AwgParameter GetAwgParameters()
        {
            AwgParameter awg = new AwgParameter();
            
            awg.MaxDacValue = 32767;
            awg.MinDacValue = -32767;
            awg.DacVoltageRatio = 1E-3;
            // 065E+8 is 6.5E9, since the leading zero has no effect on a decimal literal; the
            // maximum below is 12E9.
            awg.MinSamplingRate = 065E+8;
            awg.MaxSamplingRate = 120E+8;
            awg.SamplingRate = awg.MaxSamplingRate;

            awg.MaxMemorySize = 2147483616;
            awg.MinMemorySize = 16384;

            awg.MinGranularity = 64;
            // Subsegments use the same 64-sample granularity as whole segments.
            awg.SubsegmentGranularity = awg.MinGranularity;
            awg.FixedSampleRate = false;

            awg.MinOutputAmplitude = 0.15;
            awg.MaxOutputAmplitude = 1;

            awg.SampleRateDivider = 1;

            awg.MinimumSegmentSize = 320;

            awg.TransitionTime = 4.0545E-10; /* Typical specification for step response from 10% to 90%,
                                              Impact on data output not considered here, as this is within an AC-coupled
                                              test system (using the VF-BERT)*/

            return awg;
        }

        public VFAgM8190AChannel[] Channels
        {
            get
            {
                return m_Channels;
            }
        }

        public int NumberOfChannels
        {
            get
            {
                if (m_Channels != null)
                    return m_Channels.Length;
                return 0;
            }
        }

        /// <summary>
        /// Order matters: the base connect must finish before company-based naming, SCPI commands,
        /// register setup and the frequency query.
        /// </summary>
        protected override void ConnectSpecific(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)
        {
            base.ConnectSpecific(address, timeOut, queryIdentity, performReset);

            // Chooses the display name from the manufacturer string reported by the base connect.
            if (Company.Contains("Agilent"))
                Name = "Agilent M8190A AWG";
            else if (Company.Contains("Keysight"))
                Name = "Keysight M8190A AWG";

            SetChannelCoupling(true);

            // Channels are recreated after coupling is enabled, and each one is forced to 14-bit
            // DAC resolution.
            m_Channels = new VFAgM8190AChannel[GetNumberOfChannels()];
            for (int i = 0; i < m_Channels.Length; i++)
            {
                m_Channels[i] = new VFAgM8190AChannel(this, i + 1);
                m_Channels[i].SetDacResolution(DacResolutionE.Bits14);
            }

            if(address.StartsWith("TCPIP"))
            {
                // Splitting a VISA string such as "TCPIP0::host::hislip0::INSTR" on ':' yields 7
                // parts, because each "::" leaves an empty entry, so index 2 is the host and index
                // 4 is the HiSLIP device.
                string[] pars = address.Split(':');

                if(pars.Length == 7 && pars[4].StartsWith("hislip"))
                {
                    int port = GetSocketPort();

                    // Takes the first IPv4 address of the host; if there is none, ip stays null
                    // and the IPEndPoint constructor throws.
                    IPAddress[] ips = Dns.GetHostAddresses(pars[2]);
                    IPAddress ip = null;
                    foreach (IPAddress i in ips)
                        if (i.AddressFamily == AddressFamily.InterNetwork)
                        {
                            ip = i;
                            break;
                        }

                    // Closes a socket left from an earlier connect before opening a new one.
                    if (m_Socket != null)
                        m_Socket.Close();
                    m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    IPEndPoint ep = new IPEndPoint(ip, port);

                    m_Socket.Connect(ep);
                    // Clearing the field makes SendBlock fall back to the VISA path.
                    if (!m_Socket.Connected)
                        m_Socket = null;
                }
            }

            DoNotConnect = false;

            // Must run before any named WriteRegister or ReadRegister call, since those look ids
            // up in m_Registers.
            SetupRegisterList();

            // Resets the sampling rate to the instrument's reported maximum, discarding any
            // earlier offline value.
            m_Awg.MaxSamplingRate = GetMaxFrequency();
            m_Awg.SamplingRate = m_Awg.MaxSamplingRate;
        }

        /// <summary>
        /// When connected, the port comes from the instrument; otherwise it is derived from the
        /// address as 2 × HiSLIP index + 60001, e.g. hislip0 gives 60001 and hislip2 gives 60005.
        /// </summary>
        public int GetSocketPort()
        {
            if (Connected)
            {
                return QueryInt("Socket", ":SYST:COMM:SOCK?");
            }
            else
            {
                if (Address.StartsWith("TCPIP"))
                {
                    string[] pars = Address.Split(':');

                    if (pars.Length == 7 && pars[4].StartsWith("hislip"))
                    {
                        return int.Parse(pars[4].Substring("hislip".Length)) * 2 + 60000 + 1;
                    }
                }
                // Non-TCPIP or non-HiSLIP addresses give -1.
                return -1;
            }
        }

        /// <summary>
        /// Prepares the driver for use without any instrument I/O: the given rate becomes both max
        /// and current sampling rate, and two channels are created.
        /// </summary>
        public void ConnectOffline(double sampleRate)
        {
            m_Awg.MaxSamplingRate = sampleRate;
            m_Awg.SamplingRate = sampleRate;
            DoNotConnect = true;

            m_Channels = new VFAgM8190AChannel[2];
            for (int i = 0; i < m_Channels.Length; i++)
                m_Channels[i] = new VFAgM8190AChannel(this,i + 1);
        }

        public override void Disconnect()
        {
            // The VISA session is closed first, then the data socket is shut down and released so
            // SendBlock uses VISA again.
            base.Disconnect();

            if (m_Socket != null)
            {
                if (m_Socket.Connected)
                    m_Socket.Disconnect(false);
                m_Socket.Close();
                m_Socket = null;
            }
        }

        /// <summary>
        /// After the base reset, each channel is set back to 14-bit resolution and the DC output
        /// route.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            for (int i = 0; i < m_Channels.Length; i++)
            {
                m_Channels[i].SetDacResolution(DacResolutionE.Bits14);
                m_Channels[i].SetOutputRoute(OutputRouteE.DC);
            }
        }

        public void Stop()
        {
            // ABOR1 and ABOR2 stop channels 1 and 2; the second is sent because
            // GetNumberOfChannels returns 2.
            SendCommand(":ABOR1");
            if(GetNumberOfChannels() > 1)
                SendCommand(":ABOR2");
        }

        public void Start()
        {
            SendCommand(":INIT:IMM1");
            if (GetNumberOfChannels() > 1)
                SendCommand(":INIT:IMM2");
        }

        public void EnablePingPong(bool on)
        {
            // The flag is inverted in the command: on sends 0 and off sends 1.
            SendCommand(":NON:SYST:WMEM:STOP " + (on ? "0" : "1"));
        }

        public void ForceTrigger()
        {
            SendCommand(":TRIG:ADV");
        }

        public void SetDisplayState(bool state)
        {

        }

        public void SetDisplayText(string text)
        {

        }

        public void ClearDisplay()
        {

        }

        /// <summary>
        /// Takes a zero-based index, so 0 returns channel 1; negative or too-large indexes return
        /// null instead of throwing.
        /// </summary>
        public IVFArbChannel GetChannel(int no)
        {
            if (no < 0 || no >= m_Channels.Length)
                return null;

            return (IVFArbChannel)m_Channels[no];
        }

        public int GetNumberOfChannels()
        {
            return 2;
        }

        /// <summary>
        /// Offline mode always reports no protection. Otherwise the status is polled twice, 500 ms
        /// apart, and a non-zero value on either poll counts as tripped.
        /// </summary>
        public bool GetOutputProtectionState()
        {

            if (DoNotConnect)
                return false;

            if (QueryInt("Output Protection Status", ":STAT:QUES:VOLT:COND?") != 0)
                return true;

            Thread.Sleep(500);
            if (QueryInt("Output Protection Status", ":STAT:QUES:VOLT:COND?") != 0)
                return true;

            return false;
        }

        public void SetClockSource(ClockSourceE source)
        {
            // Does nothing when disconnected; when connected, Auto is rejected with an exception.
            if (!Connected)
                return;

            if (source == ClockSourceE.Auto)
                throw new Exception("Auto Clock Mode not supported.");


            // The enum member's name becomes the SCPI argument, and the same source is applied to
            // both channels.
            SendCommand(":FREQ:RAST:SOUR1 " + source);

            if (GetNumberOfChannels() > 1)
                SendCommand(":FREQ:RAST:SOUR2 " + source);

        }

        public void SetReferenceClockSource(ClockSourceE source)
        {
            // Internal is sent as AXI, and any other source uses its enum name.
            if (source == ClockSourceE.Internal)
                SendCommand("SOUR:ROSC:SOUR AXI");
            else
                SendCommand("SOUR:ROSC:SOUR "+source);
        }
      
        public void SetSequencerClockPath(bool external)
        {
            // Interrupts are disabled before the clock registers are changed.
            DisableInterrupts();

            WriteRegister("SBd.ClockCpld.SequencerClockControl", 0x3333);

            int currVal = ReadRegister("SBd.ClockCpld.PowerEnable");
            // Read-modify-write: mask 0xFFF9 clears bits 1 and 2, then bit 1 is set, e.g. 0x0006
            // becomes 0x0002 and 0x00F0 becomes 0x00F2.
            WriteRegister("SBd.ClockCpld.PowerEnable", (currVal & 0xFFF9) | (1<<1));

            // SeqClkCrossPointSw = '0XX0'
            WriteRegister("SBd.ClockCpld.SequencerClockXPointSwitchControl", 0x0002);
            // Each value is written, written again with an extra high bit set, then restored; the
            // whole sequence is sent in this order.
            WriteRegister("SBd.ClockCpld.SequencerClockXPointSwitchControl", 0x0012);
            WriteRegister("SBd.ClockCpld.SequencerClockXPointSwitchControl", 0x0002);
            WriteRegister("SBd.ClockCpld.SequencerClockXPointSwitchControl", 0x0006);
            WriteRegister("SBd.ClockCpld.SequencerClockXPointSwitchControl", 0x0016);
            WriteRegister("SBd.ClockCpld.SequencerClockXPointSwitchControl", 0x0006);
            WriteRegister("SBd.ClockCpld.SequencerClockXPointSwitchControl", 0x000A);
            WriteRegister("SBd.ClockCpld.SequencerClockXPointSwitchControl", 0x001A);
            WriteRegister("SBd.ClockCpld.SequencerClockXPointSwitchControl", 0x000A);
            WriteRegister("SBd.ClockCpld.SequencerClockXPointSwitchControl", 0x000E);
            WriteRegister("SBd.ClockCpld.SequencerClockXPointSwitchControl", 0x001E);
            WriteRegister("SBd.ClockCpld.SequencerClockXPointSwitchControl", 0x000E);
            WriteRegister("SBd.ClockCpld.SequencerClockXPointSwitchControl", 0x002E);
            WriteRegister("SBd.ClockCpld.SequencerClockXPointSwitchControl", 0x000E);

            // SampleClkCrossPointSw = '1001', connect SeqClk to PLL-output
            WriteRegister("SBd.ClockCpld.SampleClockSelect", 0xF3FD);

        }

        /// <summary>
        /// For powers of two from 2 to 64, the low byte is divider − 1 (2 gives 0x01, 64 gives
        /// 0x3F). Every other value, including 1, writes 0x0300.
        /// </summary>
        private void SetSequencerClockDivider(int divider)
        {
            switch (divider)
            {
                case 2:
                    WriteRegister("SBd.ClockCpld.PrescalerAndFeedbackDividerControl", 0x0301);
                    break;
                case 4:
                    WriteRegister("SBd.ClockCpld.PrescalerAndFeedbackDividerControl", 0x0303);
                    break;
                case 8:
                    WriteRegister("SBd.ClockCpld.PrescalerAndFeedbackDividerControl", 0x0307);
                    break;
                case 16:
                    WriteRegister("SBd.ClockCpld.PrescalerAndFeedbackDividerControl", 0x030F);
                    break;
                case 32:
                    WriteRegister("SBd.ClockCpld.PrescalerAndFeedbackDividerControl", 0x031F);
                    break;
                case 64:
                    WriteRegister("SBd.ClockCpld.PrescalerAndFeedbackDividerControl", 0x033F);
                    break;
                default:
                    WriteRegister("SBd.ClockCpld.PrescalerAndFeedbackDividerControl", 0x0300);
                    break;
            }

        }

        /// <summary>
        /// Sets Synthesizer to specific data rate
        /// </summary>
        /// <param name="clockRate"></param>
        public void SetSynthesizerClock(double clockRate)
        {
            // Rejects zero and negative rates because the doubling loop below would otherwise
            // never reach the minimum.
            if (clockRate <= 0)
                throw new ArgumentException("Not allowed to set SynthesizerClock with a clockrate of <= 0");
            
            double minClockRate = 6.0E9;
            int divider = 1;

            // The rate is scaled by 8, then doubled until it reaches 6 GHz, and the divider
            // doubles each time. For example, 5E8 gives 4E9, then 8E9 with divider 2, and 3.5E8
            // gives 2.8E9, 5.6E9, then 11.2E9 with divider 4.
            clockRate *= 8;

            while (clockRate < minClockRate)
            {
                divider *= 2;
                clockRate *= 2;
            }

        

            // Rates that land between 6 and 6.5 GHz get one more halving of the divider, e.g.
            // 7.75E8 gives 6.2E9 with divider 2.
            if (clockRate < 6.5E9)
                divider *= 2;

            // The order is: internal clock, then 12 GHz, then the target rate, then decoupling.
            // The external frequency is set from the stored sampling rate rather than clockRate,
            // and the clock paths and registers are switched last.
            SetClockSource(ClockSourceE.Internal);
            SetFrequency(12.0E9);
            SetFrequency(clockRate);
            SetChannelCoupling(false);
            SetExternalFrequency(m_Awg.SamplingRate);
            SetClockSource(ClockSourceE.External);
            SetSampleClockSource(ClockSourceE.Internal);
            SetReferenceClockSource(ClockSourceE.External);
            SetSequencerClockPath(true);
            SetSequencerClockDivider(divider);
      
            Thread.Sleep(1);
        }

        public void SetChannelCoupling(bool enable)
        {
            if (enable)
                SendCommand(":INST:COUP:STAT 1");
            else
                SendCommand(":INST:COUP:STAT 0");
        }

        public void SetSampleClockSource(ClockSourceE source)
        {
            SendCommand(":OUTP:SCLK:SOUR " + source);
         }

        public void SetTriggerParameters(double threshold, ArmSlopeE slope, bool terminated)
        {
            // The threshold is formatted with double.ToString(), so it follows the current
            // culture.
            SendCommand(":ARM:TRIG:LEV "+threshold.ToString());
            SendCommand(":ARM:TRIG:SLOP " + slope);
            // A terminated input selects LOW impedance; otherwise HIGH.
            if (terminated)
                SendCommand("ARM:TRIG:IMP LOW");
            else
                SendCommand("ARM:TRIG:IMP HIGH");
        }

        public void SetTriggerSource(ArmSourceE source)
        {
            // Self-triggering sends no arm source and only enables hardware-defined begin; every
            // other source is sent and then disables it.
            if (source == ArmSourceE.Self)
                // Workaround, which is better than always running in userDriven mode
                SendCommand(":TRIG:BEG1:HWD ON");
            else
            {
                SendCommand(":ARM:TRIG:SOUR " + source);

                // Workaround, can lead to unwanted behaviour if using sequence mode with just first segment
                SendCommand(":TRIG:BEG1:HWD OFF");
            }
        }

        public void SetAdvancedTriggerSource(AdvancedArmSourceE source)
        {
            SendCommand(":TRIG:SOUR:ADV " + source);
        }

        public void CombineChannels(bool combine)
        {
            // Do nothing
        }

        public void SetFrequencyCouplingState(bool enabled)
        {
            // Do nothing
        }

        public string GetOptions()
        {
            // Returns an empty string when disconnected instead of querying.
            if (!Connected)
                return "";

            return QueryString("*OPT?");
        }

        public string GetLicenseInfo(string optionName)
        {
            if (!Connected)
                return "";

            return "";
        }

        public AwgParameter GetAwgParameter()
        {
            return m_Awg;
        }

        /// <summary>
        /// The socket route is used only when the socket exists and reports connected.
        /// </summary>
        public override void SendBlock(string command, short[] data)
        {
            if (m_Socket != null && m_Socket.Connected)
                SendBlockViaSocket(command, data);
            else
                base.SendBlock(command, data);
        }

        internal void SendBlockViaSocket(string command, short[] data)
        {
            // Without a socket this defers to SendBlock, which then takes the VISA path because
            // m_Socket is null.
            if (m_Socket == null)
            {
                SendBlock(command, data);
                return;
            }

            // Each 16-bit sample becomes two bytes, high byte first, e.g. -2 (0xFFFE) gives 0xFF
            // then 0xFE. Masking keeps both values within 0–255, so the checked casts cannot
            // overflow.
            byte[] wfmData = new byte[data.Length * 2];

            for (int i = 0; i < data.Length; i++)
            {
                wfmData[i * 2] = checked((byte)((data[i] >> 8) & 0xFF));
                wfmData[i * 2 + 1] = checked((byte)(data[i] & 0xFF));
            }

            List<byte> writeBytes = new List<byte>();
            // Builds a definite-length block header: "#", the digit count of the byte length, then
            // the byte length. For example, 1000 samples give 2000 bytes and the header " #42000".
            string len = wfmData.Length.ToString();
            string len_id = len.Length.ToString();
            command = command + " #" + len_id + len;
            ASCIIEncoding asen = new ASCIIEncoding();
            writeBytes.AddRange(asen.GetBytes(command));
            writeBytes.AddRange(wfmData);

            int data_written = 0;
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                // Header and data go out in one Send, and the line terminator bytes follow in a
                // second Send.
                data_written = m_Socket.Send(writeBytes.ToArray());
                m_Socket.Send(new byte[] { 0x0A, 0x0D });
            }
            catch (VFInstrumentException e)
            {
                throw new VFInstrumentException("Could not write data bytes!" + e.Message, e);
            }
            // The log line keeps at most the first 50 characters of the command.
            Log.Tracing("Duration of sending block " + command.Substring(0, Math.Min(command.Length, 50)) + " to the instrument is: " + sw.Elapsed.ToString());
            // A partial send is reported as an error using the full command text.
            if (data_written < writeBytes.Count)
                throw new VFInstrumentException("Too many data for command " + command);
        }

        public double GetMaxOffset()
        {
            // Offset, frequency and other instrument queries read channel 1 only.
            return QueryDouble("Max Offset", ":VOLT1:OFFS? MAX");
        }

        public double GetMinOffset()
        {
            return QueryDouble("Min Offset", ":VOLT1:OFFS? MIN");
        }

        public double GetMaxAmplitude()
        {
            // Amplitude limits are fixed at 0.65 to 0.7 rather than queried, and SetAmplitude
            // clamps to them.
            return 0.7;
        }

        public double GetMinAmplitude()
        {
            return 0.65;
        }

        public double GetMaxFrequency()
        {
            return QueryDouble("Max Frequency", ":FREQ:RAST? MAX");
        }

        public double GetMinFrequency()
        {
            return QueryDouble("Min Frequency", ":FREQ:RAST? MIN");
        }

        public void SetFrequency(double frequency)
        {
            SendCommand(":FREQ:RAST " + frequency);
        }


        public void SetExternalFrequency(double frequency)
        {
            SendCommand(":FREQ:RAST:EXT " + frequency);
            // Stores the rate so later code, including SetSynthesizerClock, uses it as the current
            // sampling rate.
            m_Awg.SamplingRate = frequency;
        }

        public double GetFrequency()
        {
            return QueryDouble("Frequency", ":FREQ:RAST?");
        }

        public void SetAmplitude(double amplitude)
        {
            // Clamps before fanning out, e.g. 1.0 becomes 0.7 and 0.3 becomes 0.65 for every
            // channel.
            if (amplitude < GetMinAmplitude())
                amplitude = GetMinAmplitude();
            if (amplitude > GetMaxAmplitude())
                amplitude = GetMaxAmplitude();

            for (int i = 0; i < m_Channels.Length; i++)
                m_Channels[i].SetAmplitude(amplitude);
        }

        public double GetTermination()
        {
           
            // Termination values are read from channel 1's object and assumed to match channel 2.
            return m_Channels[0].GetTermination();
        }

        public double GetMaxTermination()
        {
            return m_Channels[0].GetMaxTermination();
        }

        public double GetMinTermination()
        {
            return m_Channels[0].GetMinTermination();
        }

        public void SetTermination(double dcTermAmplitude)
        {
            for (int i = 0; i < m_Channels.Length; i++)
                m_Channels[i].SetTermination(dcTermAmplitude);
        }

        /// <summary>
        /// Sets amplitude, offset and termination of all channels
        /// </summary>
        /// <param name="termination">Voltage of the DC termination</param>
        public void SetLevels(double amplitude, double offset, double termination)
        {
            for (int i = 0; i < m_Channels.Length; i++)
                m_Channels[i].SetLevels(amplitude, offset, termination);
        }

        public double GetAmplitude()
        {
            return QueryDouble("Amplitude", ":VOLT1?");
        }

        public void SetOffset(double offset)
        {
            for (int i = 0; i < m_Channels.Length; i++)
                m_Channels[i].SetOffset(offset);
        }

        public double GetOffset()
        {
            return QueryDouble("Offset", ":VOLT1:OFFS?");
        }

        public void SetLevels(double amplitude, double offset)
        {
            // Offset is applied before amplitude, and the amplitude is clamped by SetAmplitude.
            SetOffset(offset);
            SetAmplitude(amplitude);
        }

        public void SetHighLevel(double voltage)
        {
            for (int i = 0; i < m_Channels.Length; i++)
                m_Channels[i].SetHighLevel(voltage);
        }

        public double GetHighLevel()
        {
            return QueryDouble("High Level", "VOLT1:HIGH?");
        }

        public void SetLowLevel(double voltage)
        {
            for (int i = 0; i < m_Channels.Length; i++)
                m_Channels[i].SetLowLevel(voltage);
        }
        
        public void SetOutput(bool on)
        {
            for (int i = 0; i < m_Channels.Length; i++)
                m_Channels[i].SetOutput(on);
        }

        public void SetOutputNormal(bool on)
        {
            for (int i = 0; i < m_Channels.Length; i++)
                m_Channels[i].SetOutputNormal(on);
        }

        public void SetOutputComplement(bool on)
        {
            for (int i = 0; i < m_Channels.Length; i++)
                m_Channels[i].SetOutputComplement(on);
        }

        public bool GetOutput()
        {
            return QueryBool("Output State", ":OUTP1?");
        }

        private void SetupRegisterList()
        {
            // The response is split into lines, and the first line is skipped. Each remaining line
            // is split on ':' or '/'. Its first field, minus its first two characters, is parsed
            // as a hex id, and the second field becomes the name.
            string tmp = QueryString(":DIAG:REG:LIST?");
            string[] registers = tmp.Split(new char[] { '\n' });
            m_Registers = new Dictionary<string, int>(registers.Length);

            for (int i = 1; i < registers.Length; i++)
            {
                string[] pars = registers[i].Split(new char[] { ':', '/' });
                if (pars.Length >= 2)
                    m_Registers.Add(pars[1].Trim(), int.Parse(pars[0].Trim().Substring(2), NumberStyles.HexNumber));
                else
                    m_Registers.Add(registers[i], -1);
            }
        }

        private void WriteRegister(int id, int value)
        {
            // Both the id and the value are sent as decimal integers.
            SendCommand(":DIAG:REG " + id + "," + value);
        }

        private void WriteRegister(string registerName, int value)
        {
            if (!Connected)
                return;

            // Offline calls return before the lookup; an unknown name throws KeyNotFoundException.
            int id = m_Registers[registerName];
            WriteRegister(id, value);
        }

        private int ReadRegister(int id)
        {
            // Offline reads return 0, so read-modify-write callers then write values based on 0.
            if (!Connected)
                return 0;

            return QueryInt("ReadRegister " + id, ":DIAG:REG? " + id);
        }

        private int ReadRegister(string registerName)
        {
            if (!Connected)
                return 0;

            int id = m_Registers[registerName];
            return ReadRegister(id);
        }

        private void DisableInterrupts()
        {
            // The same clear value 0xC0 is written four times in a row.
            WriteRegister("MBd.MFPGA.IRQ_EN_CLR", 0xC0);
            WriteRegister("MBd.MFPGA.IRQ_EN_CLR", 0xC0);
            WriteRegister("MBd.MFPGA.IRQ_EN_CLR", 0xC0);
            WriteRegister("MBd.MFPGA.IRQ_EN_CLR", 0xC0);
        }
    }
}
