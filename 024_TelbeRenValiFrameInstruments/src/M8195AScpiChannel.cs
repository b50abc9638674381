/*
 * Models one instrument channel as typed remote-command settings and supplies the plug-in factory
 * that builds the instrument component. M8195AScpiChannel receives the owning CyroDex system and
 * a channel identifier and hands both to its base class. Each property then pairs those two
 * inherited values with a fixed SCPI command to produce a parameter object, a query delegate or a
 * command delegate. Because every property is expression-bodied, each read constructs a new
 * wrapper or calls GetInstance again, so this class caches no channel state of its own.
 * VFInstanceCreator stands apart: CreateInstance returns a new component that has already had
 * OnCreate run on it.
 */
using System;
using System.Windows.Forms;

using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame;
using TelbeRen.ValiFrame.Instruments;
using Newtonsoft.Json;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Implements all five channel interfaces only through properties and declares no fields.
    /// System and Identifier are not declared here and the class is not partial, so they come from
    /// M8000ScpiWrapperGroup.
    /// </summary>
    public class M8195AScpiChannel : M8000ScpiWrapperGroup, ISignalStateScpiChannel, IAmplifierScpiChannel, IAmplifierWithoutCouplingScpiChannel, IMultitoneSinusoidalInterferenceScpiChannel, ISegmentedArbitrarySscProfileScpiChannel
    {
        /// <summary>
        /// Passes both arguments straight to the base and checks neither, so any handling of a null
        /// system or an unknown identifier is left to the base class and the wrappers.
        /// </summary>
        public M8195AScpiChannel(CyroDex system, string identifier) : base(system, identifier)
        {
        }

        #region IM8000SignalStateScpiChannel

        /// <summary>
        /// Reading the property only obtains a delegate, and the caller invokes it to get the
        /// Boolean. The command text carries no channel number; the identifier travels separately,
        /// and the trailing comment shows it as a [CHANNEL&lt;self&gt;] query argument. The
        /// trailing false has the same type as the result.
        /// </summary>
        public Func<Boolean> IsRunning => ScpiQueryWithIdentifier.GetInstance<Boolean>(System, Identifier, ":STAT:INST:RUN", false); // :STATus:INSTrument:RUN? [CHANNEL<self>]
        /// <summary>
        /// Built exactly like IsRunning, with only the command different. This code adds no
        /// timeout, retry or polling loop, so any waiting comes from the instrument side.
        /// </summary>
        public Func<Boolean> WaitForRunning => ScpiQueryWithIdentifier.GetInstance<Boolean>(System, Identifier, ":STAT:INST:RUN:WAIT", false); // :STATus:INSTrument:RUN:WAIT? [CHANNEL<self>]
        public Func<Boolean> HasClockLoss => ScpiQueryWithIdentifier.GetInstance<Boolean>(System, Identifier, ":STAT:INST:CLOS", false); // :STATus:INSTrument:CLOSs? [CHANNEL<self>]
        public Func<Boolean> HasOverload => ScpiQueryWithIdentifier.GetInstance<Boolean>(System, Identifier, ":STAT:INST:OVER", false); // :STATus:INSTrument:OVERload? [CHANNEL<self>]

        /// <summary>
        /// The enum value after the command has the parameter's type, ONET here. The trailing
        /// comment lists the five mnemonics the instrument accepts, which is the set the enum has
        /// to map onto.
        /// </summary>
        public IInstrumentParameter<M8000MultiChannelCouplingE> ChannelCoupling => new ScpiParameterWithIdentifier<M8000MultiChannelCouplingE>(System, Identifier, ":SOUR:MEM:CONF:COUP", M8000MultiChannelCouplingE.ONET); // :SOURce:MEMory:CONFigure:COUPling<self> {ONET|TWOT|DUAL|NCOup|CUST}
        public IInstrumentParameter<Boolean> OutputState => new ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":OUTP:STAT", false); // :OUTPut<self>[:STATe] <boolean>
        /// <summary>
        /// Range wrappers take three values of the property's type after the command, and all three
        /// are zero here. This pattern repeats through the level and timing settings below.
        /// </summary>
        public IInstrumentParameterWithRange<Double> TerminationVoltage => new ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":OUTP:TVOL", 0, 0.0, 0.0); // :OUTPut<self>
        /// <summary>
        /// Amplitude's last value is 1.0 rather than 0.0, unlike Offset, High and Low; the tone
        /// amplitudes later use the same 0, 0, 1 pattern.
        /// </summary>
        public IInstrumentParameterWithRange<Double> Amplitude => new ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:VOLT", 0, 0.0, 1.0); // p-p :SOURce<self>:VOLTage:AMPLitude <vpp>
        public IInstrumentParameterWithRange<Double> Offset => new ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:VOLT:OFFS", 0, 0.0, 0.0); // :SOURce<self>:VOLTage:OFFSet <volt>
        /// <summary>
        /// High and Low are separate objects from Amplitude and Offset, and nothing in this class
        /// keeps the two pairs consistent. Writes to each pair reach the instrument in whatever
        /// order the caller makes them.
        /// </summary>
        public IInstrumentParameterWithRange<Double> High => new ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:VOLT:HIGH", 0, 0.0, 0.0); // :SOURce<self>:VOLTage:HIGH <voltage>|MAX|MIN
        public IInstrumentParameterWithRange<Double> Low => new ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:VOLT:LOW", 0, 0.0, 0.0); // :SOURce<self>:VOLTage:LOW <voltage>|MAX|MIN
        /// <summary>
        /// The trailing comment shows the instrument also accepting MINimum and MAXimum keywords.
        /// This property is typed Double, so its callers pass numbers.
        /// </summary>
        public IInstrumentParameterWithRange<Double> TransitionTime => new ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:PULS:TRAN", 0, 0.0, 0.0); // :SOURce<self>:PULSe:TRANsition <numeric>[:SECond] | MINimum | MAXimum
        public IInstrumentParameterWithRange<Double> Delay => new ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:PULS:DEL", 0, 0.0, 0.0); // :SOURce<self>:PULSe:DELay <numeric>[:SECond] | MINimum | MAXimum
        #endregion

        #region ISegmentedArbitrarySscProfileScpiChannel

        /// <summary>
        /// Shares the :SOUR:JITT:HFR prefix with the periodic and random jitter settings that
        /// follow. It is an enum parameter with UINTerval as the value passed.
        /// </summary>
        public IInstrumentParameter<M8000JitterUnitE> JitterUnit => new ScpiParameterWithIdentifier<M8000JitterUnitE>(System, Identifier, ":SOUR:JITT:HFR:UNIT", M8000JitterUnitE.UINTerval); // :SOURce<ch>:JITTer:HFRequency:UNIT UINTerval|SECond 

        /// <summary>
        /// PER1 selects the first periodic jitter source, and the state, amplitude and frequency
        /// settings are three independent parameters. The PER2 block below repeats the trio with
        /// index 2.
        /// </summary>
        public IInstrumentParameter<Boolean> PeriodicJitter1State => new ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":SOUR:JITT:HFR:PER1:STAT", false); // :SOURce<ch>:JITTer:HFRequency:PERiodic1:STATe 
        public IInstrumentParameterWithRange<Double> PeriodicJitter1Amplitude => new ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:JITT:HFR:PER1:AMPL", 0, 0.0, 0.0);  // :SOURce<ch>:JITTer:HFRequency:PERiodic1:AMPLitude 
        public IInstrumentParameterWithRange<Double> PeriodicJitter1Frequency => new ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:JITT:HFR:PER1:FREQ", 0, 0.0, 0.0);  // :SOURce<ch>:JITTer:HFRequency:PERiodic1:FREQuency 


        public IInstrumentParameter<Boolean> PeriodicJitter2State => new ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":SOUR:JITT:HFR:PER2:STAT", false); // :SOURce<ch>:JITTer:HFRequency:PERiodic2:STATe 
        public IInstrumentParameterWithRange<Double> PeriodicJitter2Amplitude => new ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:JITT:HFR:PER2:AMPL", 0, 0.0, 0.0);  // :SOURce<ch>:JITTer:HFRequency:PERiodic2:AMPLitude 
        public IInstrumentParameterWithRange<Double> PeriodicJitter2Frequency => new ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:JITT:HFR:PER2:FREQ", 0, 0.0, 0.0);  // :SOURce<ch>:JITTer:HFRequency:PERiodic2:FREQuency 


        /// <summary>
        /// Random jitter has a state and an amplitude but no frequency setting. Its band is set
        /// instead by the two filter values that follow.
        /// </summary>
        public IInstrumentParameter<Boolean> RandomJitterState => new ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":SOUR:JITT:HFR:RAND:STAT", false); // :SOURce<ch>:JITTer:HFRequency:RANDom:STATe 
        public IInstrumentParameterWithRange<Double> RandomJitterAmplitude => new ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:JITT:HFR:RAND:AMPL", 0, 0.0, 0.0);  // :SOURce<ch>:JITTer:HFRequency:RANDom:AMPLitude 

        /// <summary>
        /// The command includes the :VAL node that the trailing comment shows in brackets. SCPI
        /// treats bracketed nodes as optional, so sending it explicitly addresses the same setting.
        /// </summary>
        public IInstrumentParameterWithRange<Double> RandomJitterLowPassFilter => new ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:JITT:HFR:RAND:FILT:LPAS:VAL", 0, 0.0, 0.0); // :SOURce<ch>:JITTer:HFRequency:RANDom:FILTer:LPASs[:VALue] 
        public IInstrumentParameterWithRange<Double> RandomJitterHighPassFilter => new ScpiParameterWithRangeAndIdentifier<Double>(System, Identifier, ":SOUR:JITT:HFR:RAND:FILT:HPAS:VAL", 0, 0.0, 0.0); // :SOURce<ch>:JITTer:HFRequency:RANDom:FILTer:HPASs[:VALue] 

        /// <summary>
        /// The embedding group holds a Boolean state, a string profile and two integer port
        /// numbers, all under :OUTP:EMB:SPAR.
        /// </summary>
        public IInstrumentParameter<Boolean> EmbeddingState => new ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":OUTP:EMB:SPAR:STAT", false); // :OUTPut<ch>:EMBedding:SPARameter:STATe 
        /// <summary>
        /// A string parameter with null passed where the numeric settings pass zero.
        /// </summary>
        public IInstrumentParameter<string> EmbeddingProfile => new ScpiParameterWithIdentifier<string>(System, Identifier, ":OUTP:EMB:SPAR:PROF", null); // :OUTPut<ch>:EMBedding:SPARameter:PROFile 
        /// <summary>
        /// Integer range wrapper with all three trailing values zero. The output-port setting is
        /// built the same way.
        /// </summary>
        public IInstrumentParameterWithRange<int> EmbeddingInputPort => new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":OUTP:EMB:SPAR:IPOR", 0, 0, 0); // :OUTPut<ch>:EMBedding:SPARameter:INPut 
        public IInstrumentParameterWithRange<int> EmbeddingOutputPort => new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":OUTP:EMB:SPAR:OPOR", 0, 0, 0); // :OUTPut<ch>:EMBedding:SPARameter:OUTPut 

        /// <summary>
        /// The de-embedding settings are built under :OUTP:DEMB in the command strings. The
        /// standard-cable and channel switches come before the S-parameter state, profile and
        /// ports, which mirror the embedding group.
        /// </summary>
        public IInstrumentParameter<Boolean> DeEmbeddingStandardCable => new ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":OUTP:DEMB:SCAB:STAT", false); // :OUTPut<ch>:EMBedding:SCABle:STATe 
        public IInstrumentParameter<Boolean> DeEmbeddingChannelState => new ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":OUTP:DEMB:CHAN:STAT", false); // :OUTPut<ch>:EMBedding:SCHannel:STATe 
        public IInstrumentParameter<Boolean> DeEmbeddingState => new ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":OUTP:DEMB:SPAR:STAT", false); // :OUTPut<ch>:EMBedding:SPARameter:STATe 
        public IInstrumentParameter<string> DeEmbeddingProfile => new ScpiParameterWithIdentifier<string>(System, Identifier, ":OUTP:DEMB:SPAR:PROF", null); // :OUTPut<ch>:EMBedding:SPARameter:PROFile 
        public IInstrumentParameterWithRange<int> DeEmbeddingInputPort => new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":OUTP:DEMB:SPAR:IPOR", 0, 0, 0); // :OUTPut<ch>:EMBedding:SPARameter:INPut 
        public IInstrumentParameterWithRange<int> DeEmbeddingOutputPort => new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":OUTP:DEMB:SPAR:OPOR", 0, 0, 0); // :OUTPut<ch>:EMBedding:SPARameter:OUTPut 

        /// <summary>
        /// The object is a range wrapper, but the declared type is the plain
        /// IInstrumentParameter&lt;bool&gt;. Callers going through this property see no range
        /// members unless they cast.
        /// </summary>
        public IInstrumentParameter<bool> RandomInterferenceOutputState => new ScpiParameterWithRangeAndIdentifier<bool>(System, Identifier, ":SOUR:INT:RAND:STAT", false, false, false); // :SOURce<ch>:INTerference:RANDom:STATe 
        /// <summary>
        /// Random interference has both a Boolean output state and an InterferenceMode enum, and
        /// OFF is passed here. The two are separate commands and are not tied together in this
        /// class.
        /// </summary>
        public IInstrumentParameter<InterferenceMode> RandomInterferenceMode => new ScpiParameterWithIdentifier<InterferenceMode>(System, Identifier, ":SOUR:INT:RAND:MODE", InterferenceMode.OFF); // :SOURce<ch>:INTerference:RANDom:MODE 
        public IInstrumentParameterWithRange<double> RandomInterferenceAmplitude => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:RAND:AMPL", 0, 0, 0); // p-p :SOURce<ch>:INTerference:RANDom:AMPLitude 
        public IInstrumentParameterWithRange<double> RandomInterferenceHighestFrequency => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:RAND:HFR", 0, 0, 0); // :SOURce<ch>:INTerference:RANDom:HFRequency 
        public IInstrumentParameterWithRange<double> RandomInterferenceLowestFrequency => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:RAND:LFR", 0, 0, 0); // :SOURce<ch>:INTerference:RANDom:LFRequency 
        /// <summary>
        /// The crest-factor value and its unit are independent parameters. The unit enum starts
        /// from LIN, and the trailing comment gives LINear and LOGarithmic as the accepted forms.
        /// </summary>
        public IInstrumentParameterWithRange<double> RandomInterferenceCrestFactor => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:RAND:CRES", 0, 0, 0); // :SOURce<ch>:INTerference:RANDom:CRESt 
        public IInstrumentParameter<M8000CrestFactorUnitE> RandomInterferenceCrestFactorUnit => new ScpiParameterWithIdentifier<M8000CrestFactorUnitE>(System, Identifier, ":SOUR:INT:RAND:CRES:UNIT", M8000CrestFactorUnitE.LIN); // :SOURce<ch>:INTerference:RANDom:CRESt:UNIT LINear|LOGarithmic 

        /// <summary>
        /// Carries no tone index, unlike FREQ1 and FREQ2 further down, so it addresses a different
        /// command from either numbered tone.
        /// </summary>
        public IInstrumentParameterWithRange<double> SinusoidalInterferenceFrequency => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:SIN:FREQ", 0, 0, 0); // :SOURce<ch>:INT:SIN:FREQ <n><unit>

        /// <summary>
        /// Sits under the :SOUR:VOLT subtree rather than :SOUR:INT, even though the interface it
        /// serves is the multitone interference one.
        /// </summary>
        public IInstrumentParameterWithRange<double> MultitoneSinusoidalInterferenceAmplitudeCorrectionFactor => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:VOLT:CFAM", 0, 0, 0); // p-p :SOURce<self>:VOLTage:CFACtor < volume > 

        /// <summary>
        /// Tone 1 has five settings: state, mode, frequency, amplitude and phase. The trailing
        /// digit on each command selects the tone, and the mode uses the TON1 command with an
        /// InterferenceMode value.
        /// </summary>
        public IInstrumentParameter<bool> SinusoidalInterferenceOutputState1 => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:INT:SIN:STAT1", false); // :SOURce<ch>:INTerference:SINusoidal:STATe1 
        public IInstrumentParameter<InterferenceMode> SinusoidalInterferenceMode1 => new ScpiParameterWithIdentifier<InterferenceMode>(System, Identifier, ":SOUR:INT:SIN:TON1", InterferenceMode.OFF); // :SOURce<ch>:INTerference:SINusoidal:TONE1 
        public IInstrumentParameterWithRange<double> SinusoidalInterferenceFrequency1 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:SIN:FREQ1", 0, 0, 0); // :SOURce<ch>:INTerference:SINusoidal:FREQuency1 
        public IInstrumentParameterWithRange<double> SinusoidalInterferenceAmplitude1 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:SIN:AMPL1", 0, 0, 1); // p-p :SOURce<ch>:INTerference:SINusoidal:AMPLitude1 
        public IInstrumentParameterWithRange<double> SinusoidalInterferencePhase1 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:SIN:PHAS1", 0, 0, 0); // :SOURce<ch>:INTerference:SINusoidal:PHASe1 

        /// <summary>
        /// Tone 2 repeats the tone 1 set with index 2. Its mode is built as a range wrapper with
        /// OFF three times but is exposed as a plain parameter, so it behaves for callers like
        /// SinusoidalInterferenceMode1.
        /// </summary>
        public IInstrumentParameter<bool> SinusoidalInterferenceOutputState2 => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:INT:SIN:STAT2", false); // :SOURce<ch>:INTerference:SINusoidal:STATe2 
        public IInstrumentParameter<InterferenceMode> SinusoidalInterferenceMode2 => new ScpiParameterWithRangeAndIdentifier<InterferenceMode>(System, Identifier, ":SOUR:INT:SIN:TON2", InterferenceMode.OFF, InterferenceMode.OFF, InterferenceMode.OFF); // :SOURce<ch>:INTerference:SINusoidal:TONE2 
        public IInstrumentParameterWithRange<double> SinusoidalInterferenceFrequency2 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:SIN:FREQ2", 0, 0, 0); // :SOURce<ch>:INTerference:SINusoidal:FREQuency2 
        public IInstrumentParameterWithRange<double> SinusoidalInterferenceAmplitude2 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:SIN:AMPL2", 0, 0, 1); // p-p :SOURce<ch>:INTerference:SINusoidal:AMPLitude2 
        public IInstrumentParameterWithRange<double> SinusoidalInterferencePhase2 => new ScpiParameterWithRangeAndIdentifier<double>(System, Identifier, ":SOUR:INT:SIN:PHAS2", 0, 0, 0); // :SOURce<ch>:INTerference:SINusoidal:PHASe2 

        /// <summary>
        /// The modulated clock settings from here on all share the :SOUR:MOD:CLOC prefix.
        /// </summary>
        public IInstrumentParameter<Boolean> ClockOutputState => new ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":SOUR:MOD:CLOC:STAT", false); // :SOURce<ch>:MODulated:CLOCk:STATe 

        /// <summary>
        /// Written in long-form mnemonics while its neighbours use the short form. SCPI accepts
        /// either form for the same node, and the identifier is still supplied separately.
        /// </summary>
        public IInstrumentParameter<Boolean> ClockShapeTriangularModulationState => new ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":SOURce:MODulated:CLOCk:SSCProfile:TRIangular:STATe", false); // :SOURce<self>:MODulated:CLOCk:SSCProfile:TRIangular:STATe <boolean > 
        /// <summary>
        /// Shape and test point are enum parameters, with USB10 and TP3P as the values passed.
        /// </summary>
        public IInstrumentParameter<M8000ClockShapeE> ClockShape => new ScpiParameterWithIdentifier<M8000ClockShapeE>(System, Identifier, ":SOUR:MOD:CLOC:SHAP", M8000ClockShapeE.USB10); // :SOURce<ch>:MODulated:CLOCk:SHAPe 
        public IInstrumentParameter<Boolean> SegmentLoop => new ScpiParameterWithIdentifier<Boolean>(System, Identifier, ":SOUR:MOD:CLOC:LOOP:STAT", false); // :SOURce<ch>:MODulated:CLOCk:LOOP:STATe 
        public IInstrumentParameter<M8000TestPointE> TestPoint => new ScpiParameterWithIdentifier<M8000TestPointE>(System, Identifier, ":SOUR:MOD:CLOC:TP", M8000TestPointE.TP3P); // :SOURce<ch>:MODulated:CLOCk:TP 
        /// <summary>
        /// The SSC deviation, overshoot and delta settings use plain parameters without range
        /// wrappers. The int literal 0 converts implicitly to double.
        /// </summary>
        public IInstrumentParameter<double> InitialSscDeviation => new ScpiParameterWithIdentifier<double>(System, Identifier, ":SOUR:MOD:CLOC:INTD", 0); // :SOURce<ch>:MODulated:CLOCk:INTDeviation 
        public IInstrumentParameter<double> SscDeviationPeakToPeak => new ScpiParameterWithIdentifier<double>(System, Identifier, ":SOUR:MOD:CLOC:DEV", 0); // :SOURce<ch>:MODulated:CLOCk:DEViation 
        public IInstrumentParameter<double> MinSscDeviation => new ScpiParameterWithIdentifier<double>(System, Identifier, ":SOUR:MOD:CLOC:MIND", 0); // :SOURce<ch>:MODulated:CLOCk:MINDeviation 
        public IInstrumentParameter<double> Overshoot => new ScpiParameterWithIdentifier<double>(System, Identifier, ":SOUR:MOD:CLOC:OVER", 0); // :SOURce<ch>:MODulated:CLOCk:OVERshoot 
        /// <summary>
        /// DELT1 and DELT2 select the two delta settings, and the property names are kept as they
        /// stand.
        /// </summary>
        public IInstrumentParameter<double> Delta200ns => new ScpiParameterWithIdentifier<double>(System, Identifier, ":SOUR:MOD:CLOC:DELT1", 0); // :SOURce<ch>:MODulated:CLOCk:DELTa1 
        public IInstrumentParameter<double> Delta1000ns => new ScpiParameterWithIdentifier<double>(System, Identifier, ":SOUR:MOD:CLOC:DELT2", 0); // :SOURce<ch>:MODulated:CLOCk:DELTa2 
        /// <summary>
        /// Exposed as an Action: the caller invokes it to send the command, and nothing comes back.
        /// Like the setting above it, the command is written in long form.
        /// </summary>
        public Action RestartClockState => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":SOURce:MODulated:CLOCk:EVENt:RESTart"); // :SOURce<self>:MODulated:CLOCk:EVENt:RESTart 
        /// <summary>
        /// The short-form ADV command behind this Action is the advance event named in the trailing
        /// comment.
        /// </summary>
        public Action ForceEvent => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":SOUR:MOD:CLOC:EVEN:ADV"); // :SOURce<ch>:MODulated:CLOCk:EVENt:ADVance 
        /// <summary>
        /// The carrier and SSC frequency values passed, 1e8 and 32e3, are the only non-zero numbers
        /// in this group. The segment count that follows passes 1.
        /// </summary>
        public IInstrumentParameter<double> ModulatedClockCarrierFrequency => new ScpiParameterWithIdentifier<double>(System, Identifier, ":SOUR:MOD:CLOC:CFR", 1e8); // :SOURce<ch>:MODulated:CLOCk:CFRequency 
        public IInstrumentParameter<double> ModulatedClockSscFrequency => new ScpiParameterWithIdentifier<double>(System, Identifier, ":SOUR:MOD:CLOC:SSCF", 32e3); // :SOURce<ch>:MODulated:CLOCk:SSCFrequency 
        public IInstrumentParameter<int> ModulatedClockCustomSscSegmentCount => new ScpiParameterWithIdentifier<int>(System, Identifier, ":SOUR:MOD:CLOC:SEGM", 1); // :SOURce<ch>:MODulated:CLOCk:SEGMents 
        /// <summary>
        /// The custom shape files are string parameters passed the relative paths shown. FILE1 and
        /// FILE2 pair by index with the ONCE1 and ONCE2 play-once flags below.
        /// </summary>
        public IInstrumentParameter<String> ModulatedClockCustomShapeFile1 => new ScpiParameterWithIdentifier<string>(System, Identifier, ":SOUR:MOD:CLOC:CUST:FILE1", "Factory/shape1.txt"); // :SOURce<ch>:MODulated:CLOCk:CUSTom:FILE1 
        public IInstrumentParameter<String> ModulatedClockCustomShapeFile2 => new ScpiParameterWithIdentifier<string>(System, Identifier, ":SOUR:MOD:CLOC:CUST:FILE2", "Factory/shape2.txt"); // :SOURce<ch>:MODulated:CLOCk:CUSTom:FILE2 
        public IInstrumentParameter<bool> ModulatedClockCustomPlayOnceFile1 => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:MOD:CLOC:CUST:ONCE1", false); // :SOURce<ch>:MODulated:CLOCk:CUSTom:ONCE1
        public IInstrumentParameter<bool> ModulatedClockCustomPlayOnceFile2 => new ScpiParameterWithIdentifier<bool>(System, Identifier, ":SOUR:MOD:CLOC:CUST:ONCE2", false); // :SOURce<ch>:MODulated:CLOCk:CUSTom:ONCE2
        #endregion



        // the members of IAmplifierScpiChannel that this channel lacked, with the headers of the other output channels
        public IInstrumentParameter<M8000CouplingE> OutputCoupling => new ScpiParameterWithIdentifier<M8000CouplingE>(System, Identifier, ":OUTP:COUP", M8000CouplingE.DC);
        public IInstrumentParameter<M8000TerminationModelE> TerminationModel => new ScpiParameterWithIdentifier<M8000TerminationModelE>(System, Identifier, ":OUTP:TCON", M8000TerminationModelE.BALanced);
        public IInstrumentParameter<M8000PolarityE> OutputPolarity => new ScpiParameterWithIdentifier<M8000PolarityE>(System, Identifier, ":OUTP:POL", M8000PolarityE.NORMal);
    }

    /// <summary>
    /// The plug-in entry class, which derives from VFComponent and overrides only CreateInstance.
    /// </summary>
    public class VFInstanceCreator : VFComponent
    {
        /// <summary>
        /// Every call builds and returns a new component, and no instance is kept or reused.
        /// </summary>
        public override IVFComponentClass CreateInstance()
        {
            // Built with its parameterless constructor. OnCreate is then called through
            // IVFComponentClass, and the cast reaches the interface member whether the class
            // implements it implicitly or explicitly.
            CyroDexJBert comp = new CyroDexJBert();
            ((IVFComponentClass)comp).OnCreate();
            // The return comes only after OnCreate has finished, so callers never receive a
            // component that skipped it. An exception from OnCreate propagates and nothing is
            // returned.
            return comp;

        }
    };

}
