using TelbeRen.ValiFrame.Instruments;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Implementation of the IVFInstanceCreator interface.
    /// </summary>
    public class VFInstanceCreator : VFComponent
    {

        /// <summary>
        /// Creates an instance of VFAgE364xA.
        /// </summary>
        /// <returns>An instance of VFAgE364xA, fully created.</returns>
        public override IVFComponentClass CreateInstance()
        {
            IVFComponentClass Instance = new VFAgE364xA();
            Instance.OnCreate();

            return Instance;
        }

    }
}
