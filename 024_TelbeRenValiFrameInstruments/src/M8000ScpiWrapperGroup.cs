/*
 * Holds the system and identifier that every derived wrapper passes to its commands. Both are set
 * once in the constructor and never change.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public class M8000ScpiWrapperGroup : IInstrumentModule
    {
        private readonly string _identifier;
        private readonly CyroDex _system;

        public M8000ScpiWrapperGroup(CyroDex system, string identifier)
        {
            _system = system;
            _identifier = identifier;
        }

        public IInstrumentSystem System => _system;

        public string Identifier => _identifier;
    }

}
