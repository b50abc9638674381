using TelbeRen.ValiFrame.v1_0;

namespace TelbeRen.ValiFrame.Instruments
{
    public enum TerminationE
    {
        CenterTapped50,
        Differential100
    }

    public enum TriggerOutModeE
    {
        Clock,
        Sequencer
    }

    public enum ChannelAddModeE
    {
        OFF, Differential2, Differential4, Add2
    }
}
