#region Using directives

using TelbeRen.ValiFrame.Base;

#endregion

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// VFInstanceCreator is intended to be used to construct instrument driver class instances.
    /// The encapsulated class will be returned to the loader through the CreateInstance method.
    /// </summary>
    class VFInstanceCreator : VFComponent
    {
        #region Public Functions
        /// <summary>
        /// Call this function to get an instance of the new instrument.
        /// </summary>
        public override IVFComponentClass CreateInstance()
        {
            VFAg81150A obj = new VFAg81150A();
            ((IVFComponentClass)obj).OnCreate();
            return (obj);
        }
        #endregion Public Functions
    }
}
