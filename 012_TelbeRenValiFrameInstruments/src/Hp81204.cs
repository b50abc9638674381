
/*
 * Declares enums for termination, trigger-out mode and channel add mode, with no logic.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum TerminationE
    {
        CenterTapped50,
        Differential100,
        SingleEnded
    }

    public enum TriggerOutModeE
    {
        Clock,
        Sequencer
    }

    public enum ChannelAddModeE
    {
        /// <summary>
        /// OFF is the first member, so it is the default value.
        /// </summary>
        OFF, Differential2, Differential4, Add2
    }
}
