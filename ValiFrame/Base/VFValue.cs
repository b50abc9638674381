namespace TelbeRen.ValiFrame.Base
{
    /// <summary> An object of the ValiFrame model: a named value or a part that holds them. </summary>
    public abstract class VFObject
    {
    }

    /// <summary> Unit of a value. </summary>
    public enum UnitType
    {
        Volt,
        Hertz,
        Percent
    }

    /// <summary> A named number with its unit. </summary>
    public class VFValue : VFObject
    {
        /// <summary> The fourth argument is a flag of the value that no caller reads yet. </summary>
        public VFValue(string name, double value, UnitType unit, bool flag)
        {
            Name = name;
            Value = value;
            Unit = unit;
        }

        /// <summary> A copy of value, which the copy leaves unchanged when it changes. </summary>
        public VFValue(VFValue value) : this(value.Name, value.Value, value.Unit, false)
        {
        }

        public string Name { get; set; }
        public double Value { get; set; }
        public UnitType Unit { get; set; }
    }
}
