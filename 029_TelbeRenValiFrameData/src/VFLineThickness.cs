/*
 * Holds a LineThicknessType enum value as a VFObject named "Line Thickness", with copying and with
 * text and binary round trips. Text uses the enum member name and binary uses two bytes written as
 * an Int16, so each reader accepts what its writer produced.
 */
using System;
using System.IO;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Data
{
    #region VFLineThickness
    public class VFLineThickness : VFObject
    {
        public VFLineThickness(LineThicknessType lineThickness)
            : base()
        {
            Name = "Line Thickness";
            Value = lineThickness;
        }

        /// <summary>
        /// obj must be a VFLineThickness or the cast throws InvalidCastException; the base fields
        /// are copied before Value.
        /// </summary>
        public override void CopyTo(VFObject obj)
        {
            base.CopyTo(obj);
            ((VFLineThickness)obj).Value = Value;
        }

        public LineThicknessType Value { get; set; }

        public override string ToString()
        {
            return Value.ToString();
        }

        public override bool FromString(string str)
        {
            foreach (LineThicknessType lineThicknessType in Enum.GetValues(LineThicknessType.Thin.GetType()))
            {
                if (str == lineThicknessType.ToString())
                {
                    Value = lineThicknessType;
                    return true;
                }
            }

            return false;
        }

        public override void ToBinary(BinaryWriter binaryWriter)
        {
            // Exactly two bytes are written, which is what FromBinary's ReadInt16 consumes, so the
            // stream position stays aligned for the fields that follow.
            binaryWriter.Write((Int16)Value);
        }

        public override bool FromBinary(BinaryReader binaryReader)
        {
            try
            {
                Value = (LineThicknessType)binaryReader.ReadInt16();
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
    #endregion //VFLineThickness
}
