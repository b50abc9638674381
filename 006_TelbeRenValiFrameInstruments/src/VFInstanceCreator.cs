/*
 * Builds the function-generator instrument object, runs its OnCreate step, and returns it to the
 * framework.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public class VFInstanceCreator: VFComponent
    {
        public override IVFComponentClass CreateInstance()
        {
            IVFComponentClass newInstrument = new VFAg33250A();
            newInstrument.OnCreate();
            return newInstrument;
        }
    }
}
