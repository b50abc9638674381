/*
 * Drives a VISA-connected RF signal generator through the generic signal-generator interface by
 * sending SCPI commands for output, frequency, power and FM. The jitter and SSC methods compute a
 * constant-envelope phase-modulated I/Q table, pack it as big-endian 16-bit I/Q pairs, upload it
 * to ARB memory under one fixed waveform name, then set the sample clock, enable the ARB and
 * switch modulation on. ConnectSpecific should run first, because for N5182 models it raises the
 * ARB clock rate and RF bandwidth fields that every later waveform length and
 * GetMaxSinusoidalJitter result depends on. The last single-tone jitter amplitude, frequency,
 * phase and phase offset are kept in fields, so SetSJitterPhase and SetJitterPhaseOffset can
 * rebuild and re-upload that waveform. Most commands are silently skipped while not connected.
 */
using System;
using System.Net.Sockets;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Instruments;
using TelbeRen.ValiFrame.VisaInstrument;


namespace TelbeRen.ValiFrame.Instruments
{
	/// <summary>
	/// This class implements a driver for the Agilent E4438C
	/// </summary>
	public class VFAgE4438C : VFVisaInstrument, IVFSignalGenerator
	{
		/// <summary>
		/// Offset in ARB clock samples; the single-tone, dual-tone and SSC+SJ builders turn it into
		/// waveform cycles by multiplying by FrequencyToUpload / m_ArbMaxClockRate.
		/// SetSscModulation does not use it.
		/// </summary>
		protected double m_JitterPhaseOffset = 0;

		// Jitter phase can be used to shift the overall jitter pattern timewise
		// e.g. when appliying SSC to the signal and optimizing the demux settings using a special fragment creator
		protected double m_JitterPhase = 0;

		/// <summary>
		/// Remembers the last requested SJ amplitude (UI pp) so SetSJitterPhase and
		/// SetJitterPhaseOffset can replay it. The dual-tone overloads also write it, so a later
		/// phase change replays only the low-rate tone.
		/// </summary>
		private double m_JitterAmplitudePeakPeak;
		private double m_JitterFrequency;
		protected double m_MaxFrequency;
		protected double m_MinFrequency;
		protected double m_MinAmplitudeVoltage;
		protected double m_MaxAmplitudeVoltage;
		/// <summary>
		/// Milliseconds passed to Thread.Sleep after each frequency change and after each waveform
		/// upload.
		/// </summary>
		protected int m_SettleTime = 1000;
		/// <summary>
		/// Upper bound on the ARB sample clock; it sets how many samples one modulation period
		/// gets. ConnectSpecific raises it to 125e6 for N5182 models.
		/// </summary>
		protected double m_ArbMaxClockRate = 100e6;
		/// <summary>
		/// Modulation bandwidth used only by GetMaxSinusoidalJitter to bound the jitter amplitude.
		/// </summary>
		protected double m_ArbRfBw = 80e6;
		/// <summary>
		/// -1.0 marks "no frequency set since construction or Reset"; GetFrequency treats the
		/// negative value as a signal to adopt the instrument readback.
		/// </summary>
		protected double m_Frequency = -1.0;
		protected bool m_ModulationState = true;

		public VFAgE4438C() : base("Signal Generator")
		{
			m_model.Value = "E4438C/N5182A";
			m_company.Value = "Agilent Technologies";

			// E4438C datasheet: "Output frequency: CW Range: 250 kHz to 3 GHz extendable to 6 GHz"
			// N5182A operation manual: "Frequency Range: 100 kHz to <*frequency range option*>"
			// this driver supports options 501 and 503
			m_MaxFrequency = 6e9;
			m_MinFrequency = 100e3;

            // E4438C datasheet: "<-136  to  +10 dBm" (the specified output attenuation range is the same as the output level range)
            // power to voltage conversion is done by ConvertdBmToVolt for amplitude setting
            m_MinAmplitudeVoltage = 1.0e-6;
            m_MaxAmplitudeVoltage = 2.85; // 16 dBm
		}

        // ************ PROTECTED PART *****************
        protected override void ConnectSpecific(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)
		{
            // The base connect runs first so that SendCommand and Model are usable; the preset
            // then comes before the language switch, so the language setting is not reset
            // afterwards.
            base.ConnectSpecific(address,timeOut, queryIdentity, performReset);
            if (performReset)
            {
                this.SendCommand(":SYSTem:PRESet");
            }
            // N5182 models are switched to the E4438C command language so the same SCPI strings
            // can be used. Any failure is swallowed so the connection still succeeds. The higher
            // ARB clock and bandwidth are set even if the language commands fail.
            if (this.Model.Contains("N5182"))
            {
                try
                {
                    this.SendCommand(":SYSTem:PRESet:LANGuage \"E4438C\"");
                    this.SendCommand(":SYSTem:LANGuage \"E4438C\"");
                }
                catch
                {
                }
                m_ArbMaxClockRate = 125e6;
                m_ArbRfBw = 1e8;
            }
            
		}
		
