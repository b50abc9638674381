/*
 * Data input channel that sends its comparator, CDR, equalization, PAM4, analyzer clock and
 * transaction interfaces to one SCPI channel built in the constructor. CDR state is expressed as
 * the choice of clock source. Equalization presets are the whole numbers in the instrument's
 * reported equalization range, and automatic FFE coefficient detection blocks until the instrument
 * reports completion. Data-rate arguments are accepted but not used.
 */
using TelbeRen.ValiFrame.Base;
using System.Collections.Generic;
using System.Linq;
using static TelbeRen.ValiFrame.Instruments.M8046AScpiChannel;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Data input channel driver for Keysight M8046A.
    /// </summary>
    public class M8046ADataInChannel : M8000DataInChannel, IM8000Comparator, IM8000Cdr, IM8000CdrCustomizable, IM8000InputEqualizationInteger, IM8000InputEqualization, IM8000ComparatorTerminated, IM8000Pam4InChannel, IM8000Pam4Channel, ITransaction, IM8000ClkAnaChannel
    {
        private readonly M8046AScpiChannel m_ScpiChannel;

        protected override IDataInScpiChannel ScpiChannel => m_ScpiChannel;
        public IComparatorScpiChannel ComparatorChannel => m_ScpiChannel;
        public IInputEqualizationIntegerScpiChannel InputEqualizationChannel => m_ScpiChannel;

        public ICdrCustomizableScpiChannel CdrCustomizableScpiChannel => m_ScpiChannel;
        public IPam4InScpiChannel Pam4InChannel => m_ScpiChannel;
        public IPam4ScpiChannel Pam4Channel => m_ScpiChannel;
        public IComparatorTerminatedScpiChannel ComparatorTerminatedChannel => m_ScpiChannel;
        public IAnalyzerClockScpiChannel AnalyzerClockScpiChannel => m_ScpiChannel;

        public M8046ADataInChannel(M8000Module module, string identifier)
              : base(module, identifier)
        {
            m_ScpiChannel = new M8046AScpiChannel(System, identifier);
        }

        public void SetInputRange(double range)
        {
            m_ScpiChannel.InputRange.Set(range);
        }


        /// <summary>
        /// Enabling selects the CDR clock source and disabling selects CLK, so disabling also
        /// replaces any other source that was set.
        /// </summary>
        public void SetInputCdrState(bool enable)
        {
            if (enable)
            {
                m_ScpiChannel.ClockSource.Set(M8000ClockTypeE.CDR);
            }
            else
            {
                M8000ClockTypeE clockType = M8000ClockTypeE.CLK;
                m_ScpiChannel.ClockSource.Set(clockType);
            }
        }

        public bool GetInputCdrState()
        {
            // Any clock source other than CDR reads as false.
            return m_ScpiChannel.ClockSource.Get() == M8000ClockTypeE.CDR;
        }

        /// <summary>
        /// Always false, matching SetInputCdrSecondOrderPeaking, which throws on every call.
        /// </summary>
        public bool CanSetInputCdrSecondOrderPeaking
        {
            get
            {
                return false;
            }
        }

        public void SetInputCdrSecondOrderPeaking(double peaking)
        {
            throw new System.NotSupportedException();
        }

        public void SetInputCdrSecondOrderLoopSelection(M8000CdrLoopSelectionE loopSelection)
        {
            m_ScpiChannel.CdrSecondOrderLoopSelection.Set(loopSelection);
        }


        public IInstrumentParameterWithRange<double> Equalization => m_ScpiChannel.InputEqualization;

        /// <summary>
        /// The preset must parse as an integer: "3" sets equalization 3, while "low" throws
        /// NotSupportedException; dataRate is ignored.
        /// </summary>
        public void SetInputEqualization(string preset, double dataRate)
        {
            if (int.TryParse(preset, out var setting))
            {
                Equalization.Set(setting);
            }
            else
            {
                throw new System.NotSupportedException("M8046 only supports integers as Input Equalization. Equalization " + preset + " is not available.");
            }
        }

        public List<string> GetAvailableInputEqualizationPresets()
        {
            // Bounds are truncated to int. Example: a reported range of 0 to 7 gives a count of 8
            // and presets "0" through "7"; a maximum below the minimum is clamped to a count of 1,
            // which yields only the minimum.
            int min = (int)Equalization.GetMin();
            var count = (int)Equalization.GetMax() - min + 1;
            if (count <= 0)
            {
                count = 1; // This triggers an exception in Enumerable.Range. So we should make sure, that value is positive.
            }
            return Enumerable.Range(min, count).Select(x => x.ToString()).ToList();
        }

        public List<string> GetAvailableInputEqualizationPresets(double dataRate)
        {
            return GetAvailableInputEqualizationPresets();
        }

        public int GetNumberOfInputEqualizationPresets()
        {
            // Queries the instrument's range again on each call.
            return GetAvailableInputEqualizationPresets().Count;
        }

        public void SetInputEqualizationMode(M8000AnalyzerEqualizationModeE mode)
        {
            m_ScpiChannel.InputEqualizationMode.Set(mode);
        }

        public void DetermineFFECoefficients()
        {
            // Starts automatic equalization, then waits for operation complete using the system's
            // timeout, so the call blocks until the instrument finishes or the wait ends.
            m_ScpiChannel.InputAutoEqualization.Invoke();
            Module.System.WaitForOperationComplete(Module.System.TimeOut);
        }

        #region ITransaction

        /// <summary>
        /// Explicit implementations forward to the base channel's transaction methods.
        /// </summary>
        bool ITransaction.IsTransactionActive()
        {
            return base.IsTransactionActive();
        }

        void ITransaction.BeginTransaction()
        {
            base.BeginTransaction();
        }

        void ITransaction.ExecuteTransaction()
        {
            base.ExecuteTransaction();
        }

        void ITransaction.ClearTransaction()
        {
            base.ClearTransaction();
        }

        #endregion
    }
}
