using System;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> Names the firmware revision that an enum value stands for. </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RevisionAttribute : Attribute
    {
        public RevisionAttribute(string revision)
        {
            Revision = revision;
        }

        public string Revision { get; private set; }
    }
}
