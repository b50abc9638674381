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

    /// <summary> A test step can't be carried out as asked. </summary>
    public class VFAutomationException : VFException
    {
        public VFAutomationException(string message) : base(message)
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
