/*
 * Describes a CyroDex-based instrument through the module types it accepts and a fixed five-module
 * layout for offline use, and provides a component factory that builds and initializes it.
 */
using TelbeRen.ValiFrame.Base;
using System;
using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
	public class M8020A : CyroDex
	{
        /// <summary>
        /// Nine accepted module types; M8047BModule, M8194AModule and M8196AModule appear here but
        /// not in the offline layout below.
        /// </summary>
        protected override IEnumerable<Type> SupportedModuleTypes { get; } = new List<Type>()
        {
            typeof(M8041AModule),
            typeof(M8051AModule),
            typeof(M8062AModule),
            typeof(M8047AModule),
            typeof(M8047BModule),
            typeof(M8194AModule),
            typeof(M8195AModule),
            typeof(M8196AModule),
            typeof(M8054AModule),
        };

        public M8020A()
            : base("Keysight M8020A J-BERT")
        {
           
        }

        /// <summary>
        /// Iterator: each enumeration reruns the five calls, yielding modules in slot order M1 to
        /// M5.
        /// </summary>
        protected override IEnumerable<(string options, string identifiers)> OfflineOptionsAndIdentifiers
        {
            get
            {
                yield return M8041AModule.GetOfflineOptionsAndIdentifiers("M1");
                yield return M8051AModule.GetOfflineOptionsAndIdentifiers("M2");
                yield return M8062AModule.GetOfflineOptionsAndIdentifiers("M3");
                yield return M8195AModule.GetOfflineOptionsAndIdentifiers("M4");
                yield return M8054AModule.GetOfflineOptionsAndIdentifiers("M5");

            }
        }

        /// <summary>
        /// Only delegates to the base, so results match the base class.
        /// </summary>
        public override string GetTriggerInputSequenceChannelName(string channelIdentifier, string triggerHardwareIdentifier)
        {
            return base.GetTriggerInputSequenceChannelName(channelIdentifier, triggerHardwareIdentifier);
        }
    }

    public class VFInstanceCreator : VFComponent
    {
        public override IVFComponentClass CreateInstance()
        {
            M8020A newInstance = new M8020A();
            ((IVFComponentClass)newInstance).OnCreate();
            return newInstance;
        }
    }
}
