using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace TelbeRen.ValiFrame.Base.Utilities
{
    public static class EnumExtensions
    {
        /// <summary> The value's EnumDisplayName (or Display name); its own name where it has neither. </summary>
        public static string GetDisplayName(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            EnumDisplayNameAttribute enumDisplayName = field?.GetCustomAttribute<EnumDisplayNameAttribute>();
            if (enumDisplayName != null) return enumDisplayName.DisplayName;
            DisplayAttribute display = field?.GetCustomAttribute<DisplayAttribute>();
            return display?.Name ?? value.ToString();
        }
    }
}
