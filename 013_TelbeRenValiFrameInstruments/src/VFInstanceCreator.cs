/*
 * Builds a new VFAgM8190A on request and runs its OnCreate step before returning it as a
 * component.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Creation class for the VFAgM8190A instrument.
    /// </summary>
    internal class VFInstanceCreator : VFComponent
    {
        public override IVFComponentClass CreateInstance()
        {
            VFAgM8190A instance = new VFAgM8190A();
            ((IVFComponentClass)instance).OnCreate();
            // The caller gets the instance only after OnCreate has run on it.
            return instance;
        }
    }
}
