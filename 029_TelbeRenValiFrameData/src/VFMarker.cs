/*
 * Stores the marker shape of a plot as a MarkerType inside a VFObject named "Marker". It copies
 * that value to another VFMarker and converts it to and from the member name as text and a 16-bit
 * integer as binary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TelbeRen.ValiFrame.Base;


namespace TelbeRen.ValiFrame.Data
{
    #region VFMarker
    public class VFMarker : VFObject
    {
        public VFMarker(MarkerType marker)
            : base()
        {
            Name = "Marker";
            Value = marker;
        }

        public override void CopyTo(VFObject obj)
        {
            base.CopyTo(obj);
            ((VFMarker)obj).Value = Value;
        }

        public MarkerType Value { get; set; }

        public override string ToString()
        {
            return Value.ToString();
        }

        public override bool FromString(string str)
        {
            // Each enum member's name is tried in turn, for example "Square", and the first exact
            // match sets Value; other text returns false.
            foreach (MarkerType  MarkerType in Enum.GetValues(MarkerType.NoMarker.GetType()))
            {
                if (str == MarkerType.ToString())
                {
                    Value = MarkerType;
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
                // A failed read is logged and reported as false, and Value keeps its previous
                // setting.
                Value = (MarkerType)binaryReader.ReadInt16();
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
    #endregion //VFMarker
}
