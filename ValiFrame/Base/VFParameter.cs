using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using TelbeRen.ValiFrame.Base.Interfaces;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> A named value of the model: the user sees it under its category, as its access rights allow. </summary>
    public abstract class VFParameter : VFObject, IVFParameter
    {
        protected VFParameter(string name) : base(name)
        {
        }

        public static VFParameterFormatter Formatter { get; } = new VFParameterFormatter();

        public VFAccessRights AccessRights { get; } = new VFAccessRights();

        /// <summary> The value, as text, that SetToDefault takes back; null where the parameter has none. </summary>
        public string DefaultValue { get; set; }

        public void SetToDefault()
        {
            if (DefaultValue != null)
                FromString(DefaultValue);
        }

        /// <summary> Copies name, category, description and the value (through its text). </summary>
        public override void CopyTo(VFObject obj)
        {
            base.CopyTo(obj);
            obj.FromString(ToString());
        }

        /// <summary> A parameter's binary form is its text. </summary>
        public override void ToBinary(BinaryWriter binaryWriter)
        {
            binaryWriter.Write(ToString() ?? string.Empty);
        }

        public override bool FromBinary(BinaryReader binaryReader)
        {
            return FromString(binaryReader.ReadString());
        }

        /// <summary> Whether Save keeps the value in the settings. </summary>
        public bool SaveProperty { get; set; }

        /// <summary> Takes the value kept under parentKey and the name from the settings; false where none is kept or it can't be read. </summary>
        public bool Load(string parentKey)
        {
            return VFXml2Serializer.Instance.TryGetValue(parentKey, Name, out string text) && FromString(text);
        }

        /// <summary> Keeps the value under parentKey and the name in the settings, where SaveProperty is set. </summary>
        public void Save(string parentKey)
        {
            if (SaveProperty)
                VFXml2Serializer.Instance.SetValue(parentKey, Name, ToString());
        }
    }

    /// <summary> Unit texts and metric prefixes of values. </summary>
    public class VFParameterFormatter
    {
        private static readonly string[] s_unitTexts = { "", "", "V", "A", "Hz", "%" };
        private static readonly string[] s_prefixes = { "p", "n", "µ", "m", "", "k", "M", "G", "T" };
        private const int LowestPrefixExponent = -12;

        public string GetUnitText(UnitType unit)
        {
            return unit.Value >= 0 && unit.Value < s_unitTexts.Length ? s_unitTexts[unit.Value] : string.Empty;
        }

        /// <summary> A value that stands for no measurement (NaN or infinite): shown as text, not as a number. </summary>
        public bool IsSpecialReplacementValue(double value)
        {
            return double.IsNaN(value) || double.IsInfinity(value);
        }

        /// <summary> Reads a unit text with an optional metric prefix ("mV"): the prefix's factor multiplies multiplier. </summary>
        public bool UnitFromString(string text, ref double multiplier, ref UnitType unit)
        {
            text = (text ?? string.Empty).Trim();
            if (text.Length == 0)
            {
                unit = UnitType.CBASE_NONE;
                return true;
            }
            for (int u = 0; u < s_unitTexts.Length; u++)
            {
                if (s_unitTexts[u].Length == 0 || !text.EndsWith(s_unitTexts[u], StringComparison.Ordinal))
                    continue;
                int prefix = Array.IndexOf(s_prefixes, text.Substring(0, text.Length - s_unitTexts[u].Length));
                if (prefix < 0)
                    continue;
                multiplier *= Math.Pow(10, LowestPrefixExponent + 3 * prefix);
                unit = u;
                return true;
            }
            return false;
        }

        /// <summary> The metric prefix for factor, and what is left of factor beside the prefix (1e-4: "µ", 100). </summary>
        public void FindSuitableUnitPrefix(double factor, out string prefix, out double suitableFactor)
        {
            int exponent = VFMath.GetMetricPrefixExponent(factor);
            prefix = s_prefixes[(exponent - LowestPrefixExponent) / 3];
            suitableFactor = factor / Math.Pow(10, exponent);
        }
    }

    /// <summary> Colour of a plot or table entry. </summary>
    public class VFColor : VFObject
    {
        public VFColor(Color color) : base("Color")
        {
            Value = color;
        }

        public Color Value { get; set; }

        /// <summary> No colour: the viewer's default. </summary>
        public static VFColor NoColor()
        {
            return new VFColor(Color.Transparent);
        }

        /// <summary> The colour fader of the way from a to b (0: a, 1: b). </summary>
        public static Color MixColors(Color a, Color b, double fader)
        {
            Func<int, int, int> mix = (x, y) => (int)Math.Round(x + (y - x) * fader);
            return Color.FromArgb(mix(a.A, b.A), mix(a.R, b.R), mix(a.G, b.G), mix(a.B, b.B));
        }

        public override string ToString()
        {
            return Value.ToArgb().ToString(CultureInfo.InvariantCulture);
        }

        public override bool FromString(string str)
        {
            bool ok = int.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out int argb);
            if (ok) Value = Color.FromArgb(argb);
            return ok;
        }

        public override void ToBinary(BinaryWriter binaryWriter)
        {
            binaryWriter.Write(Value.ToArgb());
        }

        public override bool FromBinary(BinaryReader binaryReader)
        {
            Value = Color.FromArgb(binaryReader.ReadInt32());
            return true;
        }
    }

    /// <summary> Position and size of a window; its text is "x,y,width,height". </summary>
    public class VFRectangle : VFObject
    {
        public VFRectangle(string name, Rectangle value) : base(name)
        {
            Value = value;
        }

        public Rectangle Value { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", Value.X, Value.Y, Value.Width, Value.Height);
        }

        public override bool FromString(string str)
        {
            string[] parts = (str ?? string.Empty).Split(',');
            var numbers = new int[4];
            for (int i = 0; i < numbers.Length; i++)
                if (parts.Length != numbers.Length || !int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out numbers[i]))
                    return false;
            Value = new Rectangle(numbers[0], numbers[1], numbers[2], numbers[3]);
            return true;
        }

        public override void ToBinary(BinaryWriter binaryWriter)
        {
            binaryWriter.Write(ToString());
        }

        public override bool FromBinary(BinaryReader binaryReader)
        {
            return FromString(binaryReader.ReadString());
        }
    }

    public enum ScaleType
    {
        LINEAR,
        Linear = LINEAR,
        Logarithmic
    }

    /// <summary> Scale of an axis. </summary>
    public class VFScale : VFObject
    {
        public VFScale(ScaleType value) : base("Scale")
        {
            Value = value;
        }

        public ScaleType Value { get; set; }

        public override string ToString()
        {
            return Value.ToString();
        }

        public override bool FromString(string str)
        {
            bool ok = Enum.TryParse(str, out ScaleType value);
            if (ok) Value = value;
            return ok;
        }

        public override void ToBinary(BinaryWriter binaryWriter)
        {
            binaryWriter.Write((short)Value);
        }

        public override bool FromBinary(BinaryReader binaryReader)
        {
            Value = (ScaleType)binaryReader.ReadInt16();
            return true;
        }
    }

    /// <summary> Moves values between a table and a spreadsheet. </summary>
    public static class TableValueBridge
    {
        /// <summary> A leading quote keeps a spreadsheet from reading the value as a number or date. </summary>
        public static string AddPrefixQuote(string value)
        {
            return "'" + value;
        }
    }
}
