/*
 * Holds one table column whose entries are either all text, all links or all doubles, and turns it
 * into a pipe-separated text record and a binary record and back again. ToString and FromString
 * form one pair, and ToBinary and FromBinary form the other; CopyTo clones a column by passing its
 * text record through FromString. Number columns also carry an exponent, a display precision and a
 * unit. Label and the text record use the exponent and unit to build a bracketed unit suffix,
 * which the readers later parse back. FromString scales each number by the factor parsed from that
 * suffix, while FromBinary keeps the stored doubles as written.
 */
using TelbeRen.ValiFrame.Base;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.IO;
using System.Drawing;

namespace TelbeRen.ValiFrame.Data
{
    /// <summary>
    /// Contains a list of column entries that can either contain strings or double numbers but never both
    /// </summary>
    public class VFColumnData : VFObject
    {
        /// <summary>
        /// The digit set FromString searches to find where a numeric factor ends inside a bracketed
        /// unit string.
        /// </summary>
        private static readonly char[] m_digits = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
        public int DisplayedPrecision { get; set; } = 6;
        /// <summary>
        /// Only serialized and deserialized here; whatever reads it decides what -1 means.
        /// </summary>
        public int DisplayedCharactersLimit { get; set; } = -1;
        /// <summary>
        /// Set to false by the first assignment to Exponent, even one with an unchanged value, and
        /// never reset here.
        /// </summary>
        private bool m_firstSetExponentAccess = true;

        /// <summary>
        /// FromString and FromBinary write this field directly, so deserializing does not use up
        /// the set-once allowance of Exponent.
        /// </summary>
        private int m_exponent;
        private UnitType m_unit = UnitType.CBASE_NONE;

        /// <summary>
        /// Get the column entry list
        /// </summary>
        public ArrayList EntryList { get; } = new ArrayList();

