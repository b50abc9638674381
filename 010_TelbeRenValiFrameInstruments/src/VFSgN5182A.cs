/*
 * Reuses the VFAgE4438C class with its own name, model and limits, and supplies a factory that
 * builds one instance and calls OnCreate on it.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public class VFAgN5182A : VFAgE4438C
    {
        /// <summary>
        /// Sets only inherited fields; all behaviour comes from the base class.
        /// </summary>
        public VFAgN5182A()
        {
            Name = "N5182A";
            m_model.Value = "N5182A";
            m_company.Value = "Keysight Technologies";
            m_MaxFrequency = 6E9;
            m_MinFrequency = 100E3;
            m_MinAmplitudeVoltage = 1e-6;
            m_MaxAmplitudeVoltage = 2.85;
            m_ArbMaxClockRate = 100e6;
            m_ArbRfBw = 80e6;
        }
    }

    public class VFInstanceCreator : VFComponent
    {
        public override IVFComponentClass CreateInstance()
        {
            IVFComponentClass pIVFComponentClass = new VFAgN5182A();
            // OnCreate runs before the instance is returned to the caller.
            pIVFComponentClass.OnCreate();
            return pIVFComponentClass;
        }
    }
}
