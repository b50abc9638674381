/*
 * Creates the VFAg81200 component, runs its OnCreate hook through the component interface, and
 * returns it.
 */
using Agilent.TMFramework.InstrumentDriverInterop;

namespace TelbeRen.ValiFrame.Instruments {
	public class VFInstanceCreator : TelbeRen.ValiFrame.Base.VFComponent {
		public override TelbeRen.ValiFrame.Base.IVFComponentClass CreateInstance() {
			VFAg81200 instrument = new VFAg81200();
            ((TelbeRen.ValiFrame.Base.IVFComponentClass)instrument).OnCreate();
			return instrument;
		}
	}
}
