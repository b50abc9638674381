/*
 * Reuses every clock-generator property of M8000ClkGenScpiChannel unchanged, under its own type.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8045AClkGenScpiChannel : M8000ClkGenScpiChannel
    {
        public M8045AClkGenScpiChannel(CyroDex system, string identifier)
            : base(system, identifier) { }
    }
}
