using TelbeRen.ValiFrame.Base;
using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Keysight M8040a J-BERT
    /// </summary>
    public class M8040A : CyroDex
    {
        /// <summary>
        /// Gets an enumerable object that contains a <see cref="System.Type"/> of the module types supported by this class.
        /// </summary>
        protected override IEnumerable<System.Type> SupportedModuleTypes { get; } = new List<System.Type>
        {
            typeof(M8045AModule),
            typeof(M8046AModule),
            typeof(M8047AModule),
            typeof(M8047BModule),
            typeof(M8194AModule),
            typeof(M8195AModule),
            typeof(M8196AModule),
            typeof(M8054AModule)
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="M8040A"/> class.
        /// </summary>
        public M8040A() : base("Keysight M8040A J-BERT") { }

        /// <summary>
        /// Gets an enumerable object that contains a <see cref="ValueTuple{T1, T2}"/> of offline options and module identifiers.
        /// </summary>
        protected override IEnumerable<(string options, string identifiers)> OfflineOptionsAndIdentifiers
        {
            get
            {
                // Offline options and module identifiers for the first chassis.
                // The module identifiers must not be changed. 
                yield return M8045AModule.GetOfflineOptionsAndIdentifiers(moduleIdentifier: "M1");      // Chassis 1 - Slot 2
                yield return M8046AModule.GetOfflineOptionsAndIdentifiers(moduleIdentifier: "M2");      // Chassis 1 - Slot 3
                yield return M8195AModule.GetOfflineOptionsAndIdentifiers(moduleIdentifier: "M3");      // Chassis 1 - Slot 4
                yield return M8046AModule.GetOfflineOptionsAndIdentifiers(moduleIdentifier: "M4");      // Chassis 1 - Slot 5 
            }
        }

        public override string GetTriggerInputSequenceChannelName(string channelIdentifier, string triggerHardwareIdentifier)
        {
            // Remove 'M1' from "M1.DLY320"
            triggerHardwareIdentifier = RemoveModuleFromIdentifer(triggerHardwareIdentifier);

            if(channelIdentifier.EndsWith("1"))
            {
                // Do not modify the trigger input id for a first channel
                return triggerHardwareIdentifier;
            }
            else if(channelIdentifier.EndsWith("2"))
            {
                if(triggerHardwareIdentifier.EndsWith("A"))
                {
                    // For a channel 2 change the "A" into a "B"
                    return ReplaceLastCharacter(triggerHardwareIdentifier, 'B');
                }
                else if(triggerHardwareIdentifier.EndsWith("B"))
                {
                    // For a channel 2 change the "B" into a "A"
                    return ReplaceLastCharacter(triggerHardwareIdentifier, 'A');
                }
                else
                {
                    throw new System.NotImplementedException($"Unknown trigger channel {triggerHardwareIdentifier}");
                }
            }
            else
            {
                throw new System.NotImplementedException($"Unsupported channel number {channelIdentifier}");
            }
        }

        private string ReplaceLastCharacter(string input, char replaceWith)
        {
            return input = input.Substring(0, input.Length - 1) + replaceWith;
        }
    }

    /// <summary>
    /// Creator of <see cref="M8040A"/> objects.
    /// </summary>
    public class VFInstanceCreator : VFComponent
    {
        /// <summary>
        /// Creates <see cref="M8040A"/> objects when this library is loaded.
        /// </summary>
        /// <returns>
        /// The newly created <see cref="M8040A"/> instance.
        /// </returns>
        public override IVFComponentClass CreateInstance()
        {
            M8040A component = new M8040A();
            ((IVFComponentClass)component).OnCreate();
            return component;
        }
    }
}
