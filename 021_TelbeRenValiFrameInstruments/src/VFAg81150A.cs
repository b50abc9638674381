using System;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    public class VFAg81150A : VFVisaInstrument,
                              IVFArb,
                              IVFStimulus,
                              IVFInstrument
    {
        #region Public Members

        public const string VOLATILE = "VOLATILE";

        #endregion

        #region Private Members
        #endregion

        #region Constructor and Destructor

        public VFAg81150A()
            : base()
        {
            Name = "Pulse Function Arbitrary Noise Generator";
            m_company.Value = "Keysight Technologies";
            m_model.Value = "81150A/81160A";
            m_DoNotConnect.Value = true;

            Channels = new VFAg81150AChannel[GetNumberOfChannels()];
            for (int i = 0; i < Channels.Length; i++)
            {
                Channels[i] = new VFAg81150AChannel(this, i + 1);
            }
        }
        #endregion

        #region Public Properties
        public VFAg81150AChannel[] Channels { get; private set; }

        public int NumberOfChannels
        {
            get
            {
                if (Channels != null)
                {
                    return Channels.Length;
                }
                else
                {
                    return 0;
                }
            }
        }
        #endregion

        #region Protected / Private Methods

        protected override void ConnectSpecific(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)
        {
            base.ConnectSpecific(address, timeOut, queryIdentity, performReset);

            // create the channels
            Channels = new VFAg81150AChannel[GetNumberOfChannels()];
            for (int i = 0; i < Channels.Length; i++)
            {
                Channels[i] = new VFAg81150AChannel(this, i + 1);
            }

            SetDisplayText(Model + " is currently controlled via remote.\n\nDo not change any settings!");
            DoNotConnect = false;

            if (Company.Contains("Agilent"))
            {
                Name = "Agilent Waveform Generator";
            }
            else if (Company.Contains("Keysight"))
            {
                Name = "Keysight " + Model;
            }
        }

        public override void Disconnect()
        {
            try
            {
                ClearDisplay();
            }
            catch { }

            base.Disconnect();
        }


        public void SetDisplayState(bool state)
        {
            if (state)
            {
                SendCommand("DISPlay ON");
            }
            else
            {
                SendCommand("DISPlay OFF");
            }
        }


        public void SetDisplayText(string text)
        {
            SendCommand(":DISP:TEXT \"" + (text ?? "").Replace("\"", "\"\"") + "\"");
        }


        public void ClearDisplay()
        {
            SendCommand(":DISP:TEXT:CLE");
        }
                

        #endregion

        #region IVFArb interface implementaion

        public IVFArbChannel GetChannel(int no)
        {
            if (no >= 0 && no < Channels.Length)
            {
                return Channels[no];
            }
            else
            {
                return null;
            }
        }        


        /// <summary>
        /// Turn signal generation on/off.
        /// </summary>
        /// <param name="on">True to enable signal generation, False to disable.</param>
        public void SetState(bool on)
        {
            for (int i = 0; i < Channels.Length; i++)
            {
                Channels[i].SetOutput(on);
                Channels[i].SetOutputComplement(on);
            }
        }
                

        /// <summary>
        /// Get the number of channels of the instrument
        /// </summary>
        /// <returns></returns>
        public int GetNumberOfChannels()
        {
            if (!Connected)
            {
                return 2; //default to 2 channels
            }
            if (QueryString("*OPT?").Contains("1"))
            {  //option 001 is a single channel instrument
                return 1;
            }
            else
            { // do not assume any non-present options
                return 2;
            }
        }


        /// <summary>
        /// Set the clock source for the instrument
        /// </summary>
        /// <param name="source">The source to use for the clock</param>
        public void SetClockSource(ClockSourceE source)
        {
            if (!Connected)
            {
                return;
            }
            if (source == ClockSourceE.AUTO)
            {
                SendCommand(":ROSC:SOUR:AUTO");
            }
            else
            {
                SendCommand(":ROSC:SOUR " + source.ToString());
            }
        }


        /// <summary>
        /// Combine two channels so they generate the same output
        /// </summary>
        /// <param name="combine">Whether to combine or separate</param>
        public void CombineChannels(bool combine)
        {
            if (combine)
            {
                SendCommand("CHAN:MATH PLUS");
            }
            else
            {
                SendCommand("CHAN:MATH OFF");
            }
        }


        /// <summary>
        /// Enable the frequency coupling state for the instrument
        /// </summary>
        /// <param name="enabled">Whether to enable or disable</param>
        public void SetFrequencyCouplingState(bool enabled)
        {
            if (enabled)
            {
                SendCommand("TRAC:FREQ ON");
            }
            else
            {
                SendCommand("TRAC:FREQ OFF");
            }
        }


        /// <summary>
        /// Get a list of intrument options (licenses) installed on the instrument
        /// </summary>
        /// <returns>A comma separated list of installed options</returns>
        public string GetOptions()
        {
            if (!Connected)
            {
                return "";
            }
            return QueryString("*OPT?");
        }


        /// <summary>
        /// Get information about a given license option
        /// </summary>
        /// <param name="optionName">option name for which to get info</param>
        /// <returns>Comma separated information about the option: the option name, the option description, and the expiration date.</returns>
        public string GetLicenseInfo(string optionName)
        {
            if (!Connected)
            {
                return "";
            }
            return QueryString(":SYST:LICENSE:INFO? \"" + (optionName ?? "").Replace("\"", "\"\"") + "\"");
        }


        /// <summary>
        /// Get the AWG parameter settings of the AWG generator
        /// </summary>
        /// <returns>An AwgParameter set containing the AWG parameters</returns>
        public AwgParameter GetAwgParameter()
        {
            AwgParameter p = new AwgParameter();
            p.MaxDacValue = 8191;
            p.MinDacValue = -8191;
            p.DacVoltageRatio = 0.001;
            p.MinSamplingRate = 2000000000.0;
            p.MaxSamplingRate = 2000000000.0;
            p.SamplingRate = p.MaxSamplingRate;
            p.MaxMemorySize = 524288;
            p.MinMemorySize = 1;
            p.FixedSampleRate = true;
            p.MinGranularity = 1;
            p.MinOutputAmplitude = 0.05;
            p.MaxOutputAmplitude = 5;
            p.SampleRateDivider = 1;
            p.TransitionTime = 1.7e-9;

            return p;
        }

        /// <summary>
        /// Start generation.
        /// </summary>
        public void Start()
        {
        }


        /// <summary>
        /// Stop generation.
        /// </summary>
        public void Stop()
        {
            for (int the_i= 0; the_i < Channels.Length; the_i ++)
            {
                Channels[the_i].SelectTriggerMode(VFAg81150ATriggerModeE.Manual);
            }
        }


        /// <summary>
        /// Set the clock frequency of the generator.
        /// </summary>
        /// <param name="frequency">Frequency in Hz.</param>
        public void SetFrequency(double frequency)
        {
            for (int i = 0; i < Channels.Length; i++)
                Channels[i].SetFrequency(frequency);
        }


        public double GetFrequency()
        {
            return Channels[0].GetFrequency();
        }


        /// <summary>
        /// Returns the maximum allowed clock frequency in Hz.
        /// </summary>
        /// <returns></returns>
        public double GetMaxFrequency()
        {
            return Channels[0].GetMaxFrequency();
        }


        /// <summary>
        /// Returns the minimum allowed clock frequency in Hz.
        /// </summary>
        /// <returns></returns>
        public double GetMinFrequency()
        {
            return Channels[0].GetMinFrequency();
        }


        /// <summary>
        /// Set the amplitude of the arb channel.
        /// </summary>
        /// <param name="amplitude">Amplitude in volts.</param>
        public void SetAmplitude(double amplitude)
        {
            for (int i = 0; i < Channels.Length; i++)
                Channels[i].SetAmplitude(amplitude);
        }

        
        public double GetMaxAmplitude()
        {
            return Channels[0].GetMaxAmplitude();
        }


        public double GetMinAmplitude()
        {
            return Channels[0].GetMinAmplitude();
        }


        public double GetAmplitude()
        {
            return Channels[0].GetAmplitude();
        }


        /// <summary>
        /// Set the DC offset of the arb channel.
        /// </summary>
        /// <param name="offset">Offset in volts.</param>
        public void SetOffset(double offset)
        {
			for (int i = 0; i < Channels.Length; i++)
                Channels[i].SetOffset(offset);
        }


        public double GetOffset()
        {
            throw new NotImplementedException();
        }


        public bool GetOutputProtectionState()
        {
            throw new NotImplementedException("GetOutputProtectionActivated is not implemented");
        }


        public double GetTermination()
        {
            return Channels[0].GetTermination();
        }


        public double GetMaxTermination()
        {
            return Channels[0].GetMaxTermination();
        }


        public double GetMinTermination()
        {
            return Channels[0].GetMinTermination();
        }


        public void SetTermination(double dcTermAmplitude)
        {
            Channels[0].SetTermination(dcTermAmplitude);
        }


        public void SetLevels(double amplitude, double offset, double termination)
        {
            Channels[0].SetLevels(amplitude, offset, termination);
        }


        public double GetMaxOffset()
        {
            return Channels[0].GetMaxOffset();
        }


        public double GetMinOffset()
        {
            return Channels[0].GetMinOffset();
        }


        /// <summary>
        /// Set the amplitude and DC offset of the arb channel.
        /// </summary>
        /// <param name="amplitude">Amplitude in volts.</param>
        /// <param name="offset">Offset in volts.</param>
        public void SetLevels(double amplitude, double offset)
        {
            for (int i = 0; i < Channels.Length; i++)
                Channels[i].SetLevels(amplitude, offset);
        }


        /// <summary>
        /// Set if the arb channel output should be enabled or disabled.
        /// </summary>
        /// <param name="enable">True to enable output, false to disable output.</param>
        public void SetOutput(bool enable)
        {
            for (int i = 0; i < Channels.Length; i++)
                Channels[i].SetOutput(enable);
        }

        public void SetOutputNormal(bool enable)
        {
            for (int i = 0; i < Channels.Length; i++)
                Channels[i].SetOutputNormal(enable);
        }

        public void SetOutputComplement(bool enable)
        {
            for (int i = 0; i < Channels.Length; i++)
                Channels[i].SetOutputComplement(enable);
        }

        /// <summary>
        /// Gets if the arb channel output is enabled or disabled.
        /// </summary>
        /// <returns>True if output is enabled, false if output is disabled.</returns>
        public bool GetOutput()
        {
            return Channels[0].GetOutput();
        }


        public void SetExternalFrequency(double frequency)
        {
            throw new NotImplementedException();
        }


        public void SetTriggerParameters(double threshold, ArmSlopeE slope, bool terminated)
        {
            throw new NotImplementedException();
        }


        public void SetTriggerSource(ArmSourceE source)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
