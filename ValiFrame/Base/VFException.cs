using System;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> A ValiFrame operation that cannot go on. </summary>
    public class VFException : Exception
    {
        public VFException(string message) : base(message)
        {
        }
    }

    public class VFOutOfRangeException : VFException
    {
        public VFOutOfRangeException(string message) : base(message)
        {
        }
    }
}
