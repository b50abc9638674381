/*
 * Extension methods that set input coupling, common-mode voltage and termination model on an
 * IM8000ComparatorTerminated channel through its ComparatorTerminatedChannel, each as one
 * unchecked pass-through.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    //============================================================================

    public static class M8000comparatorTerminatedExtensionMethods
    {
        //============================================================================

        public static void SetInputCoupling(this IM8000ComparatorTerminated channel, M8000CouplingE coupling)
        {
            // Coupling is an M8000CouplingE value handed on unchanged.
            channel.ComparatorTerminatedChannel.InputCoupling.Set( coupling );
        }

        public static void SetInputCommonModeVoltage(this IM8000ComparatorTerminated channel, double commonModeVoltage)
        {
            // Common-mode voltage is a plain double with no range check, set apart from coupling.
            channel.ComparatorTerminatedChannel.InputCommonModeVoltage.Set( commonModeVoltage );
        }

        public static void SetInputTerminationConfiguration(this IM8000ComparatorTerminated channel, M8000TerminationModelE terminationConfig)
        {
            // Writes the M8000TerminationModelE value to InputTerminationModel unchanged.
            channel.ComparatorTerminatedChannel.InputTerminationModel.Set(terminationConfig);
        }
    }
}