		public override void Reset()
		{
            // Clearing the cache before the base reset makes the next GetFrequency adopt the
            // instrument value instead of a frequency that no longer applies.
            m_Frequency = -1.0;
			base.Reset();
		}
		
		public void SetOutput(bool OutputOn)
		{
			if(!this.Connected)
				return;

			if(OutputOn)
			{
				this.SendCommand(":OUTPut ON");
			}
			else
			{
				this.SendCommand(":OUTPut OFF");
			}
		}
        /// <summary>
        /// Normal and complement both map to the one RF output, so disabling the complement also
        /// turns off the normal output.
        /// </summary>
        public void SetOutputNormal(bool enable)
        {
            this.SetOutput(enable);
        }
        public void SetOutputComplement(bool enable)
        {
            this.SetOutput(enable);
        }
		public bool GetOutput()
		{
			if(!this.Connected) 
				return(false);

			// The reply is compared literally; any text other than "1" or "ON" yields false.
			string qRet = this.QueryString(":OUTPut? ");

            if (qRet == "1" || qRet == "ON")
				return(true);
			else
				return(false);
		}

        public void SetFrequency(double frequency)
		{
            if (this.Connected)
            {
                // The cache is updated only after the settle sleep, and only while connected, so a
                // disconnected call leaves the previous cached value.
                this.SendCommand(":FREQuency " + frequency.ToString() + "Hz");
                System.Threading.Thread.Sleep(m_SettleTime);
                m_Frequency = frequency;
            }
		}

		/// <summary>
		/// Returns the Frequency in [Hz]
		/// </summary>
		/// <returns></returns>
        public double GetFrequency()
		{
            if (this.Connected)
            {
                double Frequency = this.QueryDouble("Frequency", ":FREQ?");
                // The threshold is the cached value times 1e12. While the cache is -1 the
                // threshold is negative and always exceeded, so the readback is adopted. Once a
                // real frequency such as 1e9 is cached, the threshold is 1e21, so the cached set
                // value is returned rather than the readback.
                if (Math.Abs(Frequency - m_Frequency) > m_Frequency * 1E+12)
                {
                    m_Frequency = Frequency;
                }
                return m_Frequency;
            }
            else
            {
                return 0.0;
            }
		}

		public double GetMaxFrequency()
		{
			// Reads the limit from the instrument instead of using the constructor fields.
			return this.QueryDouble("Min Amplitude", "FREQ? MAX");
		}

		public double GetMinFrequency()
		{
			return this.QueryDouble("Min Amplitude", "FREQ? MIN");
		}

        public void SetTriggerMode(SgTriggerModeE mode)
        {
            if (this.Connected)
            {
                // Selects the ARB continuous-trigger type; enum values not listed send nothing.
                switch (mode)
                {
                    case SgTriggerModeE.Free:
                        this.SendCommand(":RADio:ARB:TRIGger:TYPE:CONT FREE");
                        break;
                    case SgTriggerModeE.Triggered:
                        this.SendCommand(":RADio:ARB:TRIGger:TYPE:CONT TRIG");
                        break;
                    case SgTriggerModeE.Restart:
                        this.SendCommand(":RADio:ARB:TRIGger:TYPE:CONT RES");
                        break;
                }
            }
        }

		/// <summary>
		/// Sets the peak-to-peak Amplitude in [V]
		/// </summary>
		/// <param name="voltagePeakPeak"></param>
		public void SetVoltage(double voltagePeakPeak)
		{
			if(this.Connected)
			{
				// Converts peak-to-peak to RMS, which the instrument accepts with a "V" suffix.
				// For example, 2.0 Vpp / 2 = 1.0 V peak, and / √2 gives 0.7071 V RMS.
				double VoltageRMS = ((voltagePeakPeak / 2.0) / Math.Sqrt(2));
				this.SendCommand(":POWer " + VoltageRMS.ToString() + "V");
			}
		}

		/// <summary>
		/// Sets the peak-to-peak Amplitude in [V]
		/// </summary>
		/// <param name="voltagePeakPeak"></param>
		public void SetAmplitude(double voltagePeakPeak)
		{
			if(this.Connected)
			{
				double VoltageRMS = ((voltagePeakPeak / 2.0) / Math.Sqrt(2));
				this.SendCommand(":POWer " + VoltageRMS.ToString() + "V");
			}
		}

		/// <summary>
		/// Returns the peak-to-peak Amplitude in [V]
		/// </summary>
		/// <returns></returns>
		public double GetAmplitude()
		{
			if(this.Connected)
			{
                // Power is read in dBm and converted back to peak-to-peak via RMS. For example, 10
                // dBm gives 0.7071 V RMS, and × √2 × 2 gives 2.0 Vpp.
                double Power = this.QueryDouble("Power", ":POWer?");
				double VoltageRMS = ConvertdBmToVolt(Power);
				return VoltageRMS * Math.Sqrt(2) * 2;
			}
			else
            {
                return 0.0;
            }
		}

