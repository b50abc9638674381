#region Using Directives

using System;
using System.Text;
using TelbeRen.ValiFrame.Exceptions;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VisaInstrument;

#endregion


namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Class containing the channel specific functions and properties of the VFAg81150A instrument.
    /// Available from the Keysight 81160 and 81150 family of Pulse/Function Generators.
    /// </summary>
    public class VFAg81150AChannel : VFVisaInstrumentChannel, IVFArbChannel, IVFStimulus, IVFInstrument, IVFNoise, IVFAg81150APatternOption, IVFFunctionGenerator
	{
        
        #region Private Data Members
        private SignalFunctionE m_CurrentFunction;
        private VFCrestFactorE m_CurrentCrestFactor;
        private double m_CurrentFrequency = 5e6;
        private bool   m_ForcedToZero = false;
        #endregion Private Data Members

        #region Public Functions
        /// <summary>
        /// Constructs a class containing the channel specific commands and queries for the Keysight 81150/81160 series instrument.
        /// </summary>
        /// <param name="parent">Instrument driver containing this channel driver</param>
        /// <param name="channel">1 for channel 1, 2 for channel 2</param>
        public VFAg81150AChannel(VFAg81150A parent, int channel) : base(parent, channel)
        {
        }

        /// <summary>
        /// Retrieves the instrument object in which this instrument channel object exists.
        /// </summary>
        public new VFAg81150A Parent
        {
            get
            {
                return (VFAg81150A)m_Parent;
            }
        }

        /// <summary>
        /// Returns the pattern generator interface. This will allow use of the PAT option, if installed.
        /// </summary>
        public IVFAg81150APatternOption PatternGenerator
        {
            get
            {
                return this as IVFAg81150APatternOption;
            }
        }
        #endregion Public Functions

        #region VFIArbChannel Interface Implementation

        #region IVFStimulus
        /// <summary>
        /// Retrieves the maximum DC offset, in volts, that can be programmed using the SetOffset() function.
        /// </summary>
        public double GetMaxOffset()
        {
            if(!Connected)
                return 4.975;
            return QueryDouble("Max Offset", ":VOLT" + m_Channel + ":OFFS? MAX");
        }

        /// <summary>
        /// Retrieves the minimum DC offset, in volts, that can be programmed using the SetOffset() function.
        /// </summary>
        public double GetMinOffset()
        {
            if(!Connected)
                return -4.975;
            return QueryDouble("Min Offset", ":VOLT" + m_Channel + ":OFFS? MIN");
        }

        /// <summary>
        /// Retrieves the maximum amplitude, in volts, that can be programmed using the SetLevels() function.
        /// </summary>
        public double GetMaxAmplitude()
        {
            if(!Connected)
                return 5;
            return QueryDouble("Max Amplitude", ":VOLT" + m_Channel + "? MAX");
        }

        /// <summary>
        /// Retrieves the minimum amplitude, in volts, that can be programmed using the SetLevels() function.
        /// </summary>
        public double GetMinAmplitude()
        {
            if(!Connected)
                return 5;
            return QueryDouble("Min Amplitude", ":VOLT" + m_Channel + "? MIN");
        }

        /// <summary>
        /// Retrieves the maximum Frequency in Hz, that can be programmed using the SetFrequency() function.
        /// </summary>
        public double GetMaxFrequency()
        {
            if(!Connected)
                return 500000000;
            return QueryDouble("Max Frequency", ":FREQ" + m_Channel + "? MAX");
        }

        /// <summary>
        /// Retrieves the Minimum frequency in Hz, that can be programmed using the SetFrequency() function.
        /// </summary>
        public double GetMinFrequency()
        {
            if(!Connected)
                return 0.000001;
            return QueryDouble("Min Frequency", ":FREQ" + m_Channel + "? MIN");
        }

        /// <summary>
        /// Sets the frequency of the output waveform, in Hz.
        /// </summary>
        public void SetFrequency(double frequency)
        {
            if (!m_ForcedToZero)
                SetFrequencyInternal(frequency);

            m_CurrentFrequency = frequency;
        }

        private void SetFrequencyInternal(double frequency)
        {
            SendCommand(":FREQ" + m_Channel + " " + Convert.ToString(frequency));
        }

        /// <summary>
        /// Queries the currently selected frequency of the output waveforms, in Hz.
        /// </summary>
        public double GetFrequency()
        {
            return QueryDouble("Frequency", ":FREQ" + m_Channel + "?");
        }

        /// <summary>
        /// Sets the output amplitude, in volts. Values below the minimum amplitude are raised to the minimum amplitude.
        /// </summary>
        public void SetAmplitude(double amplitude)
        {
            if (ForceAmplitudeToZeroMode)
            {
                if(VFMath.AlmostEqual(amplitude, 0.0))
                {
                    SetFrequencyInternal(5e6);

                    var data = new float[2];
                    SetUserFunctionData(data);
                    SetUserFunction("VOLATILE");
                    SetFunctionInternal(SignalFunctionE.User);    
                    
                    m_ForcedToZero = true;
                }
                else
                {
                    SetFunctionInternal(m_CurrentFunction);
                    if (m_CurrentFunction == SignalFunctionE.Noise)
                        SetNoiseCrestFactor(m_CurrentCrestFactor);
                    else
                        SetFrequencyInternal(m_CurrentFrequency);

                    m_ForcedToZero = false;
                }
            }

            if (amplitude < GetMinAmplitude())
            {
                amplitude = GetMinAmplitude();
            }
            SendCommand(":VOLT" + m_Channel + " " + Convert.ToString(amplitude));
        }

       

        /// <summary>
        /// Queries the output amplitude.
        /// </summary>
        public double GetAmplitude()
        {
            return QueryDouble("Amplitude", ":VOLT" + m_Channel + "?");
        }

        /// <summary>
        /// Sets the DC offset voltage on the selected channel.
        /// </summary>
        public void SetOffset(double offset)
        {
            SendCommand(":VOLT" + m_Channel + ":OFFS " + Convert.ToString(offset));
        }

        /// <summary>
        /// Queries the DC offset on the selected channel.
        /// </summary>
        public double GetOffset()
        {
            return QueryDouble("Offset", ":VOLT" + m_Channel + ":OFFS?");
        }

        /// <summary>
        /// This method adjusts the analog output level to the amplitude and offset passed in.
        /// </summary>
        public void SetLevels(double amplitude, double offset)
        {
            SetOffset(offset);
            SetAmplitude(amplitude);
        }

        /// <summary>
        /// Sets the high level of the analog output. The output switches between low and high voltages.
        /// Low is set with SetLowLevel() and high is set with this method.
        /// </summary>
        /// <param name="voltage">voltage in volts</param>
        public void SetHighLevel(double voltage)
        {
            SendCommand("VOLT" + m_Channel + ":HIGH " + voltage);
        }

        /// <summary>
        /// Gets the high level of the analog output. The output switches between low and high voltages.
        /// Low is set with SetLowLevel() and high is set with SetHighLevel() and queried with this method.
        /// </summary>
        /// <returns>high level of the analog output in volts</returns>
        public double GetHighLevel()
        {
            return QueryDouble("High Level", "VOLT" + m_Channel + ":HIGH?");
        }

        /// <summary>
        /// Sets the low level of the analog output. The output switches between low and high voltages.
        /// Low is set with this method and high is set with SetHighLevel().
        /// </summary>
        /// <param name="voltage">voltage in volts</param>
        public void SetLowLevel(double voltage)
        {
            SendCommand("VOLT" + m_Channel + ":LOW " + voltage);
        }

        /// <summary>
        /// Enables or disables the outputs.
        /// </summary>
        public void SetOutput(bool enable)
        {
            SetOutputNormal(enable);
            SetOutputComplement(enable);
        }
        #endregion VFIStimulus

        /// <summary>
        /// This property controls the amplitude setting behavior at very low levels.
        /// If the property is set to true, the amplitude setter selects an arbitrary waveform with the entire data 
        /// array filled with 0 when an amplitude of 0 is requested, so the output is always a zero voltage output.
        /// Setting a non-zero amplitude restores the previously selected function and frequency.
        /// </summary>
        public bool ForceAmplitudeToZeroMode { get; set; }

        /// <summary>
        /// Sets the amplitude mode
        /// </summary>
        public void SetAmplifierMode(ArbChAmplifierModeE mode)
        {
            SendCommand(":OUTP" + m_Channel + ":ROUTe " + mode); 
        }

        /// <summary>
        /// Configures the expected load impedance of an external load connected to the waveform output.
        /// </summary>
        public void SetOutputLoadImpedance(double ohms)
        {
            SendCommand(":OUTP" + m_Channel + ":IMPedance:EXTernal " + ohms);
        }

        /// <summary>
        /// Sets the pulse delay, in seconds.
        /// </summary>
        public void SetDelay(double seconds)
        {
            SendCommand(":PULS:DEL" + m_Channel + " " + seconds);
        }

        #region Normal Output

        /// <summary>
        /// Enables or disables the normal output.
        /// </summary>
        public void SetOutputNormal(bool enable)
        {
            if (enable)
                SendCommand(":OUTP" + m_Channel + " ON");
            else
                SendCommand(":OUTP" + m_Channel + " OFF");
        }
        #endregion

        #region Complement Output

        /// <summary>
        /// Enables or disables the complement output.
        /// </summary>
        public void SetOutputComplement(bool enable)
        {
            if (enable)
                SendCommand(":OUTP" + m_Channel + ":COMP ON");
            else
                SendCommand(":OUTP" + m_Channel + ":COMP OFF");
        }

        /// <summary>
        /// Queries the normal output.
        /// </summary>
        public bool GetOutput()
        {
            return QueryBool("Outut State", ":OUTP" + m_Channel + "?");
        }

        /// <summary>
        /// Queries the complement output.
        /// This query determines whether the complement output of the selected channel is on or off.
        /// </summary>
        public bool GetComplementOutput()
        {
            return QueryBool("Comp. Outut State", ":OUTP" + m_Channel + ":COMP?");
        }
        #endregion

        #endregion VFIArbChannel Interface Implementation

        #region VFIFunctionGenerator Interface Implementation

        #region IVFFunctionGenerator Interface

        /// <summary>
        /// Sets the waveform function 
        /// </summary>
        /// <param name="function">selects sine, square, ramp, noise, user, pulse or DC</param>
        public void SetFunction(SignalFunctionE function)
        {
           
            if (!m_ForcedToZero)
                SetFunctionInternal(function);

            m_CurrentFunction = function;
        }

        private void SetFunctionInternal(SignalFunctionE function)
        {
            switch (function)
            {
                case SignalFunctionE.Noise:
                    SendCommand("FUNCtion" + m_Channel + " NOISe");
                    break;
                case SignalFunctionE.Sine:
                    SendCommand("FUNCtion" + m_Channel + " SINusoid");
                    break;
                case SignalFunctionE.Square:
                    SendCommand("FUNCtion" + m_Channel + " SQUare");
                    break;
                case SignalFunctionE.Ramp:
                    SendCommand("FUNCtion" + m_Channel + " RAMP");
                    break;
                case SignalFunctionE.User:
                    SendCommand("FUNCtion" + m_Channel + " USER");
                    break;
                case SignalFunctionE.Pulse:
                    SendCommand("FUNCtion" + m_Channel + " PULSe");
                    break;
                case SignalFunctionE.DC:
                    SendCommand("FUNCtion" + m_Channel + " DC");
                    break;
                default:
                    SendCommand("FUNCtion" + m_Channel + " SINusoid");
                    break;
            }
        }

        /// <summary>
        /// Gets the waveform function 
        /// </summary>
        /// <returns>sine, square, ramp, noise, user, pulse or DC</returns>
        public SignalFunctionE GetFunction()
        {
            string funcString = QueryString("FUNCtion" + m_Channel + "?");
            SignalFunctionE fc = SignalFunctionE.Sine;
            if(funcString.Contains("NOI"))
                fc = SignalFunctionE.Noise;
            else if(funcString.Contains("SQU"))
				fc = SignalFunctionE.Square;
			else if(funcString.Contains("RAMP"))
				fc = SignalFunctionE.Ramp;
			else if(funcString.Contains("USER"))
				fc = SignalFunctionE.User;
			else if(funcString.Contains("SIN"))
                fc = SignalFunctionE.Sine;
            else if(funcString.Contains("PULS"))
                fc = SignalFunctionE.Pulse;
            else if(funcString.Contains("DC"))
                fc = SignalFunctionE.DC;
            return fc;
        }

        /// <summary>
        /// Selects a user arbitrary waveform (e.g., "MyFunc") in the volatile memory.
        /// </summary>
        /// <param name="name">name of user waveform</param>
        public void SetUserFunction(string name)
        {
            SendCommand("FUNC" + m_Channel + ":USER " + name);
        }
        
        /// <summary>
        /// Sets waveform interpolation on or off 
        /// </summary>
        /// <param name="enable">true if interpolation is on</param>
        public void SetInterpolation(bool enable)
        {
            SetBitShapInterPolationState(enable);
        }

        /// <summary>
        /// Sets the percent symmetry of the ramp waveform. 
        /// </summary>
        /// <param name="sym">percent symmetry value between 0 and 100.</param>
        public void SetTriangleSymmetry(double sym)
        {
            SendCommand(":FUNC" + m_Channel + ":RAMP:SYMM " + Convert.ToString(sym) + "PCT");
        }

        /// <summary>
        /// sets which noise PDF function to produce
        /// </summary>
        public void SetNoiseCrestFactor(VFCrestFactorE factor)
        {
            switch(factor)
            {
                case VFCrestFactorE.Factor1_44:
                    SendCommand("FUNC" + m_Channel + ":NOISe:PDFunction PDF1");
                    break;
                case VFCrestFactorE.Factor1_74:
                    SendCommand("FUNC" + m_Channel + ":NOISe:PDFunction PDF2");
                    break;
                case VFCrestFactorE.Factor2_06:
                    SendCommand("FUNC" + m_Channel + ":NOISe:PDFunction PDF3");
                    break;
                case VFCrestFactorE.Factor2_4:
                    SendCommand("FUNC" + m_Channel + ":NOISe:PDFunction PDF4");
                    break;
                case VFCrestFactorE.User:
                    SendCommand("FUNC" + m_Channel + ":NOISe:PDFunction USER");
                    break;
                default:
                    throw new NotImplementedException("Implement logic for this enum value in VFAg81150A");
            }
            m_CurrentCrestFactor = factor;
        }

        /// <summary>
        /// Downloads float data values between -1 and 1 to volatile memory.
        /// </summary>
        public void SetUserFunctionData(float[] data)
        {
            const short finalmax = 16383; // Our 81160A is a 14 bit machine

            short[] smallData = new short[data.Length];
            for (int i = 0; i < data.Length; ++i)
            {
                var scaledData = (short)(data[i] * finalmax/2);
                if (scaledData < -finalmax / 2)
                    scaledData = (short)(-finalmax / 2);
                else if (scaledData > finalmax / 2)
                    scaledData = (short)(finalmax / 2);
                smallData[i] = scaledData;
            }
            SendCommand(":FORM:BORD NORM");
            SendBlock(":DATA" + m_Channel + ":DAC VOLATILE, ", smallData);
        }

        /// <summary>
        /// Applies Sjitter by generating a low frequency composite waveform at the instrument.
        /// Inputs are amplitudes in volt and frequency in Hz
        /// </summary>
        public void SetSJitterByWaveform(double amplitude1, double frequency1, double amplitude2, int freqMultiplier)
        {
            int len1 = (int) (4.0e9/frequency1);
            int len2 = 1000;
            int len = VFMath.LeastCommonMultiple(len1, len2);
            float[] data = new float[len];
            double amp1 = amplitude1/(amplitude1 + amplitude2);
            double amp2 = amplitude2/(amplitude1 + amplitude2);
            double freq1 = 2.0*Math.PI/len1;
            double freq2 = 2.0*Math.PI/len2;

            for (int i = 0; i < len; ++i)
            {
                data[i] = (float) (amp1*Math.Cos(freq1*i) + amp2*Math.Cos(freq2*i));
            }

            SetUserFunctionData(data);
            SetUserFunction("VOLATILE");
            SetFunction(SignalFunctionE.User);

            SetFrequency(4.0e9/len);
            SetAmplitude(amplitude1 + amplitude2);
        }

        /// <summary>
        /// Generates a user data waveform based on two sine frequencies and amplitudes.
        /// This is especially useful when producing Sjitter waveforms for compliance tests or to compare jitter transfer functions of DUTs.
        /// If the required waveform exceeds the instrument's maximum waveform depth, an exception will be thrown.
        /// </summary>
        /// <param name="amplitude1">Amplitude of first frequency in Volt</param>
        /// <param name="frequency1">Frequency of the first frequency in Hz</param>
        /// <param name="amplitude2">Amplitude of second frequency in Volt</param>
        /// <param name="frequency2">Frequency of the second frequency in Hz</param>
        public void SetSJitterByWaveform(double amplitude1, double frequency1, double amplitude2, double frequency2)
        {
            double dacRate = 1e9;
            double fg81150maxFreq = 0.12e9;
            int dataLengthMax = 512000;
            double period;

            if (((VFBaseInstrument)Parent).Model.Contains("81160"))
            {
                dacRate = 1.25e9;
                fg81150maxFreq = 0.33e9;
                dataLengthMax = 256000;
            }

            if (frequency1 <= 0.0 && frequency2 <= 0.0)
            {
                frequency1 = frequency2 = dacRate / 100.0;
                amplitude1 = 0.0;
                amplitude2 = 0.0;
            }

            if (frequency1 <= 0.0)
            {
                frequency1 = frequency2;
                amplitude1 = 0.0;
            }
            if (frequency2 <= 0.0)
            {
                frequency2 = frequency1;
                amplitude2 = 0.0;
            }

            double baseFrequTest, freq1, freq2;
            int dataLength;
            VFMath.CalculateTwoToneSinusParameters(frequency1, frequency2, dacRate, 64000, out dataLength, out baseFrequTest, out freq1,
                out freq2);

            period = 1.0/baseFrequTest;
            while (period > fg81150maxFreq)
            {
                dataLength *= 2;
                baseFrequTest *= 2.0;
                period = 1.0/baseFrequTest;
            }

            if (dataLength > dataLengthMax)
            {
                throw new VFInstrumentException("Cannot generate this pattern with AWG");
            }

            float[] data = new float[dataLength];
            double amp1 = amplitude1/(amplitude1 + amplitude2);
            double amp2 = amplitude2/(amplitude1 + amplitude2);
            double omega1 = 2.0*Math.PI/freq1;
            double omega2 = 2.0*Math.PI/freq2;

            for (int i = 0; i < dataLength; ++i)
            {
                data[i] = (float) (amp1*Math.Sin(omega1*i) + amp2*Math.Cos(omega2*i));
            }

            SetUserFunctionData(data);
            SetUserFunction("VOLATILE");
            SetFunction(SignalFunctionE.User);

            SetFrequency(period);
            SetAmplitude(amplitude1 + amplitude2);
        }

        /// <summary>
        /// Sets start and stop frequencies for frequency sweep.
        /// </summary>
        public void SetupFrequencySweep(double startFrequ, double stopFrequ, double sweeptime, bool logarithmic)
        {
            SendCommand(":FREQuency" + m_Channel + ":STARt " + Convert.ToString(startFrequ));
            SendCommand(":FREQuency" + m_Channel + ":STOP " + Convert.ToString(stopFrequ));
            SendCommand(":SWEep" + m_Channel + ":TIME " + Convert.ToString(sweeptime));
            if (logarithmic)
                SendCommand(":SWEep" + m_Channel + ":SPAC LOGarithmic");
            else
                SendCommand(":SWEep" + m_Channel + ":SPAC LINear");
        }
        /// <summary>
        /// Enables or disables the frequency sweep.
        /// </summary>
        public void EnableFrequencySweep(bool enable)
        {
            if (enable)
                SendCommand(":SWEep" + m_Channel + ":STAT ON");
            else
                SendCommand(":SWEep" + m_Channel + ":STAT OFF");
        }




        #endregion IVFFunctionGenerator Interface

        #endregion VFIFunctionGenerator Interface Implementation

        #region VFINoise Interface Implementation
        /// <summary>
        /// Change function to noise, set amplitude to 0 volts, and enable output
        /// </summary>
        public void InitNoise()
        {
            SetFunction(SignalFunctionE.Noise);
            SetAmplitude(0.0);
            SetOutput(true);
        }

        /// <summary>
        /// Sets the noise amplitude, in volts, and returns the requested amplitude.
        /// </summary>
        public double SetNoiseAmplitude(double amplitude)
        {
            SetAmplitude(amplitude);
            return amplitude;
        }
        #endregion VFINoise Interface Implementation

        #region VFIFmChannel Interface Implementation
        /// <summary>
        /// Enables or disables phase modulation.
        /// </summary>
        public void SetPmState(bool state)
        {
            if (state)
                SendCommand(":PM" + m_Channel + ":STAT ON");
            else
                SendCommand(":PM" + m_Channel + ":STAT OFF");
        }

        /// <summary>
        /// Selects the phase modulation internal carrier waveform. Sine, square, triangle, ramp, negative ramp, noise and arbitrary waveform are possible.
        /// </summary>
        public void SetPmShape(VFAg81150AFmCarrierShapeE shape)
        {
            string sshape = "";
            switch(shape)
            {
                case VFAg81150AFmCarrierShapeE.Arbitrary:
                    sshape = "USER";
                    break;
                case VFAg81150AFmCarrierShapeE.Ramp:
                    sshape ="RAMP";
                    break;
                case VFAg81150AFmCarrierShapeE.NegativeRamp:
                    sshape ="NRAM";
                    break;
                case VFAg81150AFmCarrierShapeE.Triangle:
                    sshape ="TRI";
                    break;
                case VFAg81150AFmCarrierShapeE.Noise:
                    sshape ="NOIS";
                    break;
                case VFAg81150AFmCarrierShapeE.Sine:
                    sshape ="SIN";
                    break;
                case VFAg81150AFmCarrierShapeE.Square:
                    sshape ="SQU";
                    break;
            }
            SendCommand(":PM" + m_Channel +":INT:FUNC " + sshape);
        }

        /// <summary>
        /// Selects the phase modulation internal carrier frequency.
        /// </summary>
        public void SetPmFrequency(double freq)
        {
            SendCommand(":PM" + m_Channel +":INT:FREQ " + freq);
        }

        /// <summary>
        /// Selects the phase modulation internal carrier phase deviation.
        /// </summary>
        public void SetPmDeviation(double deviation)
        {
            SendCommand(":PM" + m_Channel + ":DEV " + deviation);
        }


        /// <summary>
        /// Enables or disables frequency modulation.
        /// </summary>
        public void SetFmState(bool state)
        {
            if (state)
                SendCommand(":FM" + m_Channel + ":STAT ON");
            else
                SendCommand(":FM" + m_Channel + ":STAT OFF");
        }

        /// <summary>
        /// Selects the frequency modulation internal carrier waveform. Sine, square, triangle, ramp, negative ramp, noise and arbitrary waveform are possible.
        /// </summary>
        public void SetFmShape(VFAg81150AFmCarrierShapeE shape)
        {
            string sshape = "";
            switch(shape)
            {
                case VFAg81150AFmCarrierShapeE.Arbitrary:
                    sshape = "USER";
		            break;
                case VFAg81150AFmCarrierShapeE.Ramp:
                    sshape ="RAMP";
                    break;
                case VFAg81150AFmCarrierShapeE.NegativeRamp:
                    sshape ="NRAM";
                    break;
                case VFAg81150AFmCarrierShapeE.Triangle:
                    sshape ="TRI";
                    break;
                case VFAg81150AFmCarrierShapeE.Noise:
                    sshape ="NOIS";
                    break;
                case VFAg81150AFmCarrierShapeE.Sine:
                    sshape ="SIN";
                    break;
                case VFAg81150AFmCarrierShapeE.Square:
                    sshape ="SQU";
                    break;
            }
            SendCommand(":FM" + m_Channel +":INT:FUNC " + sshape);
        }

        /// <summary>
        /// Selects the frequency modulation internal carrier frequency deviation.
        /// </summary>
        public void SetFmDeviationFrequency(double frequency)
        {
            SendCommand(":FM" + m_Channel + ":DEV " + frequency);
        }

        /// <summary>
        /// Selects the frequency modulation internal carrier frequency.
        /// </summary>
        public void SetFmFrequency(double frequency)
        {
            SendCommand(":FM" + m_Channel +":INT:FREQ " + frequency);
        }
        #endregion VFIFmChannel Interface Implementation

        #region IVFAg81150ACouplingOption Interface Implementation


        /// <summary> 
        /// Enables or disables phase coupling.
        /// </summary>
        public void SetCouplingState(bool state)
        {
            if (state)
                SendCommand(":TRAC:CHAN" + m_Channel + " ON");
            else
                SendCommand(":TRAC:CHAN" + m_Channel + " OFF");
        }
        #endregion IVFAg81150ACouplingOption Interface Implementation

        #region VFIArmChannel Interface Implementation

        /// <summary>
        /// Sets the internal arm period.
        /// </summary>
        public void InternalTriggerPeriod(string value)
        {
            SendCommand(":ARM:PER" + m_Channel + " " + value);
        }

        /// <summary>
        /// Selects the arm mode.
        /// </summary>
        public void SelectTriggerMode(VFAg81150ATriggerModeE mode)
        {
            switch(mode)
            {
                case VFAg81150ATriggerModeE.Immediate:
                    SendCommand(":ARM:SOUR" + m_Channel + " IMM");
                    break;
                case VFAg81150ATriggerModeE.Internal2:
                    SendCommand(":ARM:SOUR" + m_Channel + " INT2");
                    break;
                case VFAg81150ATriggerModeE.External:
                    SendCommand(":ARM:SOUR" + m_Channel + " EXT");
                    break;
                case VFAg81150ATriggerModeE.Manual:
                    SendCommand(":ARM:SOUR" + m_Channel + " MAN");
                    break;
            }
        }
        #endregion VFIArmChannel Interface Implementation

        #region VFIBurstChannel Interface Implementation

        /// <summary>
        /// Enables or disables burst mode.
        /// </summary>
        public void SetBurstModeState(bool state)
        {
            if (state)
                SendCommand(":BURS" + m_Channel + ":STAT ON");
            else
                SendCommand(":BURS" + m_Channel + ":STAT OFF");
        }

        /// <summary>
        /// Sets the number of burst cycles.
        /// </summary>
        public void SetBurstCycles(int cycles)
        {
            SendCommand(":TRIG" + m_Channel + ":COUN " + cycles);
        }
     
        #endregion VFIBurstChannel Interface Implementation

        #region VFIAg81150APatternOption Implementation

        /// <summary>
        /// Enables or disables pattern generator mode.
        /// Equivalent of SCPI command :DIG[1|2][:STATE]. Enabling changes the current function to Pulse.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetPatternModeState(bool state)
        {
            if (state)
            {
                SendCommand(":DIG" + m_Channel + " ON");
                m_CurrentFunction = SignalFunctionE.Pulse;
            }
            else
                SendCommand(":DIG" + m_Channel + " OFF");
        }

        /// <summary>
        /// Queries the state of the pattern generator mode. 
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public bool GetPatternModeState()
        {
            return QueryBool("Pattern Mode", ":DIG" + m_Channel + "?");
        }

        /// <summary>
        /// Sets the pattern download mode. 
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetUpdateMode(VFAg81150AUpdateModeE mode)
        {
            switch(mode)
            {
                case VFAg81150AUpdateModeE.Off:
                    SendCommand(":DIG" + m_Channel + ":UPD OFF");
                    break;
                case VFAg81150AUpdateModeE.On:
                    SendCommand(":DIG" + m_Channel + ":UPD ON");
                    break;
                case VFAg81150AUpdateModeE.Once:
                    SendCommand(":DIG" + m_Channel + ":UPD ONCE");
                    break;
            }
        }

        /// <summary>
        /// Queries the state of the pattern download mode. 
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public VFAg81150AUpdateModeE GetUpdateMode()
        {
            string str = QueryString(":DIG" + m_Channel + ":UPD?");
            return (VFAg81150AUpdateModeE) Enum.Parse(typeof (VFAg81150AUpdateModeE), str, true);
        }

        /// <summary>
        /// Sets the bit shape mode. For RZ the bit shape "RZ_n" matching the current number of pattern levels is selected.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetBitShapeMode(VFAg81150ABitShapeE mode)
        {
            switch(mode)
            {
                case VFAg81150ABitShapeE.NRZ:
                    SendCommand(":DIG" + m_Channel + ":SIGN:FORM NRZ");
                    break;
                case VFAg81150ABitShapeE.RZ:
                    {
                        int levels = GetNumberOfPatternLevels();
                        SelectBitShape("RZ_" + levels);
                        SendCommand(":DIG" + m_Channel + ":SIGN:FORM USER");
                    } 
                    break;
                case VFAg81150ABitShapeE.User:
                    SendCommand(":DIG" + m_Channel + ":SIGN:FORM USER");
                    break;
            }
        }

        /// <summary>
        /// Queries the state of the bit shape mode. 
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public VFAg81150ABitShapeE GetBitShapeMode()
        {
            string str = QueryString(":DIG" + m_Channel + ":SIGN:FORM?");
            return (VFAg81150ABitShapeE) Enum.Parse(typeof (VFAg81150ABitShapeE), str, true);
        }

        /// <summary>
        /// Defines a pseudo-random bit stream (PRBS) pattern.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetPrbsPattern(int polynomial)
        {
            SendCommand(":DIG" + m_Channel + ":PRBS " + polynomial);
        }

        /// <summary>
        /// Defines a repeating clock pattern with the given multiplier.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetClockPattern(int multiplier)
        {
            SendCommand(":DIG" + m_Channel + ":PRES " + multiplier);
        }

        /// <summary>
        /// Loads pattern data into volatile memory as a definite length block. Every '-' in the data is replaced by '2'.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetVolatilePattern(string data)
        {
            data = data.Replace('-', '2');
            string len = data.Length.ToString();
            SendCommand(":DIG" + m_Channel + ":DATA #" + len.Length + len + data);
        }

        /// <summary>
        /// Sets the packed format used for downloading volatile pattern data with SetVolatilePattern().
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetPatternFormat(int format)
        {
            SendCommand(":DIG" + m_Channel + ":FORM PACKED," + format);
        }

        /// <summary>
        /// Selects the specified pattern to be active/current.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SelectPattern(string name)
        {
            SendCommand(":DIG" + m_Channel + ":SEL " + name);
        }

        /// <summary>
        /// Copies the volatile memory pattern to instrument nonvolatile memory with the given name.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void CopyVolatilePatternToMemory(string name)
        {
            SendCommand(":DIG" + m_Channel + ":COPY " + name);
        }

        /// <summary>
        /// Deletes a pattern in non-volatile memory with the given name.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void DeletePattern(string name)
        {
            SendCommand(":DIG" + m_Channel + ":DEL " + name);
        }

        /// <summary>
        /// Returns the number of free nonvolatile memory slots available for pattern storage.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public int GetNumberOfFreePatternSlots()
        {
            return QueryInt("Number of free pattern slots", ":DIG" + m_Channel + ":NVOL:FREE?");
        }

        /// <summary>
        /// Returns number of points in the pattern of the given name.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public int GetPatternLength(string name)
        {
            return QueryInt("Pattern Length", ":DIG" + m_Channel + ":LENG? " + name);
        }

        /// <summary>
        /// Sets the number of levels of a multi level pattern.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetNumberOfPatternLevels(int number)
        {
            SendCommand(":DIG" + m_Channel + ":NLEV " + number);
        }

        /// <summary>
        /// Returns number of levels selected for multilevel pattern.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public int GetNumberOfPatternLevels()
        {
            return QueryInt("Number of Pattern Levels",":DIG" + m_Channel + ":NLEV?");
        }

        /// <summary>
        /// Specifies the loop offset of the pattern.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetLoopIndex(int index)
        {
            SendCommand(":DIG" + m_Channel + ":LOFF " + index);
        }

        /// <summary>
        /// Downloads a user-defined bit shape consisting of the given points to volatile memory.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetUserBitShape(double[] values)
        {
            StringBuilder str = new StringBuilder();
            foreach(double val in values)
            {
                str.Append(val + ",");
            }
            SendCommand(":DIG" + m_Channel + ":TRAN VOLATILE," + str.ToString(0, str.Length-1));
        }

        /// <summary>
        /// Determines whether the bit shape output is interpolated.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetBitShapInterPolationState(bool state)
        {
            if (state)
                SendCommand(":DIG" + m_Channel + ":TRAN:INT ON");
            else
                SendCommand(":DIG" + m_Channel + ":TRAN:INT OFF");
        }

        /// <summary>
        /// Selects a bit shape from non-volatile memory.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SelectBitShape(string name)
        {
            SendCommand(":DIG" + m_Channel + ":TRAN:SEL " + name);
        }

        /// <summary>
        /// Copies the volatile memory bit shape to instrument nonvolatile memory with the given name.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void CopyVolatileBitShapeToMemory(string name)
        {
            SendCommand(":DIG" + m_Channel + ":TRAN:COPY " + name);
        }

        /// <summary>
        /// Deletes a bit shape with the given name.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void DeleteBitShape(string name)
        {
            SendCommand(":DIG" + m_Channel + ":TRAN:DEL " + name);
        }

        /// <summary>
        /// Sets the pattern trigger type for the pattern generator mode: Bit, Block or Block2.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetTriggerType(VFAg81150ATriggerTypeE mode)
        {
            switch(mode)
            {
                case VFAg81150ATriggerTypeE.Bit:
                    SendCommand(":DIG" + m_Channel + ":TRIG BIT");
                    break;
                case VFAg81150ATriggerTypeE.Block:
                    SendCommand(":DIG" + m_Channel + ":TRIG BLOCK");
                    break;
                case VFAg81150ATriggerTypeE.Block2:
                    SendCommand(":DIG" + m_Channel + ":TRIG BLOCK2");
                    break;
            }
        }

        /// <summary>
        /// Selects whether internal or external data is to be used for pattern generator mode.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetPatternSourceInternalState(bool state)
        {
            if (state)
                SendCommand(":DIG" + m_Channel + ":SOUR INT");
            else
                SendCommand(":DIG" + m_Channel + ":SOUR EXT");
        }

        /// <summary>
        /// When external data source is selected, this method sets the range to 5 volts or 2.5 volts.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetExternalPatternRange5V(bool state)
        {
            if (state)
                SendCommand(":DIG" + m_Channel + ":EXT:RANG 5");
            else
                SendCommand(":DIG" + m_Channel + ":EXT:RANG 2.5");
        }

        /// <summary>
        /// Sets the input impedance for the external data source input.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetExternalPatternImpedance(int ohm)
        {
            SendCommand(":DIG" + m_Channel + ":EXT:IMP " + ohm);
        }

        /// <summary>
        /// Sets the low and high threshold voltage levels for the external data input.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetExternalPatternThresholds(double lower, double upper)
        {
            SendCommand(":DIG" + m_Channel + ":EXT:THR:LOW " + lower);
            SendCommand(":DIG" + m_Channel + ":EXT:THR:UPP " + upper);
        }

        /// <summary>
        /// Sets external data sampling to automatic or fixed.
        /// </summary>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void SetExtenalSamplingAutomaticState(bool state)
        {
            if (state)
                SendCommand(":DIG" + m_Channel + ":EXT:SAMP AUT");
            else
                SendCommand(":DIG" + m_Channel + ":EXT:SAMP FIX");
        }

        /// <summary>
        /// Loads the specified pattern file at the instrument into the volatile pattern.
        /// </summary>
        /// <param name="filename">File to load including path</param>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void LoadPattern(string filename)
        {
            SendCommand(":MMEM:LOAD:PATT VOLATILE, \"" + filename + "\"");            
        }

        /// <summary>
        /// Loads the specified bit shape or filter file into the volatile bit shape.
        /// </summary>
        /// <param name="filename">File to load including path</param>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void LoadBitShape(string filename)
        {
            SendCommand(":MMEM:LOAD:TRAN VOLATILE, \"" + filename + "\"");  
        }

        /// <summary>
        /// Stores the volatile pattern memory to the specified pattern file at the instrument.
        /// </summary>
        /// <param name="filename">File to store including path</param>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void StorePattern(string filename)
        {
            SendCommand(":MMEM:STOR:PATT VOLATILE, \"" + filename + "\"");
        }

        /// <summary>
        /// Stores the volatile bit shape or filter to the specified file.
        /// </summary>
        /// <param name="filename">File to store including path</param>
        [InstrumentOptionAttribute("PAT Pattern Option")]
        public void StoreBitShape(string filename)
        {
            SendCommand(":MMEM:STOR:TRAN VOLATILE, \"" + filename + "\"");
        }

        #endregion VFIAg81150APatternOption Implementation

        #region Pulse Functions

        /// <summary>
        /// Sets the rising edge 10% to 90% transition time.
        /// </summary>
        public void SetLeadingEdgeTime(double time)
        {
            SendCommand(":PULS:TRAN" + m_Channel + " " + Convert.ToString(time));
        }

        /// <summary>
        /// Sets the falling edge 90% to 10% transition time.
        /// </summary>
        public void SetTrailingEdgeTime(double time)
        {
            SendCommand(":PULS:TRAN" + m_Channel + ":TRAiling " + Convert.ToString(time));
        }

        /// <summary>
        /// Sets the trailing edge (falling time) automatic mode.
        /// </summary>
        public void SetTrailingEdgeAutoMode(VFag81150ATrailingEdgeAutoModeE mode)
        {
            string str = "";
            switch (mode)
            {
                case VFag81150ATrailingEdgeAutoModeE.OFF:
                    str = "OFF";
                    break;
                case VFag81150ATrailingEdgeAutoModeE.ON:
                    str = "ON";
                    break;
                case VFag81150ATrailingEdgeAutoModeE.ONCE:
                    str = "ONCE";
                    break;
            }
            SendCommand(":PULSe:TRANsition" + m_Channel + ":TRAiling: AUTO " + str);
        }

        /// <summary>
        /// Chooses pulse wave input.
        /// </summary>
        public void SetPulseWave()
        {
            SendCommand(":FUNC" + m_Channel + " PULS");
        }
        #endregion Pulse Functions

        #region IVFSegmentedChannel Functions

        /// <summary>
        /// Sets the shape of the specified segment. Only segment 1 is supported.
        /// </summary>
        /// <param name="id">Segment ID, must be 1</param>
        /// <param name="length">number of points in the segment</param>
        /// <param name="markerPos">position of where to start the marker relative to the start (typically 0)</param> 
        /// <param name="markerLength">length of the marker</param>
        /// <param name="data">contains 'length' points to define the waveform</param>
        public void SetSegment(int id, int length, int markerPos, int markerLength, float[] data)
        {
            if(id != 1)
                throw new Exception("only id 1 is supported.");
            SetUserFunctionData(data);
        }

        /// <summary>
        /// Sets the shape of the specified segment. Only segment 1 is supported.
        /// </summary>
        /// <param name="id">Segment ID, must be 1</param>
        /// <param name="markerPos">position of where to start the marker relative to the start (typically 0)</param>
        /// <param name="markerLength">length of the marker</param> 
        /// <param name="data">contains the points to define the waveform</param>
        /// <param name="repetition">How many times to repeat this waveform.</param>
        public void SetSegmentRepeated(int id, int markerPos, int markerLength, float[] data, int repetition)
        {
            if (id != 1)
                throw new Exception("only id 1 is supported.");
            SetUserFunctionData(data);
        }

        /// <summary>
        /// Not supported on this instrument.
        /// </summary>
        /// <param name="id">Segment ID 0-255</param>
        /// <param name="offset">start position of this waveform starting from 1</param>
        /// <param name="markerPos">position of where to start the marker relative to the start (typically 0)</param> 
        /// <param name="markerLength">length of the marker</param>
        /// <param name="data">contains the points to define the waveform</param>
        public void SetSubSegment(int id, int offset, int markerPos, int markerLength, float[] data)
		{
			throw new NotSupportedException();
		}

        /// <summary>
        /// Not supported on this instrument.
        /// </summary>
        /// <param name="id">Segment ID 0-255</param>
        /// <param name="length">Segment length in number of points</param>
		public void DefineSegment(int id, int length)
		{
			throw new NotSupportedException();

		}

		/// <summary>
		/// Deletes all segments. 
		/// </summary>
		public void DeleteAllSegments()
		{
            // Does nothing, only one segment supported on this instrument.
        }

		/// <summary>
		/// Not supported on this instrument.
		/// </summary>
		public void DeleteSegment(int id)
		{
			throw new NotSupportedException();
		}
        #endregion

        #region IVFStimulusChannel not implemented functions
        /// <summary>
        /// Queries the output protection state.
        /// </summary>
        public bool GetOutputProtectionState()
        {
            throw new NotImplementedException("GetOutputProtectionActivated is not implemented");
        }

        /// <summary>
        /// Retrieves the termination voltage, in volts. 
        /// </summary>
        public double GetTermination()
        {
            throw new NotImplementedException("GetTermination is not implemented");
        }

        /// <summary>
        /// This function returns the maximum termination that can be programmed..
        /// </summary>
        public double GetMaxTermination()
        {
            throw new NotImplementedException("GetMaxTermination is not implemented");
        }

        /// <summary>
        /// This function returns the minimum termination that can be programmed..
        /// </summary>
        public double GetMinTermination()
        {
            throw new NotImplementedException("GetMinTermination is not implemented");
        }

        /// <summary>
        /// Sets the DC termination bias. 
        /// </summary>
        public void SetTermination(double dcTermAmplitude)
        {
            throw new NotImplementedException("SetTermination is not implemented");
        }

        /// <summary>
        /// This method adjusts the analog output level to the amplitude, offset, and dc termination levels passed in.
        /// </summary>
        public void SetLevels(double amplitude, double offset, double termination)
        {
            throw new NotImplementedException("SetLevels with 3 parameters (amplitude, offset, termination) is not implemented");
        }

        /// <summary>
        /// Sets the shape of the specified segment.
        /// </summary>
        /// <param name="id">Segment ID 0-255</param>
        /// <param name="length">Length of segment in number of points</param>
        /// <param name="markerPos">position of where to start the marker relative to the start (typically 0)</param>
        /// <param name="data">Pattern data used to initialize wave</param>
        public void SetSegment(int id, int length, int markerPos, float[] data)
        {
            throw new NotImplementedException("SetSegment with 4 parameters is not implemented");
        }

        /// <summary>
        /// Not supported on this instrument.
        /// </summary>
        /// <param name="id">Segment ID 0-255</param>
        /// <param name="offset">start position of this waveform starting from 1</param>
        /// <param name="markerPos">position of where to start the marker relative to the start (typically 0)</param> 
        /// <param name="data">contains the points to define the waveform</param>
        public void SetSubSegment(int id, int offset, int markerPos, float[] data)
        {
            throw new NotImplementedException("SetSubSegment with 4 parameters is not implemented");
        }

        public double GetDelay()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
