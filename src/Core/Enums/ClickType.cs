using System;
using System.ComponentModel;

namespace RenlaTo.Core.Enums
{
    public enum ClickType
    {
        [Description("Left Click")]
        LeftClick,
        [Description("Right Click")]
        RightClick
    }

    public static class EnumExtensions
    {
        /// <summary>
        /// Returns the Description text, or the member name when there is none; RightClick gives
        /// "Right Click".
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute?.Description ?? value.ToString();
        }
    }
}
