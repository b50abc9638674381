using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Creates instrument object at run-time that can be used by Vali Frame instruments.
    /// Always use this snippet in the VFInstanceCreator-class of the instrument class library.
    /// </summary>
    public class VFInstanceCreator : VFComponent
    {
        /// <summary>
        /// Create an instance of the instrument class.
        /// Do not change this method.
        /// </summary>
        /// <returns>Instance of the instrument class.</returns>
        public override IVFComponentClass CreateInstance()
        {
            VFAgN67xx comp = new VFAgN67xx();
            ((IVFComponentClass)comp).OnCreate();
            return comp;
        }
    }
}
