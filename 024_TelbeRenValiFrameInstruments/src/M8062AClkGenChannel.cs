/*
 * Clock generator channel that handles data rate itself but sends every other clock setting to a
 * companion data module clock generator. Only GetDataRate, GetDataRateMin and GetDataRateMax query
 * this module's own SCPI channel directly. Source, frequency, clock multiplier and SSC settings
 * all go through DataModuleClkGenChannel. SetDataRate and SetClkMultFrequencyDivider also convert
 * between this module's units and the companion's. DataModuleClkGenChannel must therefore be
 * assigned before any delegating member is called, including SetDataRate, which reads the source
 * through it.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    internal class M8062AClkGenChannel : CyroDexChannel, IM8000ClkGenChannel
    {
        private readonly M8062AClkGenScpiChannel m_ScpiChannel;

        internal M8062AClkGenChannel(M8000Module module, string identifier) : base(module, identifier)
        {
            m_ScpiChannel = new M8062AClkGenScpiChannel(System, identifier);
        }

        /// <summary>
        /// Not set by the constructor. It stays null until the owner assigns it, and any delegating
        /// call made before then throws a NullReferenceException.
        /// </summary>
        internal M8041AClkGenChannel DataModuleClkGenChannel { get; set; }

        public M8000ClockSourceE GetSource()
        {
            return DataModuleClkGenChannel.GetSource();
        }

        public void SetSource(M8000ClockSourceE source)
        {
            DataModuleClkGenChannel.SetSource(source);
        }

        /// <summary>
        /// Get the currently configured target output frequency, defined in Hz.
        /// </summary>
        /// <returns>The currently configured target output frequency, defined in Hz.</returns>
        public double GetDataRate()
        {
            return m_ScpiChannel.DataRate.Get();
        }

        public double GetDataRateMin()
        {
            return m_ScpiChannel.DataRate.GetMin();
        }

        public double GetDataRateMax()
        {
            return m_ScpiChannel.DataRate.GetMax();
        }

        /// <summary>
        /// Configures target output frequency, defined in Hz.
        /// </summary>
        public void SetDataRate(double dataRate)
        {
            // With no connection the call does nothing and returns without an error.
            if (!Connected)
                return;

            // The source decides where the rate is applied. An internal clock takes it on this
            // module's own data rate setting, and any other source passes it on as a frequency to
            // the data module.
            if (GetSource() == M8000ClockSourceE.Internal)
            {
                // Skipping an unchanged rate avoids a needless write and the wait for the system
                // to reach the running state again.
                if (VFMath.AlmostEqual(GetDataRate(), dataRate))
                    return;

                m_ScpiChannel.DataRate.Set(dataRate);
                // Blocks until the system reports running, so later calls see the new rate in
                // effect.
                System.WaitForRunning();
            }
            else
            {
                // Halves the rate before passing it on, for example a data rate of 32e9 becomes a
                // frequency of 16e9 on the data module.
                DataModuleClkGenChannel.SetFrequency(dataRate/2);
            }            
        }

        public double GetFrequency()
        {
            return DataModuleClkGenChannel.GetFrequency();
        }

        public double GetFrequencyMin()
        {
            return DataModuleClkGenChannel.GetFrequencyMin();
        }

        public double GetFrequencyMax()
        {
            return DataModuleClkGenChannel.GetFrequencyMax();
        }

        public void SetFrequency(double frequency)
        {
            DataModuleClkGenChannel.SetFrequency(frequency);
        }

        public void SetRefClockFrequency(RefClkFrequencyE frequency)
        {
            DataModuleClkGenChannel.SetRefClockFrequency(frequency);
        }

        public void SetClkMultRefClockFrequency(double frequency)
        {
            DataModuleClkGenChannel.SetClkMultRefClockFrequency(frequency);
        }

        public void SetClkMultFrequencyDivider(double divider)
        {
            // Doubles the divider before passing it on, so a divider of 4 reaches the data module
            // as 8, which matches the factor of two used in SetDataRate.
            DataModuleClkGenChannel.SetClkMultFrequencyDivider(divider*2);
        }

        public void SetClkMultFrequencyMultiplier(int multiplier)
        {
            DataModuleClkGenChannel.SetClkMultFrequencyMultiplier(multiplier);
        }

        public void SetClkMultLoopBandwidth(M8000ClkMultLoopBandwidthE loopBandwidth)
        {
            DataModuleClkGenChannel.SetClkMultLoopBandwidth(loopBandwidth);
        }

        public void DetectClkMultFrequency()
        {
            DataModuleClkGenChannel.DetectClkMultFrequency();
        }

        public bool GetSscState()
        {
            return DataModuleClkGenChannel.GetSscState();
        }

        public void SetSscState(bool enable)
        {
            DataModuleClkGenChannel.SetSscState(enable);
        }

        public void SetSscDeviation(double deviationPercent)
        {
            DataModuleClkGenChannel.SetSscDeviation(deviationPercent);
        }

        public void SetSscUpDownDeviation(double upDeviationPercent, double downDeviationPercent)
        {
            DataModuleClkGenChannel.SetSscUpDownDeviation(upDeviationPercent, downDeviationPercent);
        }

        public void SetSscFrequency(double frequency)
        {
            DataModuleClkGenChannel.SetSscFrequency(frequency);
        }

        public M8000SscTypeE GetSscType()
        {
            return DataModuleClkGenChannel.GetSscType();
        }

        public void SetSscType(M8000SscTypeE sscType)
        {
            DataModuleClkGenChannel.SetSscType(sscType);
        }

        public M8000SscProfileE GetSscProfile()
        {
            return DataModuleClkGenChannel.GetSscProfile();
        }

        public void SetSscProfile(M8000SscProfileE sscProfile)
        {
            DataModuleClkGenChannel.SetSscProfile(sscProfile);
        }

        public string GetSscArbitraryShape()
        {
            return DataModuleClkGenChannel.GetSscArbitraryShape();
        }

        public void SetSscArbitraryShape(string sscShapeFilePath)
        {
            DataModuleClkGenChannel.SetSscArbitraryShape(sscShapeFilePath);
        }
    }
}
