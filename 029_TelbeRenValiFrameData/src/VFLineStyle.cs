/*
 * Wraps a LineStyleType enum value as a named VFObject that can be copied, written as text and
 * stored as binary. The text form is the enum member name, and the binary form is a 16-bit
 * integer, so FromString reads back what ToString writes and FromBinary reads back what ToBinary
 * writes.
 */
using System;
using System.IO;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Data
{
    #region VFLineStyle
    public class VFLineStyle : VFObject
    {
        public VFLineStyle(LineStyleType lineStyle)
            : base()
        {
            Name = "Line Style";
            Value = lineStyle;
        }

        public override void CopyTo(VFObject obj)
        {
            base.CopyTo(obj);
            ((VFLineStyle)obj).Value = Value;
        }

        public LineStyleType Value { get; set; }

        public override string ToString()
        {
            return Value.ToString();
        }

        public override bool FromString(string str)
        {
            // Names are compared exactly and case-sensitively; if none matches, Value keeps its
            // old setting and false is returned.
            foreach (LineStyleType lineStyleType in Enum.GetValues(LineStyleType.Continuous.GetType()))
            {
                if (str == lineStyleType.ToString())
                {
                    Value = lineStyleType;
                    return true;
                }
            }

            return false;
        }

        public override void ToBinary(BinaryWriter binaryWriter)
        {
            binaryWriter.Write((Int16)Value);
        }

        public override bool FromBinary(BinaryReader binaryReader)
        {
            try
            {
                // The cast takes any short value. False is returned only when the read throws, for
                // example at the end of the stream.
                Value = (LineStyleType)binaryReader.ReadInt16();
            }
            catch (Exception ex)
            {
                Log.Critical(ex);
                Log.Critical("Could not initialize enum from read short value");
                return false;
            }

            return true;
        }
    }
    #endregion //VFLineStyle
}
