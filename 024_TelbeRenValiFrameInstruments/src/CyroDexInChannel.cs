/*
 * Sets this input channel's threshold through a parameter object addressed by the channel
 * identifier, and sends the termination voltage as a direct command.
 */
using TelbeRen.ValiFrame.Instruments;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    public class CyroDexInChannel : CyroDexChannel
    {
        public CyroDexInChannel(M8000Module module, string identifier) : base(module, identifier)
        {
        }

        public void SetInputVoltageTreshold(double threshold) => InputVoltageThreshold.Set(threshold);
        /// <summary>
        /// A new parameter object is built on every access, so nothing is cached between calls.
        /// </summary>
        public IInstrumentParameterWithRange<double> InputVoltageThreshold => new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, $":INP:THR", 0, 0, 0);
        public void SetInputTerminationVoltage(double voltage)
        {
            // The identifier is quoted and the voltage follows a comma, so 0.5 gives :INP:TVOL
            // 'id',0.5.
            SendCommand($":INP:TVOL '{this.Identifier}',{voltage}");
        }


    }
}