		public double GetMaxAmplitude()
		{
			// Used when disconnected: the 10 dBm fallback reports 2.0 Vpp.
			double Power = 10;
			if(this.Connected)
                Power = this.QueryDouble("Max Amplitude", "POW? MAX");
			double VoltageRMS = ConvertdBmToVolt(Power);
			return VoltageRMS * Math.Sqrt(2) * 2;
		}

		public double GetMinAmplitude()
		{
			// Used when disconnected: the -136 dBm fallback reports about 0.1 µVpp.
			double Power = -136;
			if(this.Connected)
                Power = this.QueryDouble("Min Amplitude", "POW? MIN");
			double VoltageRMS = ConvertdBmToVolt(Power);
			return VoltageRMS * Math.Sqrt(2) * 2;
		}

		public double GetOffset()
		{
			// This driver supports no DC offset, so offset is always reported as zero.
			return 0.0;
		}

		public double GetMaxOffset()
		{
			return 0.0;
		}

		public double GetMinOffset()
		{
			return 0.0;
		}


		public void SetOffset(double offset)
		{
			// Only a zero offset is accepted; it sends nothing, and any other value throws.
			if(!VFMath.AlmostEqual(offset,0.0))
				throw new Exception("Offset!=0 is not supported!");
		}

        public void SetLevels(double voltagePeakPeak, double offset)
		{
			if(!VFMath.AlmostEqual(offset,0.0))
				throw new Exception("Offset!=0 is not supported!");

			double VoltageRMS = ((voltagePeakPeak / 2.0) / Math.Sqrt(2));
			this.SendCommand(":POWer " + VoltageRMS.ToString() + "V");
		}

		public void SetModulation(bool state)
		{
			if(this.Connected)
			{
				if(state)
				{
					this.SendCommand(":OUTPut:MODulation ON");
				}
				else
				{
					this.SendCommand(":OUTPut:MODulation OFF");
				}
				// The cached state changes only when the command was actually sent.
				m_ModulationState = state;
			}
		}

		/// <summary>
		/// Not supported 
		/// </summary>
		/// <returns></returns>
		public double GetTermination()
		{
			// The four termination members and the three-argument SetLevels all throw
			// NotImplementedException.
			throw new NotImplementedException("GetTermination is not implemented");

		}

		/// <summary>
		/// Not supported 
		/// </summary>
		/// <returns></returns>
		public double GetMaxTermination()
		{
			throw new NotImplementedException("GetMaxTermination is not implemented");
		}

		/// <summary>
		/// Not supported 
		/// </summary>
		/// <returns></returns>
		public double GetMinTermination()
		{
			throw new NotImplementedException("GetMinTermination is not implemented");
		}
    
        /// <summary>
        /// Not supported 
        /// </summary>
        /// <param name="dcTermAmplitude"></param>
        public void SetTermination(double dcTermAmplitude)
		{
			throw new NotImplementedException("SetTermination is not implemented");
		}

		/// <summary>
		/// Not supported 
		/// </summary>
		/// <param name="amplitude"></param>
		/// <param name="offset"></param>
		/// <param name="termination"></param>
		public void SetLevels(double amplitude, double offset, double termination)
		{
			throw new NotImplementedException("SetLevels with 3 parameters (amplitude, offset, termination) is not implemented");
		}

		public void SetAnalogFMCoupling(SgAnFMCouplingE coupling)
		{
			// E44 models use the numbered FM1/EXTernal1 path and N51 models use the unnumbered
			// path. Any other model string sends nothing.
			if (this.Model.Contains("E44"))
			{
                SendCommand(":FM1:EXTernal1:COUPling " + coupling.ToString());
			} else if (this.Model.Contains("N51"))
			{
				SendCommand(":FM:EXTernal:COUPling " + coupling.ToString());
			}


		}

		public void SetAnalogFMSource(SgAnFMSource source)
		{
			if (this.Model.Contains("E44"))
			{
				// For E44 models, "1" is appended to the enum name to select the numbered source.
				SendCommand(":FM1:SOURce " + source.ToString() + "1");
			} else if (this.Model.Contains("N51"))
			{
				SendCommand(":FM:SOURce " + source.ToString());
			}
		}

		public void SetAnalogFMState(bool state)
		{
			string state2set = "0";

			// The instrument expects 1/0 rather than ON/OFF here.
			if (state) state2set =  "1";

            if (this.Model.Contains("E44"))
            {
                SendCommand(":FM1:STATe " + state2set);
            }
            else if (this.Model.Contains("N51"))
            {
                SendCommand(":FM:STATe " + state2set);
            }
		}

		public void SetAnalogFMDeviation(double dev)
		{
			if (this.Model.Contains("E44"))
			{
				// The deviation is sent as a bare number without a unit suffix.
				SendCommand(":FM1 " + dev.ToString());
			} else if (this.Model.Contains("N51"))
			{
				SendCommand(":FM " + dev.ToString());
			}
		}


