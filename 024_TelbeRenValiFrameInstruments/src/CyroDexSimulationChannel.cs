/*
 * Subclasses CyroDexChannel without adding behavior, and its constructor passes the module and
 * identifier unchanged to the base constructor.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class CyroDexSimulationChannel : CyroDexChannel
    {
        public CyroDexSimulationChannel(M8000Module module, string identifier) : base(module, identifier)
        {
        }
    }
}
