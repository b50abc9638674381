namespace TelbeRen.ValiFrame.Instruments
{
    using System;
    using System.Threading;
    using TelbeRen.ValiFrame.VisaInstrument;

    /// <summary>
    /// Agilent J-BERT Eye diagramm class
    /// </summary>
    public class VFAgEyeDiagram : VFVisaInstrumentChannel, IVFAgEyeDiagram
    {
        /// <summary>
        /// Standard waiting time to wait till the instrument handles a set or a get command
        /// </summary>
        private readonly int m_WaitTime = 200; // Let's not make this too low, it would jam the SCPI channel (J-BERT itself seems to cope quite well, but our GUI gets lags)

        private readonly String m_QueryForMeasSysErr = "MEAS:SYST:ERR?";
        private string m_LastErrorString = "";

        /// <summary>
        /// Error results to ignore
        /// </summary>
        private readonly string m_DefaultNoErrorString = "0,\"No error\"";

        /// <summary>
        /// This constructor has to be used when transmitting the EyeMaskHandle
        /// </summary>
        /// <param name="parentInstrument">parentInstrument</param>
        /// <param name="handle">Channel-Handle to identify the right eye mask instrument</param>
        public VFAgEyeDiagram(VFVisaInstrument parentInstrument, int handle)
            : base(parentInstrument, handle)
        {
            // Constructor for eye mask instruments
        }

        /// <summary>
        /// Get or set the Channel Handle of the eye diagram instrument
        /// </summary>
        public int Handle
        {
            get
            {
                return Channel;
            }

            set
            {
                m_Channel = value;
            }
        }

        /// <summary>
        /// Setting the ber threshold to zero or threshold sweep for all eye calculations
        /// </summary>
        /// <param name="state">Activates probability threshold if state = false</param>
        public void SetBerThresholdTypeToZero(bool state)
        {
            if (!m_Parent.Connected)
            {
                return;
            }

            SendCommand("MEAS:EMAS" + Handle + ":PAR:BERT " + (state ? "ZER" : "THR"));
            Thread.Sleep(m_WaitTime);

            CheckForErrorAndThrowException();
        }

        /// <summary>
        /// Sets probability threshold type value
        /// </summary>
        /// <param name="threshold">threshold</param>
        public void SetThresholdBer(double threshold)
        {
            if (!m_Parent.Connected)
            {
                return;
            }

            SendCommand("MEAS:EMAS" + Handle + ":PAR:BERT:THR " + threshold);
            Thread.Sleep(m_WaitTime);
            CheckForErrorAndThrowException();
        }

        /// <summary>
        /// Returns the sample count number
        /// </summary>
        /// <returns>sample count</returns>
        public long GetSampleCount()
        {
            if (!m_Parent.Connected)
            {
                return 1000000000000;
            }

            double d = double.Parse(QueryString("MEAS:EMAS" + Handle + ":FETC:RES:SCO?"));
            Thread.Sleep(m_WaitTime);

            CheckForErrorAndThrowException();
            return (long)d;
        }

        /// <summary>
        /// Gets the high level
        /// </summary>
        /// <returns>high level</returns>
        public double GetHighLevel()
        {
            if (!m_Parent.Connected)
            {
                return 0.2;
            }

            double result = QueryDouble("High Level", "MEAS:EMAS" + Handle + ":FETCh:RESult:HILevel?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Gets the low level
        /// </summary>
        /// <returns>low level</returns>
        public double GetLowLevel()
        {
            if (!m_Parent.Connected)
            {
                return -0.2;
            }

            double result = QueryDouble("Low Level", "MEAS:EMAS" + Handle + ":FETCh:RESult:LOLevel?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Gets the rise time
        /// </summary>
        /// <returns>rise time</returns>
        public double GetRiseTime()
        {
            if (!m_Parent.Connected)
            {
                return 0.2;
            }

            double result = QueryDouble("Rise Time", "MEAS:EMAS" + Handle + ":FETCh:RESult:RISetime?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Gets the fall time
        /// </summary>
        /// <returns>fall time</returns>
        public double GetFallTime()
        {
            if (!m_Parent.Connected)
            {
                return -0.2;
            }

            double result = QueryDouble("Fall Time", "MEAS:EMAS" + Handle + ":FETCh:RESult:FALltime?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Gets the amplitude
        /// </summary>
        /// <returns>amplitude</returns>
        public double GetAmplitude()
        {
            if (!m_Parent.Connected)
            {
                return 0.4;
            }

            double result = QueryDouble("Amplitude", "MEAS:EMAS" + Handle + ":FETCh:RESult:AMPlitude?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Gets the eye height
        /// </summary>
        /// <returns>height</returns>
        public double GetEyeHeight()
        {
            if (!m_Parent.Connected)
            {
                return 0.3;
            }

            double result = QueryDouble("Eye Height", "MEAS:EMAS" + Handle + ":FETC:RES:HEI?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Gets the eye width
        /// </summary>
        /// <returns>width</returns>
        public double GetEyeWidth()
        {
            if (!m_Parent.Connected)
            {
                return 0.3;
            }

            double result = QueryDouble("Eye Width", "MEAS:EMAS" + Handle + ":FETCh:RESult:WIDth?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Gets the jitter peak-to-peak
        /// </summary>
        /// <returns>jitter pp</returns>
        public double GetJitterPeakPeak()
        {
            if (!m_Parent.Connected)
            {
                return 0.1;
            }

            double result = QueryDouble("JitterPP", "MEAS:EMAS" + Handle + ":FETC:RES:JPP?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Gets the jitter root mean square
        /// </summary>
        /// <returns>jitter rms</returns>
        public double GetJitterRms()
        {
            if (!m_Parent.Connected)
            {
                return 0.01;
            }

            double result = QueryDouble("Jitter RMS", "MEAS:EMAS" + Handle + ":FETC:RES:JRMS?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Gets the crossing point voltage
        /// </summary>
        /// <returns>crossign point voltage</returns>
        public double GetCrossVoltage()
        {
            if (!m_Parent.Connected)
            {
                return 0.01;
            }

            double result = QueryDouble("Crossign Point voltage", "MEAS:EMAS" + Handle + ":FETC:RES:CVO?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Gets the signal-to-noise ratio
        /// </summary>
        /// <returns>signal-noise-ration</returns>
        public double GetSignalNoiseRatio()
        {
            if (!m_Parent.Connected)
            {
                return 0.01;
            }

            double result = QueryDouble("SNR", "MEAS:EMAS" + Handle + ":FETC:RES:SNR?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Gets the duty cycle distortion
        /// </summary>
        /// <returns>result</returns>
        public double GetDutyCycleDistortion()
        {
            if (!m_Parent.Connected)
            {
                return 0.01;
            }

            double result = QueryDouble("Duty cycle distortion", "MEAS:EMAS" + Handle + ":FETC:RES:DCD?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Gets the result list of a measurement
        /// </summary>
        /// <returns>result list</returns>
        public string GetResultList()
        {
            if (!m_Parent.Connected)
            {
                return "0,0";
            }

            var st = QueryString("MEAS:EMAS" + Handle + ":FETC:RES:ALL?");
            CheckForErrorAndThrowException();
            return st;
        }

        /// <summary>
        /// Sets the transition time state to 80/20 or 90/10
        /// </summary>
        /// <param name="state">80/20 if true</param>
        public void SetTransitionTimeStateTo8020(bool state)
        {
            if (!m_Parent.Connected)
            {
                return;
            }

            SendCommand("MEAS:EMAS" + Handle + ":PAR:TTIM " + (state ? "8020" : "9010"));
            Thread.Sleep(m_WaitTime);
            CheckForErrorAndThrowException();
        }

        /// <summary>
        /// Gets the transition time state
        /// </summary>
        /// <returns>state</returns>
        public bool GetTransitionTimeState8020()
        {
            if (!m_Parent.Connected)
            {
                return true;
            }

            bool state = QueryString("MEASure:EMASk" + Handle + ":PARameter:TTIMe?").Contains("8020");
            CheckForErrorAndThrowException();
            return state;
        }

        /// <summary>
        /// Sets the eye height measurement point
        /// </summary>
        /// <param name="percent">percentage</param>
        public void SetEyeHeightPoint(int percent)
        {
            if (!m_Parent.Connected)
            {
                return;
            }

            SendCommand("MEASure:EMASk" + Handle + ":PARameter:HEI " + percent);
            Thread.Sleep(m_WaitTime);
            CheckForErrorAndThrowException();
        }

        /// <summary>
        /// Gets the eye height measurement point
        /// </summary>
        /// <returns>eye height measurement point</returns>
        public int GetEyeHeightPoint()
        {
            if (!m_Parent.Connected)
            {
                return 50;
            }

            int result = QueryInt("eye Height meas. position", "MEASure:EMASk" + Handle + ":PARameter:HEI?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Sets the persistance time
        /// </summary>
        /// <param name="seconds">persistance time in seconds</param>
        public void SetPersistenceTime(int seconds)
        {
            if (!m_Parent.Connected)
            {
                return;
            }

            SendCommand("MEAS:EMAS" + Handle + ":PAR:PER " + seconds);
            Thread.Sleep(m_WaitTime);
            CheckForErrorAndThrowException();
        }

        /// <summary>
        /// Gets the persistance time
        /// </summary>
        /// <returns>persistance time</returns>
        public int GetPersistenceTime()
        {
            if (!m_Parent.Connected)
            {
                return int.MaxValue;
            }

            int result = QueryInt("Persistence Time", "MEAS:EMAS" + Handle + ":PAR:PER?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Aborts the measurement
        /// </summary>
        public void AbortMeasurement()
        {
            if (!m_Parent.Connected)
            {
                return;
            }

            SendCommand("MEAS:GENeric" + Handle + ":ABORt");
            Thread.Sleep(m_WaitTime);
            CheckForErrorAndThrowException();
        }

        /// <summary>
        /// Closes the measurement
        /// </summary>
        public void CloseMeasurement()
        {
            if (!m_Parent.Connected)
            {
                return;
            }

            SendCommand("MEAS:GENeric" + Handle + ":CLOSe");
            Thread.Sleep(m_WaitTime);
            CheckForErrorAndThrowException();
        }

        /// <summary>
        /// Starts the measurement
        /// </summary>
        public void StartMeasurement()
        {
            if (!m_Parent.Connected)
            {
                return;
            }

            SendCommand("MEAS:GENeric" + Handle + ":GO");
            Thread.Sleep(m_WaitTime);
            CheckForErrorAndThrowException();
        }

        /// <summary>
        /// Gets the measurement progress in percent
        /// </summary>
        /// <returns>progress in percent</returns>
        public double GetMeasurementProgress()
        {
            if (!m_Parent.Connected)
            {
                return 1;
            }

            double result = QueryDouble("Progress", "MEAS:GENeric" + Handle + ":PROG?");
            CheckForErrorAndThrowException();
            return result;
        }

        /// <summary>
        /// Checks if a system error has occurred and throws an exception if yes.
        /// </summary>
        /// <returns>true if no error occurred</returns>
        private bool CheckForErrorAndThrowException()
        {
            var errorCounter = 100; // Number of errors to read out after an error one the instrument, fixed to 100 because there could be multiple errors on the instrument.

            if (m_Parent.Connected)
            {
                m_LastErrorString = QueryString(m_QueryForMeasSysErr);

                if (m_LastErrorString.Contains(m_DefaultNoErrorString))
                {
                    return true;
                }

                var tmpString = "";
                do
                {
                    tmpString = QueryString(m_QueryForMeasSysErr);
                    errorCounter--;
                }
                while (!tmpString.Contains(m_DefaultNoErrorString) && errorCounter > 0);

                if (errorCounter == 0 && !tmpString.Contains(m_DefaultNoErrorString))
                {
                    throw new Exception("Ckeck if the DefaultNoErrorString of the VFEye Diagramclass is set correctly. The current value is: " + m_DefaultNoErrorString + ". This variable should contain the answer of the SYST:ERR? command, when no error has occurred.");
                }

                throw new Exception("Error in eye diagram measurement! Information: " + m_LastErrorString);
            }

            return true;
        }
    }
}