        /// <summary>
        /// Constructor
        /// </summary>
        public VFColumnData(string name)
        {
            base.Name = name;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VFColumnData(string name, int displayCharactersLimit)
        {
            base.Name = name;
            this.DisplayedCharactersLimit = displayCharactersLimit;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VFColumnData(string name, UnitType unit)
        {
            base.Name = name;
            // Only this constructor makes a Number column; the others leave EntryType at its
            // default, except the link variant below.
            EntryType = ColumnEntryType.Number;
            m_unit = unit;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VFColumnData(string name, bool isLinkColumn)
        {
            base.Name = name;
            if (isLinkColumn) EntryType = ColumnEntryType.Link;
        }

        /// <summary>
        /// Copies through the text form, so obj gets the entry type, alignment, limits, name and
        /// entries that FromString can rebuild from the record written by this column's ToString.
        /// </summary>
        public override void CopyTo(VFObject obj)
        {
            base.CopyTo(obj);
            // FromString's result is ignored; if parsing fails, obj may be left partly
            // overwritten.
            obj.FromString(ToString());
        }

        /// <summary>
        /// Get the column ID used as an identifier
        /// </summary>
        public long ColumnID { get { return UniqueRuntimeID; } }

        /// <summary>
        /// Get the data type of the column entries (string, number or link)
        /// </summary>
        public ColumnEntryType EntryType { get; private set; }

        /// <summary>
        /// Get the unit of the number elements
        /// </summary>
        public UnitType Unit
        {
            get
            {
                return m_unit;
            }
        }

        /// <summary>
        /// Get and set the entry allignment of all entries
        /// </summary>
        public StringAlignment EntryAlignment { get; set; }

        /// <summary>
        /// Get and set the label that appears at the head of the output column
        /// </summary>
        public virtual string Label
        {
            get
            {
                // Number columns always get a bracketed suffix, even when the unit text comes out
                // empty, unlike ToString, which skips the suffix for a unit of CBASE_NONE.
                switch (EntryType)
                {
                    default:
                        return "Not yet implemented";
                    case ColumnEntryType.String:
                    case ColumnEntryType.Link:
                        return this.Name;
                    case ColumnEntryType.Number:
                        return Name + " [" + ColumnUnitText + "]";
                }
            }
            set => this.Name = value; // Set the name of the base object
        }

        /// <summary>
        /// Get and set the exponent for a column
        /// </summary>
        public int Exponent
        {
            get => m_exponent;
            set
            {
                // Reassigning the same value never logs, but it still locks the property through
                // the line below.
                if (m_exponent != value)
                {
                    if (m_firstSetExponentAccess)
                    {
                        m_exponent = value;
                    }
                    else
                    {
                        // Logs only; the stored exponent stays at its first value.
                        this.Log.Critical("Programmatic error: The column exponent property can be set only once!");
                    }
                }
                m_firstSetExponentAccess = false;
            }
        }

        /// <summary>
        /// Get the current multiplier
        /// </summary>
        public double Multiplier => Math.Pow(10, -Exponent);

        /// <summary>
        /// Get the unit text of the column label
        /// </summary>
        protected string ColumnUnitText
        {
            get
            {
                // Guards the division below; a very large exponent makes Multiplier round toward
                // zero.
                if (VFMath.AlmostEqual(Multiplier, 0))
                    return "";
                VFParameter.Formatter.FindSuitableUnitPrefix(1.0 / Multiplier, out string suitablePrefix, out double suitableFactor);
                if (VFMath.AlmostEqual(suitableFactor, 0))
                    return "";
                string factorString = "";
                // Factors outside the range of about 1 to 1000 are printed in full. Inside it, the
                // value is rounded down after adding 0.01, so 9.995 becomes "10", and 1.0 or
                // 0.9995 become 1, which is left out.
                if (suitableFactor < 0.999 || suitableFactor > 1001)
                {
                    factorString = string.Format("{0}", suitableFactor);
                }
                else
                {
                    int roundedFactor = (int)(suitableFactor + 0.01);
                    if (roundedFactor > 1)
                        factorString = string.Format("{0}", roundedFactor);
                }
                // The label text is the optional factor, then the prefix, then the unit text, with
                // no space between them.
                return factorString + suitablePrefix + VFParameter.Formatter.GetUnitText(Unit);
            }
        }

        /// <summary>
        /// Convert a column data object to a string
        /// </summary>
        public override string ToString()
        {
            // Record layout: type|alignment|limit[|precision|exponent]|name[
            // [unit]]|entry|entry..., where the two numeric fields appear only for Number columns.
            StringBuilder str = new StringBuilder(EntryType.ToString());
            str.Append("|" + EntryAlignment.ToString());
            str.Append(string.Format("|{0}", DisplayedCharactersLimit));
            if (EntryType == ColumnEntryType.Number)
            {
                str.Append(string.Format("|{0}", DisplayedPrecision));
                str.Append(string.Format("|{0}", Exponent));
            }
            string outputName = Name;
            if (EntryType == ColumnEntryType.Number && Unit.Value != UnitType.CBASE_NONE)
            {
                // The suffix holds only the unit text, without the exponent's prefix or factor;
                // the exponent travels in its own field instead.
                outputName += " [" + VFParameter.Formatter.GetUnitText(Unit) + "]";
            }
            str.Append("|" + outputName);
            foreach (var item in EntryList)
            {
                if (item is double)
                {
                    var value = (double)item;
                    // "R" writes a round-trippable form so that Double.Parse in FromString gets
                    // the same value back.
                    str.Append("|" + value.ToString("R")); // Use maximal precision for double type conversion
                }
                else
                    str.Append(string.Format("|{0}", item));
            }
            return str.ToString();
        }

        /// <summary>
        /// Convert a string into a column data object
        /// </summary>
        public override bool FromString(string str)
        {
            try
            {
                // Index -1 acts as a virtual pipe before the first field, and str.Length is added
                // as one after the last. Field k then lies strictly between pipePositions[k] and
                // pipePositions[k+1]. For "String|Near|-1|Col|a|b" the list is
                // [-1,6,11,14,18,20,22].
                ArrayList pipePositions = new ArrayList
                {
                    -1
                };
                int lastPipePosition = str.IndexOf('|');
                // The scan stops at the first index that is not positive, so a pipe at index 0
                // ends the search.
                while (lastPipePosition > 0)
                {
                    pipePositions.Add(lastPipePosition);
                    lastPipePosition = str.IndexOf('|', (int)pipePositions[pipePositions.Count - 1] + 1);
                }
                pipePositions.Add(str.Length);
                // The first field names the entry type by its enum ToString text and must match
                // exactly, including case.
                string globalType = str.Substring((int)pipePositions[0] + 1, (int)pipePositions[1] - (int)pipePositions[0] - 1);
                if (globalType == ColumnEntryType.String.ToString())
                {
                    EntryType = ColumnEntryType.String;
                }
                else if (globalType == ColumnEntryType.Number.ToString())
                {
                    EntryType = ColumnEntryType.Number;
                }
                else if (globalType == ColumnEntryType.Link.ToString())
                {
                    EntryType = ColumnEntryType.Link;
                }
                else
                {
                    this.Log.Critical("No suitable column entry type found in string \"" + str + "\"");
                    return false;
                }
                // Each RemoveAt(0) consumes one field, so the next field is again read between
                // indices 0 and 1.
                pipePositions.RemoveAt(0);
                if (pipePositions.Count == 0)
                {
                    this.Log.Critical("No column entry alignment found in string \"" + str + "\"");
                    return false;
                }
                string alignment = str.Substring((int)pipePositions[0] + 1, (int)pipePositions[1] - (int)pipePositions[0] - 1);
                if (alignment == StringAlignment.Near.ToString())
                {
                    EntryAlignment = StringAlignment.Near;
                }
                else if (alignment == StringAlignment.Center.ToString())
                {
                    EntryAlignment = StringAlignment.Center;
                }
                else if (alignment == StringAlignment.Far.ToString())
                {
                    EntryAlignment = StringAlignment.Far;
                }
                else
                {
                    this.Log.Critical("No suitable column entry alignment found in string \"" + str + "\"");
                    return false;
                }
                pipePositions.RemoveAt(0);
                if (pipePositions.Count == 0)
                {
                    this.Log.Critical("No displayed characters limit value found in string \"" + str + "\"");
                    return false;
                }
                DisplayedCharactersLimit = Convert.ToInt32(str.Substring((int)pipePositions[0] + 1, (int)pipePositions[1] - (int)pipePositions[0] - 1));
                pipePositions.RemoveAt(0);
                // Precision and exponent fields are expected only for Number records, matching
                // what ToString writes.
                if (this.EntryType == ColumnEntryType.Number)
                {
                    if (pipePositions.Count == 0)
                    {
                        this.Log.Critical("No displayed precision value found in string \"" + str + "\"");
                        return false;
                    }
                    DisplayedPrecision = Convert.ToInt32(str.Substring((int)pipePositions[0] + 1, (int)pipePositions[1] - (int)pipePositions[0] - 1));
                    pipePositions.RemoveAt(0);
                    if (pipePositions.Count == 0)
                    {
                        this.Log.Critical("No exponent value found in string \"" + str + "\"");
                        return false;
                    }
                    // Stored directly, which bypasses the set-once check in the Exponent setter.
                    m_exponent = Convert.ToInt32(str.Substring((int)pipePositions[0] + 1, (int)pipePositions[1] - (int)pipePositions[0] - 1));
                    pipePositions.RemoveAt(0);
                }
                if (pipePositions.Count == 0)
                {
                    this.Log.Critical("No name or label found in string \"" + str + "\"");
                    return false;
                }
                // Earlier entries are dropped only after all the header fields have parsed, so a
                // header failure leaves the old entries in place.
                EntryList.Clear();
                if (pipePositions.Count == 1)
                {
                    base.Name = str.Substring((int)pipePositions[0] + 1, (int)pipePositions[1] - (int)pipePositions[0] - 1);
                    return true;
                }
                if (this.EntryType == ColumnEntryType.String || this.EntryType == ColumnEntryType.Link)
                {
                    base.Name = str.Substring((int)pipePositions[0] + 1, (int)pipePositions[1] - (int)pipePositions[0] - 1);
                    pipePositions.RemoveAt(0);
                    // In the example above, after the header is consumed the list is
                    // [14,18,20,22]. The name is "Col", then "a" and "b" are added, and the loop
                    // stops when only the end sentinel 22 remains.
                    while (pipePositions.Count > 1)
                    {
                        EntryList.Add(str.Substring((int)pipePositions[0] + 1, (int)pipePositions[1] - (int)pipePositions[0] - 1));
                        pipePositions.RemoveAt(0);
                    }
                }
                else
                {
                    // globalType is VFENUM_COLUMNENTRYTYPE_NUMBER
                    string label = str.Substring((int)pipePositions[0] + 1, (int)pipePositions[1] - (int)pipePositions[0] - 1);
                    pipePositions.RemoveAt(0);
                    // Only the first '[' and the first ']' in the label are used.
                    int unitPosition = label.IndexOf('[');
                    int unitEnd = label.IndexOf(']');
                    double unitMultiplier = 1.0;
                    if (unitPosition < 0)
                    {
                        // No unit string found
                        base.Name = label;
                        m_unit = UnitType.CBASE_NONE;
                    }
                    else
                    {
                        //Column Name is the first part of the label, preceding the unit
                        base.Name = label.Substring(0, unitPosition - 1);
                        //Get unit string between '[' and ']'
                        string unitString = label.Substring(unitPosition + 1, unitEnd - 1 - unitPosition);
                        //Search for numbers (which may be greater than two digit) and cut them off from unit string
                        lastPipePosition = -1;
                        int lastDigitPosition = -1;
                        do
                        {
                            // The loop records the position of the last digit anywhere in the unit
                            // string, not only the leading ones.
                            lastPipePosition = unitString.IndexOfAny(m_digits, lastPipePosition + 1);
                            if (lastPipePosition >= 0) lastDigitPosition = lastPipePosition;
                        } while (lastPipePosition >= 0);
                        double factor = 1.0;
                        if (lastDigitPosition >= 0)
                        {
                            // Everything up to and including that last digit is read as a factor.
                            // For "25abc", factor = 25 and the unit text "abc" is passed to
                            // UnitFromString.
                            factor = Convert.ToDouble(unitString.Substring(0, lastDigitPosition + 1));
                            unitString = unitString.Substring(lastDigitPosition + 1);
                        }
                        if (!VFParameter.Formatter.UnitFromString(unitString, ref unitMultiplier, ref m_unit))
                        {
                            this.Log.Critical("Could not convert unit string \"[" + unitString + "]\" into a unit type");
                            return false;
                        }
                        // The combined multiplier scales every entry parsed below into the
                        // column's stored values.
                        unitMultiplier *= factor;
                    }
                    // Read numbers (converting entries to external units)
                    while (pipePositions.Count > 1)
                    {
                        try
                        {
                            string entryString = str.Substring((int)pipePositions[0] + 1, (int)pipePositions[1] - (int)pipePositions[0] - 1);
                            // Each entry is parsed as text and multiplied by unitMultiplier, so a
                            // suffix carrying a factor changes the stored numbers.
                            EntryList.Add(unitMultiplier * Double.Parse(entryString));
                        }
                        catch (Exception)
                        {
                            // An entry that does not parse is kept as NaN, which keeps entry
                            // positions aligned with the other columns.
                            EntryList.Add(Double.NaN);
                        }
                        pipePositions.RemoveAt(0);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception in parsing, such as an out-of-range index for a missing field or a
                // bad integer, ends up here and returns false.
                this.Log.Critical(e);
                this.Log.Critical("Could not convert string \"" + str + "\" into a column data object");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Convert a column data object to binary stream
        /// </summary>
        public override void ToBinary(BinaryWriter binaryWriter)
        {
            // The binary layout mirrors the text record, but with fixed-width integers and a count
            // in front of the entries.
            binaryWriter.Write((short)EntryType);
            binaryWriter.Write((int)EntryAlignment);
            // The limit, precision and exponent are narrowed to 16 bits; values outside the short
            // range wrap around.
            binaryWriter.Write((short)DisplayedCharactersLimit);
            if (EntryType == ColumnEntryType.Number)
            {
                binaryWriter.Write((short)DisplayedPrecision);
                binaryWriter.Write((short)Exponent);
            }
            string outputName = Name;
            if (EntryType == ColumnEntryType.Number && Unit.Value != UnitType.CBASE_NONE)
            {
                outputName += " [" + VFParameter.Formatter.GetUnitText(Unit) + "]";
            }
            binaryWriter.Write(outputName);
            // Write number of items in column
            binaryWriter.Write(EntryList.Count);
            foreach (var elementObj in EntryList)
            {
                if (EntryType == ColumnEntryType.Number)
                {
                    // The cast follows EntryType rather than each entry's own type, so a
                    // non-double entry in a Number column throws here.
                    binaryWriter.Write((double)elementObj);
                }
                else
                {
                    binaryWriter.Write((string)elementObj);
                }
            }
        }

        /// <summary>
        /// Convert binary stream into a column data object
        /// </summary>
        public override bool FromBinary(BinaryReader binaryReader)
        {
            try
            {
                EntryType = (ColumnEntryType)binaryReader.ReadInt16();
                EntryAlignment = (StringAlignment)binaryReader.ReadInt32();
                DisplayedCharactersLimit = binaryReader.ReadInt16();
                if (EntryType == ColumnEntryType.Number)
                {
                    DisplayedPrecision = binaryReader.ReadInt16();
                    // Written directly, so the set-once allowance of Exponent stays unused, as in
                    // FromString.
                    m_exponent = binaryReader.ReadInt16();
                }
                string label = binaryReader.ReadString();
                int numElements = binaryReader.ReadInt32();
                // Cleared only after the header and label have been read without error.
                EntryList.Clear();
                if (EntryType == ColumnEntryType.Number)
                {
                    // Scan for unit string ([<uunit type>])
                    int unitPosition = label.IndexOf('[');
                    int unitEnd = label.IndexOf(']');
                    double unitMultiplier = 1.0;
                    if (unitPosition < 0)
                    {
                        // No unit string found
                        base.Name = label;
                        m_unit = UnitType.CBASE_NONE;
                    }
                    else
                    {
                        //Column Name is the first part of the label, preceding the unit
                        base.Name = label.Substring(0, unitPosition - 1);
                        //Get unit string between '[' and ']'
                        string unitString = label.Substring(unitPosition + 1, unitEnd - 1 - unitPosition);
                        // Unlike FromString, no digit factor is stripped here. The multiplier
                        // UnitFromString returns is never applied, so the doubles are stored
                        // exactly as they were read.
                        if (!VFParameter.Formatter.UnitFromString(unitString, ref unitMultiplier, ref m_unit))
                        {
                            this.Log.Critical("Could not convert unit string \"[" + unitString + "]\" into a unit type");
                            return false;
                        }
                    }
                    //No global element-wise multiplier needed when reading from stream (data has to be stored in UnitType.CBASE_NONE format)
                    for (int i = 0; i < numElements; i++)
                    {
                        double number = binaryReader.ReadDouble();
                        EntryList.Add(number);
                    }
                }
                else
                {
                    // Save column name to base object name
                    base.Name = label;
                    for (int i = 0; i < numElements; i++)
                    {
                        string str = binaryReader.ReadString();
                        // String and Link columns share this branch and read their entries as
                        // length-prefixed strings, matching ToBinary.
                        EntryList.Add(str); // Add a copy of the reference
                    }
                }
            }
            catch (Exception e)
            {
                // A truncated stream or a bad unit ends here with false, possibly after some
                // fields have already been overwritten.
                this.Log.Critical(e);
                this.Log.Critical("Could not initialize column data from binary reader");
                return false;
            }
            return true;
        }
    }
}
