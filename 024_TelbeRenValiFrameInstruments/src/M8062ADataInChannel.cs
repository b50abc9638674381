/*
 * Data input channel that exposes one M8062AScpiChannel through several capability interfaces and
 * adds input equalization presets and clock source switching. Equalization applies only at data
 * rates of 20e9 and above. Below that rate, setting a preset does nothing and the preset list
 * holds a single empty string.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8062ADataInChannel : M8000DataInChannel, 
        IM8000Cdr, 
        IM8000CdrOptimizable, 
        IM8000InputEqualizationPresets, 
        IM8000InputEqualization,
        IM8000Comparator, 
        IM8000ComparatorSensitivity
    {
        private readonly M8062AScpiChannel m_ScpiChannel;

        /// <summary>
        /// This property and the three that follow all return the same M8062AScpiChannel object,
        /// viewed through different interfaces.
        /// </summary>
        protected override IDataInScpiChannel ScpiChannel
        {
            get { return m_ScpiChannel; }
        }

        public IInputEqualizationPresetsScpiChannel InputEqualizationChannel
        {
            get { return m_ScpiChannel; }
        }

        public IComparatorScpiChannel ComparatorChannel
        {
            get { return m_ScpiChannel; }
        }

        public IComparatorSensitivityScpiChannel ComparatorSensitivityChannel
        {
            get { return m_ScpiChannel; }
        }

        private static readonly double m_MinimumEqualizationDataRate = 20 * 1e9;

        public M8062ADataInChannel(M8000Module module, string identifier) : base(module, identifier)
        {
            m_ScpiChannel = new M8062AScpiChannel(System, identifier);
        }

        /// <summary>
        /// The preset name is parsed as MuxInputEqualizationE and its numeric value is applied.
        /// Below the minimum rate the call returns without changing anything.
        /// </summary>
        public void SetInputEqualization(string preset, double dataRate)
        {
            if (dataRate < m_MinimumEqualizationDataRate)
                return;

            this.SetInputEqualizationPreset((int)TelbeRen.ValiFrame.Base.VFUtilities.ParseEnum<MuxInputEqualizationE>(preset));
        }

        public int GetNumberOfInputEqualizationPresets()
        {
            return 3;
        }

        public List<string> GetAvailableInputEqualizationPresets()
        {
            // The rate is read from the system's clock generator channel at the time of the call.
            double dataRate = System.GetClkGenChannel().GetDataRate();
            return GetAvailableInputEqualizationPresets(dataRate);
        }

        public List<string> GetAvailableInputEqualizationPresets(double dataRate)
        {
            if (dataRate < m_MinimumEqualizationDataRate)
                return new List<string>() { "" };

            return GetAvailableMuxInputEqualizationPresets().Select(x => x.ToString()).ToList();
        }

        private List<MuxInputEqualizationE> GetAvailableMuxInputEqualizationPresets()
        {            
            List<MuxInputEqualizationE> availablePresets = new List<MuxInputEqualizationE>();

            // The bound is inclusive, so a count of 3 yields four values, cast from 0, 1, 2 and 3.
            for (int n = 0; n <= GetNumberOfInputEqualizationPresets(); n++)
                availablePresets.Add((MuxInputEqualizationE)n);

            return availablePresets;
        }

        public void SetInputCdrState(bool enable)
        {
            // Enabling selects CDR as the clock source and disabling selects SYS.
            if (enable)
                m_ScpiChannel.ClockSource.Set(M8000ClockTypeE.CDR);
            else
            {
                M8000ClockTypeE m8000ClockTypeE = M8000ClockTypeE.SYS;
                m_ScpiChannel.ClockSource.Set(m8000ClockTypeE);
            }
        }

        public void OptimizeCdr()
        {
            m_ScpiChannel.OptimizeCdr.Invoke();
        }
    }
}