        /// <summary>
        /// Applies Sinusoidal Jitter (SJ) to the output signal; a frequency &lt;= 0 switches the modulation off
        /// </summary>
        /// <param name="amplitudePeakPeak">Peak-Peak value of the jitter, in [UI]</param>
        /// <param name="frequency">The frequency of the jitter, in [Hz]</param>
        public void SetSJitter(double amplitudePeakPeak, double frequency)
        {
            SetSJitter(amplitudePeakPeak, frequency, 0);
        }
        public void SetSJitter(double amplitudePeakPeak, double frequency, double phase)
        {
            // The fields are stored before any check, so SetSJitterPhase and SetJitterPhaseOffset
            // can later replay the request even if this call uploads nothing.
            m_JitterAmplitudePeakPeak = amplitudePeakPeak;
            m_JitterFrequency = frequency;
            m_JitterPhase = phase;
            // A non-positive frequency only turns modulation off; the ARB waveform and the stored
            // fields remain.
            if (frequency <= 0)
            {
                if (this.Connected)
                    SendCommand(":OUTPut:MODulation OFF");
                return;
            }
            // Truncating division gives the samples in one jitter period. At a 100e6 clock, 1e6 Hz
            // gives 100 samples. Any frequency above the clock rate gives 0, which throws.
            int SamplesPerPeriod = (int)(m_ArbMaxClockRate / frequency);
            if (SamplesPerPeriod == 0)
                throw new Exception("Jitter frequency too high for ESG.");
            // The sample clock is set to frequency × samples, so one table period lasts exactly
            // 1/frequency even when the division was not exact. For example, 3e6 Hz gives 33
            // samples and a clock of 99e6, which never exceeds m_ArbMaxClockRate.
            double FrequencyToUpload = frequency * SamplesPerPeriod;
            int signalLength = SamplesPerPeriod;
            while ((signalLength < 60) || (signalLength % 2 != 0)) signalLength += SamplesPerPeriod;
            int Blocksize = signalLength * 4;
            short[] Isignal = new short[signalLength];
            short[] Qsignal = new short[signalLength];
            Byte[] Block = new byte[Blocksize];
            // Peak phase deviation in radians. One UI is 2π and peak is half of peak-to-peak, so
            // 0.5 UI pp gives 1.571 rad.
            double phasedev = Math.PI * amplitudePeakPeak;
            // Samples use 70% of the 16-bit full scale (about 22937), which leaves headroom below
            // 32767.
            double scaling = 0.7 * 32767;
            string WfmName = "\"WFM1:JitterWaveform\"";
            // The phase is in cycles of the jitter tone. For example, an offset of 10 samples with
            // a 99e6 upload clock and a 100e6 max clock adds 9.9 cycles.
            double internalPhase = phase + m_JitterPhaseOffset * FrequencyToUpload / m_ArbMaxClockRate; // units of ESG clock samples shifted to generator cycles

            // Each sample is I = cos φ and Q = −sin φ with φ = phasedev·sin(2π(i mod N / N +
            // phase)), which gives a constant envelope. Using i mod N makes repeated periods
            // identical.
            for (int i = 0; i < signalLength; i++)
            {
                Isignal[i] = (short)(scaling * Math.Cos(phasedev * Math.Sin(2.0 * Math.PI * ((double)(i % SamplesPerPeriod) * 1.0 / SamplesPerPeriod + internalPhase))));
                Qsignal[i] = (short)(scaling * -1.0 * Math.Sin(phasedev * Math.Sin(2.0 * Math.PI * ((double)(i % SamplesPerPeriod) * 1.0 / SamplesPerPeriod + internalPhase))));
                double amp = Math.Sqrt(Isignal[i] * Isignal[i] + Qsignal[i] * Qsignal[i]);
                // Truncation to short should keep |IQ| within 0.1% of the scaling. A larger error
                // is only logged, and the upload still proceeds.
                if (Math.Abs(1 - amp / scaling) > 0.001)
                    Log.Critical("Jitter " + amplitudePeakPeak.ToString() + "@" + frequency.ToString() + ": Sample: " + i.ToString() + "; Amplitude: " + amp.ToString());
            }

            for (int k = 0; k < signalLength; k++)
            {
                Block[k * 4] = (byte)((Isignal[k] >> 8) & 0xff);
                Block[k * 4 + 1] = (byte)((Isignal[k]) & 0xff);
                Block[k * 4 + 2] = (byte)((Qsignal[k] >> 8) & 0xff);
                Block[k * 4 + 3] = (byte)((Qsignal[k]) & 0xff);
            }

            // The table is built even when disconnected, but nothing is sent.
            if (!this.Connected)
                return;
            // The data must be in ARB memory before the waveform is selected. *OPC? blocks until
            // the instrument has finished, then the settle sleep follows.
            SendBlock(":MEM:DATA " + WfmName + ",", Block);
            this.SendCommand(":RADio:ARB:WAVeform " + WfmName);
            this.SendCommand(":RADio:ARB:SCLock:RATE " + FrequencyToUpload.ToString());
            this.SendCommand(":RADio:ARB:MARKer " + WfmName + ",1,1,1,0");
            this.SendCommand(":RADio:ARB ON");
            // The two model families name the baseband modulation source differently.
            if (this.Model.StartsWith("E4438"))
            {
                this.SendCommand(":DM:SOURce BBG1");   // for E4438C
            }
            else
            {
                this.SendCommand(":DM:SOURce INT");    // for N5182A
            }
            this.SendCommand(":OUTPut:MODulation ON");
            this.QueryString("*OPC?");
            System.Threading.Thread.Sleep(m_SettleTime);
        }

/// <summary>
/// 
/// </summary>
/// <param name="amplitudePeakPeak1">Peak-Peak value of the low-rate jitter, in [UI]</param>
/// <param name="frequency1">The frequency of the low-rate jitter, in [Hz]</param>
/// <param name="amplitudePeakPeak2">Relative peak-peak amplitude of the higher rate jitter component, 
///                  relative to the peak-peak amplitude of the low-rate jitter.</param>
/// <param name="freqMultiplier">Specifies the multiplier between the frequency of low-rate jitter and 
///                  the frequency of the higher rate jitter.</param>
/// <returns>void</returns>
        public void SetSJitter(double amplitudePeakPeak1, double frequency1, double amplitudePeakPeak2, int freqMultiplier)
        {
            // These assignments repeat the ones in the six-argument overload, which stores the
            // same values.
            m_JitterAmplitudePeakPeak = amplitudePeakPeak1;
            m_JitterFrequency = frequency1;
            SetSJitter(amplitudePeakPeak1, frequency1, 0, amplitudePeakPeak2, freqMultiplier, 0);
        }

