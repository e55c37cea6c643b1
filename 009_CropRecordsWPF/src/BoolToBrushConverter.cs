using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace CropRecordsWPF;

public class BoolToBrushConverter : IValueConverter
{

    /// <summary>
    /// Non-bool input returns null. The parameter "TrueColor;FalseColor" overrides the defaults
    /// only when it splits into exactly two parts; a part that fails to parse keeps its default.
    /// Example: "Blue;" gives a blue brush for true and, for false, Binding.DoNothing, so the
    /// target keeps its previous value.
    /// </summary>
    public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Validate the incoming value/boolean
        bool input;
        if (value is bool b)
        {
            input = b;
        }
        else
        {
            return null;
        }

        // Current coded default colors
        object? trueColor = Brushes.Green;
        object? falseColor = Brushes.Red;

        // Custom colors for color = "{Binding myBool, Converter={StaticResource boolToColor}, ConverterParameter='Green;Red'}
        if (parameter is string converterParameter)
        {
            string[] param = converterParameter.Split(';');
            if (param.Length == 2)
            {
                trueColor = TrySetColor(param[0]) ?? trueColor;
                falseColor = TrySetColor(param[1]) ?? falseColor;
            }
        }

        // Return with custom or default brush color
        if (input == false)
            return falseColor;
        else
            return trueColor;
    }

    /// <summary>
    /// Returns a new brush for a known colour name or hex string, Binding.DoNothing for blank text,
    /// and null for text that does not parse.
    /// </summary>
    private static object? TrySetColor(string colorString) // The object? I cant fix "possibly null returned" warnings for any type of return, so its either the object? or BrushConverter
    {                                                  // Switched to object? because the "string color names" means no compiler time check, so object is more explicitly handled
        try
        {
            colorString = colorString.Trim();

            if (string.IsNullOrEmpty(colorString))
            {
                return Binding.DoNothing;
            }

            if (ColorConverter.ConvertFromString(colorString) is not Color colorConverted)
            {
                return null;
            }

            return new SolidColorBrush(colorConverted);
        }
        catch
        { }

        return null;
    }

    public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
