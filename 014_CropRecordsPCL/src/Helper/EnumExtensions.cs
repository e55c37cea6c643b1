/*
 * Maps enum values to display text and back using DescriptionAttribute, and to serialization names
 * using EnumMemberAttribute. Both forward lookups fall back to the member's name when the
 * attribute is missing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace CropRecordsPCL.Helper
{
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;

            return attribute == null ? value.ToString() : attribute.Description;
        }
        //from https://stackoverflow.com/questions/16100/how-do-i-convert-a-string-to-enum-in-c/19608622#19608622
        public static T GetValueFromDescription<T>(string description) where T : Enum
        {
            // Scans the enum's public fields and checks only those that carry a
            // DescriptionAttribute. It returns the first whose description matches exactly, with
            // case counted. No match throws ArgumentException.
            foreach (var field in typeof(T).GetFields())
            {
                if (Attribute.GetCustomAttribute(field,
                typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
            }
            throw new ArgumentException("Not found.", nameof(description));
        }

        //other worlds, if you need the cloud to see the description, not the exact name of the enum.
        public static string GetEnumMemberValue(Enum enumValue)
        {
            // Reads EnumMemberAttribute.Value from the member named after the value. The enum name
            // is used when the attribute or its Value is absent.
            return enumValue.GetType()
                            .GetMember(enumValue.ToString())
                            .FirstOrDefault()?
                            .GetCustomAttribute<EnumMemberAttribute>()?
                            .Value
                ?? enumValue.ToString(); // fallback to enum name
        }
    }
}