        public void SetSJitter(double amplitudePeakPeak1, double frequency1, double phase1, double amplitudePeakPeak2, int freqMultiplier, double phase2)
        {
            m_JitterAmplitudePeakPeak = amplitudePeakPeak1;
            m_JitterFrequency = frequency1;
            // Unlike the single-tone overload, a disconnected call returns before computing
            // anything.
            if (!this.Connected)
                return;
            // A negative amplitude or non-positive frequency turns modulation off.
            if ((amplitudePeakPeak1 < 0) || (frequency1 <= 0))
            {
                this.SendCommand(":OUTPut:MODulation OFF");
                return;
            }
            // A zero second amplitude reduces to the single-tone path. That path also stores
            // phase1 as m_JitterPhase.
            if (VFMath.AlmostEqual(amplitudePeakPeak2, 0.0))
            {
                SetSJitter(amplitudePeakPeak1, frequency1, phase1);
                return;
            }
            if (freqMultiplier == 0)
                throw new Exception("Frequency multiplier = 0 is not allowed.");
            // Samples are computed from the faster tone's period and then multiplied back, so N is
            // a multiple of freqMultiplier. For example, with a 100e6 clock, f1 = 1e6 and m = 3:
            // 100e6/3e6 gives 33, × 3 gives 99, so the upload clock is 99e6 and each high-rate
            // period is exactly 33 samples.
            int SamplesPerPeriod = (int)(m_ArbMaxClockRate / (frequency1 * (double)freqMultiplier));
            if (SamplesPerPeriod == 0)
                throw new Exception("Jitter frequency too high for ESG.");
            SamplesPerPeriod *= freqMultiplier;
            double FrequencyToUpload = frequency1 * SamplesPerPeriod;
            int signalLength = SamplesPerPeriod;
            while ((signalLength < 60) || (signalLength % 2 != 0)) signalLength += SamplesPerPeriod;

            int Blocksize = signalLength * 4;
            short[] Isignal = new short[signalLength];
            short[] Qsignal = new short[signalLength];
            Byte[] Block = new byte[Blocksize];
            double phasedev1 = Math.PI * amplitudePeakPeak1;
            double phasedev2 = Math.PI * amplitudePeakPeak2;
            double scaling = 0.7 * 32767;
            string WfmName = "\"WFM1:JitterWaveform\"";
            double internalPhase = m_JitterPhaseOffset * FrequencyToUpload / m_ArbMaxClockRate; // units of ESG clock samples 
                                                                                                              // shifted to generator cycles
            for (int i = 0; i < signalLength; i++)
            {
                // The high-rate index i·m mod N completes m cycles per low-rate period. Both phase
                // terms add inside one cos/sin, so the envelope stays constant.
                Isignal[i] = (short)(scaling * Math.Cos(phasedev1 * Math.Sin(2.0 * Math.PI * ((double)(i % SamplesPerPeriod) * 1.0 / SamplesPerPeriod + phase1 + internalPhase)) +  // Mod Index 1
                                                        phasedev2 * Math.Sin(2.0 * Math.PI * ((double)(i * freqMultiplier % SamplesPerPeriod) * 1.0 / SamplesPerPeriod + phase2 + internalPhase)) ));  // Mod Index 2
                Qsignal[i] = (short)(scaling * -1.0 * Math.Sin(phasedev1 * Math.Sin(2.0 * Math.PI * ((double)(i % SamplesPerPeriod) * 1.0 / SamplesPerPeriod + phase1 + internalPhase)) +
                                                               phasedev2 * Math.Sin(2.0 * Math.PI * ((double)(i * freqMultiplier % SamplesPerPeriod) * 1.0 / SamplesPerPeriod + phase2 + internalPhase))));
            }

            for (int k = 0; k < signalLength; k++)
            {
                Block[k * 4] = (byte)((Isignal[k] >> 8) & 0xff);
                Block[k * 4 + 1] = (byte)((Isignal[k]) & 0xff);
                Block[k * 4 + 2] = (byte)((Qsignal[k] >> 8) & 0xff);
                Block[k * 4 + 3] = (byte)((Qsignal[k]) & 0xff);
            }

            SendBlock(":MEM:DATA " + WfmName + ",", Block);
            this.SendCommand(":RADio:ARB:WAVeform " + WfmName);
            this.SendCommand(":RADio:ARB:SCLock:RATE " + FrequencyToUpload.ToString());
            this.SendCommand(":RADio:ARB:MARKer " + WfmName + ",1,1,1,0");
            this.SendCommand(":RADio:ARB ON");
            if (this.Model.StartsWith("E4438"))
            {
                this.SendCommand(":DM:SOURce BBG1");   // for E4438C
            }
            else
            {
                this.SendCommand(":DM:SOURce INT");    // for N5182A
            }
            this.SendCommand(":OUTPut:MODulation ON");
            this.QueryString("*OPC?");
            System.Threading.Thread.Sleep(m_SettleTime);
        }

