/*
 * Drives an analyzer data-input channel whose SCPI access goes through one M8041AScpiChannel,
 * which is created in the constructor and returned by every interface channel property. Support
 * for input equalization is found by probing. The preset count is cached; it is found by trying to
 * set presets 4 and 10 and then restoring the preset that was active. That count bounds the list
 * of selectable presets. CDR state and second-order peaking are passed straight to the SCPI
 * channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    internal class M8041ADataInChannel : M8000DataInChannel, IM8000CdrCustomizable, IM8000InputEqualizationPresets, IM8000Comparator, IM8000ComparatorSensitivity, IM8000ComparatorSquelchThreshold, IM8000ComparatorTerminated
    {
        #region Private variable

        /// <summary>
        /// Every interface property below returns this one object, so settings made through any of
        /// them reach the same instrument channel.
        /// </summary>
        private readonly M8041AScpiChannel m_ScpiChannel;

        #endregion

        #region Protected properties

        protected override IDataInScpiChannel ScpiChannel => m_ScpiChannel;

        #endregion

        #region Properties

        #region IM8000InputEqualizationPresets Members

        public IInputEqualizationPresetsScpiChannel InputEqualizationChannel => m_ScpiChannel;

        #endregion
        #region IM8000Comparator Members

        public IComparatorScpiChannel ComparatorChannel => m_ScpiChannel;

        #endregion

        #region IM8000ComparatorSensitivity Members
        public IComparatorSensitivityScpiChannel ComparatorSensitivityChannel => m_ScpiChannel;
        #endregion

        #region IM8000ComparatorSquelchThreshold Members
        public IComparatorSquelchThresholdScpiChannel ComparatorSquelchThresholdChannel => m_ScpiChannel;
        #endregion

        #region Members of IM8000ComparatorTerminated
        public IComparatorTerminatedScpiChannel ComparatorTerminatedChannel => m_ScpiChannel;
        #endregion

        #region Members of ICdrCustomizable
        public ICdrCustomizableScpiChannel CdrCustomizableScpiChannel => m_ScpiChannel;
        #endregion
        #endregion

        #region Constructor

        public M8041ADataInChannel(M8000Module module, string identifier)
            : base(module, identifier)
        {
            // System comes from the base channel, so the base constructor must run before this
            // line. The SCPI channel uses the same identifier as this channel.
            m_ScpiChannel = new M8041AScpiChannel(System, identifier);
        }

        #endregion

        #region Functions

        #region IM8000Cdr Members
        /// <summary>
        /// Sets the input equalization preset.
        /// </summary>
        /// <param name="preset">string</param>
        /// <param name="dataRate">double</param>
        public void SetInputEqualization(string preset, double dataRate)
        {
            // Data rate is not used on this type of analyzer
            M8000InputEqualizationPresetsExtensionMethods.SetInputEqualizationPreset(this, (int)preset.ParseEnum<RegularInputEqualizationE>());
        }
        #endregion

        #region IM8000InputEqualizationPresets Members

        /// <summary>
        /// Returns the maximum preset number based on the installed equalization option.
        /// </summary>
        /// <returns></returns>
        public int GetNumberOfInputEqualizationPresets()
        {
            // Without a connection the count cannot be probed, so 10 is returned and nothing is
            // cached. The first call after connecting still probes.
            if (!Connected) return 10;

            // A value above -1 means an earlier probe already ran. That result is reused,
            // including 0.
            if (m_NumberOfInputEqualizationPresets > -1) return m_NumberOfInputEqualizationPresets;

            // Starting from 0 means a channel without the equalization option caches 0.
            // GetAvailableRegularInputEqualizationPresets then offers only preset 0.
            m_NumberOfInputEqualizationPresets = 0;

            if (IsOptionInstalled(M8000OptionE.AnalyzerEqualization))
            {
                // The active preset is read first so the probing writes below can be undone.
                var currentPreset = GetInputEqualizationPreset();

                // Each probe writes a preset and keeps its number only if the write does not
                // throw; a rejected write is swallowed. Example: 4 accepted and 10 rejected leaves
                // 4; both accepted leaves 10.
                try
                {
                    M8000InputEqualizationPresetsExtensionMethods.SetInputEqualizationPreset(this, 4);
                    m_NumberOfInputEqualizationPresets = 4;
                }
                catch { }

                try
                {
                    M8000InputEqualizationPresetsExtensionMethods.SetInputEqualizationPreset(this, 10);
                    m_NumberOfInputEqualizationPresets = 10;
                }
                catch { }

                // The restore is outside any try, so an error here reaches the caller after the
                // probed count has already been stored.
                M8000InputEqualizationPresetsExtensionMethods.SetInputEqualizationPreset(this, (int)currentPreset);
            }

            return m_NumberOfInputEqualizationPresets;
        }

        public List<string> GetAvailableInputEqualizationPresets(double dataRate)
        {
            // The data rate does not change the list on this channel.
            return GetAvailableInputEqualizationPresets();
        }

        public List<string> GetAvailableInputEqualizationPresets()
        {
            return GetAvailableRegularInputEqualizationPresets().Select(x => x.ToString()).ToList();
        }

        private List<RegularInputEqualizationE> GetAvailableRegularInputEqualizationPresets()
        {
            var result = new List<RegularInputEqualizationE>();
            var maxPreset = GetNumberOfInputEqualizationPresets();

            // The bound is inclusive, so a count of 10 yields 11 entries (0 through 10) and a
            // count of 4 yields 0 through 4.
            for (var i = 0; i <= maxPreset; ++i)
            {
                result.Add((RegularInputEqualizationE)i);
            }

            return result;
        }

        private M8000InputEqualizationE GetInputEqualizationPreset()
        {
            // Without a connection or the equalization option, the preset is reported as OFF
            // instead of being queried.
            if (!Connected || !IsOptionInstalled(M8000OptionE.AnalyzerEqualization))
                return M8000InputEqualizationE.OFF;

            return m_ScpiChannel.InputEqualization.Get();
        }
        #endregion

        #region IM8000Cdr Members

        /// <summary>
        /// Disable/enable the CDR Loop Bypass
        /// </summary>
        /// <param name="enable">bool</param>
        public void SetInputCdrState(bool enable)
        {
            m_ScpiChannel.CdrState.Set(enable);
        }
        #endregion

        #region IM8000CdrCustomizable Members

        /// <summary>
        /// Returns whether second order peaking can be set
        /// </summary>
        public bool CanSetInputCdrSecondOrderPeaking => true;

        /// <summary>
        /// Sets second order peaking.
        /// </summary>
        /// <param name="peaking"></param>
        public void SetInputCdrSecondOrderPeaking(double peaking)
        {
            m_ScpiChannel.CdrSecondOrderPeaking.Set(peaking);
        }

        /// <summary>
        /// Sets second order loop selection.
        /// </summary>
        /// <param name="loopSelection"></param>
        public void SetInputCdrSecondOrderLoopSelection(M8000CdrLoopSelectionE loopSelection)
        {
            // Loop selection is not available on this channel; every call throws
            // NotSupportedException.
            throw new NotSupportedException();
        }
        #endregion
        #endregion
    }
}
