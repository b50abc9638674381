/*
 * Maps a module type value to the matching concrete M8000Module subclass and passes the system,
 * identifier, option list and channel names through unchanged. Each module's base constructor
 * builds its channels, so a call here also creates those channels. The call can throw if a
 * subclass rejects a channel name.
 */
using System;
using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
    static class M8000ModuleFactory
    {
        public static M8000Module CreateModule(M8000ModuleTypeE type, CyroDex system, string identifier,
            IEnumerable<string> availableOptions, IEnumerable<string> channelIdentifiers)
        {
            // Each case builds a new object on every call. No instance is cached or shared between
            // calls with the same type.
            switch (type)
            {
                case M8000ModuleTypeE.M8009A: return new M8009AModule(system, identifier, availableOptions, channelIdentifiers);
                case M8000ModuleTypeE.M8041A: return new M8041AModule(system, identifier, availableOptions, channelIdentifiers);
                case M8000ModuleTypeE.M8042A: return new M8042AModule(system, identifier, availableOptions, channelIdentifiers);
                case M8000ModuleTypeE.M8051A: return new M8051AModule(system, identifier, availableOptions, channelIdentifiers);
                case M8000ModuleTypeE.M8045A: return new M8045AModule(system, identifier, availableOptions, channelIdentifiers);
                case M8000ModuleTypeE.M8046A: return new M8046AModule(system, identifier, availableOptions, channelIdentifiers);
                case M8000ModuleTypeE.M8047A: return new M8047AModule(system, identifier, availableOptions, channelIdentifiers);
                case M8000ModuleTypeE.M8047B: return new M8047BModule(system, identifier, availableOptions, channelIdentifiers);
                case M8000ModuleTypeE.M8062A: return new M8062AModule(system, identifier, availableOptions, channelIdentifiers);
                case M8000ModuleTypeE.M8194A: return new M8194AModule(system, identifier, availableOptions, channelIdentifiers);
                case M8000ModuleTypeE.M8195A: return new M8195AModule(system, identifier, availableOptions, channelIdentifiers);
                case M8000ModuleTypeE.M8196A: return new M8196AModule(system, identifier, availableOptions, channelIdentifiers);
                case M8000ModuleTypeE.M8054A: return new M8054AModule(system, identifier, availableOptions, channelIdentifiers);
                // M8061A gets no module object: the method returns null for it, so callers must
                // handle a null result for this type.
                case M8000ModuleTypeE.M8061A: return null;
                default:
                    // Any other enum value, or an undefined integer cast to the enum, throws
                    // NotImplementedException naming that value.
                    throw new NotImplementedException($"Not implemented module '{type}' in M8000ModuleFactory.");
            }
        }
    }
}