        /// <summary>
        /// Set SJ phase independently (minimizes time between arb download)
        /// </summary>
        /// <param name="jitterPhase">The phase of the jitter, in generator cycles.</param>
        /// <returns>void</returns>
        public void SetSJitterPhase(double jitterPhase)
        {
            // Changing only the phase still recomputes and uploads the whole single-tone waveform.
            m_JitterPhase = jitterPhase;
            SetSJitter(m_JitterAmplitudePeakPeak, m_JitterFrequency, m_JitterPhase);
        }

        public double GetSJitterPhase()
        {
            return m_JitterPhase;
        }

        /// <summary>
        /// Sets the jitter phase offset in ESG clock samples. Used in creating the IQ data file for the 
        /// Arb of the ESG.
        /// </summary>
        /// <param name="jitterPhaseOffset">Specifies the jitter phase </param>
        /// <returns>void</returns>
        public void SetJitterPhaseOffset(double jitterPhaseOffset)
        {
            // Replays the stored single-tone request so the new offset takes effect immediately.
            m_JitterPhaseOffset = jitterPhaseOffset;
            SetSJitter(m_JitterAmplitudePeakPeak, m_JitterFrequency, m_JitterPhase);
        }

        public double GetJitterPhaseOffset()
        {
            return m_JitterPhaseOffset;
        }

        /// <summary>
        /// Returns the maximum sinusoidal jitter for the given jitter frequency
        /// </summary>
        /// <returns>double</returns>
        public double GetMaxSinusoidalJitter(double frequency)
        {
            double phaseDeviation;

            // Rearranges Carson's rule B = 2f(β+1) for the peak phase deviation β, then divides by
            // π to give UI pp, the inverse of phasedev = π·UIpp. For example, 80e6 and 1e6 Hz give
            // 39 rad, which is 12.41 UI.
            phaseDeviation = m_ArbRfBw / (2.0 * frequency) - 1;
            phaseDeviation /= Math.PI;
            return (phaseDeviation);
        }

		/// <summary>
		/// Calculates the voltage in [V] from a specified power level in [dBm] with a reference impedance of 50 Ohm
		/// </summary>
		/// <param name="powerdBm">power level in [dBm]</param>
		/// <returns>voltage in [V]</returns>
		private double ConvertdBmToVolt(double powerdBm)
		{
			// The power in watts is 10^(dBm/10)/1000, and V_rms = √(P·50 Ω). For example, 0 dBm is
			// 1 mW, which gives 0.2236 V.
			double voltage = Math.Sqrt(Math.Pow(10, powerdBm / 10) / 1000 * 50);
			return voltage;

		}

