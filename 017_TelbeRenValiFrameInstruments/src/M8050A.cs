/*
 * Describes a modular instrument driver to its base class: which plug-in module types it accepts,
 * the display name, and a fixed four-module set for running without hardware. A factory builds the
 * driver and runs its creation hook before returning it.
 */
using TelbeRen.ValiFrame.Base;
using System;
using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8050A : CyroDex
    {
        /// <summary>
        /// Whitelist of nine module types the base class accepts.
        /// </summary>
        protected override IEnumerable<Type> SupportedModuleTypes { get; } = new List<Type>
        {
            typeof(M8009AModule),
            typeof(M8042AModule),
            typeof(M8046AModule),
            typeof(M8047AModule),
            typeof(M8047BModule),
            typeof(M8194AModule),
            typeof(M8195AModule),
            typeof(M8196AModule),
            typeof(M8054AModule),
        };

        public M8050A() : base("Keysight M8050A J-BERT")
        {}

        /// <summary>
        /// Lazily yields one tuple per slot, M1 to M4, so every enumeration calls the static
        /// helpers again.
        /// </summary>
        protected override IEnumerable<(string options, string identifiers)> OfflineOptionsAndIdentifiers
        {
            get
            {
                yield return M8009AModule.GetOfflineOptionsAndIdentifiers("M1");
                yield return M8042AModule.GetOfflineOptionsAndIdentifiers("M2");
                yield return M8195AModule.GetOfflineOptionsAndIdentifiers("M3");
                yield return M8046AModule.GetOfflineOptionsAndIdentifiers("M4");
            }
        }
    }

    public class VFInstanceCreator : VFComponent
    {
        public override IVFComponentClass CreateInstance()
        {
            M8050A inst = new M8050A();
            ((IVFComponentClass)inst).OnCreate();
            return inst;
        }
    }
}
