using System;
using System.Globalization;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> Unit of a value: a code (Value) that the formatter turns into the unit's text. </summary>
    public struct UnitType : IEquatable<UnitType>
    {
        public static readonly UnitType CBASE_NONE = new UnitType(0);
        public static readonly UnitType None = CBASE_NONE;
        public static readonly UnitType NoUnit = CBASE_NONE;
        public static readonly UnitType NotDefined = CBASE_NONE;
        public static readonly UnitType Num = new UnitType(1);
        public static readonly UnitType Volt = new UnitType(2);
        public static readonly UnitType Ampere = new UnitType(3);
        public static readonly UnitType Hertz = new UnitType(4);
        public static readonly UnitType Percent = new UnitType(5);

        public UnitType(int value)
        {
            Value = value;
        }

        public int Value { get; }

        public static implicit operator UnitType(int value)
        {
            return new UnitType(value);
        }

        public static explicit operator int(UnitType unit)
        {
            return unit.Value;
        }

        public static bool operator ==(UnitType a, UnitType b)
        {
            return a.Value == b.Value;
        }

        public static bool operator !=(UnitType a, UnitType b)
        {
            return a.Value != b.Value;
        }

        public bool Equals(UnitType other)
        {
            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is UnitType other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Value;
        }

        public override string ToString()
        {
            return VFParameter.Formatter.GetUnitText(this);
        }
    }

    /// <summary> A named number with its unit; its text is the number and the unit's text. </summary>
    public class VFValue : VFParameter
    {
        /// <summary> The fourth argument is a flag of the value that no caller reads yet. </summary>
        public VFValue(string name, double value, UnitType unit, bool flag) : base(name)
        {
            Value = value;
            Unit = unit;
        }

        public VFValue(string name, double value, UnitType unit) : this(name, value, unit, false)
        {
        }

        public VFValue(double value, UnitType unit, bool flag) : this(string.Empty, value, unit, flag)
        {
        }

        public VFValue(double value, UnitType unit) : this(string.Empty, value, unit, false)
        {
        }

        /// <summary> A copy of value, which the copy leaves unchanged when it changes. </summary>
        public VFValue(VFValue value) : this(value.Name, value.Value, value.Unit, false)
        {
            Category = value.Category;
            MaxLimit = value.MaxLimit;
        }

        public double Value { get; set; }
        public UnitType Unit { get; set; }
        public double MaxLimit { get; set; } = double.MaxValue;

        public override string ToString()
        {
            string unitText = Formatter.GetUnitText(Unit);
            string number = Value.ToString("R", CultureInfo.InvariantCulture);
            return unitText.Length == 0 ? number : number + " " + unitText;
        }

        /// <summary> Reads a number, then optionally a space and a unit with its prefix ("1.5 mV"). </summary>
        public override bool FromString(string str)
        {
            string text = (str ?? string.Empty).Trim();
            int space = text.IndexOf(' ');
            string number = space < 0 ? text : text.Substring(0, space);
            double multiplier = 1.0;
            UnitType unit = Unit;
            if (!double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                return false;
            if (space >= 0 && !Formatter.UnitFromString(text.Substring(space + 1), ref multiplier, ref unit))
                return false;
            Value = value * multiplier;
            Unit = unit;
            return true;
        }
    }

    /// <summary> A value with the uncertainty of its measurement. </summary>
    public class VFUncertainValue : VFValue
    {
        public VFUncertainValue(string name, double value, double uncertainty, UnitType unit) : base(name, value, unit)
        {
            Uncertainty = uncertainty;
        }

        public double Uncertainty { get; set; }
    }
}