        public void SetSscModulation(double SscAmplitudePeakPeak, double SscFrequency, double generatorFrequency)
        {
            if (!this.Connected)
                return;
            if ((SscAmplitudePeakPeak < 0) || (SscFrequency <= 0))
            {
                this.SendCommand(":OUTPut:MODulation OFF");
                return;
            }
            // With a 100e6 clock, 33e3 Hz gives 3030 samples and an upload clock of 99.99e6; 3030
            // is even and at least 60, so it is not extended.
            int SamplesPerPeriod = (int)(m_ArbMaxClockRate / SscFrequency);
            double FrequencyToUpload = SscFrequency * SamplesPerPeriod;
            int signalLength = SamplesPerPeriod;
           
            while ((signalLength < 60) || (signalLength % 2 != 0)) signalLength += SamplesPerPeriod;

            int BlockSize = signalLength * 4;
            short[] Isignal = new short[signalLength];
            short[] Qsignal = new short[signalLength];
            Byte[] Block = new byte[BlockSize];
            
            // Holds the phase in radians for each sample; it is filled by CreateSscIQdata.
            double[] iqData = new double[signalLength];
            double scaling = 0.7 * 32767;
            string WfmName = "\"WFM1:JitterWaveform\"";

            CreateSscIQdata(SscAmplitudePeakPeak, SamplesPerPeriod, SscFrequency, generatorFrequency, ref iqData);

            for (int i = 0; i < signalLength; i++)
            {
                Isignal[i] = (short)(scaling * Math.Cos(iqData[i]));
                Qsignal[i] = (short)(scaling * -1.0 * Math.Sin(iqData[i]));
            }

            for (int k = 0; k < signalLength; k++)
            {
                Block[k * 4] = (byte)((Isignal[k] >> 8) & 0xff);
                Block[k * 4 + 1] = (byte)((Isignal[k]) & 0xff);
                Block[k * 4 + 2] = (byte)((Qsignal[k] >> 8) & 0xff);
                Block[k * 4 + 3] = (byte)((Qsignal[k]) & 0xff);
            }

            SendBlock(":MEM:DATA " + WfmName + ",", Block);
            this.SendCommand(":RADio:ARB:WAVeform " + WfmName);
            this.SendCommand(":RADio:ARB:SCLock:RATE " + FrequencyToUpload.ToString());
            this.SendCommand(":RADio:ARB:MARKer " + WfmName + ",1,1,1,0");
            this.SendCommand(":RADio:ARB ON");
            // E4438C and N5182 are using different commands
            if (this.Model.StartsWith("E4438"))
            {
                this.SendCommand(":DM:SOURce BBG1");   // for E4438C
            }
            else
            {
                this.SendCommand(":DM:SOURce INT");    // for N5182A
            }

            // The carrier is moved down by half the spread fraction. For example, 5e9 with an
            // amplitude of 0.005 gives 4.9875e9, and the triangular phase table then sweeps about
            // this center. SetFrequency adds its own settle sleep.
            double centerFrequency = generatorFrequency - 0.5 * SscAmplitudePeakPeak * generatorFrequency;
            SetFrequency(centerFrequency);
            
            this.SendCommand(":OUTPut:MODulation ON");
            this.QueryString("*OPC?");
            System.Threading.Thread.Sleep(m_SettleTime);
        }

        public void SetSscAndSJModulation(double SscAmplitudePeakPeak, double SscFrequency, double SjAmplitudePeakPeak,
                                            int multipierToSscFrequency, double SjPhase, double generatorFrequency)
        {
            if (!this.Connected)
                return;
            // A zero SJ amplitude turns modulation off instead of producing SSC alone.
            if (SscAmplitudePeakPeak < 0 || SscFrequency <= 0 || VFMath.AlmostEqual(SjAmplitudePeakPeak, 0))
            {
                this.SendCommand(":OUTPut:MODulation OFF");
                return;
            }
            if (multipierToSscFrequency == 0)
                throw new Exception("Frequency multiplier = 0 is not allowed.");
            // As in the dual-tone overload, N becomes a multiple of the multiplier, so the SJ tone
            // at multiplier × SSC frequency has whole-sample periods.
            int SamplesPerPeriod = (int)(m_ArbMaxClockRate / (SscFrequency * (double)multipierToSscFrequency));
            SamplesPerPeriod *= multipierToSscFrequency;
            double FrequencyToUpload = SscFrequency * SamplesPerPeriod;
            int signalLength = SamplesPerPeriod;
            while ((signalLength < 60) || (signalLength % 2 != 0)) signalLength += SamplesPerPeriod;

            int BlockSize = signalLength * 4;
            short[] Isignal = new short[signalLength];
            short[] Qsignal = new short[signalLength];
            Byte[] Block = new byte[BlockSize];
            double[] sscIqData = new double[signalLength];
            double[] sjIqData = new double[signalLength];
            double peakPhaseDeviation2 = Math.PI * SjAmplitudePeakPeak;
            double scaling = 0.7 * 32767;
            string WfmName = "\"WFM1:JitterWaveform\"";

            double internalPhase = m_JitterPhaseOffset * FrequencyToUpload / m_ArbMaxClockRate; // units of ESG clock 
                                                                                                // samples shifted to generator cycles

            CreateSjIQdata(peakPhaseDeviation2, multipierToSscFrequency, SamplesPerPeriod, SjPhase, internalPhase, ref sjIqData);
            // Both phase tables are built over the same N and length, so they can be summed per
            // sample.
            CreateSscIQdata(SscAmplitudePeakPeak, SamplesPerPeriod, SscFrequency, generatorFrequency, ref sscIqData);

            for (int i = 0; i < signalLength; i++)
            {
                // The SJ and SSC phases add before cos/sin, so both modulations are carried by one
                // constant-envelope waveform.
                Isignal[i] = (short)(scaling * Math.Cos(sjIqData[i] + sscIqData[i]));
                Qsignal[i] = (short)(scaling * -1.0 * Math.Sin(sjIqData[i] + sscIqData[i]));
   
            }

            for (int k = 0; k < signalLength; k++)
            {
                Block[k * 4] = (byte)((Isignal[k] >> 8) & 0xff);
                Block[k * 4 + 1] = (byte)((Isignal[k]) & 0xff);
                Block[k * 4 + 2] = (byte)((Qsignal[k] >> 8) & 0xff);
                Block[k * 4 + 3] = (byte)((Qsignal[k]) & 0xff);
            }

            SendBlock(":MEM:DATA " + WfmName + ",", Block);
            this.SendCommand(":RADio:ARB:WAVeform " + WfmName);
            this.SendCommand(":RADio:ARB:SCLock:RATE " + FrequencyToUpload.ToString());
            this.SendCommand(":RADio:ARB:MARKer " + WfmName + ",1,1,1,0");
            this.SendCommand(":RADio:ARB ON");
            if (this.Model.StartsWith("E4438"))
            {
                this.SendCommand(":DM:SOURce BBG1");   // for E4438C
            }
            else
            {
                this.SendCommand(":DM:SOURce INT");    // for N5182A
            }
            this.SendCommand(":OUTPut:MODulation ON");
            this.QueryString("*OPC?");
            // Here the carrier is set after *OPC? and modulation-on, whereas SetSscModulation sets
            // it before them.
            double centerFrequency = generatorFrequency - 0.5 * SscAmplitudePeakPeak * generatorFrequency;
            
            SetFrequency(centerFrequency);
            System.Threading.Thread.Sleep(m_SettleTime);
        }

