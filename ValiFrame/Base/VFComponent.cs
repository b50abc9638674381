using System;
using TelbeRen.ValiFrame.Base.Utilities;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> A class that a ValiFrame component creates; it is set up by OnCreate after construction. </summary>
    public interface IVFComponentClass
    {
        void OnCreate();
    }

    /// <summary> Entry of a component library: the host that loads the library creates its classes through it. </summary>
    public abstract class VFComponent
    {
        public abstract IVFComponentClass CreateInstance();
    }

    /// <summary> An instrument that a test connects to. </summary>
    public interface IVFInstrument : IVFComponentClass
    {
        string Name { get; set; }
        bool Connected { get; }
    }

    /// <summary> A named text value. </summary>
    public class VFString
    {
        public VFString(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class VFBoolean
    {
        public VFBoolean(string name, bool value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public bool Value { get; set; }
    }

    public class VFInteger
    {
        private int m_Value;

        public VFInteger(string name, int value)
            : this(name, value, int.MinValue, int.MaxValue)
        {
        }

        public VFInteger(string name, int value, int minimum, int maximum)
        {
            Name = name;
            Minimum = minimum;
            Maximum = maximum;
            Value = value;
        }

        public string Name { get; set; }
        public int Minimum { get; }
        public int Maximum { get; }

        public int Value
        {
            get { return m_Value; }
            set
            {
                Guard.ThrowIf.OutOfRange(value, Minimum, Maximum, Name);
                m_Value = value;
            }
        }
    }
}
