/*
 * Component factory that builds an M8195A and runs its OnCreate hook before returning it.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    class VFInstanceCreator : VFComponent
    {
        public override IVFComponentClass CreateInstance()
        {
            var instrument = new M8195A();
            ((IVFComponentClass)instrument).OnCreate();
            return instrument;
        }
    }
}
