using System.ComponentModel.DataAnnotations;

namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8195AMemorySourceE
    {
        EXT,
        INT
    }

    /// <summary>
    /// Pattern data type across M8195A for test pattern specification
    /// </summary>
    public enum PatternDataTypeE {
        HsData,
        HsFile,
        LsData,
        Prbs,
        Pause0,
        Pause1,
        HsStart,
        LsStart,
        LsStall,
        Squelch,
        GuardBand
    }

    internal static class SequenceTableControlRegisterConstants {
        internal const uint InitControl = 0;
        internal const uint MarkerEnable = 0x01000000;
        internal const uint InitMarkerSequence = 0x10000000; // Issue a Init/Reset-Marker at the start of the sequences
        internal const uint EndMarkerScenario = 0x20000000; // Issue an End-Marker at the end of a scenario
        internal const uint EndMarkerSequence = 0x40000000; // Issue an End-Marker at the end of a sequence
        internal const uint AdvModeSeqConditional = 0x100000u;
        internal const uint AdvModeSegConditional = 0x10000u;
    }

    public enum M8195AOptions {
        [Display(Name = "001")] Option001,
        [Display(Name = "002")] Option002,
        [Display(Name = "004")] Option004,
        [Display(Name = "U02")] OptionU02,
        [Display(Name = "U04")] OptionU04,
        [Display(Name = "16G")] Option16G,
        [Display(Name = "SEQ")] OptionSEQ,
        [Display(Name = "FSW")] OptionFSW,
        [Display(Name = "1A7")] Option1A7,
        [Display(Name = "Z54")] OptionZ54
    }
}
