using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace EvbeNex.Shared.Helpers
{
    public static class EnumHelper
    {
        /// <summary>
        /// The Name of the member's [Display] attribute, or the member name.
        /// </summary>
        public static string GetDisplayValue(this Enum value)
        {
            var name = value.ToString();
            var display = value.GetType().GetField(name)?.GetCustomAttribute<DisplayAttribute>();
            return display?.GetName() ?? name;
        }
    }
}
