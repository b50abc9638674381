/*
 * Clock generator channel that stores a clock-generator SCPI channel in the inherited
 * m_ScpiChannel field, so DetectClkMultFrequency invokes that object's clock multiplier frequency
 * detection command.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// M8045A ClkGen channel driver.
    /// </summary>
    internal class M8045AClkGenChannel : M8000ClkGenChannel
    {
        public M8045AClkGenChannel(M8000Module module, string identifier) : base(module, identifier)
        {
            m_ScpiChannel = new M8045AClkGenScpiChannel(System, identifier);
        }

        public override void DetectClkMultFrequency()
        {
            m_ScpiChannel.DetectClkMultiplierFrequency.Invoke();
        }
    }
}
