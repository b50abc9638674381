/*
 * Drives an arbitrary waveform generator over SCPI, and keeps a cached model of its state: the DAC
 * channel mode, the regular and marker channel objects, the sample-rate and memory limits, the
 * defined segment ids, and per-channel calibration tables. InitializeMemberVariables reads the
 * mode, slot, sequencing mode and segment catalog from the instrument, and it runs after
 * construction, after connecting and after a reset, so the channel arrays follow the instrument's
 * reported mode. SetChannelMode rebuilds the channel objects before sending the mode change. Most
 * level and output setters fan out to each regular channel object, while the matching getters
 * throw because the values are per channel. Sequence tables, files and calibration data move as
 * raw byte blocks or parsed text.
 */
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VisaInstrument;
using TelbeRen.ValiFrame.Exceptions;
using TelbeRen.ValiFrame.Instruments.DataContainers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Threading;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Instrument driver that implements the generic ARB interface; the channel-specific work is
    /// delegated to M8195AChannel objects created for the current DAC mode.
    /// </summary>
    public class M8195A : VFVisaInstrument, IVFArb
    {
        /// <summary>
        /// Supported revisions, each tied to its revision string through RevisionAttribute.
        /// </summary>
        public enum RevisionE
        {
            [RevisionAttribute("4.0.0.0")]
            _4_0_0_0,
            [RevisionAttribute("4.1.0.0")]
            _4_1_0_0,
            [RevisionAttribute("4.2.2.0-2")]
            _4_2_2_0_2
        }

        // Data containers and member variables
        internal M8195AChannelModeE ChannelMode;
        /// <summary>
        /// Limits for the current channel mode. It is replaced whenever the mode is applied, and
        /// SetFrequency updates its SamplingRate.
        /// </summary>
        internal AwgParameter AwgParameter;
        /// <summary>
        /// Outputs used as markers; the array is empty unless the mode is MARKer or DCMarker.
        /// </summary>
        private M8195AChannel[] m_MarkerChannels;
        /// <summary>
        /// One frequency-to-correction table per regular channel, indexed like Channels. It is
        /// filled by SetInSystemCalibrationFromSource and read by GetInSystemCalibration.
        /// </summary>
        private Dictionary<double, Complex>[] m_ChannelParameters;

        // Constructors
        public M8195A()
        {
            this.Name = "Keysight M8195A AWG";
            m_company.Value = "Keysight Technologies";
            m_model.Value = "M8195A";
            // Marks the driver as not connected until ConnectSpecific succeeds.
            m_DoNotConnect.Value = true;
            // Builds the channel set from whatever mode DacMode reports at this point, so Channels
            // is non-null before any connection.
            InitializeMemberVariables();
        }

        #region IVFInstrument implementation
        protected override void ConnectSpecific(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)
        {
            base.ConnectSpecific(address, timeOut, queryIdentity, performReset);

            // Picks the display name from the company string reported by the identity query; any
            // other value leaves the name set in the constructor.
            if (Company.Contains("Agilent"))
            {
                this.Name = "Agilent M8195A AWG";
            }
            else if (Company.Contains("Keysight"))
            {
                this.Name = "Keysight M8195A AWG";
            }

            this.DoNotConnect = false;
            // Re-reads mode, slot, sequencing mode and segment catalog now that the link is live,
            // so the cached channel arrays match the connected instrument.
            InitializeMemberVariables();
        }

        #endregion

        #region IVFGenericAWG implementation
        public override void Reset()
        {
            // A reset can change the mode and clear segments on the instrument, so the cached
            // state is reloaded from the instrument afterwards.
            base.Reset();
            InitializeMemberVariables();
        }

        /// <summary>
        /// Stays -1 until it is read from the instrument in InitializeMemberVariables.
        /// </summary>
        public int SlotNumber { get; private set; } = -1;

        /// <summary>
        /// ChannelMode must be assigned before UpdateChannelModeDependentMembers runs, because
        /// IsDuplicateChannelIndex reads the field rather than the mode argument.
        /// </summary>
        private void InitializeMemberVariables()
        {
            // The remaining steps depend on the mode read here.
            ChannelMode = DacMode.Get();                    // Get channel mode from instrument
            UpdateChannelModeDependentMembers(ChannelMode); // Update AwgParameter, Channels and markers channel etc.
            SlotNumber = QueryInt("Slot Number", ":INST:SLOT?");
            AwgSequenceMode = AwgSequenceModeInternal.Get();
            // Seeds the local id list from the instrument's segment catalog, so
            // AddSegmentIdDefinition rejects ids that already exist on the instrument.
            this.m_DefinedSegments = this.GetSegmentDefinitions().Select(def => def.Id).ToList();
        }

        /// <summary>
        /// Replaces AwgParameter, Channels, m_MarkerChannels and m_ChannelParameters. Any
        /// calibration tables loaded earlier are discarded, because one new empty dictionary is
        /// created per regular channel.
        /// </summary>
        private void UpdateChannelModeDependentMembers(M8195AChannelModeE mode)
        {
            AwgParameter = GetAwgParameters(mode);

            // The returned tuple contains IEnumerables with the channel indices of the 
            //  regular channels and the marker channels
            var indices = GetChannelIndices(mode);
            var regularChannelIndices = indices.Item1;
            var markerChannelIndices = indices.Item2;

            // Create regular channels and marker channels
            Channels = regularChannelIndices.Select(channel => new M8195AChannel(this, channel, IsDuplicateChannelIndex(channel))).ToArray();
            // Marker outputs are never flagged as duplicates.
            m_MarkerChannels = markerChannelIndices.Select(channel => new M8195AChannel(this, channel, false)).ToArray();

            // Setup channel parameters
            m_ChannelParameters = Enumerable.Range(1, NumberOfChannels).Select(channel => new Dictionary<double, Complex>()).ToArray();
        }

        /// <summary>
        /// Maps a mode to output numbers, with Item1 holding the regular outputs and Item2 the
        /// marker outputs. For example, DUAL gives regular outputs 1 and 4 and no markers.
        /// DCDuplicate gives 1 to 4, where outputs 3 and 4 later become duplicate channels. An
        /// unknown mode throws NotSupportedException.
        /// </summary>
        private static Tuple<IEnumerable<int>, IEnumerable<int>> GetChannelIndices(M8195AChannelModeE mode)
        {
            IEnumerable<int> regularChannelIndices;
            IEnumerable<int> markerChannelIndices = Enumerable.Empty<int>(); // Start with no marker channels

            // Determine regular channel indices based on mode
            switch (mode)
            {
                case M8195AChannelModeE.SINGle:
                    regularChannelIndices = new[] { 1 };
                    break;
                case M8195AChannelModeE.DUAL:
                    regularChannelIndices = new[] { 1, 4 };
                    break;
                case M8195AChannelModeE.FOUR:
                case M8195AChannelModeE.DCDuplicate:
                    regularChannelIndices = new[] { 1, 2, 3, 4 };
                    break;
                case M8195AChannelModeE.MARKer:
                    regularChannelIndices = new[] { 1 };
                    markerChannelIndices = new[] { 3, 4 };   // If the device is in marker mode output 3 and 4 are set to function as marker output
                    break;
                case M8195AChannelModeE.DCMarker:
                    regularChannelIndices = new[] { 1, 2 };
                    markerChannelIndices = new[] { 3, 4 };   // If the device is in marker mode output 3 and 4 are set to function as marker output
                    break;
                default:
                    throw new NotSupportedException("Unsupported channel mode");
            }

            return new Tuple<IEnumerable<int>, IEnumerable<int>>(regularChannelIndices, markerChannelIndices);
        }

        // Wave generator additional properties
        public M8195AChannel[] Channels { get; private set; }
        /// <summary>
        /// Returns 0 while Channels has not been built yet.
        /// </summary>
        public int NumberOfChannels => Channels?.Length ?? 0;

        /// <summary>
        /// Each access queries the instrument, so the limit follows the current extended-delay
        /// setting: 350 samples with extended range, 95 without.
        /// </summary>
        internal int MaximumBarrelShifterSampleDelayInSamples => ExtendedDelayRange.Get() ? 350 : 95;
        /// <summary>
        /// With extended range off, no vector delay is allowed (maximum 0).
        /// </summary>
        internal int MaximumSampleVectorDelayInVectors => ExtendedDelayRange.Get() ? 15 : 0;

        internal AwgSequenceModeE AwgSequenceMode { get; private set; }

        public bool InSystemCalibrationApplied { get; private set; }

        /// <summary>
        /// Scales the base limits by the mode's divider, using integer division for the integer
        /// fields. For DUAL (divider 2): sampling rate 26.88e9 to 32.5e9, SamplingRate starts at
        /// 32.5e9, MinGranularity 128, SubsegmentGranularity 256, MinMemorySize 640, MaxMemorySize
        /// 8e9. For FOUR (divider 4): MinGranularity 64 and MinMemorySize 320.
        /// </summary>
        public static AwgParameter GetAwgParameters(M8195AChannelModeE channelMode)
        {
            var awgParam = GetAwgParameters();
            var divider = GetSampleRateDivider(channelMode);
            awgParam.SampleRateDivider = divider;
            awgParam.MinSamplingRate = 53760000000 / divider;
            awgParam.MaxSamplingRate = 65000000000 / divider;
            awgParam.SamplingRate = awgParam.MaxSamplingRate;
            awgParam.MinGranularity = 256 / divider;
            awgParam.SubsegmentGranularity = 2 * awgParam.MinGranularity;
            awgParam.MinMemorySize = 1280 / divider;
            awgParam.SampleRateDivider = divider;
            awgParam.MaxMemorySize = 16000000000 / divider;
            
            return awgParam;
        }
        
        /// <summary>
        /// Returns a fresh instance on every call, so callers may modify the result without
        /// affecting other users.
        /// </summary>
        public static AwgParameter GetAwgParameters()
        {
            AwgParameter awgParam = new AwgParameter
            {
                MaxDacValue = 127,
                MinDacValue = -128,
                DacVoltageRatio = 0.001,
                MinSamplingRate = 53760000000,
                MaxSamplingRate = 65000000000,
                SamplingRate = 65000000000,
                MaxMemorySize = 16000000000,
                MinMemorySize = 128,
                MinGranularity = 128,
                SubsegmentGranularity = 2 * 128,
                FixedSampleRate = false,
                MinOutputAmplitude = 0.075,
                MaxOutputAmplitude = 1.0,
                SampleRateDivider = 1,
                TransitionTime = 2.862E-11,   // 10%-90% from ~1 GHz falling edge
                MinimumSegmentSize = 1280
            };
            return awgParam;
        }
        /// <summary>
        /// Extended delay range is allowed only if every non-duplicate channel takes its samples
        /// from external memory; duplicate channels are not checked.
        /// </summary>
        private bool CanEnableExtendedDelayRange()
        {
            var nonDuplicateChannels = Channels.Where(ch => !ch.IsDuplicateChannel);
            return nonDuplicateChannels.All(ch => ch.IsSampleMemorySourceExternal());
        }
        #endregion

        #region IVFArb implementation

        /// <summary>
        /// The mode change and the memory settings are batched into one transaction. Channel
        /// objects are rebuilt before the commands are queued, so later calls see the new channel
        /// set.
        /// </summary>
        public void SetChannelMode(M8195AChannelModeE mode)
        {
            BeginTransaction();
            ChannelMode = mode;
            UpdateChannelModeDependentMembers(mode);
            DacMode.Set(mode);             // This will always cause a 'Trigger System Reset' (3.6.12.4)
            SetExtendedMemoryDivider(mode);
            SetSampleMemorySource(true);   // 'If you change the DAC mode 'Trigger system reset', the settings will always be set to "USER FILE"' (3.6.11)
            ExecuteTransaction();

            // Runs after the transaction has executed, so each channel of the new mode starts with
            // zero delay.
            foreach (M8195AChannel ch in Channels)
            {
                ch.SetDelay(0);
            }
        }

        public M8195AChannelModeE GetChannelMode()
        {
            return ChannelMode;
        }
        #endregion


        /// <summary>
        /// Keeps the cached copy in step, because SetSequence re-applies this cached value after
        /// writing a sequence.
        /// </summary>
        public void SetAwgSequenceMode(AwgSequenceModeE awgSequenceModeE)
        {
            AwgSequenceMode = awgSequenceModeE;
            AwgSequenceModeInternal.Set(awgSequenceModeE);
        }

        public void Stop()
        {
            SendCommand(":ABOR");
        }

        public void Start()
        {
            SendCommand(":INIT:IMM");
        }

        /// <summary>
        /// The index is 0-based into Channels, not an output number; in DUAL mode, index 1 is
        /// output 4. Any out-of-range index returns null.
        /// </summary>
        public IVFArbChannel GetChannel(int channel)
        {
            if (channel < 0 || channel >= Channels.Length) return null;
            return Channels[channel];
        }

        public M8195AChannel[] GetMarkerChannels()
        {
            return m_MarkerChannels;
        }

        public int GetNumberOfChannels()
        {
            return Channels.Length;
        }

        /// <summary>
        /// DUAL, DCDuplicate and DCMarker halve the rate, FOUR quarters it, and SINGle and MARKer
        /// keep the full rate.
        /// </summary>
        public static int GetSampleRateDivider(M8195AChannelModeE channelMode)
        {
            switch (channelMode)
            {
                case M8195AChannelModeE.DUAL:
                case M8195AChannelModeE.DCDuplicate:
                case M8195AChannelModeE.DCMarker:
                    return 2;
                case M8195AChannelModeE.FOUR:
                    return 4;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Only the low four status bits are tested. If none is set, the register is read a second
        /// time after 500 ms and that second reading decides the result.
        /// </summary>
        public bool GetOutputProtectionState()
        {
            if (((0xF & QueryInt("Output Protection Status", ":STAT:QUES:VOLT:COND?")) != 0))
            {
                return true;
            }

            Thread.Sleep(500);
            return ((0xF & QueryInt("Output Protection Status", ":STAT:QUES:VOLT:COND?")) != 0);
        }

        public void SetClockSource(ClockSourceE clockSource)
        {
            // Every other source is sent as its enum name.
            if (clockSource == ClockSourceE.INT)
            {
                SendCommand("SOUR:ROSC:SOUR INT");
            }
            else
            {
                SendCommand("SOUR:ROSC:SOUR " + clockSource.ToString());
            }
        }

        public void SetExternalClockRange(int range)
        {
            // The integer is appended to the keyword, so a range of 1 sends "RANG RANG1".
            SendCommand(":ROSC:RANG RANG" + range.ToString());
        }

        public void SetExternalClockFrequency(double frequency)
        {
            // Invariant formatting keeps '.' as the decimal separator whatever the local culture
            // is.
            SendCommand(":ROSC:FREQ " + frequency.ToString(CultureInfo.InvariantCulture));
        }

        public void SetChannelCoupling(bool enable)
        {
            if (enable)
            {
                SendCommand(":INST:COUP:STAT 1");
            }
            else
            {
                SendCommand(":INST:COUP:STAT 0");
            }
        }

        public void SetSampleClockSource(ClockSourceE source)
        {
            SendCommand(":OUTP:SCLK:SOUR " + source.ToString());
        }

        public void SetTriggerParameters(double threshold, ArmSlopeE slope, ArmOperationE operation)
        {
            SendCommand(":ARM:TRIG:LEV " + threshold.ToString(CultureInfo.InvariantCulture));
            SendCommand(":ARM:TRIG:SLOP " + slope.ToString());
            SendCommand("ARM:TRIG:OPER " + operation.ToString());
        }

        /// <summary>
        /// Continuous mode only sets continuous on. Both gated variants set continuous off and gate
        /// on. Every other mode sets both off.
        /// </summary>
        public void SetTriggerMode(TriggerModeE mode)
        {

            switch (mode)
            {
                case TriggerModeE.CONTinuous:
                    SendCommand("INIT:CONT 1");
                    break;
                case TriggerModeE.GATed:
                case TriggerModeE.EXTERNAL_GATED:
                    SendCommand("INIT:CONT 0");
                    SendCommand(":INIT:GATE 1");
                    break;
                default:
                    SendCommand("INIT:CONT 0");
                    SendCommand(":INIT:GATE 0");
                    break;
            }
        }

        public void SetTriggerSource(TriggerSourceE source)
        {
            // The SCPI source has no arm-source keyword of its own, so the arm trigger is mapped
            // to the event input; the advance and enable sources are EVEN in both branches.
            if (source == TriggerSourceE.SCPI)
            {

                SendCommand(":ARM:TRIG:SOUR EVEN");
                SendCommand(":TRIG:SOUR:ADV EVEN");
                SendCommand(":TRIG:SOUR:ENAB EVEN");
            }
            else
            {
                SendCommand(":ARM:TRIG:SOUR " + source.ToString());
                SendCommand(":TRIG:SOUR:ADV EVEN"); // common mistake: must use "EVEN" here 
                SendCommand(":TRIG:SOUR:ENAB EVEN");
            }
        }

        public void ForceTrigger()
        {
            SendCommand(":TRIG:ADV");
        }

        public void SetExtendedDelayRange(bool enable)
        {
            // When enabling is not allowed, the setting is first forced off on the instrument, so
            // it is left in a known state before the exception is raised.
            if (enable && !CanEnableExtendedDelayRange())
            {
                ExtendedDelayRange.Set(false);
                throw new VFInstrumentException("Cannot enable Extended delay range because one of the channels is configured with internal memory");
            }
            else
            {
                ExtendedDelayRange.Set(enable);
            }
        }

        /// <summary>
        /// A new parameter wrapper is built on each access, so nothing is cached locally and every
        /// Get goes to the instrument.
        /// </summary>
        private IInstrumentParameter<bool> ExtendedDelayRange
        {
            get
            {
                return new ScpiParameter<bool>(this, ":NONofficial:SYSTem:EDELay", false);
            }
        }

        /// <summary>
        /// Sets the sample delay for the group of channels.
        /// Each sample delay increment corresponds to one scan of the Sampling Rate. The total sample delay range includes all samples 
        /// stored in the waveform memory and 95 additional samples. The following equation shows the sample 
        /// delay range:
        /// Sample delay range = waveform memory length + 95 Sampling Rate cycles
        /// </summary>
        /// <param name="seconds">Delay in sample periods. Valid from 0 to 95 corresponding to 0 seconds to 95 sampling rate cycles</param>
        public void SetDelay(double seconds)
        {
            // The seconds value is sent unscaled.
            SendCommand(":ARM:MDEL " + seconds.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Sets the sample delay for the group of channels.
        /// </summary>
        /// <param name="delayInVectors">Delay in sample vectors</param>
        /// <param name="channelGroup">Specific channel index (channelGroup = [0,3])</param>
        public void SetSampleVectorDelay(int delayInVectors, int channelGroup)
        {
            // The allowed group range depends on the cached ChannelMode, and a negative group is
            // always rejected.
            if (channelGroup < 0 || (((ChannelMode == M8195AChannelModeE.SINGle || ChannelMode == M8195AChannelModeE.MARKer) && channelGroup > 1) ||
                                     ((ChannelMode == M8195AChannelModeE.DUAL || ChannelMode == M8195AChannelModeE.DCDuplicate || ChannelMode == M8195AChannelModeE.DCMarker) && channelGroup > 2) ||
                                     (ChannelMode == M8195AChannelModeE.FOUR && channelGroup > 3)))
                throw new VFInstrumentException("Specified channel group is not supported in current instrument mode");

            // The group is used directly as a 0-based index into Channels.
            Channels[channelGroup].SetSampleVectorDelay(delayInVectors);
        }

        /// <summary>
        /// Sets the FIR filter type used on all the channels.
        /// 
        /// Compensation for the sin(x)/x characteristics
        /// of the zero-order hold circuit introducing jitter (this filter is
        /// automatically bypassed for the sampling rate <10.5 GHz)
        /// </summary>
        public void SetFirFilterType(M8195AFirFilterTypeE filterType)
        {
            // Applied to every regular channel; marker channels are not included.
            foreach (var ch in this.Channels)
            {
                ch.SetFirFilterType(filterType);
            }
        }

        public void SetFirFilterScale(double scale)
        {
            foreach (var ch in this.Channels)
            {
                ch.SetFirFilterScale(scale);
            }
        }

        /// <summary>
        /// Gives the subsystem keyword for the current divider: 1 gives "FRAT", 2 gives "HRAT", 4
        /// gives "QRAT". Any other divider throws.
        /// </summary>
        internal string GetSampleRateDividerSubSystemName()
        {
            switch (this.AwgParameter.SampleRateDivider)
            {
                case 1:
                    return "FRAT";
                case 2:
                    return "HRAT";
                case 4:
                    return "QRAT";
            }
            throw new VFInstrumentException("Subsystem does not exist for a sample memory divider of " +
                                            this.AwgParameter.SampleRateDivider);
        }

        /// <summary>
        /// Reads and writes the DAC mode, with FOUR as the wrapper's default value.
        /// </summary>
        private IInstrumentParameter<M8195AChannelModeE> DacMode
        {
            get
            {
                return new ScpiParameter<M8195AChannelModeE>(this, ":INST:DACM", M8195AChannelModeE.FOUR);
            }
        }

        // Marker setting
        public void EnableMarkers(int channel)
        {
            // The argument is the output number, not an index into Channels.
            if (channel != 3 && channel != 4) throw new ArgumentException("Only outputs 3 and 4 can be markers");
            
            SendCommand(":TRAC"+channel+":MARK 1");
        }

        public void EnablePingPong(bool on)
        {
            // The two commands are inverses of each other: enabling sends STOP 0 and ENAB 1,
            // disabling sends STOP 1 and ENAB 0.
            SendCommand(":NON:SYST:WMEM:STOP " + (on ? "0" : "1"));
            SendCommand(":NON:SYST:TRIG:ENAB " + (on ? "1" : "0"));
        }

        public IInstrumentParameter<bool> PingPongDynamicMode
        {
            get
            {
                return new ScpiParameter<bool>(this, ":STAB:DYN", false);
            }
        }

        /// <summary>
        ///  Select the sequence table entry (index) that will be used to determine the 
        ///  playback setting the next time a state change occurs and the "dynamic" control mode is enabled
        ///  The value range for this parameter is 0 - 4095.
        /// </summary>
        public void SelectPingPongDynamicModeSequenceTableIndex(int index)
        {
            SendCommand(":STAB:DYN:SEL " + index.ToString());
        }

        public IInstrumentParameter<int> SequenceTableIndexWhenNotInPingPongMode
        {
            get
            {
                return new ScpiParameter<int>(this, ":STAB:SEQ:SEL", 0);
            }
        }

        /// <summary>
        /// Sets the DAC sample frequency divider. Remember to set the divide correctly when programming the DAC,
        /// see: <see cref="SetChannelMode(M8195AChannelModeE)"/>
        /// </summary>
        private void SetExtendedMemoryDivider(M8195AChannelModeE mode)
        {
            // GetSampleRateDivider only returns 1, 2 or 4, so the command is built as "DIV" plus
            // that number, for example DIV2 for DUAL.
            var rdiv = GetSampleRateDivider(mode);
            if (rdiv == 1 || rdiv == 2 || rdiv == 4)
            {
                SendCommand($":INST:MEM:EXT:RDIV DIV{rdiv}");
            }
            else
            {
                throw new ArgumentException("Not allowed to set memory divider to a value different then 1, 2 or 4");
            }
        }

        public int GetExtendedMemoryDivider()
        {
            // SetChannelMode sends the divider matching the mode, so offline the cached divider
            // stands in for the instrument's value.
            if (!Connected) return AwgParameter.SampleRateDivider; // When offline return the divider of the current channel mode. This is used when simulating a awg file and that uses the information.
            // Takes the single character after the three-letter prefix, so a reply of "DIV4"
            // yields 4; only a one-digit divider is read.
            return int.Parse(QueryString(":INST:MEM:EXT:RDIV?").Substring(3, 1));    // Remove the DIV prefix of the response              
        }

        public void SetSampleMemorySource(bool external)
        {

            // If any channel is a duplicate (DCDuplicate mode), only the first two channels are
            // set; otherwise every regular channel is set.
            int nrOfRegularChannels = Array.Exists(Channels, ch => ch.IsDuplicateChannel) ? 2 : Channels.Length;

            // External is applied from the lowest channel upwards, and internal is applied from
            // the highest channel downwards.
            if (external)
            {
                for (int i = 0; i < nrOfRegularChannels; i++)
                {
                    Channels[i].SetSampleMemorySource(true);
                }
            }
            else
            {
                for (int i = nrOfRegularChannels - 1; i >= 0; i--)
                {
                    Channels[i].SetSampleMemorySource(false);
                }
            }
        }

        public void SetStartMode(ArmSourceE mode)
        {
            SendCommand(mode == ArmSourceE.SELF ? ":INIT:CONT:ENAB SELF" : ":INIT:CONT:ENAB ARM");
        }

        public IEnumerable<M8195AOptions> GetOptions()
        {
            // The raw option string is parsed into option values. The query wrapper is given the
            // full option list as its default.
            return Options.Parse(GetOptionsInternal());
        }

        private Func<string> GetOptionsInternal
        {
            get
            {
                return ScpiQuery.Create(this, "*OPT", Options.GetAllOptionsString());
            }
        }

        public string GetLicenseInfo(string optionName)
        {
            return "";
        }

        public AwgParameter GetAwgParameter()
        {
            return AwgParameter;
        }

        /// <summary>
        /// These limit queries read output 1 only and are used as instrument-wide values.
        /// </summary>
        public double GetMaxOffset()
        {
            return QueryDouble("Max Offset", ":VOLT1:OFFS? MAX");
        }

        public double GetMinOffset()
        {
            return QueryDouble("Min Offset", ":VOLT1:OFFS? MIN");
        }

        public double GetMaxAmplitude()
        {
            return QueryDouble("Max Amplitude", ":VOLT1:AMPL? MAX");
        }

        public double GetMinAmplitude()
        {
            return QueryDouble("Min Amplitude", ":VOLT1:AMPL? MIN");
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
            SendCommand(":FREQ:RAST " + frequency.ToString(CultureInfo.InvariantCulture));
            // The cached per-channel rate is the sent rate divided by the mode divider; for
            // example, in FOUR mode 64e9 is stored as 16e9.
            AwgParameter.SamplingRate = frequency / AwgParameter.SampleRateDivider;
        }

        public double GetFrequency()
        {
            return QueryDouble("Frequency", ":FREQ:RAST?");
        }

        public void SetSSC(double frequency, double amplitude)
        {
            // Both settings go out in one command string, amplitude first, joined by ';'.
            SendCommand(":NON:ROSC:SWEEP:RANG " + amplitude.ToString(CultureInfo.InvariantCulture) + ";:NON:ROSC:SWEEP:FREQ " + frequency.ToString(CultureInfo.InvariantCulture));
        }

        public void SetAmplitude(double amplitude)
        {
            foreach (M8195AChannel ch in Channels)
            {
                ch.SetAmplitude(amplitude);
            }
        }

        public double GetTermination()
        {
            throw new NotSupportedException("Channel specific command, please use method of channel object instead!");
        }

        public double GetMaxTermination()
        {
            throw new NotSupportedException("Channel specific command, please use method of channel object instead!");
        }

        public double GetMinTermination()
        {
            throw new NotSupportedException("Channel specific command, please use method of channel object instead!");
        }

        public void SetTermination(double dcTermAmplitude)
        {
            foreach (M8195AChannel ch in Channels)
            {
                ch.SetTermination(dcTermAmplitude);
            }
        }

        public double GetAmplitude()
        {
            throw new NotSupportedException("Channel specific command, please use method of channel object instead!");
        }

        public void SetOffset(double offset)
        {
            foreach (M8195AChannel ch in Channels)
            {
                ch.SetOffset(offset);
            }
        }

        public double GetOffset()
        {
            throw new NotSupportedException("Channel specific command, please use method of channel object instead!");
        }

        public void SetLevels(double amplitude, double offset)
        {
            // Offset is applied to all channels before the amplitude is applied to any.
            SetOffset(offset);
            SetAmplitude(amplitude);
        }

        /// <summary>
        /// Unlike the two-argument overload, each channel receives all three values in one call.
        /// </summary>
        public void SetLevels(double amplitude, double offset, double termination)
        {
            foreach (M8195AChannel ch in Channels)
            {
                ch.SetLevels(amplitude, offset, termination);
            }
        }

        public void SetHighLevel(double voltage)
        {
            foreach (M8195AChannel ch in Channels)
            {
                ch.SetHighLevel(voltage);
            }
        }

        public double GetHighLevel()
        {
            throw new NotSupportedException("Channel specific command, please use method of channel object instead!");
        }

        public void SetLowLevel(double voltage)
        {
            foreach (M8195AChannel ch in Channels)
            {
                ch.SetLowLevel(voltage);
            }
        }

        public void SetOutput(bool enable)
        {
            foreach (M8195AChannel ch in Channels)
            {
                ch.SetOutput(enable);
            }
        }

        public void SetOutputNormal(bool enable)
        {
            throw new NotSupportedException();
        }

        public void SetOutputComplement(bool enable)
        {
            throw new NotSupportedException();
        }

        public bool GetOutput()
        {
            throw new NotSupportedException("Channel specific command, please use method of channel object instead!");
        }

        // Internal segment id verification
        private List<int> m_DefinedSegments = new List<int>();
        /// <summary>
        /// Checks only the local list, which holds the instrument catalog read at initialization
        /// plus any changes made through this driver.
        /// </summary>
        internal bool SegmentIdIsDefined(int id)
        {
            return m_DefinedSegments.Contains(id);
        }

        /// <summary>
        /// A duplicate id throws and leaves the list unchanged.
        /// </summary>
        internal void AddSegmentIdDefinition(int id)
        {
            if (m_DefinedSegments.Contains(id))
            {
                throw new VFInstrumentException("Id is already defined");
            }
            m_DefinedSegments.Add(id);
        }

        internal void DeleteSegmentDefinition(int id)
        {
            // List.Remove returns false when the id is absent, which is reported as an error.
            if (!m_DefinedSegments.Remove(id))
            {
                throw new VFInstrumentException("Id was not defined");
            }
        }

        internal void DeleteSegmentDefinitions()
        {
            m_DefinedSegments.Clear();
            // Setting Capacity to zero also releases the list's storage.
            m_DefinedSegments.Capacity = 0;
        }

        // Directory / file handling
        public DirectoryParameter GetDirectoryContent(string path)
        {
            DirectoryParameter dirPara = new DirectoryParameter();
            // Offline, an empty result is returned without querying the instrument.
            if (!Connected) return dirPara;

            // An empty or null path lists the current directory; otherwise the path is quoted into
            // the query.
            var rawData = QueryString(string.IsNullOrEmpty(path) ? ":MMEM:CAT?" : ":MMEM:CAT? \"" + path + "\"").Split(',');
            // With fewer than two fields there is no file count to read.
            if (rawData.Length < 2) return dirPara; // No content

            // Field 0 is the used space and field 1 the number of entries; each entry then takes
            // three fields.
            dirPara.UsedSpace = long.Parse(rawData[0]);
            var nrOfFiles = int.Parse(rawData[1]);

            // Checks that there are enough fields for the stated count; for example, 2 entries
            // need at least 8 fields, since (8 - 2) / 3 = 2.
            if ((rawData.Length - 2) / 3 < nrOfFiles)
                throw new VFInstrumentException("Invalid directory response. File List incomplete.");

            var files = new FileParameter[nrOfFiles];
            for (int i = 0; i < nrOfFiles; i++)
            {
                // Entry i starts at field 3i + 2. The name is at that offset, the field after it
                // is skipped, and the size is at offset + 2.
                var index = i * 3 + 2;  // Offset 2
                var file = new FileParameter
                {
                    Name = rawData[index],
                    Size = long.Parse(rawData[index + 2])
                };
                // Directory names are reported in square brackets; the brackets are stripped and
                // the entry is typed as a directory.
                if (file.Name.StartsWith("["))
                {
                    file.FileType = FileParameterE.Directory;
                    file.Name = file.Name.Trim('[', ']');
                }
                else
                {
                    file.FileType = FileParameterE.File;
                }
                files[i] = file;
            }
            dirPara.Files = files;

            return dirPara;
        }

        public string GetDefaultDirectory()
        {
            if (!Connected) return "Offline";
            return QueryString(":MMEM:CDIR?");
        }

        public void CreateDirectory(string path)
        {
            SendCommand(":MMEM:MDIR \"" + path + "\"");
        }

        public void SetDefaultDirectory(string path)
        {
            SendCommand(":MMEM:CDIR \"" + path + "\"");
        }

        public void CopyFile(string source, string destination, bool enableOverride)
        {
            // With override on, an existing destination is deleted before the copy; with override
            // off, the command is sent as is.
            if (enableOverride && CheckFileExists(destination))  // If the file already exists it has to be deleted before copying
            {
                DeleteFile(destination);
            }

            SendCommand(":MMEM:COPY \"" + source + "\", \"" + destination + "\"");
        }

        public void MoveFile(string source, string destination, bool enableOverride)
        {
            if (enableOverride && CheckFileExists(destination))  // If the file already exists it has to be deleted before copying
            {
                DeleteFile(destination);
            }

            SendCommand(":MMEM:MOVE \"" + source + "\", \"" + destination + "\"");
        }

        public void DeleteFile(string filename)
        {
            SendCommand(":MMEM:DEL \"" + filename + "\"");
        }

        public void CreateFile(string filename, string content)
        {
            // Each UTF-16 code unit is cast to one byte, so only the low 8 bits are kept; 'A'
            // becomes 65, while any character above 255 loses its high byte.
            char[] charArr = content.ToCharArray();
            byte[] byteArr = new byte[charArr.Length];

            for (int i = 0; i < charArr.Length; i++)
            {
                byteArr[i] = (byte)charArr[i];
            }

            SendBlock(":MMEM:DATA \"" + filename + "\", ", byteArr);
        }

        public void CreateFile(string filename, System.IO.Stream stream)
        {
            // The buffer is sized to the whole stream length, and the read starts at the stream's
            // current position.
            byte[] byteArr = new byte[stream.Length];
            stream.Read(byteArr, 0, byteArr.Length);
            SendBlock(":MMEM:DATA \"" + filename + "\", ", byteArr);
        }

        public bool CheckFileExists(string filename)
        {
            // Lists the parent directory and compares only the file name, ignoring case under the
            // current culture.
            string path = System.IO.Path.GetDirectoryName(filename);
            DirectoryParameter currentWorkingDirectory = GetDirectoryContent(path);

            for (int i = 0; i < currentWorkingDirectory.Files.Length; i++)
            {
                if (String.Equals(currentWorkingDirectory.Files[i].Name, System.IO.Path.GetFileName(filename), StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public void SetInSystemCalibrationFromSource(string filename)
        {
            // A missing file clears the applied flag and returns early, before the existing tables
            // are cleared.
            if (!System.IO.File.Exists(filename))
            {
                InSystemCalibrationApplied = false;
                this.Log.Warning("Could not load M8195A In-System Calibration data from \"" + filename + "\". All Calibrations are invalidated!");
                return;
            }

            //Initialize each channel calibration data.
            foreach (var parameter in m_ChannelParameters)
            {
                // Tables are cleared before parsing, so a file that fails part way leaves them
                // partly filled while the applied flag keeps its earlier value.
                parameter.Clear();
            }

            var calTable = System.IO.File.ReadAllLines(filename);

            foreach (var line in calTable)
            {
                // Surrounding quotes are trimmed, and every comma-separated value must parse as an
                // invariant-culture number, otherwise double.Parse throws.
                var splitline = line.Trim('"').Split(',');

                var trimedLine = Array.ConvertAll(splitline, value => double.Parse(value, CultureInfo.InvariantCulture));

                double frequency = trimedLine[0];

                // After the frequency, values come in magnitude/phase pairs, one pair per channel
                // in order. An odd trailing value and any pairs beyond the channel count are
                // ignored.
                for (int row = 0; row < (trimedLine.Length - 1) / 2; row++)
                {
                    if (row >= m_ChannelParameters.Length) break;

                    // Converts dB and degrees to a complex factor. For example, -6 dB and 90
                    // degrees give about 0.501 at pi/2; its reciprocal, about 1.995 at -pi/2, is
                    // what gets stored.
                    double magnitude = Math.Pow(10, trimedLine[row * 2 + 1] / 20); // trimedLine[row * 2 + 1] = magnitude;
                    double phase = trimedLine[row * 2 + 2] * Math.PI / 180;       // trimedLine[row * 2 + 2] = phase;
                    Complex correctionFactor = Complex.FromPolarCoordinates(magnitude, phase);
                    // Dictionary.Add throws if a frequency repeats within the file.
                    m_ChannelParameters[row].Add(frequency, Complex.Reciprocal(correctionFactor)); // The calibration .csv holds the memory manipulation information, that happens when the inst is sent a signal. The value in the .csv is therefore the reciprocal correction factor.
                }
            }
            // Set only after every line has parsed.
            InSystemCalibrationApplied = true;
        }

        public Dictionary<double, Complex> GetInSystemCalibration(int channel)
        {
            Dictionary<double, Complex> param = new Dictionary<double, Complex>();
            // A channel index at or above the channel count returns an empty dictionary.
            if (channel < NumberOfChannels)
            {
                // Falls back to the channel object's own parameters when no tables exist or this
                // channel's table is empty.
                if (m_ChannelParameters?.IsNullOrEmpty() != false || m_ChannelParameters[channel].IsNullOrEmpty())
                {
                    param = Channels[channel].GetChannelParameters();
                }
                else
                {
                    // Returns the stored dictionary itself, so changes made by the caller alter
                    // the cached calibration.
                    param = m_ChannelParameters[channel];
                }
            }

            return param;
        }

        // Signal definition
        public void SetSequence(DataSequence sequence)
        {
            // Reset sequence state/stream into table index 0. Works in all modes and need to be done for WaveformGenerator to work in all modes
            ResetSequenceState();
            // Convert sequence to array of bytes and write to instrument
            var bSeq = sequence.ConvertToDataBlockBytes();
            // Always written at table index 0, and then the cached sequencing mode is sent again.
            WriteSequence(0, bSeq);
            AwgSequenceModeInternal.Set(AwgSequenceMode);
        }

        public void AddSequence(int sequenceId, DataSequence sequence)
        {
            // Convert sequence to array of bytes and write to instrument
            var bSeq = sequence.ConvertToDataBlockBytes();
            // Unlike SetSequence, the table is not reset and the sequencing mode is not re-sent.
            WriteSequence(sequenceId, bSeq);
        }

        private void WriteSequence(int sequenceId, byte[] bSeq)
        {
            // Check splitting into many transactions
            int bytesPerWord = 6;    // 48 Bits => (32 Bit for index (<2^32) + 16 bit for metadata)
            int selector = 4;        // Continuous parameter tuning, async trigger mode, run till done selection record and trigger ignore/force restart
            // A block is limited to 30000 × 6 × 4 = 720000 bytes; larger data is split into
            // several blocks.
            int bytesMaxIteration = 30000 * bytesPerWord * selector;
            
            if (bSeq.Length > bytesMaxIteration)
            {
                byte[] bQuested = new byte[bytesMaxIteration];
                int startIndex;
                // Full chunks reuse one buffer; only the last, shorter chunk gets a buffer of its
                // own size.
                for (startIndex = 0; startIndex < bSeq.Length; startIndex += bytesMaxIteration)
                {
                    if (bSeq.Length >= (startIndex + bytesMaxIteration))
                    {
                        Array.Copy(bSeq, startIndex, bQuested, 0, bytesMaxIteration);
                    }
                    else
                    {
                        var residual = bSeq.Length - (int)startIndex;
                        bQuested = new byte[residual];
                        Array.Copy(bSeq, startIndex, bQuested, 0, residual);
                    }
                    // The code treats 24 bytes as one table entry, so each chunk's start index is
                    // sequenceId + startIndex / 24. For example, 1000000 bytes go out as 720000
                    // bytes at sequenceId and 280000 bytes at sequenceId + 30000.
                    SendBlock(":STAB:DATA " + (sequenceId + startIndex/(bytesPerWord * selector)).ToString() + ",", bQuested);
                }
                return;
            }
            SendBlock(string.Format(":STAB:DATA {0},", sequenceId), bSeq);
        }


        public AwgSequenceState GetSequenceState()
        {
            if (Connected)
            {
                var state = GetSequenceStateInternal();
                var seqState = new AwgSequenceState();

                // The low 12 bits hold the active table entry, and bits 25 and 26 hold the run
                // state. For example, a reply of 0x04000005 gives entry 5 and state 2, which is
                // Run.
                seqState.ActiveSequenceTableEntry = state & 0xFFF;
                state = (state >> 25) & 0x3;

                switch (state)
                {
                    case 0:
                        seqState.State = AwgSequenceRunE.Idle;
                        break;
                    case 1:
                        seqState.State = AwgSequenceRunE.Wait;
                        break;
                    case 2:
                        seqState.State = AwgSequenceRunE.Run;
                        break;
                    case 3:
                        seqState.State = AwgSequenceRunE.Done;
                        break;
                    default:
                        seqState.State = AwgSequenceRunE.Unknown;
                        break;
                }
                return seqState;
            }
            else
            {
                // Offline, the state is reported as Unknown at entry 0, without a query.
                return new AwgSequenceState() { State = AwgSequenceRunE.Unknown, ActiveSequenceTableEntry = 0 };
            }

        }

        // Reusable code
        private IInstrumentParameter<AwgSequenceModeE> AwgSequenceModeInternal
        {
            get
            {
                // Reads and writes the sequencing mode, with STSC as the wrapper's default value.
                return new ScpiParameter<AwgSequenceModeE>(this, ":SOUR:FUNC:MODE", AwgSequenceModeE.STSC);
            }
        }

        private Func<int> GetSequenceStateInternal
        {
            get
            {
                // The integer status query, with -1 as the wrapper's default.
                return ScpiQuery.Create<int>(this, ":STAB:SEQ:STAT", -1);
            }
        }

        private Action ResetSequenceState
        {
            get

            {
                // A new command delegate is built on each access; it is invoked by SetSequence.
                return ScpiCommand.Create(this, ":STAB:RES");
            }
        }

        private Func<SegmentDefinitions> GetSegmentDefinitions
        {
            get
            {
                // Reads the segment catalog, with an empty SegmentDefinitions object as the
                // wrapper's default.
                return ScpiQuery.Create(this, ":TRAC:CAT", new SegmentDefinitions());
            }
        }

        private bool IsDuplicateChannelIndex(int channelIndex)
        {
            // Only outputs 3 and 4 in DCDuplicate mode count as duplicates. This reads the
            // ChannelMode field, not the mode being built, so ChannelMode must be updated first.
            return ChannelMode == M8195AChannelModeE.DCDuplicate && channelIndex > 2;
        }
    }
}
