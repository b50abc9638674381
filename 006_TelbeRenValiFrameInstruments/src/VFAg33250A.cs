/*
 * Drives a function generator over a VISA connection by formatting text commands and parsing query
 * replies, exposing waveform, frequency, level, burst, modulation, trigger, noise and output
 * settings. Most setters and getters first check Connected; when it is false, setters return
 * without sending and getters return fixed fallback values. The two SetSJitterByWaveform overloads
 * compute a two-tone sample buffer, upload it through SetUserFunctionData, then select the
 * arbitrary function, the volatile waveform, a repetition frequency and the amplitude, in that
 * order. Amplitude setters query the instrument minimum and raise requests below it before
 * sending.
 */
using System;
using System.Globalization;
using System.Text;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    public class VFAg33250A : VFVisaInstrument, IVFNoise, IVFInstrument
    {
        /// <summary>
        /// Written by SetFunction after the command attempt, so it records the requested function
        /// even when disconnected and nothing was sent.
        /// </summary>
        SignalFunctionE m_CurrentFunction;

        /// <summary>
        /// VFAg33250 construtor
        /// </summary>
        public VFAg33250A()
            : base("Ag33250A")
        {
            // Sets identity fields only; whether m_DoNotConnect suppresses connection is decided
            // by the base class.
            Name = "Ag33250A, Ag33500B";
            m_company.Value = "Agilent Technologies";
            m_model.Value = "33250A";
            m_DoNotConnect.Value = true;
        }

        /// <summary>
        /// Setup generator with the given waveform
        /// </summary>
        /// <param name="function"></param>
        public virtual void SetFunction(SignalFunctionE function)
        {
            SetFunctionInternally(function);
            m_CurrentFunction = function;
        }

        /// <summary>
        /// Maps each waveform to its command word; any value without a case, such as an unlisted
        /// enum member, falls back to the sinusoid command.
        /// </summary>
        private void SetFunctionInternally(SignalFunctionE function)
        {
            if (!Connected)
                return;

            switch (function)
            {
                case SignalFunctionE.NoiseRandom: SendCommand("FUNCtion NOISe"); break;
                case SignalFunctionE.SineWave: SendCommand("FUNCtion SINusoid"); break;
                case SignalFunctionE.SquareWave: SendCommand("FUNCtion SQUare"); break;
                case SignalFunctionE.SawToothWave: SendCommand("FUNCtion RAMP"); break;
                case SignalFunctionE.PulseWave: SendCommand("FUNCtion PULSe"); break;
                case SignalFunctionE.Arbitrary: SendCommand("FUNCtion USER"); break;
                case SignalFunctionE.DCVoltage: SendCommand("FUNCtion DC"); break;
                default: SendCommand("FUNCtion SINusoid"); break;
            }
        }

        /// <summary>
        /// Returns the current selected generator function
        /// </summary>
        /// <returns></returns>
        public SignalFunctionE GetFunction()
        {
            // The reply is matched by substring in a fixed order, and a reply matching nothing
            // yields SineWave; for example a reply containing "SQU" gives SquareWave.
            string func = QueryString("FUNCtion?");

            SignalFunctionE funcType = SignalFunctionE.SineWave;
            if (func.Contains("NOI")) funcType = SignalFunctionE.NoiseRandom;
            else if (func.Contains("SQU")) funcType = SignalFunctionE.SquareWave;
            else if (func.Contains("RAMP")) funcType = SignalFunctionE.SawToothWave;
            else if (func.Contains("SIN")) funcType = SignalFunctionE.SineWave;
            else if (func.Contains("PULS")) funcType = SignalFunctionE.PulseWave;
            else if (func.Contains("USER")) funcType = SignalFunctionE.Arbitrary;
            else if (func.Contains("DC")) funcType = SignalFunctionE.DCVoltage;

            return funcType;
        }

        /// <summary>
        ///  Selects a custom waveform
        /// </summary>
        /// <param name="name"></param>
        public void SetUserFunction(string name)
        {
            if (!Connected)
                return;

            SendCommand("FUNC:USER " + name);
        }

        /// <summary>
        /// Sets the user waveform data.
        /// </summary>
        /// <param name="data"></param>
        public virtual void SetUserFunctionData(float[] data)
        {
            // send waveform
            StringBuilder sb = new StringBuilder(60000);
            // Produces one command like ":DATA VOLATILE, 0.5, -1" for data {0.5f, -1f}; invariant
            // culture keeps the decimal point a period regardless of the host locale.
            sb.Append(":DATA VOLATILE");
            // Null data throws here; an empty array sends only the header.
            for (int i = 0; i < data.Length; i++)
                sb.Append(", " + data[i].ToString(CultureInfo.InvariantCulture));

            SendCommand(sb.ToString());
        }

        /// <summary>
        /// Segment index, length and marker arguments are ignored; the whole array replaces the
        /// volatile waveform.
        /// </summary>
        public virtual void SetSegment(int i, int length, int markerPos, int markerLength, float[] data)
        {
            // No segmented memory for this instrument model
            SetUserFunctionData(data);
        }

        /// <summary>
        /// Repetition and marker arguments are ignored; data is uploaded once as the volatile
        /// waveform.
        /// </summary>
        public virtual void SetSegmentRepeated(int i, int markerPos, int markerLength, float[] data, int repetition)
        {
            // No segmented memory for this instrument model
            SetUserFunctionData(data);
        }

        public void SetTriangleSymmetry(double sym)
        {
            SendCommand("FUNCtion:RAMP:SYMMetry " + sym.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Will setup a  sin(x freq) superimpost with sin (2*x freq)
        /// </summary>
        /// <param name="amplitude1"></param>
        /// <param name="amplitude2"></param>
        /// <param name="freqMultiplier">Default=2</param>
        public virtual void SetSJitterByWaveform(double amplitude1, double frequency1, double amplitude2, int freqMultiplier)
        {
            // The 1000-sample buffer holds exactly one cycle of the first tone and freqMultiplier
            // cycles of the second, so setting the output frequency to frequency1 repeats the
            // buffer at the first tone's rate.
            float[] data = new float[1000];
            // The scales sum to 1 so the sample peak stays within ±1 and SetAmplitude sets the
            // real size; for 0.3 and 0.1 they are 0.75 and 0.25, and at i = 250 with multiplier 2
            // the sample is 0.75·sin(π/2) + 0.25·sin(π) = 0.75. A zero sum gives an all-zero
            // buffer.
            double ampScale1 = amplitude1 + amplitude2 == 0.0 ? 0.0 : amplitude1 / (amplitude1 + amplitude2);
            double ampScale2 = amplitude1 + amplitude2 == 0.0 ? 0.0 : amplitude2 / (amplitude1 + amplitude2);
            double xFreq1 = 2.0 * Math.PI / 1000;
            double xFreq2 = xFreq1 * freqMultiplier;

            // calc waveform
            for (int i = 0; i < 1000; i++)
                data[i] = Convert.ToSingle(ampScale1 * Math.Sin(xFreq1 * i)
                + ampScale2 * Math.Sin(xFreq2 * i));

            // send waveform
            SetUserFunctionData(data);

            // setup function
            SetFunction(SignalFunctionE.Arbitrary);
            // Selects the volatile waveform just uploaded; the data must already be on the
            // instrument before this command.
            SetUserFunction("VOLATILE");
            SetFrequency(frequency1);
            // The full peak-to-peak request is amplitude1 + amplitude2, which SetAmplitude may
            // raise to the instrument minimum.
            SetAmplitude(amplitude1 + amplitude2);
        }

        /// <summary>
        /// Will setup a  sin(frequency1) superimpost with sin (frequency2)
        /// </summary>
        /// <param name="amplitude1"></param>
        /// <param name="amplitude2"></param>
        public virtual void SetSJitterByWaveform(double amplitude1, double frequency1, double amplitude2, double frequency2)
        {
            // With no positive frequency both tones become 2e6 with zero amplitude, giving an
            // all-zero buffer; with only one positive, the other tone copies its frequency and is
            // silenced.
            if (frequency1 <= 0.0 && frequency2 <= 0.0)
            {
                frequency1 = frequency2 = 2e6;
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

            double period, f1, f2;
            int size;
            // Receives from VFMath the buffer length, the repetition period and each tone's cycle
            // length in samples, so both sines fit the buffer as computed there.
            VFMath.CalculateTwoToneSinusParameters(frequency1, frequency2, 2e8, 64000, out size, out period, out f1, out f2);

            float[] data = new float[size];
            double ampScale1 = amplitude1 + amplitude2 == 0.0 ? 0.0 : amplitude1 / (amplitude1 + amplitude2);
            double ampScale2 = amplitude1 + amplitude2 == 0.0 ? 0.0 : amplitude2 / (amplitude1 + amplitude2);
            // Dividing 2π by f1 makes f1 the number of samples per cycle of the first tone.
            double xFreq1 = 2.0 * Math.PI / f1;
            double xFreq2 = 2.0 * Math.PI / f2;

            // calc waveform
            for (int i = 0; i < size; i++)
                data[i] = Convert.ToSingle(ampScale1 * Math.Sin(xFreq1 * i)
                + ampScale2 * Math.Sin(xFreq2 * i));

            // send waveform
            SetUserFunctionData(data);

            // setup function
            SetFunction(SignalFunctionE.Arbitrary);
            SetUserFunction("VOLATILE");
            // The instrument frequency is the buffer repetition rate, the inverse of the computed
            // period, not either tone's frequency.
            SetFrequency(1.0 / period);
            SetAmplitude(amplitude1 + amplitude2);
        }

        public void SetFrequency(double frequency)
        {
            if (!Connected)
                return;

            // The value is sent unchanged; range checking is left to the instrument.
            SendCommand("FREQuency " + frequency.ToString(CultureInfo.InvariantCulture));
        }

        public double GetFrequency()
        {
            // Disconnected fallback of 1e6.
            if (!Connected)
                return 1e6;

            return QueryDouble("Frequency", "FREQuency?");
        }

        public double GetMaxFrequency()
        {
            if (!Connected)
            {
                // Compares the model value set in the constructor, so unless it is changed
                // elsewhere the disconnected fallback is 80000000.
                if (m_model.Value == "33250A")
                    return 80000000;
                else
                    return 20000000;
            }
            
            return QueryDouble("Max Frequency", ":FREQuency? MAX");
        }

        public double GetMinFrequency()
        {
            // Disconnected fallback of 1000.
            if (!Connected)
                return 1000;

            return QueryDouble("Min Frequency", ":FREQuency? MIN");
        }

        public void SetupFrequencySweep(double startFrequ, double stopFrequ, double sweeptime, bool logarithmic)
        {
            throw new NotImplementedException("SetupFrequencySweep is not implemented");
        }

        public void EnableFrequencySweep(bool enable)
        {
            throw new NotImplementedException("EnableFrequencySweep is not implemented");
        }

        public void SetPulsePeriod(double period)
        {
            if (!Connected)
                return;

            SendCommand("PULS:PER " + period.ToString(CultureInfo.InvariantCulture));
        }

        public void SetPulseWidth(double width)
        {
            if (!Connected)
                return;

            SendCommand("PULS:WIDT " + width.ToString(CultureInfo.InvariantCulture));
        }

        public double GetDelay()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets the peak to peak amplitude
        /// </summary>
        /// <param name="voltagePeakPeak"></param>
        public void SetAmplitude(double voltagePeakPeak)
        {
            if (!Connected)
                return;

            // put limits to instrument capabilities
            double minAmplitude = GetMinAmplitude();
            if (voltagePeakPeak < minAmplitude)
                voltagePeakPeak = minAmplitude;

            SendCommand(":VOLTage " + voltagePeakPeak.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns the peak to peak amplitude
        /// </summary>
        public double GetAmplitude()
        {
            if (!Connected)
                return 0;

            return QueryDouble("Amplitude", ":VOLTage?");
        }

        public double GetMaxAmplitude()
        {
            // Disconnected fallback of 10, matching GetMinAmplitude's fallback of 0.010 below.
            if (!Connected)
                return 10;

            return QueryDouble("Amplitude", ":VOLTage? MAX");
        }

        public double GetMinAmplitude()
        {
            if (!Connected)
                return 0.010;

            return QueryDouble("Amplitude", ":VOLTage? MIN");
        }

        public void SetOffset(double offset)
        {
            if (!Connected)
                return;

            SendCommand(":VOLTage:OFFSet " + offset.ToString(CultureInfo.InvariantCulture));
        }

        public double GetOffset()
        {
            if (!Connected)
                return 0;

            return QueryDouble("Offset", ":VOLTage:OFFSet?");
        }

        public double GetMaxOffset()
        {
            // Disconnected offset limits both fall back to 0.
            if (!Connected)
                return 0;

            return QueryDouble("Offset", ":VOLTage:OFFSet? MAX");
        }

        public double GetMinOffset()
        {
            if (!Connected)
                return 0;

            return QueryDouble("Offset", ":VOLTage:OFFSet? MIN");
        }

        /// <summary>
        /// Sets the function peak to peak amplitude and the DC offset
        /// </summary>
        /// <param name="amplitudePeakPeak"></param>
        /// <param name="offset"></param>
        public void SetLevels(double amplitudePeakPeak, double offset)
        {
            if (!Connected)
                return;

            // put limits to instrument capabilities
            double minAmplitude = GetMinAmplitude();
            if (amplitudePeakPeak < minAmplitude)
                amplitudePeakPeak = minAmplitude;

            // Both settings go in one command string separated by "; ", so amplitude is applied
            // before offset; only the amplitude is raised to the minimum.
            SendCommand(":VOLTage " + amplitudePeakPeak.ToString(CultureInfo.InvariantCulture) + "; :VOLTage:OFFset " + offset.ToString(CultureInfo.InvariantCulture));
        }

        public void SetDisplayText(string text)
        {
            if (!Connected)
                return;

            // The text is placed between double quotes as given.
            SendCommand(":DISP:TEXT \"" + text + "\"");
        }

        public void ClearDisplay()
        {
            if (!Connected)
                return;

            SendCommand(":DISP:TEXT:CLE");
        }

        public void SetBurstMode(BurstModeE mode)
        {
            if (!Connected)
                return;

            // The enum member name is the command word, so BurstModeE names are spelled as the
            // instrument expects.
            SendCommand("BURSt:MODE " + mode.ToString());
        }

        public void SetNumberOfBurstCycles(uint cycles)
        {
            if (!Connected)
                return;

            // For example cycles = 5 sends "BURSt:NCYCles 5".
            SendCommand("BURSt:NCYCles " + cycles.ToString());
        }

        public void EnableBurstState(bool enable)
        {
            if (!Connected)
                return;

            if (enable)
                SendCommand("BURSt:STATe ON");
            else
                SendCommand("BURSt:STATe OFF");
        }

        public void EnableFm(bool enableFm)
        {
            if (enableFm)
            {
                // The internal modulation source is selected before modulation is switched on;
                // disabling sends only the state command.
                SendCommand(":FM:SOUR INT");
                SendCommand(":FM:STAT 1");
            }
            else
            {
                SendCommand(":FM:STAT 0");
            }
        }

        public void SetFmWaveform(SignalFunctionE fmWavefrom)
        {
            // The shape word comes from GetModulationShape.
            SendCommand(":FM:INT:FUNC " + GetModulationShape(fmWavefrom));
        }

        private static string GetModulationShape(SignalFunctionE waveform)
        {
            switch (waveform)
            {
                case SignalFunctionE.NoiseRandom: return "NOISe";
                case SignalFunctionE.SineWave: return "SINusoid";
                case SignalFunctionE.SquareWave: return "SQUare";
                case SignalFunctionE.SawToothWave: return "RAMP";
                case SignalFunctionE.Arbitrary: return "USER";
                // Waveforms without a case are sent as their enum member name, for example
                // "PulseWave" or "DCVoltage".
                default: return waveform.ToString();
            }
        }

        public void SetFmFrequency(double fmFrequencyHz)
        {
            SendCommand(":FM:INT:FREQ " + fmFrequencyHz.ToString(CultureInfo.InvariantCulture));
        }

        public void SetFmDeviation(double fmDeviationHz)
        {
            // Deviation is in hertz, while the phase version below takes degrees.
            SendCommand(":FM:DEV " + fmDeviationHz.ToString(CultureInfo.InvariantCulture));
        }

        public void EnablePm(bool enablePm)
        {
            if (enablePm)
            {
                // Same order as EnableFm: source first, then state on.
                SendCommand(":PM:SOUR INT");
                SendCommand(":PM:STAT 1");
            }
            else
            {
                SendCommand(":PM:STAT 0");
            }
        }

        public void SetPmWaveform(SignalFunctionE pmWavefrom)
        {
            SendCommand(":PM:INT:FUNC " + GetModulationShape(pmWavefrom));
        }

        public void SetPmFrequency(double pmFrequencyHz)
        {
            SendCommand(":PM:INT:FREQ " + pmFrequencyHz.ToString(CultureInfo.InvariantCulture));
        }

        public void SetPmDeviation(double pmDeviationDeg)
        {
            SendCommand(":PM:DEV " + pmDeviationDeg.ToString(CultureInfo.InvariantCulture));
        }

        public void SetTriggerSource(TriggerSourceE source)
        {
            if (!Connected)
                return;

            string sourceStr=source.ToString();
            // Other trigger sources are sent by their enum name; only Bus is rewritten.
            if (source == TriggerSourceE.Bus)
                sourceStr = "BUS";

            SendCommand("TRIGger:SOURce " + sourceStr);
        }

        public void SendTriggerCommand()
        {
            if (!Connected)
                return;

            SendCommand("TRIG");
        }

        /// <summary>
        /// Sets random noise function
        /// </summary>
        public void InitNoise()
        {
            SendCommand("FUNCtion NOISe");
        }

        /// <summary>
        /// Returns the amplitude actually sent after raising it to the minimum, or 0 when
        /// disconnected without sending.
        /// </summary>
        public double SetNoiseAmplitude(double amplitudePeakPeak)
        {
            if (!Connected)
                return 0;

            // put limits to instrument capabilities
            double minAmplitude = GetMinAmplitude();
            if (amplitudePeakPeak < minAmplitude)
                amplitudePeakPeak = minAmplitude;

            SendCommand(":VOLTage " + amplitudePeakPeak.ToString(CultureInfo.InvariantCulture));
            return amplitudePeakPeak;
        }

        public void SetNoiseBandwidth(double bandwidth)
        {
            if (!Connected)
                return;

            // The bandwidth command is sent only when Model starts with "335"; for other models
            // the call does nothing.
            if (Model.StartsWith("335"))
            {
                SendCommand("FUNCtion:NOISe:BANDwidth " + bandwidth.ToString(CultureInfo.InvariantCulture));
            }
        }

        public double GetMaxNoiseBandwidth()
        {
            if (!Connected)
                return 0;

            double maxBandWidth = 0;
            // Models not starting with "335" report a maximum of 0.
            if (Model.StartsWith("335"))
            {
                maxBandWidth = QueryDouble("Max Noise BWidth", "FUNCtion:NOISe:BANDwidth? MAX");
            }

            return maxBandWidth;
        }

        public void SetNoiseCrestFactor(VFCrestFactorE crestFactor)
        {
        }

        /// <summary>
        /// Enable the generator output
        /// </summary>
        /// <param name="enable"></param>
        public void SetOutput(bool enable)
        {
            // When the model value is "33120A" no output command is sent.
            if (m_model.Value == "33120A")
                return;

            if (enable)
                SendCommand(":OUTPut ON");
            else
                SendCommand(":OUTPut OFF");
        }

        public void SetOutputInversion(bool invert)
        {
            if (invert)
                SendCommand(":OUTPut:POLarity INVerted");
            else
                SendCommand(":OUTPut:POLarity NORMal");
        }

        /// <summary>
        /// Normal and complement outputs both map to the single output switch.
        /// </summary>
        public void SetOutputNormal(bool enable)
        {
            SetOutput(enable);
        }

        public void SetOutputComplement(bool enable)
        {
            SetOutput(enable);
        }

        public bool GetOutput()
        {
            if (!Connected)
                return false;

            string output = QueryString("OUTPut?");
            // Only an exact reply of "ON" or "1" counts as enabled; any other string returns
            // false.
            if (output == "ON" || output == "1")
                return true;

            return false;
        }

        public void SetTerminationLoad(double loadImpedanceInOhmIntoGnd)
        {
            // Loads above 1e9 ohms are sent as "INF"; for example 50 sends "OUTP:LOAD 50".
            if (loadImpedanceInOhmIntoGnd > 1e9)
            {
                SendCommand("OUTP:LOAD " + "INF");
            }
            else
            {
                SendCommand("OUTP:LOAD " + loadImpedanceInOhmIntoGnd.ToString(CultureInfo.InvariantCulture));
            }

        }
    }

    /// <summary>
    /// Member names double as command words in SetBurstMode, so renaming them changes what is sent.
    /// </summary>
    public enum BurstModeE
    {
        TRIGgered,
        GATed,
    }
}