        private void CreateSjIQdata(double peakPhaseDeviation2, int multipierToSscFrequency, int samplesPerPeriod, 
                                     double SjPhase, double phaseOffset, ref double[] iqData)
        { 
            for (int i = 0; i < iqData.Length; i++)
            {
                // Produces the same high-rate term as the dual-tone builder: m cycles per N
                // samples, with phases in cycles.
                iqData[i] = peakPhaseDeviation2 * Math.Sin(2.0 * Math.PI *
                                                           ((double)(i * multipierToSscFrequency % samplesPerPeriod)
                                                            * 1.0 / samplesPerPeriod + SjPhase + phaseOffset));
            }
        }
        private void CreateSscIQdata(double amplitude, int samplesPerPeriod, double SscFrequency, double generatorFrequency, ref double[] iqData)
        {

            for (int i = 0; i < iqData.Length; i++)
            {
                // localFrequency is the carrier expressed in cycles per ARB sample, scaled by (1 −
                // a/2) to match the lowered center set by the callers.
                double samplingFrequency       = samplesPerPeriod * SscFrequency; 
                double localFrequency          = generatorFrequency/samplingFrequency;
                localFrequency = (1 - amplitude / 2.0) / 1.0 * localFrequency;
                
                // Samples in the first half period use the rising quadratic, and the rest use its
                // mirror. Both halves start and end at zero phase, so the table is continuous
                // across halves and repeats.
                if (i % samplesPerPeriod < samplesPerPeriod / 2.0)
                    iqData[i] = 2.0 * Math.PI * SscFunction1(i, amplitude, samplesPerPeriod) * localFrequency;
                else
                    iqData[i] = 2.0 * Math.PI * SscFunction2(i, amplitude, samplesPerPeriod) * localFrequency;
            
            }
        }

        private double SscFunction1(int sample, double amplitude, int samplesPerPeriod)
        {
            // The slope of this quadratic runs linearly from −a/2 at n = 0 to +a/2 at n = N/2,
            // which makes the instantaneous frequency ramp. For example, with N = 100 and a =
            // 0.01: n = 0 gives 0, n = 25 gives −0.0625, and n = 50 gives 0.
            return amplitude * ((sample % samplesPerPeriod) * (sample % samplesPerPeriod)) / samplesPerPeriod - 
                0.5 * amplitude * (sample % samplesPerPeriod);
        }
        private double SscFunction2(int sample, double amplitude, int samplesPerPeriod)
        {
            // Negating the shifted first half gives a slope running from +a/2 back to −a/2, which
            // completes the triangular frequency profile. Combined with the lowered center, the
            // output spans roughly generatorFrequency·(1 − a) up to generatorFrequency.
            return -SscFunction1(sample - samplesPerPeriod / 2, amplitude, samplesPerPeriod);
        }
	}
}


namespace TelbeRen.ValiFrame.Instruments
{
	public class VFInstanceCreator : VFComponent
	{
		public override IVFComponentClass CreateInstance()
		{

            // OnCreate runs before the instance is handed out, so callers receive an initialised
            // driver.
            IVFComponentClass tmp = new VFAgE4438C();
            tmp.OnCreate();
            return tmp;
		}
	}
}
