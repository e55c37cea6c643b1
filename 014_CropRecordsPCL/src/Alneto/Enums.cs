using System;
using System.ComponentModel;

namespace CropRecordsPCL.Alneto;

public static class AlnetoAgronomicPracticeTypeExtensions
{
    /// <summary>
    /// Gets the original value as defined by the DescriptionAttribute.
    /// </summary>
    /// <param name="practice">The enum value.</param>
    /// <returns>The original string value from the DescriptionAttribute.</returns>
    public static string ToOriginalString(this AgronomicPracticeType practice)
    {
        return (Attribute.GetCustomAttribute(practice.GetType().GetField(practice.ToString()), typeof(DescriptionAttribute)) as DescriptionAttribute)?.Description ?? practice.ToString();
    }
}

public static class AlnetoApplicationMethodTypeExtensions
{
    /// <summary>
    /// Gets the original value as defined by the DescriptionAttribute.
    /// </summary>
    /// <param name="method">The enum value.</param>
    /// <returns>The original string value from the DescriptionAttribute.</returns>
    public static string ToOriginalString(this ApplicationMethodType method)
    {
        return (Attribute.GetCustomAttribute(method.GetType().GetField(method.ToString()), typeof(DescriptionAttribute)) as DescriptionAttribute)?.Description ?? method.ToString();
    }
}

public static class AlnetoBasicInorganicAdditivesTypeExtensions
{
    /// <summary>
    /// Gets the original value as defined by the DescriptionAttribute.
    /// </summary>
    /// <param name="additive">The enum value.</param>
    /// <returns>The original string value from the DescriptionAttribute.</returns>
    public static string ToOriginalString(this BasicInorganicAdditivesType additive)
    {
        return (Attribute.GetCustomAttribute(additive.GetType().GetField(additive.ToString()), typeof(DescriptionAttribute)) as DescriptionAttribute)?.Description ?? additive.ToString();
    }
}

public static class AlnetoCropNameTypeExtensions
{
    /// <summary>
    /// Gets the original value as defined by the DescriptionAttribute.
    /// </summary>
    /// <param name="alnetoCrop">The enum value.</param>
    /// <returns>The original string value from the DescriptionAttribute.</returns>
    public static string ToOriginalString(this AlnetoCropNameType alnetoCrop)
    {
        return (Attribute.GetCustomAttribute(alnetoCrop.GetType().GetField(alnetoCrop.ToString()), typeof(DescriptionAttribute)) as DescriptionAttribute)?.Description ?? alnetoCrop.ToString();
    }
}
