using System;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> Names the instrument option (for example "PAT Pattern Option") that a driver function needs. </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public class InstrumentOptionAttribute : Attribute
    {
        public InstrumentOptionAttribute(string option)
        {
            Option = option;
        }

        public string Option { get; private set; }
    }
}
