using System;
using System.Collections.Generic;
using System.Threading;

using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
	/// <summary>
	/// Specifies for what the trigger input is used
	/// </summary>
	public enum VFAgM8190ATriggerModeE
	{
        ///<summary>
        /// A sequence will be generated continuously
        ///</summary>
		Continous,
        ///<summary>
        /// The sequence is generated while trigger input is high
        ///</summary>
		Gated,
        ///<summary>
        /// The ARB waits for a trigger before running the sequence
        ///</summary>
		Triggered
	}

    /// <summary>
    /// Specifies the output route
    /// </summary>
    public enum OutputRouteE
    {
        DAC,
        DC,
        AC
    }
			
	/// <summary>
	/// Specifies the trigger input type
	/// </summary>
	public enum VFAgM8190ATriggerTypeE
	{
        ///<summary>
        /// The whole block is played if trigger is present at the rising edge
        ///</summary>
		Block,
        ///<summary>
        /// A single bit is played if trigger is present (supports lower frequencies than with block trigger)
        ///</summary>
		Bit,
		Block2
	}

	/// <summary>
	/// Specifies the trailing edge auto mode
	/// </summary>
	public enum VFagM8190ATrailingEdgeAutoModeE
	{
		OFF,
		ON,
		ONCE
	}
	
    /// <summary>
    /// Specifies internal FM modulation shape
    /// </summary>
	public enum VFAgM8190AFmCarrierShapeE
	{
		Sine,
		Square,
		Ramp,
		NegativeRamp,
		Triangle,
		Noise,
		Arbitrary
	}

    /// <summary>
    /// Specifies the ARM source.
    /// </summary>
    public enum AdvancedArmSourceE
    {
        INTernal,
        EVENt,
        TRIGger
    }
    
    /// <summary>
	/// Implements the interface to a single output channel of the M8190A Arb with its child instruments.
	/// </summary>
	public class VFAgM8190AChannel : VFVisaInstrumentChannel, IVFArbChannel, IVFStimulus, IVFInstrument, IVFNoise, IVFFunctionGenerator, IVFSequencing
	{
		private SignalFunctionE m_CurrentFunction;
        private bool m_ForceAmplitudeToZeroMode;
        private string m_Route=OutputRouteE.DC.ToString();
		#region Level setting
        double m_Amplitude;
        double m_DCTermAmplitude;
        double m_Offset;
        int m_MarkerDelay;
        string m_Description;
        private List<int> m_DefinedSegments=new List<int>();
        #endregion
		
		public VFAgM8190AChannel(
			VFAgM8190A parent,
			int channel)
			:
			base(parent, channel)
		{
            m_Description = "Channel " + channel.ToString();
		}

		/// <summary>
		/// Gets the parent instrument as a M8190A.
		/// </summary>
		public VFAgM8190A Parent
		{
			get {return (VFAgM8190A)m_Parent;}
		}

        internal bool SegmentIdIsDefined(int id)
        {
            if (m_DefinedSegments.Contains(id))
            {
                return true;
            }
            return false; 
        }

        internal void AddSegmentIdDefinition(int id)
        {
            if (m_DefinedSegments.Contains(id)) throw new Exception("Id is already defined");
            m_DefinedSegments.Add(id);
        }

        internal void DeleteSegmentDefinition(int id)
        {
            m_DefinedSegments.Remove(id);
        }

        internal void DeleteSegmentDefinitions()
        {
            m_DefinedSegments.Clear();
            m_DefinedSegments.Capacity = 0;
        }

        /// <summary>
        /// Configures the 12 or 14 bit resolution DAC mode
        /// </summary>
        /// <param name="resolution"></param>
        public void SetDacResolution(DacResolutionE resolution)
        {
            switch (resolution)
            {
                case DacResolutionE.RESOLUTION12:
                    SendCommand(":TRAC" + m_Channel + ":DWID WSP");
                    Parent.m_Awg.MaxSamplingRate = 12.0e9;
                    break;
                case DacResolutionE.RESOLUTION14:
                    SendCommand(":TRAC" + m_Channel + ":DWID WPR");
                    Parent.m_Awg.MaxSamplingRate = 8.0e9;
                    break;
                default: throw new Exception("Invalid DAC resolution selected. Only 12 and 14 bit is available.");
            }
        }

        /// <summary>
        /// Configures the Output route. Availble options are DAC, AC and DC
        /// </summary>
        /// <param name="route"></param>
        public void SetOutputRoute(OutputRouteE route)
        {
            SendCommand(":OUTP" + m_Channel + ":ROUT "+route);
            m_Route = route.ToString();
        }


		#region Level setting
        /// <summary>
        /// Sets the Marker Delay in samples. If the channel is delayed, we need also to delay the marker.
        /// </summary>
        /// <param name="delayInSamples"></param>
        public void SetMarkerDelay(int delayInSamples)
        {
            m_MarkerDelay = delayInSamples;
        }

        public double GetMaxOffset()
        {
            return QueryDouble("Max Offset",":"+m_Route+m_Channel + ":VOLT:OFFS? MAX");
        }

        public double GetMinOffset()
        {
            return QueryDouble("Min Offset",":" + m_Route + m_Channel + ":VOLT:OFFS? MIN");
        }

        public double GetMaxAmplitude()
        {
            return QueryDouble("Max Amplitude",":" + m_Route + m_Channel + ":VOLT:AMPL? MAX");
        }

        public double GetMinAmplitude()
        {
            return QueryDouble("Min Amplitude",":" + m_Route + m_Channel + ":VOLT:AMPL? MIN");
        }

        public double GetTermination()
        {
            return QueryDouble("DC Termination Amplitude",":" + m_Route + m_Channel + ":VOLT:TERM?");
        }

        public double GetMaxTermination()
        {
            return QueryDouble("Maximal DC Termination Amplitude",":" + m_Route + m_Channel + ":VOLT:TERM? MAX");
        }

        public double GetMinTermination()
        {
            return QueryDouble("Minimum DC Termination Amplitude",":" + m_Route + m_Channel + ":VOLT:TERM? MIN");
        }

		public void SetTermination(double dcTermAmplitude)
		{
            SendCommand(":" + m_Route + m_Channel + ":VOLT:TERM " + dcTermAmplitude);
            
			m_DCTermAmplitude = dcTermAmplitude;
		}

        /// <summary>
        /// Gets the maximum sampling frequency.
        /// </summary> 
        /// <returns>Sampling frequency in [Hz]</returns>
        public double GetMaxFrequency()
        {
            return QueryDouble("Max Frequency",":FREQ:RAST? MAX");
        }

        public double GetMinFrequency()
        {
            return QueryDouble("Min Frequency",":FREQ:RAST? MIN");
        }

        public void SetFrequency(double frequency)
        {
            SendCommand(":FREQ:RAST " + frequency);        
            SendCommand(":FREQ:RAST:EXT " + frequency);
        }

        public double GetFrequency()
        {
            return QueryDouble("Frequency",":FREQ:RAST?");
        }
        
		/// <summary>
		/// Sets the amplitude of the AWG signal. Check the specified ranges of your AWG carefully!
		/// </summary> 
		/// <param name="amplitude">Amplitude in [V]</param>
        public void SetAmplitude(double amplitude)
		{
            if (ForceAmplitudeToZeroMode)
            {
                if(amplitude == 0.0)
                {
                    float[] data=new float[2];
                    SetUserFunctionData(data);
                    SetUserFunction("VOLATILE");
                    SetFunctionInternally(SignalFunctionE.USERFUNCTION);
                }
                else{
                    SetFunction(m_CurrentFunction);
                }
            }

            SendCommand(":" + m_Route + m_Channel + ":VOLT:AMPL " + amplitude);
            m_Amplitude = amplitude;
            
		}

		/// <summary>
		/// Gets the current amplitude of the AWG signal.
		/// </summary> 
		/// <returns>Amplitude in [V]</returns>
		public double GetAmplitude()
		{
            return QueryDouble("Amplitude",":" + m_Route + m_Channel + ":VOLT:AMPL?");
		}
		
		/// <summary>
		/// Sets the offset of the AWG signal. Check the specified ranges of your AWG carefully!
		/// </summary> 
		/// <param name="offset">Offset in [V]</param>
		public void SetOffset(double offset)
		{
            SendCommand(":" + m_Route + m_Channel + ":VOLT:OFFS " + offset);
			m_Offset = offset;
		}

		/// <summary>
		/// Gets the current offset of the AWG signal.
		/// </summary> 
		/// <returns>Offset in [V]</returns>
		public double GetOffset()
		{
            return QueryDouble("Offset",":" + m_Route + m_Channel + ":VOLT:OFFS?");
		}

        public void SetLevels(double amplitude, double offset)
        {
            SendCommand(":" + m_Route + m_Channel + ":VOLT:AMPL "+ amplitude + ";:" + m_Route + m_Channel + ":VOLT:OFFS " + offset);
            m_Amplitude = amplitude;
            m_Offset = offset;
        }

        public void SetSampleMarkerLevels(double amplitude, double offset)
        {
            SendCommand(":MARK" + m_Channel + ":SAMP:VOLT:AMPL " + amplitude + ";:MARK" + m_Channel + ":SAMP:VOLT:OFFS " + offset);
        }
        public void SetSyncMarkerLevels(double amplitude, double offset)
        {
            SendCommand(":MARK" + m_Channel + ":SYNC:VOLT:AMPL " + amplitude + ";:MARK" + m_Channel + ":SYNC:VOLT:OFFS " + offset);
        }

        public void SetLevels(double amplitude, double offset, double termination)
        {
            SendCommand(":" + m_Route + m_Channel + ":VOLT:AMPL " + amplitude + ";:" + m_Route + m_Channel + ":VOLT:OFFS " + offset + ";:" + m_Route + m_Channel + ":VOLT:TERM " + termination);
            m_Amplitude = amplitude;
            m_Offset = offset;
        }

        public void SetHighLevel(double voltage)
        {
            double low=m_Offset-(m_Amplitude/2);
            SetLevels(voltage-low,(voltage+low)/2);
        }

        public double GetHighLevel()
        {
            return QueryDouble("High Level",  "VOLT" + m_Channel + ":HIGH?");
        }

        /// <summary>
        /// Querys the output protection status and gives error message if output is emergency stopped
        /// </summary>
        /// <returns>False if no error otherwise true</returns>
        public bool GetOutputProtectionState()
        {
            if (!Connected)
            {
                return false;
            }

            int enableVal = (m_Channel == 1) ? 0x01 : 0x02;  // Channel 1 or Channel 2
            
           if ((QueryInt("Output Protection Status",":STAT:QUES:VOLT:COND?") & enableVal) != 0)
           {
               return true;
           }
           System.Threading.Thread.Sleep(500);// wait to find out if message was only transiently
           if ((QueryInt("Output Protection Status",":STAT:QUES:VOLT:COND?") & enableVal) != 0)
           {
               return true;
           }

           return false; //on success
        }

        public void SetLowLevel(double voltage)
        {            
            double high = m_Offset + (m_Amplitude / 2);
            SetLevels(high - voltage  ,    (voltage + high) / 2);
        }

        public void SetOutput(bool enable)
        {
            SetOutputNormal(enable);
            SetOutputComplement(enable);
        }

        #endregion

        public bool ForceAmplitudeToZeroMode
        {
            get { return m_ForceAmplitudeToZeroMode; }
            set { m_ForceAmplitudeToZeroMode = value; }
        }

        public void SetAmplifierMode(ArbChAmplifierModeE mode)
        {
        }

        public void SetDelay(double seconds)
        {
            double fine= System.Math.Round(seconds % 10e-12, 12);
            double coarse=Math.Floor(seconds / 10e-12)*10e-12;
            SendCommand(":ARM:CDEL" + m_Channel + " " + coarse + ";:ARM:DEL" + m_Channel + " " + fine);
        }

        public double GetDelay()
        {
            if (!Connected)
            {
                return 0.0;
            }

            // Fine Delay
            double fine_delay_sec = QueryDouble("fine delay",":ARM:DEL" + m_Channel + "?");

            // Coarse Delay
            double coarse_delay_sec = QueryDouble("coarse delay",":ARM:CDEL" + m_Channel + "?");

            return fine_delay_sec + coarse_delay_sec;
        }

        public void SetOutputNormal(bool enable)
        {
            if (enable)
            {
                SendCommand(":OUTP" + m_Channel + " ON");
            }
            else
            {
                SendCommand(":OUTP" + m_Channel + " OFF");
            }
        }

        public void SetOutputComplement(bool enable)
        {
            if (enable)
            {
                SendCommand(":OUTP" + m_Channel + ":COMP ON");
            }
            else
            {
                SendCommand(":OUTP" + m_Channel + ":COMP OFF");
            }
        }

        public bool GetOutput()
        {
            return QueryBool("Output State",":OUTP" + m_Channel + "?");
        }

        public bool GetComplementOutput()
        {
            return QueryBool("Comp. Output State",":OUTP" + m_Channel + ":COMP?");
        }

        public void SetFunction(SignalFunctionE function)
        {
            SetFunctionInternally(function);
            m_CurrentFunction=function;
        }

        private void SetFunctionInternally(SignalFunctionE function)
        {
        }

        public SignalFunctionE GetFunction()
        {
            string fx = QueryString("FUNCtion" + m_Channel + "?");
            return SignalFunctionE.DC;
        }

        public void SetUserFunction(string name)
        {
        }

        public void SetSequenceBasic(DataSequence sequence)
        {
            SendCommand(":SEQ" + m_Channel + ":DEL:ALL");
            int sid = QueryInt("Sequence ID",":SEQ" + m_Channel + ":DEF:NEW? " + sequence.BlockNumber.Length);
            string seqString = sid + ", 0";
            for (int i = 0; i < sequence.BlockNumber.Length; i++)
            {
                if (sequence.SegmLoops[i].Condition!=0) throw new NotImplementedException("Only LoopConditionE.Forever is supported as Segment Loop condition by the AWG driver.");
                seqString = seqString + ", " + sequence.BlockNumber[i] + ", " + sequence.SegmLoops[i].Count + ", 0, 0, 0, 4294967295" ;
            }
            SendCommand(":SEQ" + m_Channel + ":DATA " + seqString);
            SelectSequence(sid);
        }

        public AwgSequenceState GetSequenceState()
        {
            if (Connected)
            {
                int tableEntry = QueryInt("Sequence State",":STAB" + m_Channel + ":SEQ:STAT?");
                AwgSequenceState state = new AwgSequenceState();
                state.ActiveSequenceTableEntry = (ushort)(tableEntry & 0x07ff);
                tableEntry = ((tableEntry >> 19) & 0x0003);
                switch (tableEntry)
                {
                    case 0:
                        state.State = AwgSequenceRunE.Off;
                        break;
                    case 1:
                        state.State = AwgSequenceRunE.Arm;
                        break;
                    case 2:
                        state.State = AwgSequenceRunE.Run;
                        break;
                    case 3:
                        state.State = AwgSequenceRunE.TerminateLoop;
                        break;
                    default:
                        state.State = AwgSequenceRunE.Other;
                        break;
                }
                return state;
            }
            else
            {
                return new AwgSequenceState
                       {
                           State = AwgSequenceRunE.Other,
                           ActiveSequenceTableEntry = 0
                       };
            }
        }

        /// <summary>
        /// Sets a sequence.
        /// </summary>
        /// <param name="sequence"></param>
        public void SetSequence(DataSequence sequence)
        {
            // Reset config
            SendCommand(":STAB" + m_Channel + ":RES");

            List<uint> data = new List<uint>();

            if (sequence.SeqLoops == null)
            {
                // No segment loop table available
                // - playing 1 Time, playing 1 marker at start and automatic data
                int slidx = sequence.BlockNumber.Length - 1;
                int loopTo = sequence.LoopTo == -1 ? slidx : sequence.LoopTo;
                for (int i = 0; i < sequence.BlockNumber.Length; i++)
                {
                    uint flags = 0;

                    if (i == 0)
                        flags |= (1 << 28) | (1 << 24); // sequence start, seq. marker at first sample
                    if (sequence.SegmLoops[i].MarkerOn)
                        flags |= (1<<24); // Seg. mark at first sample
                    if (loopTo == i)
                        flags |= (1 << 28) | (1 << 20); // sequence start, sequence start condition triggered
                    if (i == slidx || loopTo == i + 1)
                        flags |= (1 << 30); // end of sequence / loop reentry
                    if (i == slidx)
                        flags |= (1 << 29); // end of subsequence
                    if (sequence.SegmLoops[i].Condition != LoopConditionE.Forever)
                    {
                        if (sequence.SegmLoops[i].Condition == LoopConditionE.Triggered)
                            flags |= (1 << 16); // segment start
                        else
                            throw new NotImplementedException(
                                "Only LoopConditionE.Forever and LoopConditionE.Triggered is supported as Segment Loop condition by the AWG driver.");
                    }
                    data.Add(flags); // Control

                    data.Add(1); // Length of Segment
                    if (sequence.SegmLoops[i].Condition == LoopConditionE.Forever)
                        data.Add((uint)(sequence.SegmLoops[i].Count)); // R/W Play Count
                    else if (sequence.SegmLoops[i].Condition == LoopConditionE.Triggered)
                        data.Add(1); // R/W Play Count
                    else
                        throw new NotImplementedException(
                            "Only LoopConditionE.Forever and LoopConditionE.Triggered is supported as Segment Loop condition by the AWG driver.");
                    data.Add((uint)sequence.BlockNumber[i]); // Segment id
                    data.Add(0); // Skip segment
                    data.Add(4294967295);
                }
            }
            else
            {
                // Sequence loop table available
                int slidx = sequence.BlockNumber.Length - 1;
                if (sequence.SeqLoops.Length > 1)
                    slidx = sequence.SeqLoops[1].End;
                int seqloopidx = 0;
                for (int i = 0; i < sequence.BlockNumber.Length; i++)
                {
                    uint flags = 0;

                    if (i == 0 || (sequence.SeqLoops[seqloopidx].Start == i))
                    {
                        flags |= (1 << 28);  // sequence start
                        if (sequence.SeqLoops[seqloopidx].MarkerOn || i == 0)
                            flags |= (1 << 24); // Seq. marker at first sample
                    }
                    if ((sequence.SeqLoops[seqloopidx].Start == i) && (sequence.SeqLoops[seqloopidx].Condition != LoopConditionE.Forever))
                            flags |= (1 << 20); // sequence start condition triggered
                    uint sequenceLoopCount = sequence.SeqLoops[seqloopidx].Start == i && sequence.SeqLoops[seqloopidx].Condition == LoopConditionE.Counted ? (uint)Math.Max(1, sequence.SeqLoops[seqloopidx].Count) : 1;
                    if (i == slidx || sequence.SeqLoops[seqloopidx].End == i ||
                        (sequence.SeqLoops[0].Start == i + 1))
                        flags |= (1 << 30); // end of sequence / loop reentry
                    if (sequence.SegmLoops[i].Condition != LoopConditionE.Forever)
                    {
                        if (sequence.SegmLoops[i].Condition == LoopConditionE.Triggered)
                            flags |= (1 << 16); // segment start
                        else
                            throw new NotImplementedException(
                                "Only LoopConditionE.Forever and LoopConditionE.Triggered is supported as Segment Loop condition by the AWG driver.");
                    }

                    if (sequence.SeqLoops[seqloopidx].End == i)
                    {
                        if (seqloopidx < sequence.SeqLoops.Length - 1)
                            seqloopidx++;
                        if (sequence.SeqLoops.Length - 1 > seqloopidx)
                            slidx = sequence.SeqLoops[seqloopidx + 1].End;
                        else
                            slidx = sequence.BlockNumber.Length-1;
                    }
                    if (i == slidx)
                            flags |= (1 << 29); // end of subsequence

                    data.Add(flags); // Control

                    data.Add(sequenceLoopCount); // Sequence loop count
                    if (sequence.SegmLoops[i].Condition == LoopConditionE.Forever)
                        data.Add((uint)(sequence.SegmLoops[i].Count)); // R/W Play Count
                    else if (sequence.SegmLoops[i].Condition == LoopConditionE.Triggered)
                        data.Add(1); // R/W Play Count
                    else
                        throw new NotImplementedException(
                            "Only LoopConditionE.Forever and LoopConditionE.Triggered is supported as Segment Loop condition by the AWG driver.");
                    data.Add((uint)sequence.BlockNumber[i]); // Segment id
                    data.Add(0); // Skip segment
                    data.Add(4294967295);
                }
            }
            byte[] bdata = new byte[data.Count * 4];
            for (int i = 0; i < data.Count; i++)
            {
                bdata[i * 4 + 0] = (byte)(data[i] & 0xFF);
                bdata[i * 4 + 1] = (byte)((data[i] >> 8) & 0xFF);
                bdata[i * 4 + 2] = (byte)((data[i] >> 16) & 0xFF);
                bdata[i * 4 + 3] = (byte)((data[i] >> 24) & 0xFF);

            }
            SendBlock(":STAB" + m_Channel + ":DATA 0,", bdata);
            SendCommand(":SOUR:FUNC" + m_Channel + ":MODE STSC");
        }

        public uint[] GetSequence()
        {
            string fx = QueryString(":STAB" + m_Channel + ":DATA? 0,60");
            fx = fx.Trim(new char[] {'\'', ' ', '"'});
            string[] fields = fx.Split(new Char[] { ',' });

            uint[] ret = new uint[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                ret[i] = uint.Parse(fields[i]);
            }
            return ret;
        }

        public void SetStartMode(ArmSourceE mode)
        {
            if (mode == 0)
            {
                SendCommand(":INIT:CONT" + m_Channel + ":ENAB SELF");
            }
            else
            {
                SendCommand(":INIT:CONT" + m_Channel + ":ENAB ARM");
            }
        }

		
		/// <summary>
		/// Select the trigger mode.
		/// </summary>
		/// <param name="mode">Trigger mode</param>
		public void SetTriggerMode(VFAgM8190ATriggerModeE mode)
		{
			switch(mode)
			{
				case VFAgM8190ATriggerModeE.Continous:
					SendCommand("INIT:CONT" + m_Channel + " 1");
					break;
				case VFAgM8190ATriggerModeE.Triggered:
					SendCommand("INIT:CONT" + m_Channel + " 0");
					SendCommand(":INIT:GATE" + m_Channel + " 0");
					break;
				case VFAgM8190ATriggerModeE.Gated:
					SendCommand("INIT:CONT" + m_Channel + " 0");
					SendCommand(":INIT:GATE" + m_Channel + " 1");
					break;
			}
		}


        /// <summary>
        /// Forces a trigger on the device.
        /// </summary>
        public void ForceTrigger()
        {
            SendCommand(":TRIG:BEG" + m_Channel);
        }

        public void ForceEvent()
        {
            SendCommand(":TRIG:ADV" + m_Channel);
        }


        public bool IsFrequencyOk()
        {
            if (!Connected)
            {
                return true;
            }
            int tableEntry = QueryInt("Sequence Status",":STAT:QUES:FREQ:COND?");
            bool retVal;
            if (m_Channel == 1)
            {
                retVal = ((tableEntry & 0x01) == 0);
            }
            else
            {
                retVal = ((tableEntry & 0x02) == 0);
            }
            return retVal;

        }

        public bool IsRunning()
        {
            int tableEntry = QueryInt("Sequence State",":STAB" + m_Channel + ":SEQ:STAT?");
            tableEntry = (tableEntry >> 19) & 0x0003;
            return (tableEntry == 2);
        }

        /// <summary>
        /// Selects a predefined sequence to play
        /// </summary>
        /// <param name="id"></param>
        public void SelectSequence(int id)
        {
            SendCommand(":SOUR:FUNC" + m_Channel + ":MODE STS");
            SendCommand(":STAB" + m_Channel + ":SEQ:SEL " + id);
        }

		/// <summary>
		/// Enables or disables the internal interpolation.
		/// </summary>
		public void SetInterpolation(bool enable)
		{
		}

		/// <summary>
		/// Sets the "width/period" parameter of the trianlge output function.
		/// </summary>
		public void SetTriangleSymmetry(double sym)
		{
		}

        public void SetNoiseCrestFactor(VFCrestFactorE factor)
        {
        }

        /// <summary>
		/// Load data into active memory segment.
		/// Normalization: float 1.0 -> DAC max
		/// </summary>
		public void SetUserFunctionData(float[] data)
		{
            short maxDac = (short)Parent.m_Awg.MaxDacValue;
            short minDac= (short)Parent.m_Awg.MinDacValue;
			short[] dac = new short[data.Length];
			for(int i=0;i<data.Length;i++)
			{
				short val = (short)(data[i] * maxDac);
                if (val < minDac)
				    val = minDac;
                else if (val > maxDac)
                    val = maxDac;

                dac[i] = (short)((((val & 0xff00) >> 8) | ((val & 0x00fc) << 8)));
            }

            // Enter Marker at one period before trigger time
            int sdx = dac.Length - m_MarkerDelay;
            while(sdx + 128 > dac.Length)
                sdx -= dac.Length;
            while (sdx < 0)
                sdx += dac.Length;
            if (sdx + 128 < dac.Length)
            {
                for(int i = sdx; i < sdx + 128; i++)
                    dac[i] |= 0x0300;   // Sample Marker and Sync Marker
            }

            SendCommand(":ABOR");
            DeleteAllSegments();
            SendCommand(":TRAC" + m_Channel + ":DEF 1," + dac.Length);
            SendBlock(":TRAC" + m_Channel + ":DATA 1,0,", dac);
            SendCommand(":INIT:IMM");
		}

        public void SetSegment(int id, int length, int markerPos, int markerLength, float[] data)
        {
            SetSegment(id, length, true, true, markerPos, markerLength, data);
        }

        public void SetSegment(int id, int length, bool sampleMarkerEnable, bool syncMarkerEnable, int markerPos, int markerLength, float[] data)
        {
            DefineSegment(id, length);
            SetSubSegment(id, 0,sampleMarkerEnable,syncMarkerEnable, markerPos, markerLength, data);
        }

        /// <summary>
        /// Define a new segment. Must be done once for every segment.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="length">in samples</param>
        public void DefineSegment(int id, int length)
        {
            if (!SegmentIdIsDefined(id))
            {
            SendCommand(":TRAC" + m_Channel + ":DEF " + id + "," + length);
            AddSegmentIdDefinition(id);
        }
        }

        /// <summary>
        /// Enter the data for a segment for the specified subsegment. The segment will be resizes if the data is larger as the specified segment.
        /// </summary>
        /// <param name="id">The segment id</param>
        /// <param name="offset">Subsegment offset</param>
        /// <param name="markerPos">Position of the marker from the start of the segment. A negative number means no marker.</param>
        /// <param name="markerLength">The lenth of the marker</param>
        /// <param name="data"></param>
        public void SetSubSegment(int id, int offset, int markerPos, int markerLength, float[] data)
        {
            SetSubSegment(id, offset, true, true, markerPos, markerLength, data);
        }

        /// <summary>
        /// Enter the data for a segment for the specified subsegment. The segment will be resizes if the data is larger as the specified segment.
        /// </summary>
        /// <param name="id">The segment id</param>
        /// <param name="offset">Subsegment offset</param>
        /// <param name="markerPos">Position of the marker from the start of the segment. A negative number means no marker.</param>
        /// <param name="markerLength">The lenth of the marker</param>
        /// <param name="data"></param>
        public void SetSubSegment(int id, int offset, bool sampleMarkerEnable, bool syncMarkerEnable, int markerPos, int markerLength, float[] data)
        {
            Console.WriteLine("---writing Segment " + id + " on Channel" + m_Channel + " on address " + Parent.Address);
            UInt16 maxDac = (UInt16)Parent.m_Awg.MaxDacValue;
            short[] dac = new short[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                int val = (int)(data[i] * maxDac);
                if (val < -maxDac)
                    val = -maxDac;
                else if (val > maxDac)
                    val = maxDac;
                dac[i] = (short)((((val & 0xFF00) >> 8) | ((val & 0x00FC) << 8)) & 0xFFFF);
            }

            if (markerPos + markerLength > offset)
            {
            short marker = 0;
            if (sampleMarkerEnable) marker |= 0x200;
            if (syncMarkerEnable) marker |= 0x100;

                int realStart = markerPos - offset;
                for (int i = realStart; (i < (realStart + markerLength)) && (i < dac.Length); i++)
            {
                if (i >= 0) dac[i] |= marker;
            }
            }

            SendBlock(":TRAC" + m_Channel + ":DATA " + id + ", " + offset + ", ", dac);
        }

        /// <summary>
        /// Sets a segment for repeted play of the data. Special granularity requirements are taken into account.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="markerPos"></param>
        /// <param name="markerLength"></param>
        /// <param name="data"></param>
        /// <param name="repetitions">Number of repetitions. 0 means automatic</param>
        public void SetSegmentRepeated(int id, int markerPos, int markerLength, float[] data, int repetitions)
        {
            int totalLength = data.Length;

            if (repetitions < 1)
                repetitions = VFMath.LeastCommonMultiple(totalLength, Parent.m_Awg.MinGranularity) / totalLength;

            DefineSegment(id, totalLength * repetitions);

            int maxSubsegmentLen = totalLength - totalLength % Parent.m_Awg.MinGranularity;
            if (maxSubsegmentLen <= 0)
                maxSubsegmentLen = Parent.m_Awg.MinGranularity;

            int numberOfSubsegments = (totalLength * repetitions) / maxSubsegmentLen;

            int relPos = 0;
            int offset = 0;
            float[] subsegmentData = new float[maxSubsegmentLen];

            for (int i = 0; i < numberOfSubsegments; i++)
            {
                for (int j = 0; j < maxSubsegmentLen; j++)
                {
                    if (relPos >= totalLength)
                        relPos = 0;
                    subsegmentData[j] = data[relPos];
                    relPos++;
                }
                SetSubSegment(id, offset, markerPos, markerLength, subsegmentData);
                offset += maxSubsegmentLen;
            }
            subsegmentData = new float[(totalLength * repetitions) - (maxSubsegmentLen * numberOfSubsegments)];
            if (subsegmentData.Length != 0)
            {
                relPos = totalLength - subsegmentData.Length;
                for (int j = 0; j < subsegmentData.Length; j++)
                {
                    subsegmentData[j] = data[relPos + j];
                }
                SetSubSegment(id, offset, markerPos, markerLength, subsegmentData);
            }
            if ((offset + subsegmentData.Length) != (totalLength * repetitions))
                throw new Exception("Pattern does not have the right granularity.");
        }

        /// <summary>
        /// Deletes the segment with the specified id if it is defined
        /// </summary>
        /// <param name="id"></param>
        public void DeleteSegment(int id)
        {
            try
            {
                SendCommand(":TRAC" + m_Channel + ":DEL " + id);
                DeleteSegmentDefinition(id);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Deletes all segments
        /// </summary>
        public void DeleteAllSegments()
        {
            SendCommand(":TRAC" + m_Channel + ":DEL:ALL");
            DeleteSegmentDefinitions();
        }

        /// <summary>
        /// Sets SJ by setting up a waveform with according frequency components
        /// The amplitude must be given in IQ clock scale (i.e. 1UI = 1/4.000.000.000)
        /// Phase noise must be added using the whole sequence approch
        /// </summary>
        /// <param name="amplitude1">Amplitude of FM modulation of 1st frequency component in IQ clock scale</param>
        /// <param name="frequency1">Frequency of 1st sine</param>
        /// <param name="amplitude2">Amplitude of FM modulation of 2nd frequency component in IQ clock scale</param>
        /// <param name="freqMultiplier">1st frequency multiplyer</param>
        public void SetSJitterByWaveform(double amplitude1, double frequency1, double amplitude2, int freqMultiplier)
        {
            int lengthOfPeriodfrequency1 = (int)(4000000000 / frequency1);
            int lengthOfPeriodfrequency2 = 1000;                                    // This frequency should be chosen, because we must avoid the period-effect
            int sumOfBoth = VFMath.LeastCommonMultiple(lengthOfPeriodfrequency1, lengthOfPeriodfrequency2);
            float[] func = new float[sumOfBoth];

            double ampw1 = amplitude1 / (amplitude1 + amplitude2);  // normalized amplitude for 1st frequency
            double ampw2 = amplitude2 / (amplitude1 + amplitude2);  // normalized amplitude for 2nd frequency

            double f1 = 2 * System.Math.PI / (double)lengthOfPeriodfrequency1;   // do not change the sequence of evaluation
            double f2 = 2 * System.Math.PI / (double)lengthOfPeriodfrequency2;

            for (int i = 0; i < sumOfBoth; i++)
            {
                func[i] = (float)(ampw1 * System.Math.Cos(f1 * i) + ampw2 * System.Math.Cos(f2 * i));
            }
            
            SetUserFunctionData(func);
            SetUserFunction("VOLATILE");
            SetFunction(SignalFunctionE.USERFUNCTION);

            SetFrequency(4000000000 / (double)sumOfBoth);
            SetAmplitude(amplitude1 + amplitude2);                                  // We must add up both quantities because the waveform will be normalized to 1VPP
        }

        public void SetSJitterByWaveform(double amplitude1, double frequency1, double amplitude2, double frequency2)
        {
            if (frequency1 <= 0.0 && frequency2 <= 0.0)
            {
                // no SJ modulation requested
                // => set both frequencies to 120MHz, with zero amplitudes
                frequency1 = frequency2 = 120e6;
                amplitude1 = 0;
                amplitude2 = 0;
            }
            if (frequency1 <= 0.0)
            {
                // 1st modulation completely turned off -> set 2nd frequency and set amplitude 0
                frequency1 = frequency2;
                amplitude1 = 0;
            }
            if (frequency2 <= 0.0)
            {
                // 2nd modulation completely turned off -> set 1st frequency and set amplitude 0
                frequency2 = frequency1;
                amplitude2 = 0;
            }

            // Calculate new waveform to have the right SJ content at the output

            double seqTime;
            double ampw1;
            double ampw2;
            double f1;
            double f2;

            int sumOfBoth = 64000;  // = max. possible number of points
            VFMath.CalculateTwoToneSinusParameters(frequency1, frequency2, 12.0e9, sumOfBoth,out sumOfBoth, out seqTime, out f1, out f2);
            
            float[] func = new float[sumOfBoth];

            ampw1 = amplitude1 / (amplitude1 + amplitude2);  // normalized amplitude for 1st frequency
            ampw2 = amplitude2 / (amplitude1 + amplitude2);  // normalized amplitude for 2nd frequency

            double w1 = 2 * System.Math.PI / f1;
            double w2 = 2 * System.Math.PI / f2;

            for (int i = 0; i < sumOfBoth; i++)
            {
                func[i] = (float)(ampw1 * System.Math.Sin(w1 * i) + ampw2 * System.Math.Cos(w2 * i));    // First modulation sinus-shaped; second cosinus-shaped instead.
            }
            
            SetUserFunctionData(func);
            SetUserFunction("VOLATILE");
            SetFunction(SignalFunctionE.USERFUNCTION);

            SetFrequency(1.0 / seqTime);
            SetAmplitude(amplitude1 + amplitude2);       // We must add up both quantities because the waveform will be normalized to 1VPP
        }

        /// <summary>
		/// Sets up a frequency sweep. Has no effect on this instrument.
		/// </summary>
		public void SetupFrequencySweep(double startFrequ, double stopFrequ, double sweeptime, bool logarithmic)
        {
		}

		/// <summary>
		/// Enables or disables a frequency sweep. Has no effect on this instrument.
		/// </summary>
		/// <param name="enable">Enable or disable</param>
		public void EnableFrequencySweep(bool enable)
		{
		}
        #region IVFInstrumentChannel Members

        public override string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;
            }
        }

        #endregion      
        #region IVFNoise Members

        public void InitNoise()
        {
            SetFunction(SignalFunctionE.NOISE);
            SetAmplitude(0.0);
            SetOutput(true);
        }

        public double SetNoiseAmplitude(double amplitude)
        {
            SetAmplitude(amplitude);
            return amplitude;
        }

        #endregion
    }
}
