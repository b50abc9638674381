using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using TelbeRen.ValiFrame.Base.Utilities;
using TelbeRen.ValiFrame.Logging;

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

        /// <summary> The key of the component's settings. </summary>
        protected string RegistryParentKey => "Components\\" + GetType().Namespace;

        protected VFLogger Log { get; } = VFLogger.Instance;
    }

    /// <summary> A class that a component creates, with its settings under RegistryParentKey. </summary>
    public abstract class VFComponentClass : VFPropertyOwner, IVFComponentClass
    {
        protected VFComponentClass(string name) : base(name)
        {
        }

        /// <summary> The key of the class's settings: the same as its component's. </summary>
        protected string RegistryParentKey => "Components\\" + GetType().Namespace;

        public virtual void OnCreate()
        {
        }
    }

    /// <summary> An instrument that a test connects to. </summary>
    public interface IVFInstrument
    {
        string Name { get; set; }
        bool Connected { get; }
    }

    /// <summary> An instrument whose channels are instruments of their own. </summary>
    public interface IVFInstrumentWithChannels
    {
        IEnumerable<IVFInstrument> Channels { get; }
    }

    /// <summary> An instrument that captures the data it receives. </summary>
    public interface IVFCapture
    {
    }

    /// <summary> A model of an instrument family with the revisions that a driver supports (the drivers here only name the type). </summary>
    public class ModelRevisions
    {
    }

    /// <summary> A named text value. </summary>
    public class VFString : VFParameter
    {
        public VFString(string name, string value) : base(name)
        {
            Value = value;
        }

        /// <summary> An empty text, as a list creates its items. </summary>
        public VFString(string name) : this(name, string.Empty)
        {
        }

        public string Value { get; set; }

        public override string ToString()
        {
            return Value;
        }

        public override bool FromString(string str)
        {
            Value = str;
            return true;
        }
    }

    public class VFBoolean : VFParameter
    {
        public VFBoolean(string name, bool value) : base(name)
        {
            Value = value;
        }

        public bool Value { get; set; }

        public override string ToString()
        {
            return Value.ToString();
        }

        public override bool FromString(string str)
        {
            bool ok = bool.TryParse(str, out bool value);
            if (ok) Value = value;
            return ok;
        }
    }

    public class VFInteger : VFParameter
    {
        private int m_Value;

        public VFInteger(string name, int value)
            : this(name, value, int.MinValue, int.MaxValue)
        {
        }

        public VFInteger(string name, int value, int minimum, int maximum) : base(name)
        {
            Minimum = minimum;
            Maximum = maximum;
            Value = value;
        }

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

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        public override bool FromString(string str)
        {
            bool ok = int.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value);
            if (ok) Value = value;
            return ok;
        }
    }

    /// <summary> A parameter of another type (an enumeration, a number, a time span), kept as its invariant text. </summary>
    public class VFParameter<T> : VFParameter
    {
        public VFParameter(string name, T value) : base(name)
        {
            Value = value;
        }

        public T Value { get; set; }

        public override string ToString()
        {
            return TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(Value);
        }

        public override bool FromString(string str)
        {
            try
            {
                Value = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(str);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is NotSupportedException)
            {
                return false;
            }
        }
    }
}
