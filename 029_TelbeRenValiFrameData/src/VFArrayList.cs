using System;
using System.Collections;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Data
{
    // Extend the standard ArrayList to catch 'Not a Number' entries
    [Serializable()]
    public class VFArrayList : System.Collections.ArrayList
    {
        // Extend 'Add' method by check for 'Not a Number'
        public override int Add(object obj)
        {
            if (obj is double)
            {
                double number = (double)obj;
                if (VFMath.AlmostEqual(number, Double.NaN))
                {
                    throw new ArgumentException(String.Format("Tried to add invalid number '{0}' to the column data", number));
                }
            }
            return base.Add(obj);
        }
    }
}
