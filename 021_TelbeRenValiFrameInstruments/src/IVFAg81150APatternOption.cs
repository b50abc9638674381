using System.Linq;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IVFAg81150APatternOption
    {
        void SetPatternModeState(bool state);
        bool GetPatternModeState();
        void SetUpdateMode(VFAg81150AUpdateModeE mode);

        VFAg81150AUpdateModeE GetUpdateMode();
        void SetBitShapeMode(VFAg81150ABitShapeE mode);

        VFAg81150ABitShapeE GetBitShapeMode();
        void SetPrbsPattern(int polynomial);

        void SetClockPattern(int multiplier);
        void SetVolatilePattern(string data);
        /// <summary>
        /// sets NRZ, RZ, or RTZ data format for the volatile pattern PATT1
        /// </summary>
        void SetPatternFormat(int format);

        /// <summary>
        /// Select pattern from volatile or nonvolatitle memory
        /// </summary>
        void SelectPattern(string name);

        /// <summary>
        /// Copy volatile pattern (PATT1) to nonvolatile pattern memory 
        /// and store it 
        /// </summary>
        void CopyVolatilePatternToMemory(string name);

        /// <summary>
        /// Delete pattern from nonvolatile memory
        /// </summary>
        void DeletePattern(string name);
        /// <summary>
        /// Number of free pattern slots
        /// </summary>
        int GetNumberOfFreePatternSlots();
        int GetPatternLength(string name);

        void SetNumberOfPatternLevels(int number);
        int GetNumberOfPatternLevels();

        /// <summary>
        /// Define the index to which output should jump after the current pattern has been played.
        /// defaults to 1 (index of the first pattern)
        /// </summary>
        void SetLoopIndex(int index);


        /// <summary>
        /// Set a user-defined bit period-long waveform
        /// </summary>
        void SetUserBitShape(double[] values);

        /// <summary>
        /// Select bit shape from volatile or nonvolatitle memory
        /// </summary>
        void SelectBitShape(string name);

        /// <summary>
        /// Copy volatile bit shape (BPS1) to nonvolatile bit shape memory 
        /// and store it 
        /// </summary>
        void CopyVolatileBitShapeToMemory(string name);

        /// <summary>
        /// Delete bit shape from nonvolatile memory
        /// </summary>
        void DeleteBitShape(string name);

        void SetTriggerType(VFAg81150ATriggerTypeE state);

        /// <summary>
        /// sets the source for the pattern to be internal
        /// </summary>
        void SetPatternSourceInternalState(bool state);

        /// <summary>
        /// sets the range of the external pattern input signal to 5 V
        /// </summary>
        void SetExternalPatternRange5V(bool state);

        /// <summary>
        /// Sets the input impedance for external pattern input
        /// </summary>
        void SetExternalPatternImpedance(int ohm);

        void SetExternalPatternThresholds(double lower, double upper);

        void SetExtenalSamplingAutomaticState(bool state);

        void LoadPattern(string filename);
        void LoadBitShape(string filename);

        void StorePattern(string filename);
        void StoreBitShape(string filename);
        /// <summary>
        /// Activates interpolation of the output between bits
        /// This changes the output rise and fall times according to the bit rate.
        /// </summary>
        void SetBitShapInterPolationState(bool state);
        void SetFrequency(double frequency);
        void SetLevels(double amplitude, double offset);

        void SetHighLevel(double voltage);
        void SetLowLevel(double voltage);
        void SetOffset(double offset);
        void SetOutputNormal(bool enable);
        void SetOutputComplement(bool enable);
        void SetBurstCycles(int cycles);
        void SetBurstModeState(bool state);
        void SetDelay(double seconds);

        /// <summary>        
        ///         Allowed Values: 
        /// INTernal|INTernal1|INTernal2|EXTernal|MANual|OFF
        /// IMMediate
        /// </summary>
        void SelectTriggerMode(VFAg81150ATriggerModeE mode);

        /// <summary>
        /// programs the internal trigger generator to generate a train of trigger pulses to the Arb. 
        /// 
        /// the arbitratry waveform generator will then output one pattern per trigger event
        /// </summary>
        void InternalTriggerPeriod(string value);

        /// <summary>
        /// " This command controls the output coupling.
        /// If DC is selected, the output is automatically keep at 0 V if the
        /// output is disabled. "
        /// </summary>
        void SetCouplingState(bool state);

        /// <summary>
        /// Sets leading edge time of the bit shape
        /// </summary>
        void SetLeadingEdgeTime(double time);

        void SetTrailingEdgeTime(double time);
        void SetFmState(bool state);
        void SetFmShape(VFAg81150AFmCarrierShapeE shape);
        void SetFmDeviationFrequency(double frequency);
        void SetFmFrequency(double frequency);
        void SetPmState(bool state);
        void SetPmShape(VFAg81150AFmCarrierShapeE shape);
        void SetPmFrequency(double freq);
        void SetPmDeviation(double deviation);
        void SetAmplifierMode(ArbChAmplifierModeE mode);
        void SetTrailingEdgeAutoMode(VFag81150ATrailingEdgeAutoModeE mode);
        void SetPulseWave();
    }

    

    public enum VFAg81150ABitShapeE
    {
        NRZ,
        RZ,
        User

    }

    public enum VFAg81150AFmCarrierShapeE
    {
        Sine,
        Square,
Ramp,
NegativeRamp,
Triangle,
Noise,
Arbitrary
    }

    public enum VFAg81150ATriggerModeE {
        Immediate,
        Internal2,
        External,
        Manual
    }
    public enum VFAg81150ATriggerTypeE
    {
        Block,
        Bit,
        Block2
    }

    public enum VFAg81150AUpdateModeE
    {
        On,
        Off, //when this is set frequency cannot be changed
        Once
    }

    public enum VFag81150ATrailingEdgeAutoModeE { 
        OFF,
        ON,
        ONCE
    }
}
