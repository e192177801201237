/*
 * Reads an enum value's Description attribute, and finds the value whose Description matches a
 * text; a value without the attribute stands for its own name.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Obsalin
{
    public static class EnumEx
    {
        public static string GetDescriptionFromValue<T>(this T value) where T : Enum
        {
            DescriptionAttribute attribute = typeof(T).GetField(value.ToString())?
                .GetCustomAttributes(typeof(DescriptionAttribute), false)
                .Cast<DescriptionAttribute>()
                .FirstOrDefault();
            return attribute == null ? value.ToString() : attribute.Description;
        }

        /// <summary>
        /// Throws ArgumentException when no value of T has the description.
        /// </summary>
        public static T GetValueFromDescription<T>(string description) where T : Enum
        {
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                if (value.GetDescriptionFromValue() == description) return value;
            }
            throw new ArgumentException($"No {typeof(T).Name} has the description '{description}'.");
        }
    }
}
