using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
	/*****************************************************************************
	 * Enum definitions
	 ****************************************************************************/
	/// <summary>
	/// Defines the electrical idle state
	/// </summary>
	public enum ElectricalIdleStateE
	{
		/// <summary>
		/// Electrical Idle OFF
		/// For the M8041 instrument output, this state corresponds to a positive signal voltage
		/// </summary>
		OFF = 0,
		/// <summary>
		/// Electrical Idle ON
		/// For the M8041 instrument output, this state corresponds to zero voltage
		/// </summary>
		IDLE,
		/// <summary>
		/// Electrical idle is driven by an external signal (hardware trigger line I3, and output A and B from the pattern generator)
		/// For the M8041 instrument output, this state corresponds to a negative signal voltage
		/// </summary>
		EXTernal
	}	

	/// <summary>
	/// Hf Jitter control sources
	/// </summary>
	public enum HfJitterSourceE
	{
		/// <summary>
		/// On the front panel of the M8030A, the external input "External Modulation Input" (near the A output) can be configured as a signal source for Jitter injection. 
		/// </summary>
		Ext,
		/// <summary>
		/// Stressed random jitter (sRJ)
		/// </summary>
		sRJ,
		/// <summary>
		/// Periodic jitter source 1
		/// </summary>
		PJ1,
		/// <summary>
		/// Periodic jitter source 2
		/// </summary>
		PJ2,
		/// <summary>
		/// Random jitter (RJ)
		/// </summary>
		RJ,
		/// <summary>
		/// Bounded Uncorrelated Jitter (BUJ)
		/// </summary>
		BUJ,
		/// <summary>
		/// Reference spread spectrum clocking
		/// </summary>
		rSSC,
		/// <summary>
		/// Periodic Jitter sine (PJ) generated in the M8040A
		/// </summary>
		PJ
	}

	/*****************************************************************************
	 * Interface definition
	 ****************************************************************************/
	public interface IM8000Channel
	{
		/// <summary>
		/// The channel identifier
		/// </summary>
		string Identifier { get; }
	}

	/// <summary>
	/// This interface represents a SCPI channel object attached to a specific
	/// Keysight M8000 module
	/// </summary>
	public interface IM8000ClkGenChannel
	{
		/// <summary>
		/// Gets the current clock source
		/// </summary>
		M8000ClockSourceE GetSource();

		/// <summary>
		/// Sets the clock source
		/// </summary>
		void SetSource(M8000ClockSourceE source);

		/// <summary>
		/// Gets the data rate in bps
		/// </summary>
		double GetDataRate();

		/// <summary>
		/// Gets the minimal data rate in bps
		/// </summary>
		double GetDataRateMin();

		/// <summary>
		/// Gets the maximal data rate rate in bps
		/// </summary>
		double GetDataRateMax();

		/// <summary>
		/// Sets the data rate
		/// </summary>
		void SetDataRate(double dataRate);		     

		/// <summary>
		/// When clock generator is configured as internal, gets the frequency in Hz
		/// When clock generator is configured as external clock multiplier, gets the frequency in Hz (clock multiplier in-to-out ratio not applied) 
		/// </summary>
		double GetFrequency();

		/// <summary>
		/// When clock generator is configured as internal, gets the minimal frequency in Hz
		/// When clock generator is configured as external clock multiplier, gets the minimal frequency in Hz (clock multiplier in-to-out ratio not applied) 
		/// </summary>
		double GetFrequencyMin();

		/// <summary>
		/// When clock generator is configured as internal, gets the maximal frequency in Hz
		/// When clock generator is configured as external clock multiplier, gets the maximal frequency in Hz (clock multiplier in-to-out ratio not applied) 
		/// </summary>
		double GetFrequencyMax();

		/// <summary>
		/// When clock generator is configured as internal, sets the frequency in Hz
		/// When clock generator is configured as external clock multiplier, sets the frequency in Hz (clock multiplier in-to-out ratio not applied) 
		/// </summary>
		void SetFrequency(double frequency);

		/// <summary>
		/// Sets the reference clock frequency (32 MHz or 48 MHz) for external clock configuration.
		/// </summary>
		/// <param name="frequency">The reference clock frequency to be set. Cannot be <c>ClockFrequencyE.Undefined</c>.</param>
		void SetRefClockFrequency(RefClkFrequencyE frequency);

		/// <summary>
		/// Sets the reference clock frequency (100 MHz to 350 MHz) for jitter transfer external clock configuration
		/// </summary>
		void SetClkMultRefClockFrequency(double frequency);

		/// <summary>
		/// Sets the frequency divider to create the output frequency, when clock generator is configured as external clock multiplication. Output frequency = reference clock frequency (2.5 GHz to 12.5 GHz) / frequency divider (8 to 64)
		/// </summary>
		void SetClkMultFrequencyDivider(double divider);

		/// <summary>
		/// Sets clock multiplication (also known as in-to-out ratio). Clock rate in  = Reference clock frequency / clock multiplication
		/// </summary>
		void SetClkMultFrequencyMultiplier(int multiplier);
		/// <summary>
		/// In cloclk multiplication configuration, sets the jitter transfer bandwidth of the phase locked loop (PLL)
		/// </summary>
		void SetClkMultLoopBandwidth(M8000ClkMultLoopBandwidthE loopBandwidth);

		/// <summary>
		/// Detects the in-to-out ratio between the reference clock and the clock generator
		/// </summary>
		void DetectClkMultFrequency();

		/*****************************************************************************
		 * SSC
		 ****************************************************************************/
		/// <summary>
		/// Gets the output state of the Spread Spectrum Clock (SSC) feature
		/// </summary>
		bool GetSscState();
		/// <summary>
		/// Sets the output state of the Spread Spectrum Clock (SSC) feature
		/// </summary>
		void SetSscState(bool enable);

		/// <summary>
		/// Set the equal Up and Down deviations for the Spread Spectrum Clock (SSC) (target frequency +/- deviation percent)
		/// </summary>
		void SetSscDeviation(double deviationPercent);
		/// <summary>
		/// Set the different Up and Down deviations for the Spread Spectrum Clock (SSC). You can select a target frequency, then the Up and Down spread percent
		/// </summary>
		void SetSscUpDownDeviation(double upDeviationPercent, double downDeviationPercent);
		/// <summary>
		/// Sets the modulation frequency
		/// </summary>
		void SetSscFrequency(double frequency);

		/// <summary>
		/// Gets the modulation type
		/// </summary>
		M8000SscTypeE GetSscType();
		/// <summary>
		/// The modulation type
		/// </summary>
		void SetSscType(M8000SscTypeE sscType);

		/// <summary>
		/// Gets the SSC Info selection
		/// </summary>
		M8000SscProfileE GetSscProfile();
		/// <summary>
		/// Sets the SSC Info selection. There are four different profiles available.
		/// If a profile shall be selected and changed, there is the file ValiFrame\Settings\M80xxInfo.xml. With that you can define a new profile. Select a profile for M8040\Clk and change it
		/// </summary>
		void SetSscProfile(M8000SscProfileE sscProfile);
		/// <summary>
		/// Gets the file path of the arbitrary shape CSV file associated with the current SSC (Spread Spectrum Clocking) profile.
		/// </summary>
		/// <returns>Returns the file path as a string</returns>
		string GetSscArbitraryShape();

		/// <summary>
		/// Sets the file path of the arbitrary shape CSV file associated with the selected SSC (Spread Spectrum Clocking) profile. 
		/// Note: This setting is stored in the selected SSC profile, not directly; therefore, the SSC feature must be enabled (ON) to apply.
        /// </summary>
        void SetSscArbitraryShape(string sscShapeFilePath);
	}

	public interface IM8000ClkAnaChannel
	{
		IAnalyzerClockScpiChannel AnalyzerClockScpiChannel { get; }
	}

	/// <summary>
	/// This interface represents a SCPI channel object attached to a specific
	/// Keysight M8000 module
	/// </summary>
	public interface IM8000CdrOptimizable
	{
		/// <summary>
		/// Sets the input with M9485A CDR and tries to optimize the loop setting (currently with first order loop only)
		/// </summary>
		void OptimizeCdr();
	}

	/// <summary>
	/// This interface represents a SCPI channel object attached to a specific
	/// Keysight M8000 module
	/// </summary>
	public interface IM8000Cdr
	{
		/// <summary>
		/// Sets the CDR state of the input (ON = M9485 selected, OFF = oscilloscope clock recorvery selected)
		/// </summary>
		void SetInputCdrState(bool enable);
	}

	/// <summary>
	/// This interface represents a SCPI channel object attached to a specific
	/// Keysight M8000 module
	/// </summary>
	public interface IM8000CdrCustomizable : IM8000Cdr
	{
		ICdrCustomizableScpiChannel CdrCustomizableScpiChannel { get; }
		/// <summary>
		/// The peaking can be set if the CDR loop order is 2 and the CPU is selected as damping parameter
		/// Currently, CDR loop order is always 1 except for an Automatic Import without the flag -noCdr, which set the CDR loop order 2
		/// </summary>
		bool CanSetInputCdrSecondOrderPeaking { get; }

		/// <summary>
		/// Sets the input with M9485A CDR (currently with first order loop only)
		/// </summary>
		void SetInputCdrSecondOrderPeaking(double peaking);

		/// <summary>
		/// Sets the input with M9485A CDR Loop Selection
		/// </summary>
		void SetInputCdrSecondOrderLoopSelection(M8000CdrLoopSelectionE loopSelection);
	}

	public interface IAmplifierScpiChannel : IAmplifierWithoutCouplingScpiChannel
	{
		IInstrumentParameter<M8000CouplingE> OutputCoupling { get; }
		IInstrumentParameter<M8000TerminationModelE> TerminationModel { get; }
		IInstrumentParameter<M8000PolarityE> OutputPolarity { get; }
	}

	public interface IAmplifierWithoutCouplingScpiChannel
	{
		IInstrumentParameter<bool> OutputState { get; }
		IInstrumentParameterWithRange<double> TerminationVoltage { get; }
		IInstrumentParameterWithRange<double> Amplitude { get; }
		IInstrumentParameterWithRange<double> Offset { get; }
		IInstrumentParameterWithRange<double> High { get; }
		IInstrumentParameterWithRange<double> Low { get; }
	}

	public interface IM8000AmplifierOutChannel : IM8000AmplifierOutWithoutCouplingChannel, ITransaction
	{
		IAmplifierScpiChannel AmplifierChannel { get; }
	}

	public interface IM8000AmplifierOutWithoutCouplingChannel : ITransaction
	{
		IAmplifierWithoutCouplingScpiChannel AmplifierWithoutCouplingChannel { get; }
	}

	public interface IAnalyzerClockScpiChannel
	{
		IInstrumentParameter<M8000ClockTypeE> ClockSource { get; }
		IInstrumentParameter<bool> FollowSystemClock { get; }
		IInstrumentParameterWithRange<double> SymbolRate { get; }
		IInstrumentParameterWithRange<double> ClockInFrequency { get; }
		IInstrumentParameterWithRange<double> ClockInMultiplier { get; }
	}

	/** @brief Signal state for data output */
	public interface IDataInScpiChannel : ISignalStateScpiChannel, IInputSignalStateScpiChannel
	{
		void BeginTransaction();
		void ExecuteTransaction();
		IInstrumentParameter<double> EventStatusEnable { get; }
		IInstrumentParameter<int> EventStatusRegister { get; }
		System.Action OperationCompleteCommand { get; }
		System.Func<bool> OperationComplete { get; }
		IInstrumentParameter<int> StatusByte { get; }
		IInstrumentParameter<ErrorRatios> InstantaneousBitErrorRate { get; }
		IInstrumentParameter<Counters> BitCounter { get; }
		/** @brief Performs synchronization once. */
		System.Action SynchronizeOnce { get; }
		IInstrumentParameter<M8000SyncTypeE> SyncType { get; }
		IInstrumentParameterWithRange<double> SyncLossThreshold { get; }
		IInstrumentParameter<M8000SyncModeE> SyncMode { get; }
		IInstrumentParameterWithRange<int> DataPackedBitsPerByte { get; }
		IInstrumentParameter<string, int, int, byte[]> DataPattern { get; }
		System.Action AutoAlignFull { get; }
		System.Action AutoAlignVoltage { get; }
		System.Action AutoAlignTime { get; }
		System.Action AutoAlignAbort { get; }
		IInstrumentParameterWithRange<double> AlignmentBerThreshold { get; }
	}

	/// <summary>
	/// The attributes common to all channels when de-emphasis correction is
	/// controlled by the instrument scpi interface (like for the M8062A)
	/// Currently not applied on M8045B, M8041A
	/// </summary>
	public interface IDeEmphasisCorrectionChannel
	{
		/// <summary>
		/// Enables de-emphasis correction feature.
		///If enabled, the Tx launch de-embedding is directly applied within the M80xxx to specified data frequency range
		/// </summary>
		IInstrumentParameter<M8000DeEmphasisCorrectionE> DeEmphasisCorrection { get; }
	}

	/// <summary>
	/// The attributes and methods common to all channels when de-emphasis is
	/// controlled by the instrument scpi interface (like for the M8062A)
	/// </summary>
	public interface IDeEmphasisScpiChannel
	{
		/// <summary>Sets the operation mode of the cursors or taps represented by NRx. Min = 0 Max =  10</summary>
		IInstrumentParameter<M8000DeEmphasisUnitE> DeEmphasisUnit { get; }
		IInstrumentParameterWithRange<double> DeEmphasisPreCursor1 { get; }
		IInstrumentParameterWithRange<double> DeEmphasisPreCursor2 { get; }
		IInstrumentParameterWithRange<double> DeEmphasisPostCursor1 { get; }
		IInstrumentParameterWithRange<double> DeEmphasisPostCursor2 { get; }
		IInstrumentParameterWithRange<double> DeEmphasisPostCursor3 { get; }
		IInstrumentParameterWithRange<double> DeEmphasisPostCursor4 { get; }
		IInstrumentParameterWithRange<double> DeEmphasisPostCursor5 { get; }
	}

	/// <summary>
	/// The attributes and methods common to all channels when de-emphasis is
	/// controlled by the instrument scpi interface (like for the M8061A)
	/// </summary>
	public interface IDeEmphasisCursorsScpiChannel
	{
		IInstrumentParameterWithRange<int> MainCursorSuffix { get; }
		/// <summary>
		/// Sets the Cursor absolute magnitude value. The value corresponds to the amplitude percentage. The valid values are 0 to 100 in 0.02 increments.
		/// The absolute value range is between 0 and 100.
		/// The Post–1 Cursor range (the set of valid values) is from 0 to 28. 
		/// The Post–2 Cursor range is from -11 to 11. 
		/// The Post–3 Cursor range is from -9 to 9. 
		/// The Post–4 Cursor range is from -7 to 7. 
		/// The Post–5 Cursor range is from -5 to 5. 
		/// The Post–6 Cursor range is from -3 to 3. 
		/// The Post–7 Cursor range is from -3 to 3. 
		/// The Post–8 Cursor range is from -1 to 1. 
		/// The Pre-1 Cursor range is from -28 to 0. 
		/// The Pre-2 Cursor range is from -11 to 0. 
		/// For the main cursor, the range is the sum of all the cursors that are enabled. 
		/// In a manual configuration, rounding errors are handled by placing the deviation in the main cursor. 
		/// For example, if a Pre-1 Cursor is set to -1.23%, and the Post–1 Cursor is set to 0.69%, the main cursor is the sum of these values: 100 - 100 * (|-1.23| + |0.69|) = 98.08 percent. 
		/// In an automatic configuration, the remaining percentage is placed in the main cursor. 
		/// The range for the main cursor is from 0 to 100 percent.
		/// </summary>
		IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude0 { get; }
		IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude1 { get; }
		IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude2 { get; }
		IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude3 { get; }
		IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude4 { get; }
		IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude5 { get; }
		IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude6 { get; }
		IInstrumentParameterWithRange<double> DeEmphasisCursorMagnitude7 { get; }
		IInstrumentParameter<bool> DeEmphasisAutomaticMainCursor { get; }
	}

	public interface IDeEmphasisPresetsScpiChannel
	{
		IInstrumentParameter<bool> DeEmphasisPresetEnable { get; }
		IInstrumentParameterWithRange<int> DeEmphasisPreset { get; }
		IInstrumentParameter<int, double[]> DeEmphasisPresetRegister { get; }
	}

	public interface IDeEmphasisCursorsWithPresetProfilesScpiChannel : IDeEmphasisPresetsScpiChannel
	{
		IInstrumentParameter<string> DeEmphasisProfile { get; }
	}

	public interface IDeEmphasisLtssmScpiChannel
	{
		IInstrumentParameter<string> LtssmPresetsFileFor(M8040LtssmStandard ltssmStandard);
		IInstrumentParameterWithRange<int> LtssmPreCursor2For(M8040LtssmStandard ltssmStandard);
		IInstrumentParameterWithRange<int> LtssmPreCursorFor(M8040LtssmStandard ltssmStandard);
		IInstrumentParameterWithRange<int> LtssmPostCursorFor(M8040LtssmStandard ltssmStandard);
	}

	public interface IDelayScpiChannel
	{
		IInstrumentParameterWithRange<double> Delay { get; }
	}

	public interface IElectricalIdleScpiChannel
	{
		IInstrumentParameter<ElectricalIdleStateE> ElectricalIdleState { get; }
	}

	public interface IErrorInsertionScpiChannel
	{
		IInstrumentParameter<bool> ErrorInsertionState { get; }
		IInstrumentParameter<M8000ErrorAddRatio> ErrorInsertionRatio { get; }
		System.Action InsertSingleBitError { get; }
		System.Action InsertSingleBitErrorWithoutErrorQuery { get; }
	}

	/// <summary>
	/// The attributes and methods common to all channels when filtering is
	/// controlled by the instrument scpi interface (like for the M8062A)
	/// </summary>
	public interface IF2JitterScpiChannel
	{
		IInstrumentParameter<bool> F2JitterState { get; }
		IInstrumentParameterWithRange<double> F2JitterAmplitude { get; }
	}

	public interface IInputEqualizationIntegerScpiChannel
	{
		IInstrumentParameterWithRange<double> InputEqualization { get; }
	}

	public interface IInputEqualizationPresetsScpiChannel
	{
		IInstrumentParameter<M8000InputEqualizationE> InputEqualization { get; }
	}

	public interface IInputSignalStateScpiChannel
	{
		System.Func<bool> HasDataLoss { get; }
		System.Func<bool> HasSyncLoss { get; }
		System.Func<bool> HasSymbolAlignmentLoss { get; }
		System.Func<bool> HasError { get; }
		// CDR optimization required
		System.Func<bool> IsCdrUnlocked { get; }
	}

	public interface IIsiScpiChannel
	{
		IInstrumentParameter<bool> IsiState { get; }
		IInstrumentParameter<M8000IsiModeE> IsiMode { get; }
		IInstrumentParameterWithRange<double> IsiFrequency1 { get; }
		IInstrumentParameterWithRange<double> IsiFrequency2 { get; }
		IInstrumentParameterWithRange<double> IsiInsertionLoss1 { get; }
		IInstrumentParameterWithRange<double> IsiInsertionLoss2 { get; }
		IInstrumentParameter<M8000InstrumentIsiPresetE> IsiPreset { get; }
		void BeginTransaction();
		void ExecuteTransaction();
	}

	/// <summary>
	/// The attributes and methods common to all channels when jitter is
	/// controlled by the instrument scpi interface (like for the M8062A)
	/// </summary>
	public interface IJitterScpiChannel
	{
		IInstrumentParameter<M8000JitterUnitE> LowFrequencyJitterUnit { get; }
		IInstrumentParameter<bool> LowFrequencyPeriodicJitter1State { get; }
		IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter1Amplitude { get; }
		IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter1Frequency { get; }
		IInstrumentParameter<bool> LowFrequencyPeriodicJitter2State { get; }
		IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter2Amplitude { get; }
		IInstrumentParameterWithRange<double> LowFrequencyPeriodicJitter2Frequency { get; }

		IInstrumentParameter<M8000JitterUnitE> HighFrequencyJitterUnit { get; }
		IInstrumentParameter<bool> HighFrequencyPeriodicJitter1State { get; }
		IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter1Amplitude { get; }
		IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter1Frequency { get; }
		IInstrumentParameter<bool> HighFrequencyPeriodicJitter2State { get; }
		IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter2Amplitude { get; }
		IInstrumentParameterWithRange<double> HighFrequencyPeriodicJitter2Frequency { get; }

		IInstrumentParameter<bool> BoundedUncorrelatedJitterState { get; }
		IInstrumentParameterWithRange<double> BoundedUncorrelatedJitterAmplitude { get; }
		IInstrumentParameterWithRange<double> BoundedUncorrelatedJitterFrequency { get; }
		IInstrumentParameter<M8000BUJPrbsTypeE> BoundedUncorrelatedJitterPolynom { get; }
		IInstrumentParameter<M8000BUJPRBSDataRateTypeE> BoundedUncorrelatedJitterPrbsDataRate { get; }
		IInstrumentParameter<M8000BUJFilterTypeE> BoundedUncorrelatedJitterFilter { get; }

		IInstrumentParameter<bool> RandomJitterState { get; }
		IInstrumentParameterWithRange<double> RandomJitterAmplitude { get; }
		IInstrumentParameterWithRange<M8000RjLowPassFilterTypeE> RandomJitterLowPassFilter { get; }
		IInstrumentParameter<M8000RjHighPassFilterTypeE> RandomJitterHighPassFilter { get; }

		IInstrumentParameter<bool> ExternalJitterState { get; }

		void BeginTransaction();
		void ExecuteTransaction();
	}

	/// <summary>
	/// The attributes and methods common to all channels when jitter is
	/// controlled by the instrument scpi interface (like for the M8062A)
	/// </summary>
	public interface IJitterSweepScpiChannel
	{
		IInstrumentParameter<bool> JitterSweepState { get; }
		IInstrumentParameterWithRange<double> JitterSweepTime { get; }
		IInstrumentParameterWithRange<int> JitterSweepSteps { get; }
		IInstrumentParameter<M8000JitterSweepAmplitudeModeE> JitterSweepLevelMode { get; }
		IInstrumentParameterWithRange<double> JitterSweepLevel { get; }
		IInstrumentParameterWithRange<double> JitterSweepStartFrequency { get; }
		IInstrumentParameterWithRange<double> JitterSweepStopFrequency { get; }
		IInstrumentParameter<string> JitterSweepDataFile { get; }
		IInstrumentParameter<M8000JitterSweepDistanceE> JitterSweepDistance { get; }
	}

	/// <summary>
	/// The attributes and methods for LTSSM config in sequence
	/// </summary>
	public interface ILtssmConfiguration
	{
		/// <summary>
		/// Returns element name for LTSSM config
		/// </summary>
		string ElementName { get; }

		/// <summary>
		/// True if LTSSM config shall be added to the provided sequence type
		/// Checks if channel has LTSSM technology and if sequence type is supported for LTSSM
		/// </summary>
		bool ShallAddLtssmConfigToSequence(
			M8000SequenceTypeE sequenceType);

		/// <summary>
		/// Sets the LTSSM attributes according to the given element
		/// </summary>
		void SetAttributes(System.Xml.XmlElement configElement,
			M8000SequenceTypeE sequenceType);
	}

	public interface IAdjustableTransitionTimeScpiChannel
	{
		IInstrumentParameterWithRange<M8000TransitionTimeE> TransitionTime { get; }
	}

	public interface IAmplitudeRangeScpiChannel
	{
		IInstrumentParameter<bool> AmplitudeAutoRange { get; }
		IInstrumentParameter<M8000InstrumentDataOutAmpRangeE> AmplitudeRange { get; }
	}

	public interface ICdrCustomizableScpiChannel
	{
		IInstrumentParameter<M8000CdrLoopOrderE> CdrLoopOrder { get; }
		IInstrumentParameter<M8000CdrControlE> CdrControl { get; }
		IInstrumentParameterWithRange<double> CdrFirstOrderTransitionTimeDensity { get; }
		IInstrumentParameterWithRange<double> CdrFirstOrderLoopBandwidth { get; }
		IInstrumentParameterWithRange<double> CdrSecondOrderTransitionDensity { get; }
		IInstrumentParameterWithRange<double> CdrSecondOrderLoopBandwidth { get; }
		IInstrumentParameter<M8000CdrParameterDomainE> CdrSecondOrderParameterDomain { get; }
		IInstrumentParameterWithRange<double> CdrSecondOrderPeaking { get; }
		IInstrumentParameterWithRange<double> CdrSecondOrderNaturalFrequency { get; }
		IInstrumentParameterWithRange<double> CdrSecondOrderDampingFactor { get; }
	}

	public interface IComparatorScpiChannel
	{
		IInstrumentParameterWithRange<double> InputSamplingEdgeDelay { get; }
		IInstrumentParameter<M8000PolarityE> InputPolarity { get; }
		IInstrumentParameter<M8000InputCompareModeE> InputCompareMode { get; }
	}

	public interface IComparatorSensitivityScpiChannel
	{
		IInstrumentParameter<M8000SensitivityE> InputSensitivity { get; }
	}

    public interface IComparatorSquelchThresholdScpiChannel
    {
        IInstrumentParameter<M8000SquelchThresholdModeE> InputSquelchThresholdMode { get; }
        IInstrumentParameter<double> InputSquelchThresholdValue { get; }
    }

	public interface IComparatorTerminatedScpiChannel
	{
		IInstrumentParameter<M8000CouplingE> InputCoupling { get; }
		IInstrumentParameterWithRange<double> InputCommonModeVoltage { get; }
		IInstrumentParameter<M8000TerminationModelE> InputTerminationModel { get; }
	}

	public interface IInterferenceSourceScpiChannel
	{
		IInstrumentParameter<bool> CommonModeInterferenceState { get; }
		IInstrumentParameterWithRange<double> CommonModeInterferenceAmplitude { get; }
		IInstrumentParameter<M8000InterferenceFrequenceSourceE> CommonModeInterferenceSource { get; }
		IInstrumentParameter<bool> DifferentialModeInterferenceState { get; }
		IInstrumentParameterWithRange<double> DifferentialModeInterferenceAmplitude { get; }
		IInstrumentParameter<M8000InterferenceFrequenceSourceE> DifferentialModeInterferenceSource { get; }
		IInstrumentParameterWithRange<double> InterferenceHighFrequency { get; }
		IInstrumentParameterWithRange<double> InterferenceLowFrequency { get; }
	}

	public interface IInterferenceAmplifierScpiChannel
	{
		IInstrumentParameter<bool> CommonModeInterferenceState { get; }
		IInstrumentParameterWithRange<double> CommonInterferenceGain { get; }
		IInstrumentParameter<bool> DifferentialModeInterferenceState { get; }
		IInstrumentParameterWithRange<double> DifferentialModeInterferenceGain { get; }
	}

	public interface IM8000AdjustableTransitionTime
	{
		IAdjustableTransitionTimeScpiChannel TransitionTimeChannel { get; }
	}

	public interface IM8000AmplitudeRangeChannel
	{
		IAmplitudeRangeScpiChannel AmplitudeRangeChannel { get; }
	}

	public interface IM8000ComparatorSquelchThreshold
	{
		IComparatorSquelchThresholdScpiChannel ComparatorSquelchThresholdChannel { get; }
	}

	public interface IM8000Comparator
	{
		IComparatorScpiChannel ComparatorChannel { get; }
	}

	public interface IM8000ComparatorSensitivity
	{
		IComparatorSensitivityScpiChannel ComparatorSensitivityChannel { get; }
	}

	public interface IM8000ComparatorTerminated
	{
		IComparatorTerminatedScpiChannel ComparatorTerminatedChannel { get; }
	}

	public interface IM8000ConfigurableMemoryModule
	{
		CyroDex System { get; }
		string Identifier { get; }
		IInstrumentParameter<M8000MemoryConfigurationE> MemoryConfiguration { get; }
		CyroDexChannel GetDataOutChannel(int channelNumber);
	}

	public interface IM8000CouplingChannel
	{
		string Identifier { get; }
		IM8000ConfigurableMemoryModule CouplingModule { get; }
		IInstrumentParameter<M8000MultiChannelCouplingE> ChannelCoupling { get; }
		bool Connected { get; }
	}

}
