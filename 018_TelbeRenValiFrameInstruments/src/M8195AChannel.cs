/*
 * Drives one output channel of an M8195A arbitrary waveform generator by building SCPI strings
 * that embed the channel number and sending or querying them through the parent connection. Level
 * setters cache amplitude and offset locally, so high and low level changes are computed without a
 * query. Delay requests are split across a barrel shifter, a sample vector stage and the FIR
 * filter, all converted through the raster frequency. Waveform data is scaled to the parent's DAC
 * range and uploaded per segment, with segment ids tracked by the parent so each is defined once.
 */
using TelbeRen.ValiFrame.Logging;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VisaInstrument;
using TelbeRen.ValiFrame.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Numerics;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8195AChannel: VFVisaInstrumentChannel, IVFArbChannel, IVFStimulus, IVFInstrument, IVFNoise
    {        
        /// <summary>
        /// Last amplitude and offset sent through this object, never read back from the instrument;
        /// they start at 0 and are what SetHighLevel and SetLowLevel compute from.
        /// </summary>
        double m_Amplitude;
        double m_Offset;
        /// <summary>
        /// Converts sample vector delay between vectors and samples in SetDelay,
        /// SetSampleVectorDelay and GetMaxSampleVectorDelay.
        /// </summary>
        const int SamplesPerVector = 256;
        /// <summary>
        /// SendData splits byte uploads into chunks of at most this many samples.
        /// </summary>
        static readonly int MaxDataLength = 999999999; // Maximum number of samples sent in one block
        /// <summary>
        /// Lower limits of the barrel shifter and sample vector stages in seconds, used by
        /// GetMinDelay and by the range checks of the stage setters.
        /// </summary>
        static readonly double MinBarrelShifterDelay = 0;
        static readonly double MinSampleVectorDelay = 0;
        /// <summary>
        /// Selects how FIR delay is computed and sent; it changes only through SetFirFilterType and
        /// starts as USER without any command being sent.
        /// </summary>
        M8195AFirFilterTypeE m_CurrentFirFilterType = M8195AFirFilterTypeE.USER;
        /// <summary>
        /// Filled by ReadChannelsParameters and exposed by ChannelsParameters; null until the first
        /// read.
        /// </summary>
        List<VFsParameter> m_ChannelsParameters;

        /// <summary>
        /// isDuplicateChannel makes SetSegment, SetSubSegment, SetSegmentRepeated and DeleteSegment
        /// throw for this channel.
        /// </summary>
        public M8195AChannel(M8195A parent, int channel, bool isDuplicateChannel)
            : base(parent, channel)
        {
            Description = "Channel " + channel.ToString();
            IsDuplicateChannel = isDuplicateChannel;
        }

        public new M8195A Parent
        {
            get { return (M8195A)m_Parent; }
        }


        public bool IsDuplicateChannel { get; }

        /// <summary>
        /// A new ScpiParameter is built on each access, bound to this channel's
        /// :TRACE&lt;n&gt;:MMOD command with EXT passed as its third argument.
        /// </summary>
        IInstrumentParameter<M8195AMemorySourceE> SampleMemorySourceExternal
        {
            get
            {
                return new ScpiParameter<M8195AMemorySourceE>(Parent, ":TRACE" + m_Channel + ":MMOD", M8195AMemorySourceE.EXT);
            }
        }

        public bool IsSampleMemorySourceExternal()
        {
            return SampleMemorySourceExternal.Get() == M8195AMemorySourceE.EXT;
        }


        public void SetDacResolution()
        {
            throw new NotSupportedException();
        }



        /// <summary>
        /// When disconnected, returns the cached list, empty on the first call, without touching
        /// the instrument. Otherwise it saves amplitude, offset and termination, switches to 0.5
        /// amplitude, 0 offset and 0 termination for the :CHAR query, then restores the saved
        /// values. If the query or parsing throws, the temporary levels remain set.
        /// </summary>
        public List<VFsParameter> ReadChannelsParameters()
        {
            if (m_ChannelsParameters == null)
            {
                m_ChannelsParameters = new List<VFsParameter>();
            }

            if (!Connected)
            {
                return m_ChannelsParameters;
            }

            // save current amplitude, offset and termination
            var amplitude = GetAmplitude();
            var offset = GetOffset();
            var termination = GetTermination();

            // set amplitude and offset  to allowed values
            SetLevels(0.5, 0.0, 0.0);

             // Replaces the cache with the newly parsed list rather than adding to it.
             var parameters = QueryString(":CHAR" + m_Channel + "?");
             m_ChannelsParameters = ConvertChannelParameterString(parameters);

            // restore amplitude, offset and termination to saved values
            SetLevels(amplitude, offset, termination);

            return m_ChannelsParameters;
        }

        /// <summary>
        /// Parses the :CHAR reply as frequency, gain, phase triplets into a map from frequency to a
        /// complex response, with gain as magnitude and phase taken as radians. Example:
        /// "1e9,0.9,0.1" gives key 1e9 with magnitude 0.9 and angle 0.1. Disconnected returns an
        /// empty map, and a repeated frequency throws from Dictionary.Add.
        /// </summary>
        public Dictionary<double, Complex> GetChannelParameters()
        {
            var ret = new Dictionary<double, Complex>();

            if (!Connected)
            {
                return ret;
            }

            // Only the outer quotes are stripped here; the last field is trimmed again below so a
            // trailing line ending or quote does not break double.Parse.
            var trimmed = QueryString(":CHAR" + m_Channel + "?").Trim('"');
            var splitted = trimmed.Split(',');

            // A reply whose field count is not a multiple of three throws IndexOutOfRangeException
            // on the final partial triplet.
            for (int i = 0; i < splitted.Length; i += 3)
            {
                var frequency = double.Parse(splitted[i]);
                var gain = double.Parse(splitted[i + 1]);
                var phase = double.Parse(splitted[i + 2].Trim(new char[] { '\n', '\r', '"' }));

                ret.Add(frequency, Complex.FromPolarCoordinates(gain, phase));
            }

            return ret;
        }

        /// <summary>
        /// Reads a comma-separated correction file into a map from frequency to the inverse of the
        /// listed response, with gain in dB and phase in degrees. Both are converted before
        /// inversion. Example: -6 dB and 90 degrees give magnitude about 0.501 and angle pi/2, so
        /// the stored value has magnitude about 1.995 and angle -pi/2.
        /// </summary>
        public Dictionary<double, Complex> GetInSystemCalibration(string filename)
        {
            var lines = File.ReadAllLines(filename);
            var ret = new Dictionary<double, Complex>();

            foreach (var line in lines)
            {
                var splitted = line.Trim('"').Split(',');
                var freq = double.Parse(splitted[0]);
                double gain, phase;

                // Load correction file assuming following order
                // baseFrequency  correctionGainCh1 correctionGainCh2 correctionPhaseCh1 correctionPhaseCh2
                if (splitted.Length > m_Channel * 2)
                {
                    gain = double.Parse(splitted[m_Channel * 2 - 1]);
                    phase = double.Parse(splitted[m_Channel * 2].Trim(new char[] { '\n', '\r', '"' }));
                }
                // Load correction file assuming following order
                // baseFrequency  correctionGainCh1 correctionPhaseCh1
                else
                {
                    gain = double.Parse(splitted[m_Channel - 1]);
                    phase = double.Parse(splitted[m_Channel].Trim(new char[] { '\n', '\r', '"' }));
                }

                // Converts gain from dB to linear magnitude and phase from degrees to radians.
                // Example: 20 dB gives 10 and 180 degrees gives pi.
                gain = Math.Pow(10, gain / 20);
                phase = phase * Math.PI / 180;

                var response = Complex.FromPolarCoordinates(gain, phase);

                ret.Add(freq, Complex.Reciprocal(response));
            }

            return ret;
        }

        /// <summary>
        /// Builds two-port parameters from gain and phase triplets: entries [0,1] and [1,0] both
        /// hold the response, with the real part gain·cos(phase) in Sr and the imaginary part
        /// gain·sin(phase) in Si, and the diagonal is 0. Example: gain 1 and phase 0 give
        /// off-diagonal Sr 1 and Si 0.
        /// </summary>
        public static List<VFsParameter> ConvertChannelParameterString(string sparams)
        {
            var ret = new List<VFsParameter>();
            sparams = sparams.Trim('"');
            var splitted = sparams.Split(',');

            for (int i = 0; i < splitted.Length; i += 3)
            {
                var gain = double.Parse(splitted[i + 1]);
                var phase = double.Parse(splitted[i + 2].Trim(new char[] { '\n', '\r', '"' }));


                VFsParameter parameter = new VFsParameter
                {
                    Frequency = double.Parse(splitted[i]),
                    Si = new double[,] { { 0, gain * Math.Sin(phase) }, { gain * Math.Sin(phase), 0 } },
                    Sr = new double[,] { { 0, gain * Math.Cos(phase) }, { gain * Math.Cos(phase), 0 } }
                };

                ret.Add(parameter);
            }

            return ret;
        }


        /// <summary>
        /// Returns an array copy of the cache, or an empty array before the first read.
        /// </summary>
        public VFsParameter[] ChannelsParameters
        {
            get
            {
                return m_ChannelsParameters == null ? new VFsParameter[] { } : m_ChannelsParameters.ToArray();
            }
        }


        /// <summary>
        /// Each limit query appends MAX or MIN to the query form of the matching per-channel
        /// command.
        /// </summary>
        public double GetMaxOffset()
        {
            return QueryDouble("Max Offset", ":VOLT" + m_Channel + ":OFFS? MAX");
        }

        public double GetMinOffset()
        {
            return QueryDouble("Min Offset", ":VOLT" + m_Channel + ":OFFS? MIN");
        }

        public double GetMaxAmplitude()
        {
            return QueryDouble("Max Amplitude", ":VOLT" + m_Channel + ":AMPL? MAX");
        }

        public double GetMinAmplitude()
        {
            return QueryDouble("Min Amplitude", ":VOLT" + m_Channel + ":AMPL? MIN");
        }

        public double GetTermination()
        {
            return QueryDouble("DC Termination Amplitude", ":VOLT" + m_Channel + ":TERM?");
        }

        public double GetMaxTermination()
        {
            return QueryDouble("Maximal DC Termination Amplitude", ":VOLT" + m_Channel + ":TERM? MAX");
        }

        public double GetMinTermination()
        {
            return QueryDouble("Minimum DC Termination Amplitude", ":VOLT" + m_Channel + ":TERM? MIN");
        }

        public void SetTermination(double dcTermAmplitude)
        {
            SendCommand(":VOLT" + m_Channel + ":TERM " + dcTermAmplitude);
        }

        /// <summary>
        /// The frequency limits, setter and getter use :FREQ:RAST, which carries no channel number,
        /// unlike the level commands.
        /// </summary>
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

        /// <summary>
        /// Returns 1 MHz when disconnected, so conversions that divide by the frequency get a
        /// nonzero value offline.
        /// </summary>
        public double GetFrequency()
        {
            if (!Connected)
            {
                return 1000000.0;
            }

            return QueryDouble("Frequency", ":FREQ:RAST?");
        }

        /// <summary>
        /// Also caches the value for SetHighLevel and SetLowLevel.
        /// </summary>
        public void SetAmplitude(double amplitude)
        {
            SendCommand(":VOLT" + m_Channel + ":AMPL " + amplitude);
            m_Amplitude = amplitude;
        }

        public double GetAmplitude()
        {
            return QueryDouble("Amplitude", ":VOLT" + m_Channel + ":AMPL?");
        }

        public void SetOffset(double offset)
        {
            SendCommand(":VOLT" + m_Channel + ":OFFS " + offset);
            m_Offset = offset;
        }

        public double GetOffset()
        {
            return QueryDouble("Offset", ":VOLT" + m_Channel + ":OFFS?");
        }

        /// <summary>
        /// Sends amplitude and offset as one semicolon-chained command and caches both. Because
        /// this hides the base SetLevels with new, a call through a base-typed reference runs the
        /// base method and leaves the cache unchanged.
        /// </summary>
        public new void SetLevels(double amplitude, double offset)
        {
            SendCommand(":VOLT" + m_Channel + " " + amplitude + ";:VOLT" + m_Channel + ":OFFS " + offset);

            m_Amplitude = amplitude;
            m_Offset = offset;
        }

        /// <summary>
        /// Chains amplitude, offset and termination in one command, but caches only amplitude and
        /// offset.
        /// </summary>
        public void SetLevels(double amplitude, double offset, double termination)
        {
            SendCommand(":VOLT" + m_Channel + " " + amplitude + ";:VOLT" + m_Channel + ":OFFS " + offset + ";:VOLT" + m_Channel + ":TERM " + termination);
            m_Amplitude = amplitude;
            m_Offset = offset;
        }

        /// <summary>
        /// Keeps the cached low level fixed and moves the high level. Example: amplitude 1 and
        /// offset 0 give low -0.5, so SetHighLevel(1.5) sends amplitude 2 and offset 0.5.
        /// </summary>
        public void SetHighLevel(double voltage)
        {
            double low_level = m_Offset - (m_Amplitude / 2);
            SetLevels(voltage - low_level, ((voltage + low_level) / 2));
            return;
        }

        /// <summary>
        /// Both level getters query the instrument instead of deriving the value from the cached
        /// amplitude and offset.
        /// </summary>
        public double GetHighLevel()
        {
            return QueryDouble("High Level", "VOLT" + m_Channel + ":HIGH?");
        }

        public double GetLowLevel()
        {
            return QueryDouble("Low Level", "VOLT" + m_Channel + ":LOW?");
        }

        /// <summary>
        /// Checks this channel's bit in the questionable voltage condition register, where channel
        /// n uses bit n-1. A set bit counts only if it is still set after a 0.5 s wait, so a brief
        /// trip returns false; disconnected always returns false.
        /// </summary>
        public bool GetOutputProtectionState()
        {
            if (!Connected)
            {
                return false;
            }

            var mask = 1 << (m_Channel - 1);

            if ((QueryInt("Output Protection Status", ":STAT:QUES:VOLT:COND?") & mask) == 0)
            {
                return false;
            }

            // Report error only after 0.5s
            System.Threading.Thread.Sleep(500);
            QueryInt("Output Protection Status", ":STAT:QUES:VOLT:COND?");
            if ((QueryInt("Output Protection Status", ":STAT:QUES:VOLT:COND?") & mask) != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Mirror of SetHighLevel that keeps the cached high level fixed. Example: amplitude 1 and
        /// offset 0 give high 0.5, so SetLowLevel(-1.5) sends amplitude 2 and offset -0.5.
        /// </summary>
        public void SetLowLevel(double voltage)
        {
            double high_level = m_Offset + (m_Amplitude / 2);
            SetLevels(high_level - voltage, ((voltage + high_level) / 2));
            return;
        }

        public void SetOutput(bool enable)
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

        public bool ForceAmplitudeToZeroMode
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public void SetAmplifierMode(ArbChAmplifierModeE mode)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The type is cached before the command is sent, so later delay calculations use it even
        /// if sending throws. The command path includes the parent's sample-rate-divider subsystem
        /// name, and the member name, for example USER, is sent as the argument.
        /// </summary>
        public void SetFirFilterType(M8195AFirFilterTypeE filterType)
        {
            m_CurrentFirFilterType = filterType;
            string baseCommand = ":OUTP" + m_Channel + ":FILT:" + Parent.GetSampleRateDividerSubSystemName() + ":TYPe";
            SendCommand(baseCommand + " " + m_CurrentFirFilterType.ToString());
        }

        /// <summary>
        /// Accepts scale in the interval (0, 1]: 0 and negatives throw, while 1 is allowed.
        /// </summary>
        public void SetFirFilterScale(double scale)
        {
            if (scale <= 0 || scale > 1)
            {
                throw new VFInstrumentArgumentOutOfRangeException("FIR filter scale is not valid. Scale range is between 0 and 1");
            }
            else
            {
                string baseCommand = ":OUTP" + m_Channel + ":FILT:" + Parent.GetSampleRateDividerSubSystemName() + ":SCALe";
                SendCommand(baseCommand + " " + scale);
            }
        }

        /// <summary>
        /// Sets the delay of the output signal.
        /// <para>Delay is achieved using barrel shifter, sample vector delay and FIR filter functionalities.</para>
        /// </summary>
        /// <param name="seconds">Delay in seconds</param>
        public void SetDelay(double seconds)
        {
            var frequency = GetFrequency();
            if (frequency <= 0)
            {
                throw new VFInstrumentException("Frequency query returned invalid value");
            }
            // All further work is in samples at the raster frequency. Example at 64 GSa/s: 10 ps
            // is 0.64 samples.
            var delayInSamples = seconds * frequency;

            // Multiplying both limits by frequency is the same as comparing seconds directly. The
            // minimum is negative because the FIR stage can shift in both directions.
            if (delayInSamples < GetMinDelay() * frequency || delayInSamples > GetMaxDelay() * frequency)
            {
                var desiredDelay = Math.Floor(seconds * 1e12);
                var maximumDelay = Math.Floor(GetMaxDelay() * 1e12);
                var minimumDelay = Math.Floor(GetMinDelay() * 1e12);
                throw new VFInstrumentArgumentOutOfRangeException("Required delay amount (" + desiredDelay + " ps) cannot be set using hardware delaying functionality! " +
                    "Current settings allow a maximum of ±" + maximumDelay + " ps and a minimum of " + minimumDelay + " ps.");
            }

            // Splits the delay into a fractional part for the FIR filter and whole samples for the
            // barrel shifter and sample vector stages. Example: 300.25 samples give 0.25 for the
            // FIR filter and 300 whole samples.
            var firDelayInSamples = VFMath.Frac(delayInSamples);
            var wholeSamples = Convert.ToInt32(Math.Floor(delayInSamples));
            var sampleVectorDelayInVectors = 0;
            var minBarrelShifterDelayInSamples = Convert.ToInt32(MinBarrelShifterDelay * frequency);
            var maxBarrelShifterDelayInSamples = Convert.ToInt32(GetMaxBarrelShifterDelay() * frequency);

            // Whole samples below the barrel shifter minimum of 0, which occurs for negative
            // delays, move into the FIR part as a negative shift. Example: a floor of -1 lowers
            // the FIR part by 1 sample and gives the barrel shifter 0.
            if (wholeSamples < minBarrelShifterDelayInSamples)
            {
                firDelayInSamples -= minBarrelShifterDelayInSamples - wholeSamples;
                wholeSamples = minBarrelShifterDelayInSamples;
            }
            else if (wholeSamples > maxBarrelShifterDelayInSamples)
            {
                // Past the barrel shifter range, DC duplicate mode has no sample vector stage, so
                // the whole excess goes to the FIR filter. Other modes first take whole 256-sample
                // vectors, capped at the parent's maximum, and any remainder still above the
                // barrel shifter range goes to the FIR filter.
                if (Parent.GetChannelMode() == M8195AChannelModeE.DCDuplicate)
                {
                    sampleVectorDelayInVectors = 0; // No sample vector delay in DC duplicate mode
                    firDelayInSamples += wholeSamples - maxBarrelShifterDelayInSamples;
                    wholeSamples = maxBarrelShifterDelayInSamples;
                }
                else
                {
                    // Example: 700 whole samples give 2 vectors (512 samples), leaving 188 samples
                    // for the barrel shifter.
                    sampleVectorDelayInVectors = Convert.ToInt32(Math.Floor(wholeSamples / Convert.ToDouble(SamplesPerVector)));
                    if (sampleVectorDelayInVectors > Parent.MaximumSampleVectorDelayInVectors)
                    {
                        sampleVectorDelayInVectors = Parent.MaximumSampleVectorDelayInVectors;
                    }
                    wholeSamples -= sampleVectorDelayInVectors * SamplesPerVector;
                    if (wholeSamples > maxBarrelShifterDelayInSamples)
                    {
                        firDelayInSamples += wholeSamples - maxBarrelShifterDelayInSamples;
                        wholeSamples = maxBarrelShifterDelayInSamples;
                    }
                }
            }
            // Stages are sent in this order, so if a later one throws, the earlier ones keep their
            // new values. The barrel shifter and sample vector setters recheck their own ranges;
            // the FIR path checks its range only for the USER type.
            SetBarrelShifterDelay(wholeSamples);
            SetFirFilterDelay(firDelayInSamples);
            SetSampleVectorDelay(sampleVectorDelayInVectors);
        }

        /// <summary>
        /// Gets the maximum delay that can be set with <see cref="SetDelay(double)"/>.
        /// </summary>
        /// <returns>Maximum delay in seconds</returns>
        public double GetMaxDelay()
        {
            var barrelShifterDelay = GetMaxBarrelShifterDelay();
            var firFilterDelay = GetMaxFirFilterDelay();
            // DC duplicate mode contributes no sample vector delay, matching how SetDelay
            // distributes the excess.
            var sampleVectorDelay = Parent.GetChannelMode() == M8195AChannelModeE.DCDuplicate ? 0 : GetMaxSampleVectorDelay();
            return barrelShifterDelay + firFilterDelay + sampleVectorDelay;
        }

        /// <summary>
        /// Gets the minimum delay that can be set with <see cref="SetDelay(double)"/>.
        /// </summary>
        /// <returns>Minimum delay in seconds</returns>
        public double GetMinDelay()
        {
            var barrelShifterDelay = MinBarrelShifterDelay;
            var firFilterDelay = GetMinFirFilterDelay();
            var sampleVectorDelay = Parent.GetChannelMode() == M8195AChannelModeE.DCDuplicate ? 0 : MinSampleVectorDelay;
            return barrelShifterDelay + firFilterDelay + sampleVectorDelay;
        }

          /// <summary>
          /// Converts the parent's barrel shifter limit from samples to seconds and throws on a
          /// non-positive frequency.
          /// </summary>
          private double GetMaxBarrelShifterDelay()
        {
            // Frequency is required in order to convert sample count to delay amount
            var frequency = GetFrequency();
            if (frequency <= 0)
            {
                throw new VFInstrumentException("Frequency query returned invalid value");
            }

            return Parent.MaximumBarrelShifterSampleDelayInSamples / frequency;
        }

        private double GetMaxFirFilterDelay()
        {
            // Frequency is required in order to convert sample count to delay amount
            var frequency = GetFrequency();
            if (frequency <= 0)
            {
                throw new VFInstrumentException("Frequency query returned invalid value");
            }

            double firFilterDelay;
            // USER filters derive the limit from the tap count, and other types use a fixed
            // constant times the sample rate divider. Example: divider 1 gives 16 taps, so 8
            // samples, which is 125 ps at 64 GSa/s.
            if (m_CurrentFirFilterType == M8195AFirFilterTypeE.USER)
            {
                firFilterDelay = GetUserDefinedFirFilterCoefficientsFirTapCount() / frequency;

                // Only half of the filter coefficients can be used to shift the filter response
                firFilterDelay /= 2.0;
            }
            else
            {
                firFilterDelay = Parent.AwgParameter.SampleRateDivider * 5e-11;
            }
            return firFilterDelay;
        }

        /// <summary>
        /// Symmetric with the maximum, so the FIR stage can shift earlier as far as it can shift
        /// later.
        /// </summary>
        private double GetMinFirFilterDelay()
        {
            return -GetMaxFirFilterDelay();
        }

        /// <summary>
        /// Maximum vector count times 256 samples per vector, converted to seconds.
        /// </summary>
        private double GetMaxSampleVectorDelay()
        {
            // Frequency is required in order to convert sample count to delay amount
            var frequency = GetFrequency();
            if (frequency <= 0)
            {
                throw new VFInstrumentException("Frequency query returned invalid value");
            }

            return Parent.MaximumSampleVectorDelayInVectors * SamplesPerVector / frequency;
        }

        /// <summary>
        /// Converts samples back to seconds. USER filters get the full coefficient list appended to
        /// the filter command; other types get a :DEL value with an s unit.
        /// </summary>
        private void SetFirFilterDelay(double delayInSamples)
        {
            var frequency = GetFrequency();
            var seconds = delayInSamples / frequency;
            string baseCommand = ":OUTP" + m_Channel + ":FILT:" + Parent.GetSampleRateDividerSubSystemName();

            if (m_CurrentFirFilterType == M8195AFirFilterTypeE.USER)
            {
                var coefficientString = GetUserDefinedFirFilterCoefficients(seconds);
                baseCommand += " " + coefficientString;
            }
            else
            {
                baseCommand += ":DEL " + seconds + "s";
            }
            SendCommand(baseCommand);
        }

        /// <summary>
        /// Sends the whole-sample count to this channel's :ARM:SDEL after rechecking it against the
        /// barrel shifter maximum.
        /// </summary>
        private void SetBarrelShifterDelay(int delayInSamples)
        {
            // Frequency is required in order to convert delay amount to sample count
            var frequency = GetFrequency();
            if ((delayInSamples > GetMaxBarrelShifterDelay() * frequency) || (MinBarrelShifterDelay * frequency < 0))
            {
                var maximumDelay = Math.Floor(GetMaxBarrelShifterDelay() * 1e12);
                var desiredDelay = Math.Floor((delayInSamples / frequency) * 1e12);
                throw new VFInstrumentArgumentOutOfRangeException("Required delay amount (" + desiredDelay + " ps) cannot be set using the barrel shifter " +
                    "functionality! Current settings allow a maximum of ±" + maximumDelay + " ps and a minimum of 0 ps.");
            }
            SendCommand(":ARM:SDEL" + m_Channel + " " + delayInSamples);
        }

        /// <summary>
        /// Takes a count of vectors: the range check multiplies it by 256 to compare in samples,
        /// while the command itself sends the vector count.
        /// </summary>
        internal void SetSampleVectorDelay(int delayInVectors)
        {
            // Frequency is required in order to convert delay amount to sample count
            var frequency = GetFrequency();
            var delayInSamples = delayInVectors * SamplesPerVector;
            if ((delayInSamples > GetMaxSampleVectorDelay() * frequency) || (MinSampleVectorDelay * frequency < 0))
            {
                var maximumDelay = Math.Floor(GetMaxSampleVectorDelay() * 1e12);
                var desiredDelay = Math.Floor((delayInSamples / frequency) * 1e12);
                throw new VFInstrumentArgumentOutOfRangeException("Required delay amount (" + desiredDelay + " ps) cannot be set using the sample vector " +
                    "delay functionality! Current settings allow a maximum of ±" + maximumDelay + " ps and a minimum of 0 ps.");
            }
            SendCommand(":NONofficial:ARM:SVDelay" + m_Channel + " " + delayInVectors);
        }

        /// <summary>
        /// Returns coefficient string required to delay Gaussian output sequence by given seconds.
        /// </summary>
        /// <param name="seconds">Delay amount of the filter response in seconds</param>
        private string GetUserDefinedFirFilterCoefficients(double seconds)
        {
            // Skew is the delay in samples with the sign flipped, checked against the window of 0
            // to tapCount around the integer half point. Example: 16 taps give half point 8, so a
            // 2-sample delay gives 8 - 2 = 6 and passes, while 9 samples give -1 and throw.
            var skew = -GetFrequency() * seconds;
            var tapCount = GetUserDefinedFirFilterCoefficientsFirTapCount();
            var halfPoint = tapCount / 2;

            if (halfPoint + skew > tapCount || halfPoint + skew < 0)
            {
                var maximumDelay = Math.Floor(GetMaxFirFilterDelay() * 1e12);
                var desiredDelay = Math.Floor(seconds * 1e12);
                throw new VFInstrumentArgumentOutOfRangeException("Required delay amount (" + desiredDelay + " ps) cannot be set using the FIR filter functionality!" +
                    " Current settings allow a maximum of ±" + maximumDelay + " ps.");
            }

            var filter = new SkewFilter();
            filter.SetParameter("Sigma", 1);
            filter.SetParameter("Time Interval", tapCount / 2.0);
            filter.SetParameter("Skew", skew);
            filter.SetParameter("Normalize", 0); // This is because we do this in output scaling
            var points = filter.FilterPoints;
            var accumulators = new float[4];

            // Accumulate every 4th filter coefficient to reduce floating point
            // summation errors.
            for (int i = 0; i < points.Length - 3; i += 4)
            {
                // Each accumulator collects the points at one position modulo 4, and the loop
                // covers only full groups of four.
                accumulators[0] += points[i];
                accumulators[1] += points[i + 1];
                accumulators[2] += points[i + 2];
                accumulators[3] += points[i + 3];
            }

            // Normalize filter coefficients so that output levels bounds
            // are respected.
            var sum = 0.0f;
            // With 2 channels the divisor is the larger of accumulators 0+1 and 2+3. With 4
            // channels it is the largest single accumulator, never below the prepended 0, and
            // otherwise it is the total of all four. Example: accumulators 1, 2, 3, 4 give 7, 4
            // and 10.
            switch (Parent.NumberOfChannels)
            {
                case 2:
                    sum = Math.Max(accumulators[0] + accumulators[1], accumulators[2] + accumulators[3]);
                    break;
                case 4:
                    sum = accumulators.Prepend(sum).Max();
                    break;
                default:
                    sum = accumulators[0] + accumulators[1] + accumulators[2] + accumulators[3];
                    break;
            }

            for (int i = 0; i < points.Length; i++)
            {
                points[i] /= sum;
            }

            // Joins the normalised coefficients into one comma-separated list, the form appended
            // to the filter command.
            var resultString = points[0].ToString(System.Globalization.CultureInfo.CurrentCulture);
            for (int i = 1; i < points.Length; i++)
            {
                resultString += "," + points[i];
            }

            return resultString;
        }

        /// <summary>
        /// Example: divider 2 gives 32 taps.
        /// </summary>
        private int GetUserDefinedFirFilterCoefficientsFirTapCount()
        {
            return 16 * Parent.AwgParameter.SampleRateDivider;
        }

        /// <summary>
        /// Gets the delay of the output signal.
        /// <para>The delay is the sum of the FIR filter delay and the barrel shifter delay.</para>
        /// </summary>
        public double GetDelay()
        {
            if (!Connected)
            {
                return 0.0;
            }

            if (m_CurrentFirFilterType == M8195AFirFilterTypeE.USER)
            {
                throw new NotImplementedException("Returning current delay amount while using user-defined Fir filter is currently not supported");
            }

            var firFilterDelay = QueryDouble("FIR delay", ":OUTP" + m_Channel + ":FILT:" + Parent.GetSampleRateDividerSubSystemName() + ":DEL?");
            // The barrel shifter reply is a sample count, converted to seconds by the raster
            // frequency. The sample vector stage set by SetDelay is not added in.
            var barrelShifterDelay = QueryDouble("Barrel shifter delay", ":ARM:SDEL" + m_Channel + "?") / GetFrequency();
            return firFilterDelay + barrelShifterDelay;
        }

        /// <summary>
        /// Outputs are switched as a pair through SetOutput; both single-ended setters always
        /// throw.
        /// </summary>
        public void SetOutputNormal(bool enable)
        {
            throw new NotSupportedException("Not supported. Outputs can be enabled/disabled only differentially");
        }

        public void SetOutputComplement(bool enable)
        {
            throw new NotSupportedException("Not supported. Outputs can be enabled/disabled only differentially");
        }

        public bool GetOutput()
        {
            return QueryBool("Output State", ":OUTP" + m_Channel + "?");
        }

        /// <summary>
        /// Reads the same :OUTP&lt;n&gt; state as GetOutput, since the pair is switched together.
        /// </summary>
        public bool GetComplementOutput()
        {
            return QueryBool("Comp. Output State", ":OUTP" + m_Channel + "?");
        }

        public void ForceTrigger()
        {
            SendCommand(":TRIG:BEG" + m_Channel);
        }

        /// <summary>
        /// Channel 1 is judged by bit 0 of the frequency condition register and every other channel
        /// by bit 1. A clear bit means OK, and a disconnected channel reports OK.
        /// </summary>
        public bool IsFrequencyOk()
        {
            if (!Connected)
            {
                return true;
            }

            int value = QueryInt("Sequence Status", ":STAT:QUES:FREQ:COND?");
            bool ok;
            if (m_Channel == 1)
            {
                ok = (value & 0x01) == 0;
            }
            else
            {
                ok = (value & 0x02) == 0;
            }

            return ok;
        }

        /// <summary>
        /// Example: bit 20 set with bit 19 clear gives 0x2 after the shift and mask, which counts
        /// as running; bit 19 alone or both bits give false.
        /// </summary>
        public bool IsRunning()
        {
            // Running state is given by bits 19 and 20 of the sequence state flags
            return ((QueryInt("Sequence State", ":STAB" + m_Channel + ":SEQ:STAT?") >> 19) & 0x3) == 0x2;
        }

        #region Setting Upload Sequence and setting up output from AWG ######################################################################

        public void SetInterpolation(bool enable)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Implementation of IVFNoise ###################################################################################################

        public void SetNoiseCrestFactor(VFCrestFactorE crestFactor)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Implementation of IVFArbChannel ######################################################################################################

        /// <summary>
        /// Defines the segment and writes its data including markers
        /// </summary>
        public void SetSegment(int id, int length, int markerPos, int markerLength, float[] data)
        {
            if (data == null)
            {
                throw new VFInstrumentException("No data to send!");
            }

            if (IsDuplicateChannel)
            {
                throw new VFInstrumentCommandNotSupportedException("Cannot set segments to duplicated channels while M8195A is in duplicate mode. Channel 3 and 4 are duplicates of 1 and 2!");
            }

            // Defines the segment, skipped if the parent already tracks the id, then writes all
            // data at offset 0.
            DefineSegment(id, length);
            SetSubSegment(id, 0, markerPos, markerLength, data); 
        }

        /// <summary>
        /// The id registry belongs to the parent, so an id defined through one channel is skipped
        /// on another, and the length argument is ignored for an id already tracked.
        /// </summary>
        public void DefineSegment(int segmentId, int length)
        {
            // If segment already defined, no need to define it again
            if (Parent.SegmentIdIsDefined(segmentId))
            {
                return;
            }

            SendCommand(":TRAC" + m_Channel + ":DEF " + segmentId.ToString() + "," + length);
            Parent.AddSegmentIdDefinition(segmentId);
        }

        public void SetSubSegment(int id, int offset, int markerPos, int markerLength, float[] data)
        {
            if (IsDuplicateChannel)
            {
                throw new VFInstrumentCommandNotSupportedException("Cannot set segments to duplicated channels while M8195A is in duplicate mode. Channel 3 and 4 are duplicates of 1 and 2!");
            }

            // MARKer mode, and DCMarker mode on channel 1, upload 16-bit words with the sample in
            // the upper byte and the marker bits in the lower byte. All other cases upload one
            // byte per sample.
            if (Parent.ChannelMode == M8195AChannelModeE.MARKer ||
                (Parent.ChannelMode == M8195AChannelModeE.DCMarker && m_Channel == 1))
            {
                if (data.Length > MaxDataLength)
                {
                    VFLogger.Instance.Critical("Sending a data of size " + data.Length + " with markers will result in error. Upgrade this method to split the data in chunks of maximum 999,999,999 samples");
                }

                int min = Parent.AwgParameter.MinDacValue;
                int max = Parent.AwgParameter.MaxDacValue;
                short[] ba = new short[data.Length];
                for (int i = 0; i < data.Length; i++)
                {
                    // Samples are fractions of full scale: each is multiplied by the maximum DAC
                    // value, truncated toward zero and clamped to min..max. Example with a range
                    // of -128..127: 0.5 gives 63, and -1.2 gives -152, clamped to -128.
                    int curDacValue = (int)(data[i] * max);

                    if (curDacValue < min)
                    {
                        curDacValue = min;
                    }
                    else if (curDacValue > max)
                    {
                        curDacValue = max;
                    }

                    // Example: -1 masks to 0xFF and becomes 0xFF00 in the word.
                    ba[i] = (short)((curDacValue & 0xFF) << 8); // Lower 8 bits are used for the marker bits
                }

                // Set the marker bits if needed...
                if ((markerPos + markerLength) > offset)
                {
                    int shift = (markerPos - offset);
                    for (int j = shift; j < (shift + markerLength) && j < ba.Length; j++)
                    {
                        if (j >= 0)
                        {
                            ba[j] |= 3; // Mark both marker bits (1 and 2 (second bit is considered to be input/output state marker))
                        }
                    }
                }

                if (data.Length > MaxDataLength)
                {
                    VFLogger.Instance.Critical("Sending a data of size " + data.Length + " with markers will result in error. Upgrade this method to split the data in chunks of maximum 999,999,999 samples");
                }
                // The marker words go out as one block, with no chunking.
                SendBlock(":TRAC" + m_Channel + ":DATA " + id + ", " + offset + ", ", ba);
            }
            else
            {
                var min = Parent.AwgParameter.MinDacValue;
                var max = Parent.AwgParameter.MaxDacValue;
                byte[] ba = new byte[data.Length];
                for (int i = 0; i < data.Length; i++)
                {
                    int curDacValue = (int)(data[i] * max);

                    if (curDacValue < min)
                    {
                        curDacValue = min;
                    }
                    else if (curDacValue > max)
                    {
                        curDacValue = max;
                    }

                    ba[i] = (byte)(curDacValue & 0xFF);
                }

                // Byte data goes through SendData, which splits it into MaxDataLength chunks.
                SendData(id, offset, ba);
            }
        }

        /// <summary>
        /// Each pass sends up to MaxDataLength bytes at the current offset and advances the offset
        /// by what was sent. An empty array still sends one empty block, because the do-while body
        /// runs before the test.
        /// </summary>
        private void SendData(int id, int offset, byte[] bData)
        {
            bool comeAgain;
            do
            {
                var bDataLimitedLength = bData.Take(MaxDataLength).ToArray();

                SendBlock(":TRAC" + m_Channel + ":DATA " + id + ", " + offset + ", ", bDataLimitedLength);

                offset += bDataLimitedLength.Length;

                bData = bData.Skip(MaxDataLength).ToArray();
                comeAgain = bData.Length > 0;
            }
            while (comeAgain);
        }

        /// <summary>
        /// Defines a segment holding data repeated repetition times and uploads it as subsegments
        /// whose length is a multiple of the parent's granularity, plus one shorter tail. A
        /// repetition below 1 becomes the smallest count that makes the total a multiple of the
        /// granularity. Example: 100 samples with granularity 64 give LCM 1600, so 16 repetitions.
        /// </summary>
        public void SetSegmentRepeated(int id, int markerPos, int markerLength, float[] data, int repetition)
        {
            if (data == null)
            {
                throw new VFInstrumentException("No data to send!");
            }

            if (IsDuplicateChannel)
            {
                throw new VFInstrumentCommandNotSupportedException("Cannot set segments to duplicated channels while M8195A is in duplicate mode. Channel 3 and 4 are duplicates of 1 and 2!");
            }


            var dataLen = data.Length;
            if (repetition < 1)
            {
                repetition = VFMath.LeastCommonMultiple(dataLen, Parent.AwgParameter.SubsegmentGranularity) / dataLen;
            }

            // Define (total length of all segments, including repetitions)
            if (!Parent.SegmentIdIsDefined(id))
            {
                // The total size is sent only when the parent does not already track the id; an
                // existing definition keeps its size.
                SendCommand(":TRAC" + m_Channel + ":DEF " + id + "," + (dataLen * repetition));
                Parent.AddSegmentIdDefinition(id);
            }

            // convert to subsegment in order to have subsegment granularity when repetition exceeds 512 millions of points
            var subsegmentLength = dataLen - (dataLen % Parent.AwgParameter.SubsegmentGranularity);
            // The subsegment length is dataLen rounded down to the granularity, or one granularity
            // when the pattern is shorter. Example: 100 samples with granularity 64 give 64, and
            // so do 40 samples.
            if (subsegmentLength <= 0)
            {
                subsegmentLength = Parent.AwgParameter.SubsegmentGranularity;
            }


            // Computed in long so that dataLen times repetition cannot overflow int. Example: 100
            // × 16 = 1600 divided by 64 gives 25 whole subsegments.
            var wholeSubsegments = Convert.ToInt64(dataLen) * repetition / subsegmentLength;  // number of whole subsegments

            var subsegmentDataIndex = 0;
            var subsegmentOffset = 0;

            var subsegmentData = new float[subsegmentLength];
            // Subsegments are filled by walking the pattern cyclically, with the index carried
            // over between them. Example: with a 100-sample pattern, the second 64-sample
            // subsegment starts at index 64 and wraps to 0 after 36 samples.
            for (var subsegmentIndex = 0; subsegmentIndex < wholeSubsegments; subsegmentIndex++)
            {
                var i = 0;
                while (i < subsegmentLength)
                {
                    if (subsegmentDataIndex >= dataLen)
                    {
                        subsegmentDataIndex = 0; // Repeat pattern if necessary
                    }

                    subsegmentData[i] = data[subsegmentDataIndex];

                    i++;
                    subsegmentDataIndex++;
                }

                SetSubSegment(id, subsegmentOffset, markerPos, markerLength, subsegmentData);
                subsegmentOffset += subsegmentLength;
            }

            // Repeat the rest of the pattern that doesn't fit into subsegment granularity
            subsegmentData = new float[Convert.ToInt32(Convert.ToInt64(dataLen) * repetition - Convert.ToInt64(subsegmentLength) * wholeSubsegments)];
            // The tail is the total minus the whole subsegments and is copied from the end of the
            // pattern. Because the total is a whole number of patterns, this continues the cyclic
            // walk. Example: 100 × 3 = 300 with 64-sample subsegments gives 256 samples in four
            // subsegments and a 44-sample tail from indices 56 to 99.
            if (subsegmentData.Length > 0)
            {
                subsegmentDataIndex = dataLen - subsegmentData.Length;
                for (int i = 0; i < subsegmentData.Length; i++)
                {
                    subsegmentData[i] = data[subsegmentDataIndex + i];
                }

                SetSubSegment(id, subsegmentOffset, markerPos, markerLength, subsegmentData);
            }

            if (subsegmentOffset + subsegmentData.Length != dataLen * repetition)   // this should NEVER happen unless the internal alg fails
            {
                throw new VFInstrumentException("Pattern does not have the right granularity.");
            }
        }

        /// <summary>
        /// Any failure from the command or from the parent's bookkeeping is rethrown as
        /// VFInstrumentException with the original as its inner exception. The parent forgets the
        /// id only after the command succeeds.
        /// </summary>
        public void DeleteSegment(int id)
        {
            if (IsDuplicateChannel)
            {
                throw new VFInstrumentCommandNotSupportedException("Cannot set segments to duplicated channels while M8195A is in duplicate mode. Channel 3 and 4 are duplicates of 1 and 2!");
            }

            try
            {
                SendCommand(":TRAC" + m_Channel + ":DEL " + id);
                Parent.DeleteSegmentDefinition(id);
            }
            catch (Exception e)
            {
                throw new VFInstrumentException(e.Message, e);
            }
        }

        /// <summary>
        /// Clears every id the parent tracks, including ones defined through other channels.
        /// </summary>
        public void DeleteAllSegments()
        {
            SendCommand(":TRAC" + m_Channel + ":DEL:ALL");
            Parent.DeleteSegmentDefinitions();
        }

        /// <summary>
        /// Maps true to EXT and false to INT on this channel's :TRACE&lt;n&gt;:MMOD setting.
        /// </summary>
        public void SetSampleMemorySource(bool external)
        {
            SampleMemorySourceExternal.Set(external ? M8195AMemorySourceE.EXT : M8195AMemorySourceE.INT);
        }
        #endregion

        public override string Description { get; set; }

        /// <summary>
        /// Sets amplitude 0 before enabling the output, so noise stays silent until
        /// SetNoiseAmplitude is called.
        /// </summary>
        public void InitNoise()
        {
            SetAmplitude(0.0);
            SetOutput(true);
        }

        /// <summary>
        /// Returns the requested value, not a value read back from the instrument.
        /// </summary>
        public double SetNoiseAmplitude(double amplitude)
        {
            SetAmplitude(amplitude);
            return amplitude;
        }
    }

    /// <summary>
    /// DCDuplicate removes the sample vector stage in SetDelay and GetMaxDelay. MARKer, and
    /// DCMarker on channel 1, select the 16-bit marker upload in SetSubSegment.
    /// </summary>
    public enum M8195AChannelModeE { SINGle, DUAL, DCDuplicate, FOUR, MARKer, DCMarker }
    /// <summary>
    /// SetFirFilterType sends the chosen member's name verbatim as the filter type argument.
    /// </summary>
    public enum M8195AFirFilterTypeE { NYQuist, LINear, ZOH, USER }
}
