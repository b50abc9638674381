using System;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> The text that stands for an enum value where it is shown or sent (see GetDisplayName). </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDisplayNameAttribute : Attribute
    {
        public EnumDisplayNameAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; private set; }
    }
}
